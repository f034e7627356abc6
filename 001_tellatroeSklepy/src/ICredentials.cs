namespace tellatro.e_Sklepy
{
    /// <summary>
    /// Address and credentials of a shop's API, as each shop kind reads them from its system.
    /// </summary>
    public interface ICredentials
    {
        string Server { get; }
        string User { get; }
        string Password { get; }
        string ApiKey { get; }
    }
}
