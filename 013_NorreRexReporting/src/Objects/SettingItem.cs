/*
 * Copies a setting into a reporting row with an owner Guid attached, keeping only the first
 * setting value.
 */
namespace NorreRex.Reporting.Objects
{
using System;
using System.Linq;
using NorreRex.Objects;

public class SettingItem : AbstractObject
{
    public Guid OwnerGuid { get; set; }

    public Guid SettingTypeGuid { get; set; }

    public object SettingValue { get; set; }

    public SettingItem()
    {
    }

    public SettingItem(Setting _setting, Guid _ownerGuid)
    {
        Guid = _setting.Guid;
        Active = _setting.Active;
        OwnerGuid = _ownerGuid;
        SettingTypeGuid = _setting.SettingTypeGuid;
        // First() throws InvalidOperationException when the setting has no values.
        SettingValue = _setting.SettingValues.First().Value.Value;
    }
}
} // end namespace
