/*
 * Login outcome codes 0 to 13. Success comes in several variants (1, 2, 7 and 8), so test for each
 * of them rather than for Success alone.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum LoginResult
    {
        NotAttempted = 0,
        Success = 1,
        SuccessUsingCache = 2,
        Failure = 3,
        NoConnection = 4,
        FailureCachedCredentialsDoNotMatch = 5,
        FailedDueToException = 6,
        SuccessBadVersion = 7,
        SuccessNoCache = 8,
        InvalidNetworkSetting = 9,
        NonBiomeUser = 10,
        ContractExpired = 11,
        LicenseMeteringEnforced = 12,
        DatabaseNotFound = 13,
    }
}
