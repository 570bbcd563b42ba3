/*
 * Runs a login through AppCommAgent and logs the outcome. It never throws to the caller: a null
 * agent maps to DatabaseNotFound and any exception maps to FailedDueToException. It also assembles
 * validation credentials from cookies and reports the app version, OS version and device
 * description as strings.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.RestAgents;

namespace NorreRex.Helpers
{
	public static class LoginHelper
	{
		/// <summary>
		/// GetCallingAssembly returns the version of the assembly that called this method, not the
		/// version of this helper's own assembly.
		/// </summary>
		public static string GetVersion()
		{
			return System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString();
		}

		public static LoginResult login(AppCommAgent _agent)
		{
            try
            {
                if (_agent != null)
				{
					TraceFileHelper.Verbose("Attempting Login");
                    LoginResult _loginResult = _agent.Login();
                    if (_loginResult == LoginResult.Success)
					{
						TraceFileHelper.Verbose("Login successful");
					}
					else
					{
						TraceFileHelper.Verbose("Login failed");
					}
                    return _loginResult;
				}
				else
				{
					// Reports the failure to the trace listeners before returning a result.
					Trace.Assert(false, "Agent is null");
                    return LoginResult.DatabaseNotFound;
				}
			}
			catch (Exception _e)
			{
                TraceFileHelper.Exception(_e);
                return LoginResult.FailedDueToException;
			}
		}

		/// <summary>
		/// A later cookie with the same name overwrites an earlier one. All four values must be
		/// non-empty; otherwise, including for an empty sequence, the result is null.
		/// </summary>
		public static CognitoValidationCredentials GetCognitoValidationCredentials(IEnumerable<System.Net.Cookie> _cookies)
		{
			CognitoValidationCredentials retVal = new CognitoValidationCredentials();

			foreach(System.Net.Cookie cookie in _cookies)
			{
				if (cookie.Name == "user")
					retVal.IdentityId = cookie.Value;
	
				if (cookie.Name == "token")
					retVal.OpenIdToken = cookie.Value;

				if (cookie.Name == "provider")
					retVal.LoginProviderPrefix = cookie.Value;

				if (cookie.Name == "providerToken")
					retVal.LoginProviderToken = cookie.Value;
			}

			if (string.IsNullOrEmpty(retVal.IdentityId) == false && string.IsNullOrEmpty(retVal.OpenIdToken) == false && string.IsNullOrEmpty(retVal.LoginProviderPrefix) == false && string.IsNullOrEmpty(retVal.LoginProviderToken) == false)
				return retVal;

			return null;
		}
		#region Android Specific Methods

		public static string GetOSVersion()
		{
			//Add Some interpretation as to what is running (OS Version)
			string info = @"Android " + Android.OS.Build.VERSION.Codename + @" " + Android.OS.Build.VERSION.Release;
			return info;
		}

		public static string GetDeviceDescription()
		{
			//Add Some interpretation as to what is running (Device)
			return Android.OS.Build.Manufacturer + @" - " + Android.OS.Build.Model;
		}
		#endregion
	}
}
