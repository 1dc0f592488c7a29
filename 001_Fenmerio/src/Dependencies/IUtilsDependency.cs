/*
 * Contract that returns the device screen height and width as doubles.
 */
namespace Fenmerio.Dependencies
{
    public interface IUtilsDependency
    {
        double GetScreenHeight();

        double GetScreenWidth();
    }
}
