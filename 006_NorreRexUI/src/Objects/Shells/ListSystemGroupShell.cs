using NorreRex.Objects;

namespace NorreRex.UI.Objects.Shells
{
	/// <summary>
	/// A light weight object used to propagate List SystemGroup mappings (TELRARA_LIST_SYSTEM_GROUP).
	/// </summary>
	public class ListSystemGroupShell : AbstractNamedObject
	{
		// ------------------------------------------------------------------------
		public ListSystemGroupShell(Client _c, string _text)
		// ------------------------------------------------------------------------
		{
			// The shell carries the client's Guid and uses the same text for Name and Description.
			this.Guid        = _c.Guid;
			this.Name        = _text;
			this.Description = _text;
		}
	}
}
