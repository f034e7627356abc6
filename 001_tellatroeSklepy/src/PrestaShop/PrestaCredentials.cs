namespace tellatro.e_Sklepy.PrestaShop
{
    /// <summary>
    /// Webservice address ({shop}/api/) and key. The key goes as the HTTP Basic user, so User
    /// returns it too; the password is normally empty.
    /// </summary>
    public class PrestaCredentials : ICredentials
    {
        public string Server { get; }
        public string ApiKey { get; }
        public string Password { get; }
        public string User => ApiKey;

        public PrestaCredentials(string server, string apiKey, string password)
        {
            Server = server;
            ApiKey = apiKey;
            Password = password;
        }
    }
}
