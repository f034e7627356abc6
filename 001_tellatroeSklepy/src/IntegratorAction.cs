namespace tellatro.e_Sklepy
{
    /// <summary>
    /// The Integrator call whose result is checked; its name is passed as the ActionName.
    /// </summary>
    public enum IntegratorAction
    {
        Get,
        Update,
        Add,
        Delete,
        GetProductList
    }
}
