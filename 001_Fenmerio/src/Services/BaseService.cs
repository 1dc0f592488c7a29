/*
 * Generic REST client for one model type. Each call first makes sure a valid login token is in
 * Settings, logging in again when it is missing or expired, then sends the request and parses the
 * camel-case JSON reply. Get addresses the route named after the model type and passes the token
 * as an access_token query parameter, while Post appends it as a path segment. CacheExpirated lets
 * subclasses decide whether the data they keep in Settings is still fresh.
 */
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Generic;
using Fenmerio.Models;
using Fenmerio.Configuration;
using System;

namespace Fenmerio.Services
{
    public class BaseService<T> where T : class
    {
        protected HttpClient httpClient = new HttpClient();


        string prefixWord = "access_token=";
        string authorization = "";

        public BaseService()
        {
            // Every relative URI below resolves against this base; a request running past 35
            // seconds is cancelled and surfaces as TaskCanceledException.
            this.httpClient.BaseAddress = new System.Uri(Environments.Current.ApiEndpoint);
            this.httpClient.Timeout = new TimeSpan(0, 0, 35);
        }

        async Task SetHeaderToken() {
            // Settings.LoginResponse is shared by all services, so one refreshed token serves
            // every later call.
            if (string.IsNullOrEmpty(Settings.LoginResponse?.Id) || Settings.LoginResponse.TokenExpired) {
                Settings.LoginResponse = await AuthenticationService.Instance.Login(new LoginRequestModel {password = Settings.Password, username = Settings.Username});
            }
            authorization = Settings.LoginResponse?.Id;
        }
        public virtual async Task<ICollection<T>> Get(string query = null)
        {
            try {
                await SetHeaderToken();

                // The route is the model's type name, e.g. for City with token abc and query x=1
                // the URI is City?access_token=abc&x=1.
                string uri = typeof(T).Name;
                uri += string.Format("?{0}{1}", prefixWord, authorization);

                if (query != null) {
                    uri += string.Format("&{0}", query);
                }           

                var httpResponseMessage = await httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Get, uri));

                var contentString = await httpResponseMessage.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<ICollection<T>>(contentString, new JsonSerializerSettings
                {
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                });
            } catch (Exception exc) {
                // Network and timeout failures are passed on, so callers can fall back to their
                // stored data; any other failure gives null, which callers see as having no data.
                if (exc is System.Net.WebException || exc is TaskCanceledException || exc is HttpRequestException)
                    throw;
                return null;
            }
        }


        public virtual async Task<T> Post(T request, string relativeUri) {
            try {
                await SetHeaderToken();

                var json = JsonConvert.SerializeObject(request);
                HttpContent content = new StringContent(json, Encoding.UTF8, "application/json");

                // The token is appended as a last path segment, e.g. relativeUri Items and token
                // abc give Items/abc.
                var response = await httpClient.PostAsync(relativeUri + string.Format("/{0}" , authorization), content);


                var contentString = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<T>(contentString, new JsonSerializerSettings
                {
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                });
            } catch (Exception) {
                // Any failure, network ones included, gives default(T), which is null for these
                // class types.
                return default(T);
            }
        }

        protected bool CacheExpirated(DateTime lastPetitionDate)
        {
            // Minutes since lastPetitionDate minus the reuse limit, e.g. with a limit of 10, data
            // fetched 12 minutes ago gives 2 and counts as expired, while 8 minutes ago gives -2
            // and the stored data is reused. A date still at DateTime.MinValue gives a huge
            // difference and so counts as expired.
            var difference = ((DateTime.Now.ToLocalTime() - lastPetitionDate.ToLocalTime()).TotalMinutes) - Settings.LimitMinutesToReuseData;
            if (difference <= 0.00001)
            {
                return false;
            }
            return true;
        }
    }
}
