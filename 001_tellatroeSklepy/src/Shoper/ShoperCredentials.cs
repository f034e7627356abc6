/*
 * Read-only credentials for a shop. The client id and secret are exposed as User and Password, and
 * ApiKey is never assigned, so it stays null.
 */
namespace tellatro.e_Sklepy.Shoper
{
    public class ShoperCredentials : ICredentials
    {
        public string Server { get; }
        public string User { get; }
        public string Password { get; }
        
        public string ApiKey { get; }

        public ShoperCredentials(string server, string clientId, string clientSecret)
        {
            Server = server;
            User = clientId;
            Password = clientSecret;
        }
    }
}
