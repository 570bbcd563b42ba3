/*
 * String constants for client names, account property keys and enterprise reference fields. Being
 * const, each value is copied at compile time into any assembly that reads it, so changing one
 * means rebuilding those callers.
 */
namespace NorreRex.Constants
{
    public static class AccountPortalConstants
    {
        //Clients
        public const string CLIENT_CRM = "ME CRM";
        /// <summary>
        /// The value begins with CLIENT_CRM's value, so a prefix match on that constant also
        /// matches this one.
        /// </summary>
        public const string CLIENT_CRM_LOGINS = "ME CRM Logins";
        public const string CLIENT_ACCOUNT = "CUSTOMER_ACCOUNT";

        //client account properties
        public const string ACCOUNT_ACTIVE = "ACTIVE";
        public const string ACCOUNT_USERNAME = "USERNAME";
        public const string ACCOUNT_PHONE = "PHONE";
        public const string ACCOUNT_ADDRESS1 = "ADDRESS_1";
        public const string ACCOUNT_ADDRESS2 = "ADDRESS_2";
        public const string ACCOUNT_COMPANY_NAME = "COMPANY_NAME";
        public const string ACCOUNT_GIVEN_NAME = "GIVEN_NAME";
        public const string ACCOUNT_MIDDLE_NAME = "MIDDLE_NAME";
        public const string ACCOUNT_FAMILY_NAME = "FAMILY_NAME";
        /// <summary>
        /// The word order in the value is the reverse of the constant name, and ACCOUNT_SUFFIX_NAME
        /// below does the same.
        /// </summary>
        public const string ACCOUNT_PREFIX_NAME = "NAME_PREFIX";
        public const string ACCOUNT_SUFFIX_NAME = "NAME_SUFFIX";
        public const string ACCOUNT_EMAIL = "EMAIL";
        public const string ACCOUNT_ADMIN = "ADMIN";
        public const string ACCOUNT_VERIFIED = "VERIFIED";
        public const string ACCOUNT_VERIFICATION_GUID = "VERIFICATION_GUID";
        public const string ACCOUNT_SEND_EMAIL = "SEND_EMAIL";
        public const string ACCOUNT_NOTE = "ACCOUNT_NOTE";

        public const string ENTERPRISE_REFERENCE = "ENTERPRISE_REFERENCE";
        public const string ENT_REF_GUID = "ENTERPRISE_GUID";
        /// <summary>
        /// Bare keys such as NAME and DESCRIPTION still differ from every other value in this
        /// class, so no two constants here share a string.
        /// </summary>
        public const string ENT_REF_NAME = "NAME";
        public const string ENT_REF_DESC = "DESCRIPTION";
        public const string ENT_REF_TEMPLATE = "TEMPLATE";
        public const string TEMPLATE_ENT_PREFIX = "_TEMPLATE_";
        public const string EMPTY_ENT_PREFIX = "_EMPTY_";
        public const string TEMP_PASS = "__TEMP!!";
        public const string DOC_TYPE_MODEL = "DOC_TYPE_MODEL_";
    }
}
