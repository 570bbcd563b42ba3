namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    /// <summary>
    /// Tells to the calling object which button was pressed before exiting 
    /// the form
    /// </summary>
    public enum CreateQueryDialogResult
    {
        /// <summary>
        /// The cancel button was pressed. Nothing to do
        /// </summary>
        Cancel,

        /// <summary>
        /// The method will execute the query
        /// </summary>
        ExecuteQuery,
        
        /// <summary>
        /// The method will save the query in the query's tree view
        /// </summary>
        SaveQuery
    }
}
