/*
 * Exposes a read-write IAction list and methods to validate and clear the control.
 */
using System.Collections.Generic;
using NorreRex.Interfaces.Actions;

namespace NorreRex.UI.Interfaces
{
    public interface IActionDefinitionControl
    {
        List<IAction> Actions { get; set; }
        bool ValidateControl();
        void Clear();
    }
}
