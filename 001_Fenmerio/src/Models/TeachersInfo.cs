/*
 * A teacher label whose Letter is its first character, and an observable collection of such labels
 * that carries a Title.
 */
using System.Collections.ObjectModel;


namespace Fenmerio.Models
{
    public class TeachersInfo
    {
        public string ShowLabel { get; set; }
        public string Letter { get { return ShowLabel.Substring(0, 1); } }

    }
}

namespace Fenmerio.Models
{
    public class GroupTeachersInfo : ObservableCollection<TeachersInfo>
    {
        public string Title { get; set; }
    }
}
