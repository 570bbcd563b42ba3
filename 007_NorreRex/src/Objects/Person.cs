/*
 * Holds a person's party link and name parts, and builds two display forms of the full name from
 * those parts through Join, which drops empty parts. Its GetQueuedObject and LoadFromQueuedObject
 * add the person keys to whatever the base class writes and reads, using the same key strings on
 * both sides.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// A named person belonging to a party (base of SystemUser).
    /// </summary>
    [Serializable]
    public abstract class Person : AbstractNamedObject
    {
        protected Person()
            : base()
        {
        }

        public Guid PartyGuid { get; set; }
        public Guid RootPartyGuid { get; set; }
        public string GivenName { get; set; }
        public string FamilyName { get; set; }
        public string MiddleName { get; set; }
        public string NamePrefix { get; set; }
        public string NameSuffix { get; set; }
        public string JobTitle { get; set; }

        /// <summary>
        /// Family name first: "Prefix Family, Given Middle Suffix" (empty parts left out).
        /// </summary>
        public string FullName
        {
            // Example: prefix "Dr", family "Smith", given "Ann", suffix "Jr" gives "Dr Smith" plus
            // "," joined with "Ann Jr", so "Dr Smith, Ann Jr". With no given and no middle name
            // the comma is left out: "Dr Smith Jr".
            get { return Join(Join(NamePrefix, FamilyName) + (String.IsNullOrEmpty(GivenName) && String.IsNullOrEmpty(MiddleName) ? "" : ","), Join(Join(GivenName, MiddleName), NameSuffix)).TrimEnd(','); }
        }

        /// <summary>
        /// Given name first: "Prefix Given Middle Family Suffix" (empty parts left out).
        /// </summary>
        public string FullNameFirstLast
        {
            // Example: "Dr", "Ann", no middle name, "Smith", "Jr" gives Join("Dr Ann", "Smith")
            // and then "Dr Ann Smith Jr".
            get { return Join(Join(Join(NamePrefix, GivenName), Join(MiddleName, FamilyName)), NameSuffix); }
        }

        /// <summary>
        /// Never returns null: two empty or null parts give the empty string, and one empty part
        /// gives the other one unchanged, so there is no doubled or dangling space.
        /// </summary>
        private static string Join(string _a, string _b)
        {
            if (String.IsNullOrEmpty(_a)) return _b ?? String.Empty;
            if (String.IsNullOrEmpty(_b)) return _a;
            return _a + " " + _b;
        }

        public override QueuedObject GetQueuedObject()
        {
            // Unlike the concrete types, this method sets no type name itself; the record carries
            // whatever name the base class writes.
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.Add("PartyGuid", PartyGuid);
            queuedObject.Add("RootPartyGuid", RootPartyGuid);
            queuedObject.Add("GivenName", GivenName);
            queuedObject.Add("FamilyName", FamilyName);
            queuedObject.Add("MiddleName", MiddleName);
            queuedObject.Add("NamePrefix", NamePrefix);
            queuedObject.Add("NameSuffix", NameSuffix);
            queuedObject.Add("JobTitle", JobTitle);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            PartyGuid = _queuedObject.GetGuid("PartyGuid");
            RootPartyGuid = _queuedObject.GetGuid("RootPartyGuid");
            GivenName = _queuedObject.GetString("GivenName");
            FamilyName = _queuedObject.GetString("FamilyName");
            MiddleName = _queuedObject.GetString("MiddleName");
            NamePrefix = _queuedObject.GetString("NamePrefix");
            NameSuffix = _queuedObject.GetString("NameSuffix");
            JobTitle = _queuedObject.GetString("JobTitle");
        }
    }
}
