/*
 * Start-up helpers. GetNews forces a fresh download into NewsService's shared news list, and Login
 * signs in with the stored credentials and saves the token in Settings for later service calls.
 */
using System;
using System.Threading.Tasks;
using Fenmerio.Services;

namespace Fenmerio.ViewModels.Loading
{
    public class LoadingViewModel : BaseViewModel
    {
        NewsService newsService;
        NotificationService notificationsService;

        public LoadingViewModel() {
            newsService = new NewsService();
            notificationsService = new NotificationService();
        }

        internal async Task GetNews() {
            
            // force true skips the cached list; the result stays in NewsService's static list and
            // is not returned here.
            await newsService.Get(null, true);
        }

        internal async Task Login()
        {
            // A refused login throws out of Login to the caller, and nothing is saved in that
            // case.
            Configuration.Settings.LoginResponse = await AuthenticationService.Instance.Login(new LoginRequestModel { password = Configuration.Settings.Password, username = Configuration.Settings.Username });
        }
    }
}
