/*
 * Changes, verifies and validates user passwords against the server and keeps the local password
 * cache in step. Both ChangePassword overloads send the new password through an AppCommAgent and,
 * only on PasswordChangedToServer, update local credentials, log in again and rewrite the cached
 * password through updateCachedPassword. VerifyPassword logs in with a given password and, on
 * success, caches it along with the user fetched from the server. IsPasswordStringValid checks a
 * password against a regular expression taken from a setting value. Exceptions are logged and
 * reported as PasswordResult.Failure.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.RestAgents;


namespace NorreRex.Helpers
{
    public static class PasswordChangeHelper
    {
        /// <summary>
        /// Changes the current user's password using a new agent built from _validationInfo,
        /// logging in first because the agent is fresh.
        /// </summary>
        public static PasswordResult ChangePassword(ValidationInfo _validationInfo, string _password)
        {
            try
            {
                AppCommAgent agent = new AppCommAgent(_validationInfo);
                TraceFileHelper.Verbose("Sending Password to server.");

                // Without credentials there is no user to change, so control falls through to
                // Failure.
                if (_validationInfo.Credentials != null)
                {
                    agent.Login();

                    //Change the password on the server for the currentUser
                    PasswordResult result = agent.ChangeSystemUserPassword(_validationInfo.Credentials.CurrentUserGuid, _password);

                    // Any other server result is returned unchanged and leaves the local
                    // credentials and cache as they were.
                    if (result == PasswordResult.PasswordChangedToServer)
                    {
                        _validationInfo.Credentials.UpdatePassword(_password);

                        // relogin to cache passwords
                        agent.Login();

                        // Runs after the re-login so the cache is rewritten with the cache
                        // password the agent holds after that login.
                        updateCachedPassword(agent, _validationInfo.Credentials.CurrentUserGuid, _password);

                        if (_validationInfo.Credentials.ConnectedLoginSystemUser != null)
                            _validationInfo.Credentials.ConnectedLoginSystemUser.MustChangePassword = false;
                    }

                    return result;
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception("Exception while changing password.");
                TraceFileHelper.Exception(e);
            }

            return PasswordResult.Failure;
        }

        /// <summary>
        /// Changes any user's password over the controller's existing agent. Local state is updated
        /// only when that user is the one currently cached as logged in.
        /// </summary>
        public static PasswordResult ChangePassword(MobileCoreController mcc, SystemUser currentUser, string password)
        {
            try
            {
                if (mcc == null || currentUser == null)
                {
                    return PasswordResult.Failure;
                }

                if (!mcc.IsLoggedInToServer)
                {
                    return PasswordResult.Failure;
                }

                AppCommAgent appCommAgent = mcc.AppCommAgent;
                if (appCommAgent == null)
                {
                    return PasswordResult.Failure;
                }

                TraceFileHelper.Verbose("Sending Password to server.");

                PasswordResult result = appCommAgent.ChangeSystemUserPassword(currentUser.Guid, password);
                //Update the mcc & static app variable to reflect the current password.
                if (result == PasswordResult.PasswordChangedToServer && currentUser.Guid == mcc.MemoryCachedObjects.CurrentSystemUser.Guid)
                {
                    // Local credentials are replaced before the re-login and cache rewrite, then
                    // the user is re-cached with MustChangePassword cleared.
                    mcc.SetUserAndPassword(currentUser, password);

                    appCommAgent.Login();
                    updateCachedPassword(appCommAgent, currentUser.Guid, password);

                    currentUser.MustChangePassword = false;
                    mcc.PartyManager.Cache(currentUser);
                }

                return result;
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception("Exception while changing password.");
                TraceFileHelper.Exception(e);
            }

            return PasswordResult.Failure;
        }

        public static PasswordResult ChangeCognitoCredentials(MobileCoreController mcc, string _token)
        {
            return PasswordResult.Failure;
        }

        /// <summary>
        /// Tests _password against the combination of _settingValue and hard coded requirements
        /// </summary>
        /// <param name="_password"></param>
        /// <returns>The PasswordResult as to why it is returning false</returns>
        public static PasswordResult IsPasswordStringValid(object _settingValue, string _password, bool _throwException = false)
        {
            // Returns Allow or PasswordFailsMinRequirements. Example: setting ".{8,}" with "abc"
            // fails. With no setting, "abc" is allowed and only an empty password fails.
            PasswordResult passwordResult = PasswordResult.Allow;

            // Only the platform's newline sequence is removed, so the setting may be stored across
            // several lines.
            if (_settingValue != null && !String.IsNullOrEmpty(_settingValue.ToString()))
            {
                // remove newlines First
                string pRegEx = _settingValue.ToString().Replace(System.Environment.NewLine, "");

                try
                {
                    // IsMatch succeeds on a match anywhere in the password unless the expression
                    // is anchored with ^ and $.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(_password, pRegEx))
                    {
                        passwordResult = PasswordResult.PasswordFailsMinRequirements;
                    }
                }
                catch (Exception e)
                {
                    // Catches an invalid expression, and a null password, which IsMatch rejects.
                    // Callers choose between an exception and a plain failure result.
                    if (_throwException)
                        throw e;

                    TraceFileHelper.Verbose("Invalid Password Regular Expression");
                    passwordResult = PasswordResult.PasswordFailsMinRequirements;
                }
            }
            else if (String.IsNullOrEmpty(_password))
            {
                passwordResult = PasswordResult.PasswordFailsMinRequirements;
            }

            return passwordResult;
        }

        /// <summary>
        /// Writes the new password for the user into the local login store, keyed by the agent's
        /// current cache password. The old cache passwords returned alongside it are not used, and
        /// the LoginManager is disposed on exit.
        /// </summary>
        private static void updateCachedPassword(AppCommAgent _agent, Guid currentUserGuid, string password)
        {
            using (LoginManager mgr = new LoginManager())
            {
                Dictionary<Guid, string> oldCachePasswords;
                string localCachePassword = _agent.GetCachePassword(out oldCachePasswords);
                mgr.ChangeUsersPassword(currentUserGuid, password, localCachePassword);
            }
        }

        /// <summary>
        /// Sends the password to the server, NO ASSUMTIONS ARE MADE
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        /// 
        public static PasswordResult VerifyPassword(MobileCoreController mcc, SystemUser currentUser, string password, string _versionNum)
        {
            try
            {
                if (mcc == null || currentUser == null)
                {
                    return PasswordResult.Failure;
                }

                if (!mcc.Connection.isConnected)
                {
                    return PasswordResult.Failure;
                }

                AppCommAgent appCommAgent = mcc.AppCommAgent;

                // The password is tried by a real login rather than a comparison. Only
                // LoginResult.Success updates anything locally.
                appCommAgent.UpdateUsersPassword(password);

                LoginResult result = appCommAgent.Login();

                if (result == LoginResult.Success)
                {
                    #region cache the password
                    updateCachedPassword(appCommAgent, currentUser.Guid, password);
                    #endregion //cache the password

                    SystemUser ldLocalUserInfo = appCommAgent.GetCurrentSystemUser();

                    // Persists the server's copy of the user, not currentUser, under its
                    // PartyGuid.
                    mcc.DataCacheManager.Persist(BiomeObjectTypeID.SystemUser, ldLocalUserInfo, ldLocalUserInfo.PartyGuid);

                    mcc.SetUserAndPassword(ldLocalUserInfo, password);

                    mcc.UpdateConnectionStatus(false);

                    return PasswordResult.Success;
                }
                else if (result == LoginResult.Failure)
                {
                    // Failure means rejected credentials; every other login result is reported as
                    // a connection error.
                    return PasswordResult.PasswordIncorrect;
                }
                else
                {
                    return PasswordResult.ConnectionError;
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception("Exception while verifying password.");
                TraceFileHelper.Exception(e);
            }

            return PasswordResult.Failure;
        }
    }
}
