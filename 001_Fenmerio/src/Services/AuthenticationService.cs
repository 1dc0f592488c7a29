/*
 * Posts a username and password as JSON to the login route of the configured API endpoint and
 * returns the parsed token response. The response's id, lifetime and creation time let callers
 * tell when a new login is needed.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Fenmerio.Configuration;
using Fenmerio.Models;

namespace Fenmerio.Services
{  
    /// <summary>
    /// Logs in at CustomUsers/login of the configured endpoint; a refused pair throws.
    /// </summary>
    public class AuthenticationService
    {
        /// <summary>
        /// One shared instance; BaseService and LoadingViewModel both log in through it.
        /// </summary>
        public static AuthenticationService Instance { get; } = new AuthenticationService();

        readonly HttpClient httpClient = new HttpClient();

        public async Task<LoginResponse> Login(LoginRequestModel request)
        {
            HttpContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            var response = await httpClient.PostAsync(Environments.Current.ApiEndpoint + "CustomUsers/login", content);
            // A non-success status throws HttpRequestException here, so no token is parsed from an
            // error body.
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<LoginResponse>(await response.Content.ReadAsStringAsync());
        }
    }

    public class LoginRequestModel
    {
        /// <summary>
        /// The lowercase property names become the JSON keys username and password.
        /// </summary>
        public string username { get; set; }
        public string password { get; set; }
    }

    public class LoginResponse 
    {
        public string Id { get; set; }
        public int Ttl { get; set; }
        public DateTime Created { get; set; }
        public int UserId { get; set; }

        /// <summary>
        /// True once more than Ttl seconds have passed since Created, e.g. with Ttl 3600 and
        /// Created 10:00:00 local time, it turns true at 11:00:01.
        /// </summary>
        public bool TokenExpired => DateTime.Now.Subtract(Created.ToLocalTime()).TotalSeconds > Ttl;

    }
}
