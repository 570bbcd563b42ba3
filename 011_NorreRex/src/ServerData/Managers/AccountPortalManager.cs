/*
 * Reads and writes account-portal records (accounts, users and document usage) in DynamoDB through
 * the object-persistence DynamoDBContext. The constructor loads the environment name, credentials
 * and region from system info. Each table name is a format string taking the environment, so every
 * operation sets OverrideTableName on a new DynamoDBOperationConfig. Single saves go out at once,
 * while PersistDocUsageInBatch queues usages in one shared batch that is sent only when
 * CommitBatches runs. The read methods log any exception and return null instead of throwing, and
 * the instance owns its Dynamo client and context, so it must be disposed.
 */
namespace NorreRex.ServerData.Managers
{
    using Amazon;
    using Amazon.Runtime;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Amazon.DynamoDBv2;
    using Amazon.DynamoDBv2.DataModel;

    using NorreRex.Helpers;

    using NorreRex.Objects;
    using NorreRex.Enums;
    public class AccountPortalManager : AbstractManager, IDisposable
    {
        /// <summary>
        /// With environment "prod" the tables become "prod_Account", "prod_User" and
        /// "prod_DocInstanceUsage".
        /// </summary>
        private const string ACCOUNT_TABLE_NAME = "{0}_Account";
        private const string USER_TABLE_NAME = "{0}_User";
        private const string DOC_USAGE_TABLE_NAME = "{0}_DocInstanceUsage";

        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private IBatchWrite<APDocInstanceUsage> m_docBatch;

        /**
         * DynamoDB .NET Documentation Here:
         * http://aws.amazon.com/sdkfornet/ 
         * https://github.com/aws/aws-sdk-net
         * https://github.com/aws/aws-sdk-php/tree/master/src/Aws/DynamoDb
         * http://aws.amazon.com/dynamodb/ **/


        private AmazonDynamoDBClient m_dynamo;
        /// <summary>
        /// Wraps m_dynamo, which is why Dispose releases it before the client.
        /// </summary>
        private DynamoDBContext m_context;

        /// <summary>
        /// Read once in the constructor; unlike the three AWS values it is not part of the
        /// missing-value check.
        /// </summary>
        private string m_environment;

        private string AccountTableName => string.Format(ACCOUNT_TABLE_NAME, m_environment);

        private string UserTableName => string.Format(USER_TABLE_NAME, m_environment);

        private string DocUsageTableName => string.Format(DOC_USAGE_TABLE_NAME, m_environment);

        /// <summary>
        /// Makes Dispose idempotent, so a second call does nothing.
        /// </summary>
        private bool m_bDisposed = false;

        #region constructors

        public AccountPortalManager(NorreRex.Database.Configuration.DatabaseConfig _dbConfig)
            : base(_dbConfig)
        {
            SystemManager systemManager = new SystemManager(_dbConfig);
            BiomeSystem system = systemManager.GetSystem();
            // The system guid from GetSystem keys every sys-info lookup that follows.
            m_environment = systemManager.GetSysInfoString(system.Guid, GuidConstants.SYS_INFO_AP_ENVIRONMENT);
            string accessKey = systemManager.GetSysInfoString(system.Guid, GuidConstants.SYS_INFO_S3_ACCESS_KEY);
            string secretKey = systemManager.GetSysInfoString(system.Guid, GuidConstants.SYS_INFO_S3_SECRET_KEY);
            string s3Region = systemManager.GetSysInfoString(system.Guid, GuidConstants.SYS_INFO_S3_REGION);

            // Check AWS reference for valid secret/access key
            if (string.IsNullOrEmpty(accessKey) || string.IsNullOrEmpty(secretKey) || string.IsNullOrEmpty(s3Region))
                throw new Exception("One or more values for the Amazon Dynamo config are missing");

            // GetBySystemName expects a region system name such as "us-east-1".
            m_dynamo = new AmazonDynamoDBClient(accessKey, secretKey, RegionEndpoint.GetBySystemName(s3Region));
            m_context = new DynamoDBContext(m_dynamo);
        }

        #endregion

        #region public methods

        public void PersistAccount(APAccount _account)
        {
            DynamoDBOperationConfig config = new DynamoDBOperationConfig();
            config.OverrideTableName = AccountTableName;
            // The write is sent at once; the config only redirects the class's mapped table to the
            // environment's table.
            m_context.Save(_account, config);
        }

        public void PersistUser(APUser _user)
        {
            DynamoDBOperationConfig config = new DynamoDBOperationConfig();
            config.OverrideTableName = UserTableName;
            m_context.Save(_user, config);
        }

        public void PersistDocUsage(APDocInstanceUsage _usage)
        {
            DynamoDBOperationConfig config = new DynamoDBOperationConfig();
            config.OverrideTableName = DocUsageTableName;
            m_context.Save(_usage, config);
        }

        /// <summary>
        /// The batch is created on the first call and reused until CommitBatches; its table name is
        /// fixed when it is created.
        /// </summary>
        public void PersistDocUsageInBatch(APDocInstanceUsage _usage)
        {
            if (m_docBatch == null)
            {
                DynamoDBOperationConfig config = new DynamoDBOperationConfig();
                config.OverrideTableName = DocUsageTableName;

                m_docBatch = m_context.CreateBatchWrite<APDocInstanceUsage>(config);
            }
            // Nothing is sent here. Dispose does not commit, so items queued without a later
            // CommitBatches call are never written.
            m_docBatch.AddPutItem(_usage);
        }

