/*
 * Validation outcome codes. Unknown holds zero, so a default value reads as Unknown rather than
 * Success, which is one. Members are listed out of numeric order, with 18 and 19 placed after
 * zero.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum ValidationResult
    {
        Success = 1,
        Failure = 2,
        NoConnection = 3,
        FailureCachedCredentialsDoNotMatch = 4,
        FailedDueToException = 5,
        FailedUnableToDiscoverURL = 6,
        NoAppAccess = 7,
        FailedDueToBadVersion = 8,
        FailedDueToNoCache = 9,
        FailedNoClient = 10,
        UserNotFound = 11,
        InvalidClient = 12,
        InvalidCredentials = 13,
        ContractExpired = 14,
        AuthenticationCallFailed = 15,
        LicenseMeteringEnforced = 16,
        PermissionDenied = 17,


        Unknown = 0,
        ValidationSyncInProgress = 18,
        NotLoggedIn = 19,
    }
}
