using System.Collections.Generic;
using NorreRex.Plugin;

namespace NorreRex.UI.Objects.InputType
{
  /// <summary>
  /// This abstract class is the base for the documentation plugin nodes
  /// </summary>
  public abstract class AbstractInputType
  {
    #region Members

    /// <summary>
    /// Static, so one capability and one sub-type list are shared by all derived types.
    /// </summary>
    private static PluginCapability _Capability;

    private static List<AbstractSubInputTypes> _subInputTypes = null;   

    #endregion

    #region Public Methods

    /// <summary>
    /// This function returns the documentation type of this nodes
    /// </summary>
    /// <returns></returns>
    public static PluginCapability getCapability()
    {
      return _Capability;
    }

    /// <summary>
    /// returns all supported sub input types
    /// </summary>
    /// <returns></returns>
    public static List<AbstractSubInputTypes> getSubInputTypes()
    {
      // Returns the shared list itself, not a copy; null until assigned.
      return _subInputTypes;
    }

    #endregion
  }
}
