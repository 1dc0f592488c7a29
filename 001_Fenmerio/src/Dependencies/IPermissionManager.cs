/*
 * Contract to request location permission and to check whether it is currently granted.
 */
namespace Fenmerio.Dependencies
{
    public interface IPermissionManager
    {
        void AskForLocationPermissions();
        bool HasLocationPermission();
    }
}
