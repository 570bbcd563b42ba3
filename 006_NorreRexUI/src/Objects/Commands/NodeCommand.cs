/*
 * Pairs a name, a description and an icon with a delegate that runs against a tree node and
 * returns a CommandResult.
 */
using System.Drawing;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Enums;
using NorreRex.UI.Objects.Commands;
using NorreRex.Interfaces;

namespace NorreRex.UI.Objects.Commands
{
  public class NodeCommand : INamedObject
  {
    /// <summary>
    /// Receives the node the command acts on. The result it returns describes what to insert and
    /// what to show.
    /// </summary>
    public delegate CommandResult Command(AIFAbstractNode _abstractNode);

    #region Constructors

    public NodeCommand()
    {
      //default
    }

    /// <summary>
    /// Uses the name as the description as well.
    /// </summary>
    public NodeCommand(string _name, Image _icon, Command _command) : this(_name,_name,_icon,_command)
    {
    }

    public NodeCommand(string _name, string _description, Image _icon, Command _command)
    {
      Name = _name;
      Description = _description;
      Icon = _icon;
      ExecuteCommand = _command;
    }


    #endregion

    #region Properties

    public Image Icon { get; set; }
    public Command ExecuteCommand { get; set; }

    #endregion

    #region Implementation of INamedObject

    public string Name { get; set; }

    public string Description { get; set; }

    #endregion
  }
}
