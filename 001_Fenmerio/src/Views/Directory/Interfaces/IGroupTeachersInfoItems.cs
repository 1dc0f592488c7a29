/*
 * A titled group of teacher info items held in an ObservableCollection, so bound lists see
 * additions and removals.
 */
using System.Collections.ObjectModel;

namespace Fenmerio.Views.Directory.Interfaces
{
    public interface IGroupTeachersInfoItems
    {
        string Title { get; set; }
        ObservableCollection<ITeachersInfoItem> TeachersInfoItems { get; set; }
    }
}
