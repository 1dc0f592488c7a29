/*
 * A user-account record holding realm, username, password, email with its verification flag,
 * string and numeric ids, a Ttl count and creation time.
 */
using System;
namespace Fenmerio.Models
{
    public class CustomUsers
    {
        public string Realm { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public bool EmailVerified { get; set; }
        public string Id { get; set; }

        public int UserId { get; set; }
        public int Ttl { get; set; }
        public DateTime Created { get; set; }
    }
}
