using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
  [Serializable]
  [XmlRoot(Namespace = "http://melvedex.com/")]
  public class SystemUser : Person, Interfaces.IDirectSettings, Interfaces.ISequenceObject, NorreRex.Interfaces.IBonIdentified, Interfaces.IKeyedIdentifier
  {
    public SystemUser()
      : base()
    {
      DirectSettings = new BiomeDictionary<Setting>();
      StartDateTime = DateTime.UtcNow;
      UserQueries = new BiomeDictionary<Query>();
      Identifiers = new Dictionary<string, string>();
    }

    public Dictionary<string, string> Identifiers { get; set; }

    public string BonIdentifier
    {
      get { return Username; }
      set { }
    }

    public int SequenceNumber { get; set; }
    public string Username { get; set; }
    public string EmailAddress { get; set; }
    public DateTime StartDateTime { get; set; }
    public DateTime? EndDateTime { get; set; }
    public string Note { get; set; }

    [Obsolete("Don't use this.  Use Active instead")]
    public bool ActiveSystemUser
    {
      get { return Active; }
      set { Active = value; }
    }

    public bool MustChangePassword { get; set; }
    public bool SaasManagerAccount { get; set; }

    public BiomeDictionary<Setting> DirectSettings { get; set; }

    public BiomeDictionary<Query> UserQueries { get; set; }

    //this goes through all settings, given my party and all my parents to determine which end settings makes sense to be used by the app.
    public BiomeDictionary<Setting> GetEffectiveSettings(BiomeDictionary<Setting> _systemSettings, BiomeDictionary<Party> _parties)
    {
      //set up collection where we will do everything
      BiomeDictionary<Setting> effectiveSetings = new BiomeDictionary<Setting>();
      // The alternative index on SettingTypeGuid lets each setting type be held once, so the first
      // one added wins: user, then own party, then ancestors, then system.
      System.Reflection.PropertyInfo info = typeof(Setting).GetProperty("SettingTypeGuid");
      effectiveSetings.AlternativeGuidIndexProperty = info;

      //first add my direct settings - these take priority over everything else
      foreach (Setting setting in DirectSettings.Values)
      {
        // Skips a later setting of a type already taken from a higher-priority source.
        if (!effectiveSetings.ContainsAlternativeKey(setting.SettingTypeGuid))
        {
          effectiveSetings.Add(setting);
        }
      }

      //put my partyguid into a temporary variable which I'll loop through to get all parties
      var partyGuid = PartyGuid;
      bool partyRootReached = false;
      //then loop through all my parties and parent parties
      while (!partyRootReached)
      {
        //I need to check to see if the party is in the collection passed into the routine - it should be, but just in case
        if (_parties.ContainsKey(partyGuid))
        {
          Party party = _parties[partyGuid];
          foreach (Setting setting in party.DirectSettings.Values)
          {
            if (!effectiveSetings.ContainsAlternativeKey(setting.SettingTypeGuid))
            {
              effectiveSetings.Add(setting);
            }
          }

          // Stops at a party with no parent or one that names itself as parent; a longer cycle
          // between parties would loop forever.
          if (!party.ParentPartyGuid.HasValue || partyGuid == party.ParentPartyGuid.Value)
          {
            partyRootReached = true;
          }
          else
          {
            partyGuid = party.ParentPartyGuid.Value;
          }
        }
        else
        {
          // A party missing from the passed collection ends the walk, so its ancestors' settings
          // are never applied.
          partyRootReached = true;
        }
      }

      //finally, add all the system settings
      foreach (Setting setting in _systemSettings.Values)
      {
        if (!effectiveSetings.ContainsAlternativeKey(setting.SettingTypeGuid))
        {
          effectiveSetings.Add(setting);
        }
      }

      return effectiveSetings;
    }

    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("SequenceNumber", SequenceNumber);
      queuedObject.Add("EmailAddress", EmailAddress);
      queuedObject.Add("Username", Username);
      queuedObject.Add("StartDateTime", StartDateTime);
      queuedObject.Add("EndDateTime", EndDateTime);
      queuedObject.Add("Note", Note);
      queuedObject.Add("MustChangePassword", MustChangePassword);
      queuedObject.Add("SaasManagerAccount", SaasManagerAccount);
      queuedObject.AddDictionary<Setting>("DirectSettings", DirectSettings);
      queuedObject.AddDictionary<Query>("UserQueries", UserQueries);
      queuedObject.AddDictionary<string, string>("Identifiers", Identifiers);

      return queuedObject;
    }

    public override void LoadFromQueuedObject(QueuedObject queuedObject)
    {
      base.LoadFromQueuedObject(queuedObject);
      SequenceNumber = queuedObject.GetInt("SequenceNumber");
      Username = queuedObject.GetString("Username");
      EmailAddress = queuedObject.GetString("EmailAddress");
      // Accounts with no username fall back to the email address.
      if (String.IsNullOrEmpty(Username)) Username = EmailAddress;
      StartDateTime = queuedObject.GetDate("StartDateTime");

      EndDateTime = queuedObject.GetDate("EndDateTime");
      Note = queuedObject.GetString("Note");
      MustChangePassword = queuedObject.GetBool("MustChangePassword");
      SaasManagerAccount = queuedObject.GetBool("SaasManagerAccount");
      DirectSettings = queuedObject.GetDictionary<Setting>("DirectSettings");
      // Missing UserQueries or Identifiers keys leave usable collections instead of failing, so
      // older queued data still loads.
      if (queuedObject.ContainsKey("UserQueries"))
        UserQueries = queuedObject.GetDictionary<Query>("UserQueries");

      // Identifiers is always non-null after a load, which GetPin and SetPin rely on.
      Identifiers = queuedObject.ContainsKey("Identifiers") ? queuedObject.GetDictionary<string, string>("Identifiers") : new Dictionary<string, string>();
    }

    #endregion IQueueSerializable Members
    /// <summary>
    /// Returns an empty string, not null, when no PIN is stored.
    /// </summary>
    public string GetPin()
    {
      if (Identifiers.ContainsKey("Pin"))
      {
        return Identifiers["Pin"];
      }
      return string.Empty;
    }

    /// <summary>
    /// Adds the PIN or overwrites an existing one.
    /// </summary>
    public void SetPin(string _pin)
    {
      if (Identifiers.ContainsKey("Pin"))
      {
        Identifiers["Pin"] = _pin;
      }
      else
      {
        Identifiers.Add("Pin", _pin);
      }
    }

    /// <summary>
    /// Parts are joined with a leading space, so a "None" or empty prefix leaves a leading space,
    /// e.g. " Ann Lee".
    /// </summary>
    public string GetFullName()
    {
      // Establish our return value.
      string returnValue = "";

      // If our prefix is not none, then we just add it.
      if (this.NamePrefix != "None")
      {
        returnValue = this.NamePrefix;
      }

      // Update the return value with the given name.
      if (this.GivenName != "")
      {
        returnValue = returnValue + " " + this.GivenName;
      }

      // Update the return value with the middle name.
      if (this.MiddleName != "")
      {
        returnValue = returnValue + " " + this.MiddleName;
      }

      // Update the return value with the last name.
      if (this.FamilyName != "")
      {
        returnValue = returnValue + " " + this.FamilyName;
      }

      if (!String.IsNullOrEmpty(this.NameSuffix))
      {
        returnValue = returnValue + " " + this.NameSuffix;
      }

      // Return our value.
      return returnValue;
    }

    /// <summary>
    /// Produces "Prefix Family, Given Middle"; the middle name is only added when a given name
    /// exists, e.g. "Lee, Ann Marie".
    /// </summary>
    public string GetFullNameReverse()
    {
      // Establish our return value.
      string returnValue = "";

      // If our prefix is not none, then we just add it.
      if (this.NamePrefix != "None" && !String.IsNullOrEmpty(this.NamePrefix))
      {
        returnValue = this.NamePrefix;
      }

      if (!String.IsNullOrEmpty(this.FamilyName))
      {
        returnValue += (returnValue.Length > 0 ? " " : "") + this.FamilyName;
      }

      if (!String.IsNullOrEmpty(this.GivenName))
      {
        returnValue = returnValue + ", " + this.GivenName;
        if (!String.IsNullOrEmpty(this.MiddleName))
        {
          returnValue = returnValue + " " + this.MiddleName;
        }
      }

      // Return our value.
      return returnValue;
    }
  }
}
