/*
 * Three list orderings numbered from 1; BOTH's value 3 equals ALPHABETIC plus CATEGORY.
 */
namespace Fenmerio.ViewModels.Directory
{
    public enum ListType
    {
        ALPHABETIC = 1,
        CATEGORY = 2,
        BOTH = 3
    }
}
