/*
 * Carries a setting and its setting type to handlers of a setting-changed event, both set by the
 * constructor.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.EventArgs
{
  public class SettingChangedEventArgs : System.EventArgs
  {
    public Setting NodeSetting { get; set; }

    public SettingType NodeSettingType { get; set; }

    public SettingChangedEventArgs(SettingType _settingType, Setting @set)
    {
      NodeSettingType = _settingType;
      NodeSetting = set;
    }
  }
}
