namespace NorreRex.UI.InterfaceLayer.FilterGroups
{
	/// <summary>
	/// Summary description for SystemUserTreeFilters.
	/// </summary>
	public partial class SystemUserTreeFilters : System.Windows.Forms.UserControl
	{
    }
}
