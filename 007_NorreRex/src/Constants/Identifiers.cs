/*
 * Named identifier strings, where DebrisTracker and Invoices hold values that differ from their
 * constant names.
 */
namespace NorreRex.Constants
{
    public static class Identifiers
    {
        public const string DebrisTracker = "DistanceCalculation";
        public const string PolicyImport = "PolicyImport";
        public const string IronTracker = "IronTracker";
        public const string Invoices = "InvoiceUpdate";
    }
}
