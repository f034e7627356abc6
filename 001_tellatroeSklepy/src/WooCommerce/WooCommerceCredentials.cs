/*
 * Read-only holder for server, user and password, all set once in the constructor. ApiKey is not
 * stored and always returns an empty string.
 */
namespace tellatro.e_Sklepy.WooCommerce
{
    public class WooCommerceCredentials : ICredentials
    {
        public string Server { get; }

        public string User { get; }

        public string Password { get; }

        public string ApiKey => string.Empty;

        public WooCommerceCredentials(string server, string user, string password)
        {
            this.Server = server;
            this.User = user;
            this.Password = password;
        }
    }
}
