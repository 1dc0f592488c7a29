// Stand-in for the Plugin.Settings package (not served here): an in-memory key-value store behind CrossSettings.Current.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only string, DateTime, int and double overloads and Clear exist here; the package's
    /// ISettings also has bool, long, float, decimal and Guid overloads plus Remove and Contains.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null);
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        double GetValueOrDefault(string key, double defaultValue, string fileName = null);
        void AddOrUpdateValue(string key, string value, string fileName = null);
        void AddOrUpdateValue(string key, DateTime value, string fileName = null);
        void AddOrUpdateValue(string key, double value, string fileName = null);
        void AddOrUpdateValue(string key, int value, string fileName = null);
        void Clear(string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        /// <summary>
        /// Values live only in this process's memory and are gone when it exits, unlike
        /// Plugin.Settings, which saves them in the platform's preferences store.
        /// </summary>
        public static ISettings Current { get; } = new MemorySettings();
    }

    public class MemorySettings : ISettings
    {
        readonly object gate = new object();
        readonly Dictionary<(string File, string Key), object> values = new Dictionary<(string File, string Key), object>();

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

        public DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

        public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

        public double GetValueOrDefault(string key, double defaultValue, string fileName = null) => Get(key, defaultValue, fileName);

        public void AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value, fileName);

        public void AddOrUpdateValue(string key, DateTime value, string fileName = null) => Set(key, value, fileName);

        public void AddOrUpdateValue(string key, double value, string fileName = null) => Set(key, value, fileName);

        public void AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value, fileName);

        public void Clear(string fileName = null)
        {
            lock (gate)
            {
                if (fileName == null)
                {
                    values.Clear();
                    return;
                }
                foreach (var k in values.Keys.Where(k => k.File == fileName).ToList())
                {
                    values.Remove(k);
                }
            }
        }

        T Get<T>(string key, T defaultValue, string fileName)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (gate)
            {
                if (!values.TryGetValue((fileName ?? "", key), out var stored))
                {
                    return defaultValue;
                }
                if (stored == null || stored is T)
                {
                    return (T)stored;
                }
                // A number stored as one type and read as another is converted, e.g. a double read
                // through the int overload is rounded.
                return (T)Convert.ChangeType(stored, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        void Set(string key, object value, string fileName)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (gate)
            {
                values[(fileName ?? "", key)] = value;
            }
        }
    }
}
