using System;
using System.Net.Http;
using Newtonsoft.Json;
using Fenmerio.Configuration;
using Fenmerio.Models;

namespace Fenmerio.Services
{  
    public class LoginRequestModel
    {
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
        /// The token counts as expired once more than Ttl seconds have passed since Created,
        /// compared in local time. A Ttl of 3600 lasts one hour.
        /// </summary>
        public bool TokenExpired => DateTime.Now.Subtract(Created.ToLocalTime()).TotalSeconds > Ttl;

    }
}
