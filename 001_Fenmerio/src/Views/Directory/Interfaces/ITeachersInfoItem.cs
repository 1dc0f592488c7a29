/*
 * Item contract exposing only a settable text label.
 */
namespace Fenmerio.Views.Directory.Interfaces
{
    public interface ITeachersInfoItem
    {
        string Label { get; set; }
    }
}
