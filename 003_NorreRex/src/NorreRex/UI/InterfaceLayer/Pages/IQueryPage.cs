/*
 * Operations a page offers to run a query, refresh it and show its results.
 */
namespace NorreRex.UI.InterfaceLayer.Pages
{
  #region Query pages
  public interface IQueryPage
  {
    void RefreshQuery();
    void RefreshQueryResetPosition();
    void RunQuery(bool _bRetry);
    void PopulateResults();
  }
  #endregion
}
