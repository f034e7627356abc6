namespace tellatro.Integrator
{
    /// <summary>The kinds of reads of GetParams.Search that the e-shops use (see RowProviderFactory).</summary>
    public static class IntegratorSearch
    {
        /// <summary>Rows that meet the condition.</summary>
        public const int Condition = 1;

        /// <summary>Rows of the synchronisation tasks of the action.</summary>
        public const int Options = 3;

        /// <summary>Documents of the synchronisation tasks of the action.</summary>
        public const int StatusFinalized = 3;
    }
}
