namespace tellatro.e_Sklepy
{
    /// <summary>
    /// The action of a synchronisation task; its name is stored as the task's Akcja.
    /// </summary>
    public enum SynchronisationTaskAction
    {
        Add,
        Update,
        Delete,
        UpdateStatus,
        UpdateStockInfo,
        UpdateImages,
        UpdateProducerList,
        UpdateProductFeatureDefs,
        UpdateProductGroups
    }
}
