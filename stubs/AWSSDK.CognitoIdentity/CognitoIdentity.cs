// Stand-in for AWSSDK.CognitoIdentity (CognitoAWSCredentials, AmazonCognitoIdentityClient, GetIdRequest/Response): no identity pool can be reached here, so every identity or credentials request is refused.
namespace Amazon.CognitoIdentity
{
    using System;
    using System.Collections.Generic;
    using System.Net;

    using Amazon.CognitoIdentity.Model;
    using Amazon.Runtime;

    internal static class CognitoRefusal
    {
        internal static AmazonServiceException Refuse()
        {
            return new AmazonServiceException("The Cognito identity service is not available here; sign-in refused.",
                ErrorType.Sender, "NotAuthorizedException", null, HttpStatusCode.BadRequest);
        }
    }

    /// <summary>Credentials that come from an identity pool for the logins added to it.</summary>
    public class CognitoAWSCredentials : AWSCredentials
    {
        readonly Dictionary<string, string> m_logins = new Dictionary<string, string>();

        public CognitoAWSCredentials(string _identityPoolId, RegionEndpoint _region)
        {
            IdentityPoolId = _identityPoolId;
            Region = _region;
        }

        public string IdentityPoolId { get; private set; }

        public RegionEndpoint Region { get; private set; }

        public void AddLogin(string _providerName, string _token)
        {
            m_logins[_providerName] = _token;
        }

        /// <summary>
        /// Always throws a sender error here, whereas the SDK class asks the identity pool for an
        /// identity id.
        /// </summary>
        public string GetIdentityId()
        {
            throw CognitoRefusal.Refuse();
        }

        public override ImmutableCredentials GetCredentials()
        {
            throw CognitoRefusal.Refuse();
        }
    }

    public class AmazonCognitoIdentityClient : IDisposable
    {
        public AmazonCognitoIdentityClient(AWSCredentials _credentials, RegionEndpoint _region)
        {
        }

        /// <summary>
        /// Throws without contacting any service, unlike the SDK client, whose GetId sends the
        /// request to Cognito.
        /// </summary>
        public GetIdResponse GetId(GetIdRequest _request)
        {
            throw CognitoRefusal.Refuse();
        }

        public void Dispose()
        {
        }
    }
}

namespace Amazon.CognitoIdentity.Model
{
    using System.Collections.Generic;

    public class GetIdRequest
    {
        public string IdentityPoolId { get; set; }

        public Dictionary<string, string> Logins { get; set; }
    }

    public class GetIdResponse
    {
        public string IdentityId { get; set; }
    }
}
