namespace tellatro.Integrator
{
    /// <summary>Rodzaj komunikatu dla wiersza w UpdateResult.</summary>
    public enum UpdateInfoMessageType
    {
        Info,
        Error
    }
}
