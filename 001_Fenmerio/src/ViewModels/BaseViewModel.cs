/*
 * Gives view models change notification. SetProperty compares the new value with the backing field
 * by the type's default equality. Only when they differ does it store the value, raise
 * PropertyChanged with the caller's property name and return true. The class also holds the
 * notification message names and a protected backgroundColor field for subclasses.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Fenmerio.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Message names MainPage subscribes to for showing and hiding the notifications panel.
        /// </summary>
        public const string SHOW_NOTIFICATIONS = "SHOW_NOTIFICATIONS";
        public const string HIDE_NOTIFICATIONS = "HIDE_NOTIFICATIONS";

        protected Color backgroundColor;

        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
