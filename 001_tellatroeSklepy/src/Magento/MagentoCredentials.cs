using System.ServiceModel.Security;

namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Immutable credentials for the shop; ApiKey always stays empty.
    /// </summary>
    public class MagentoCredentials : ICredentials
    {
        public string Server { get;}
        public string User { get;}
        public string Password { get;}
        public string ApiKey { get; } = string.Empty;

        public MagentoCredentials(string server, string user, string password)
        {
            // The message inspector rewrites namespaces to this address, so it must end with "/".
            Server = server?.TrimEnd('/') + "/";
            User = user;
            Password = password;
        }
    }
}
