/*
 * An emergency label implementing IAlphabeticsOrderedItem, with Letter as its first character.
 */
using Fenmerio.Views.Directory.Views;

namespace Fenmerio.Models
{
    public class Emergency : IAlphabeticsOrderedItem
    {
        public string Label { get; set; }
        public string Letter { get { return Label.Substring(0, 1); } }
    }
}
