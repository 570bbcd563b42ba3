using System;

namespace NorreRex.Enums
{
    /// <summary>
    /// Represents the role a Party (an entity)
    /// </summary>
    /// <remarks>
    /// The application has hardcoded strings which are used to check the Role of the Party in places such as
    /// Managed Areas, Source Areas and ACTION LISTS etc... There is an internal naming convention that this
    /// enum appreciates:
    /// 
    /// "AppliesToDepartments" is true if the Party has the Role of Department
    /// "AppliesToVendors" is true if the Party has the Role of Vendor
    /// "AppliesToCustomers" is true if the Party has the Role of Customer
    /// "AppliesToClients" is true if the Party hasthe Role of Client
    /// 
    /// A Party can have more than one Role.
    /// </remarks>
    [Serializable]
    public enum PartyRole
    {
        /// <summary>
        /// This is not a Flags enum, so Client | Customer gives 3, which is Vendor. Several roles
        /// for one Party need a collection of values, not a bitwise combination.
        /// </summary>
        System = 0,
        Client = 1,
        Customer = 2,
        Vendor = 3,
        Department = 4,
        HumanContractor = 5,
        HumanConstruction = 6
    }
}
