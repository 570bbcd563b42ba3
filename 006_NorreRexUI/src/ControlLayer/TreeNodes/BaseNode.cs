/*
 * Telerik tree node that also exposes a settable SequenceNumber through ISequenceObject.
 */
using System.Windows.Forms;

using NorreRex.Interfaces;
using Telerik.WinControls.UI;


namespace NorreRex.UI.ControlLayer.TreeNodes
{
	public class BaseNode : RadTreeNode, ISequenceObject
	{

		public BaseNode()
		{ }


		public BaseNode(string text) : base(text)
		{ }


		public int SequenceNumber
		{ get; set; }
	}
}