        public void CommitBatches()
        {
            if (m_docBatch != null)
            {
                // If Execute throws, m_docBatch is not cleared and the queued items stay for a
                // later commit; on success the reset lets the next call start a fresh batch.
                m_docBatch.Execute();
                m_docBatch = null;
            }
        }

        public IEnumerable<APAccount> GetAllAccounts()
        {
            try
            {
                DynamoDBOperationConfig config = new DynamoDBOperationConfig();
                config.OverrideTableName = AccountTableName;
                // An empty condition list means the scan matches every item in the table.
                return m_context.Scan<APAccount>(new List<ScanCondition>(), config);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to load DynamoDB data in GetAllAccounts.");
                TraceFileHelper.Exception(ex);
                return null;
            }
        }
        public APAccount GetAccount(string _accountGuid)
        {
            try
            {
                DynamoDBOperationConfig config = new DynamoDBOperationConfig();
                config.OverrideTableName = AccountTableName;
                // Loads by hash key; an absent item and a caught failure both reach the caller as
                // null.
                return m_context.Load<APAccount>(_accountGuid, config);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to load DynamoDB data in GetAccount.");
                TraceFileHelper.Exception(ex);
                return null;
            }
        }

        public APUser GetUser(string _identifier)
        {
            try
            {
                DynamoDBOperationConfig config = new DynamoDBOperationConfig();
                config.OverrideTableName = UserTableName;
                return m_context.Load<APUser>(_identifier, config);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to load DynamoDB data in GetUser.");
                TraceFileHelper.Exception(ex);
                return null;
            }
        }

        public IEnumerable<APUser> GetAccountUsers(APAccount _account)
        {
            // A null account, a null user list and an empty user list all return null, not an
            // empty sequence.
            if (_account == null || _account.Users == null || !_account.Users.Any())
            {
                return null;
            }

            try
            {
                DynamoDBOperationConfig config = new DynamoDBOperationConfig();
                config.OverrideTableName = UserTableName;
                IBatchGet<APUser> batchGet = m_context.CreateBatchGet<APUser>(config);

                foreach (APAccount.AccountUser accountUser in _account.Users)
                {
                    // One key per account user; ExternalIdentifier is used as the User table key.
                    batchGet.AddKey(accountUser.ExternalIdentifier);
                }

                m_context.ExecuteBatchGet(batchGet);

                return batchGet.Results;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to load DynamoDB data in GetAccountUsers.");
                TraceFileHelper.Exception(ex);
                return null;
            }
        }


        /// <summary>
        /// Always fetches the owner. It adds each other user who has the given vertical or is an
        /// admin, skipping pending invites when _bIgnorePendingInvites is true. All keys go out in
        /// one batch get.
        /// </summary>
        public IEnumerable<APUser> GetAccountVerticalUsers(APAccount _account, APAccount.AccountVertical _vertical, bool _bIgnorePendingInvites = true)
        {
            if (_account == null || string.IsNullOrEmpty(_account.OwnerIdentifier))
            {
                return null;
            }

            try
            {
                DynamoDBOperationConfig config = new DynamoDBOperationConfig();
                config.OverrideTableName = UserTableName;
                IBatchGet<APUser> batchGet = m_context.CreateBatchGet<APUser>(config);
                batchGet.AddKey(_account.OwnerIdentifier);   // Always need the owner object

                if (_account.Users != null)
                {
                    foreach (APAccount.AccountUser user in _account.Users)
                    {
                        // A non-admin without this vertical is skipped, while an admin is kept
                        // even without it.
                        APAccount.AccountUserVertical accountUserVertical = user.GetVertical(_vertical.Guid);
                        if (accountUserVertical == null && !user.Admin)
                            continue;

                        // A non-empty InviteIdentifier marks an invite that has not been accepted.
                        if (_bIgnorePendingInvites && !string.IsNullOrEmpty(user.InviteIdentifier)) // this is a pending invite
                            continue;

                        // Compared without regard to case, so "ABC" and "abc" both count as the
                        // owner and the key is not added twice.
                        if (string.Compare(user.ExternalIdentifier, _account.OwnerIdentifier, true) != 0) // Owner was already added - no need to add again
                            batchGet.AddKey(user.ExternalIdentifier);
                    }
                }

                m_context.ExecuteBatchGet(batchGet);

                return batchGet.Results;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to load DynamoDB data in GetAccountUsers.");
                TraceFileHelper.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Releases the context before the client it wraps and nulls both, so any method called
        /// after disposal fails on the null context.
        /// </summary>
        public void Dispose()
        {
            if (m_bDisposed == false)
            {
                m_bDisposed = true;
                if (m_context != null)
                {
                    m_context.Dispose();
                    m_context = null;
                }
                if (m_dynamo != null)
                {
                    m_dynamo.Dispose();
                    m_dynamo = null;
                }
            }
        }
        #endregion
    }
}
