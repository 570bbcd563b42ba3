/*
 * Holds a node command's output: the new object, how and under which parent to insert it, a
 * right-side control, and any extra data.
 */
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.Enums;

namespace NorreRex.UI.Objects.Commands
{
  public class CommandResult
  {
    #region Properties
    public AbstractNamedObject NewObject { get; set; }

    public NodeInsertionTypeEnum InsertionType { get; set; }

    public System.Windows.Forms.Control RightSideControl { get; set; }

    public AbstractNode ParentNode { get; set; }

    public object AdditionalObjects { get; set; }

    #endregion

  }
}
