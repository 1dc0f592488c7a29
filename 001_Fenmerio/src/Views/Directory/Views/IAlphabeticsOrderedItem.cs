/*
 * Item contract with a settable label and a read-only Letter.
 */
namespace Fenmerio.Views.Directory.Views
{
    public interface IAlphabeticsOrderedItem
    {
        string Label { get; set; }
        string Letter { get; }
    }
}
