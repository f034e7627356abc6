namespace tellatro.e_Sklepy.Helpers
{
    /// <summary>
    /// Selects how a request body is encoded: as form fields or as JSON.
    /// </summary>
    public enum RequestBodyType
    {
        FormUrlEncoded,
        Json
    }
}
