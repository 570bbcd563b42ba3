/*
 * Carries the credentials of a login through an identity provider: a provider prefix, a provider
 * token, an identity id and an OpenID token. The base credential members are answered from these
 * fields. The identity id serves as display name, the provider token as database unlock key and
 * the prefix as login provider. The four fields round-trip through QueuedObject under their own
 * names, and Copy builds a new instance with the same base and provider values.
 */
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    public class CognitoValidationCredentials : AbstractValidationCredentials
    {
        public string LoginProviderPrefix { get; set; }
        public string LoginProviderToken { get; set; }
        public string IdentityId { get; set; }
        public string OpenIdToken { get; set; }

        public override string DisplayName => IdentityId;
        public override string DatabaseUnlockKey => LoginProviderToken;
        public override string LoginProvider => LoginProviderPrefix;

        /// <summary>
        /// The provider token doubles as the password, so a password change replaces it and with it
        /// the database unlock key.
        /// </summary>
        public override void UpdatePassword(string _password)
        {
            LoginProviderToken = _password;
        }
        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("LoginProviderPrefix", LoginProviderPrefix);
            qo.Add("LoginProviderToken",  LoginProviderToken);
            qo.Add("IdentityId",          IdentityId);
            qo.Add("OpenIdToken",         OpenIdToken);
            return qo;
        }
        public override void LoadFromQueuedObject(QueuedObject _qo)
        {
            base.LoadFromQueuedObject(_qo);
            LoginProviderPrefix = _qo.GetString("LoginProviderPrefix");
            LoginProviderToken  = _qo.GetString("LoginProviderToken");
            IdentityId          = _qo.GetString("IdentityId");
            OpenIdToken         = _qo.GetString("OpenIdToken");
        }
        /// <summary>
        /// Fills a new instance with the three base values DBPassword, ClientName and
        /// ConnectedLoginSystemUser, plus all four provider fields.
        /// </summary>
        public override AbstractValidationCredentials Copy()
        {
            return new CognitoValidationCredentials
            {
                DBPassword              = DBPassword,
                ClientName              = ClientName,
                ConnectedLoginSystemUser = ConnectedLoginSystemUser,
                LoginProviderPrefix     = LoginProviderPrefix,
                LoginProviderToken      = LoginProviderToken,
                IdentityId              = IdentityId,
                OpenIdToken             = OpenIdToken
            };
        }
    }
}
