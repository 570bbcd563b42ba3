/*
 * Fills company and user pickers on the login screen, backed by either an autocomplete box or a
 * spinner, from a list of login clients that each carry their own users. Each public entry point
 * takes or builds a string ArrayAdapter for the control, clears and refills it through the shared
 * company and user adapter helpers, and only then assigns it back to the control and sets the text
 * or selection. Picking a company by name yields that company's user list, which then feeds the
 * user picker. A separate helper writes the current user's full name into a label.
 */
using Android.Widget;
using Android.Views;
using System;
using NorreRex.UI.PresentationLayer;
using NorreRex.Local.Objects;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.Application;
using static NorreRex.UI.InterfaceLayer.Dialogs.BiomeMessageDialog;
using NorreRex.Constants;
using Java.Lang;
using Android.Support.V4.App;
using NorreRex.UI.InterfaceLayer;
using ZXing.Mobile;
using Android.Gms.Common;
using Android.Content;
using Android.Locations;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.SlippyMap;
using JavaException = Java.Lang.Exception;

namespace DalviTor.PresentationLayer
{
	public static class plLoginPopulator
	{
		/// <summary>
		/// The company step returns the matched company's users, or an empty list when nothing
		/// matches, and that list is what the user box is filled from.
		/// </summary>
		public static void PopulateCompanyAndUser(List<LoginClient> _companies, BiomeAutoComplete _companyAuto, string _company, BiomeAutoComplete _userAuto, string _user)
		{
			List<LoginSystemUser> users;
			users = PopulateCompanyAuto(_companies, _companyAuto, _company);
			if (users != null)
				PopulateUserAuto(_userAuto, users, _user);

		}

		private static List<LoginSystemUser> PopulateCompanyAuto(List<LoginClient> _companies, BiomeAutoComplete _companyAuto, string _selectedCompany)
		{
			ArrayAdapter<string> Adapter;
			Adapter = GetAdapter(_companyAuto);
			int SelectedIndex = 0;
			// SelectedIndex is filled in by the helper, but the autocomplete shows the selection
			// through its text rather than an index, so the value is not used here.
			List<LoginSystemUser> users = PopulateCompanyAdapter(Adapter, _companies, _selectedCompany, ref SelectedIndex);
			// The adapter is assigned only after it is filled, because a newly built adapter is
			// not attached to the control until this line.
			_companyAuto.Adapter = Adapter;
			_companyAuto.Text = _selectedCompany;
			return users;
		}

		public static void PopulateUserAuto(BiomeAutoComplete _autoCompleteTextView, List<LoginSystemUser> _users, string _selectedUser)
		{
			ArrayAdapter<string> Adapter;

			Adapter = GetAdapter(_autoCompleteTextView);
			PopulateUserAdapter(Adapter, _users, _selectedUser);
			_autoCompleteTextView.Adapter = Adapter;

			_autoCompleteTextView.Text = _selectedUser;
		}

		public static void PopulateCompanyAndUser(List<LoginClient> _companies, Spinner _companySpinner, string _company, Spinner _userSpinner, string _user)
		{
			List<LoginSystemUser> users;

			users = PopulateCompanySpinner(_companies, _companySpinner, _company);
			if (users == null)
				PopulateUserSpinner(_userSpinner, users, _user);
		}

		private static List<LoginSystemUser> PopulateCompanySpinner(List<LoginClient> _companies, Spinner _companySpinner, string _selectedCompany)
		{
			ArrayAdapter<string> Adapter;
			Adapter = GetAdapter(_companySpinner);
			int SelectedIndex = 0;
			// SelectedIndex stays 0 when no company name matches, so the spinner then falls back
			// to the first entry.
			List<LoginSystemUser> users = PopulateCompanyAdapter(Adapter, _companies, _selectedCompany, ref SelectedIndex);
			_companySpinner.Adapter = Adapter;
			_companySpinner.SetSelection(SelectedIndex);
			return users;
		}

		public static void PopulateUserSpinner(List<LoginClient> _companies, int _selectedCompanyIndex, Spinner _userSpinner)
		{
			// The incoming index is one higher than the list position, so index 1 maps to
			// _companies[0], and 0 or any out-of-range value clears the user spinner instead.
			_selectedCompanyIndex--;
			if (_selectedCompanyIndex < _companies.Count && _selectedCompanyIndex >= 0)
				PopulateUserSpinner(_userSpinner, _companies[_selectedCompanyIndex].LoginSystemUsers, "");
			else
				GetAdapter(_userSpinner).Clear();
		}

		private static void PopulateUserSpinner(Spinner _userSpinner, List<LoginSystemUser> _users, string _selectedUser)
		{
			ArrayAdapter<string> Adapter;
			Adapter = GetAdapter(_userSpinner);
			// The selection is reset to the first row before the list is replaced, then moved to
			// the matched user once the new adapter is in place.
			_userSpinner.SetSelection(0);
			int SelectedUser = PopulateUserAdapter(Adapter, _users, _selectedUser);
			_userSpinner.Adapter = Adapter;
			_userSpinner.SetSelection(SelectedUser);
		}

		public static void AddNewCompany(Spinner _companySpinner, string _company, Spinner _userSpinner)
		{
			GetAdapter(_companySpinner).Add(_company);
			// Count - 1 is the row that was just appended, so the new company becomes the selected
			// one, and the user list is cleared because it belonged to the previous company.
			_companySpinner.SetSelection(_companySpinner.Count - 1);
			GetAdapter(_userSpinner).Clear();
		}

		public static void AddNewUser(Spinner _userSpinner, string _user)
		{
			GetAdapter(_userSpinner).Add(_user);
			_userSpinner.SetSelection(_userSpinner.Count - 1);
		}

		/// <summary>
		/// Names are compared case-insensitively through ToUpper, so a selected name of "beta"
		/// picks "Beta" in ["Acme", "Beta"] and sets selectedIndex to 1. If there are no companies,
		/// a null list or no match, the adapter ends up empty or unmatched and a new empty user
		/// list is returned.
		/// </summary>
		private static List<LoginSystemUser> PopulateCompanyAdapter(ArrayAdapter<string> Adapter, List<LoginClient> _companies, string _selectedCompany, ref int selectedIndex)
		{
			Adapter.Clear();
			List<LoginSystemUser> users = new List<LoginSystemUser>();
			int index = 0;
			if (_companies != null)
			{
				foreach (LoginClient _client in _companies)
				{
					Adapter.Add(_client.Name);
					if (_selectedCompany != null && _client.Name.ToUpper() == _selectedCompany.ToUpper())
					{
						selectedIndex = index;
						// users is the client's own list rather than a copy, so the reordering
						// below changes LoginSystemUsers for every later reader too.
						users = _client.LoginSystemUsers;
						//Keep Latest user on initial drop down
						LoginSystemUser eSelectedUser = users.FirstOrDefault(x => x.Latest == true);
						if(eSelectedUser != null)
						{   //Remove Latest user and put it on top of Adapter
							// The first user flagged Latest is moved to position 0, so it sits at
							// the top of the user drop-down.
							users.Remove(eSelectedUser);
							users.Insert(0, eSelectedUser);
						}
					}
					index++;
				}
			}
			return users;
		}

		private static ArrayAdapter<string> GetAdapter(BiomeAutoComplete _autoComplete)
		{
			// An adapter already attached to the control is reused, so refilling it updates the
			// control in place.
			if (_autoComplete.Adapter != null)
				return _autoComplete.Adapter as ArrayAdapter<string>;
			
			ArrayAdapter<string> Adapter;
			Adapter = new ArrayAdapter<string>(_autoComplete.Context, Android.Resource.Layout.SimpleListItem1);
			Adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleListItem1);
			return Adapter;
		}

		private static ArrayAdapter<string> GetAdapter(Spinner _spinner)
		{
			if (_spinner.Adapter != null)
				return _spinner.Adapter as ArrayAdapter<string>;

			ArrayAdapter<string> Adapter;
			Adapter = new ArrayAdapter<string>(_spinner.Context, Android.Resource.Layout.SimpleSpinnerItem);
			Adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			return Adapter;
		}

		private static int PopulateUserAdapter(ArrayAdapter<string> Adapter, List<LoginSystemUser> _users, string _selectedUser)
		{
			Adapter.Clear();
			int user = 0;
			int index = 0;
			if (_users != null)
			{
				foreach (LoginSystemUser _user in _users)
				{
					Adapter.Add(_user.UserName);
					// An empty selected name takes on the first user's name, so the first row is
					// chosen; otherwise the last user whose name matches case-insensitively wins,
					// and the result is 0 when nothing matches.
					if (_selectedUser == string.Empty)
						_selectedUser = _user.UserName;

					if (_user.UserName.ToUpper() == _selectedUser.ToUpper())
						user = index;

					index++;
				}
			}
			return user;
		}

		public static void PopulateUserName(TextView _lbl)
		{
			if (plLogin.CurrentUser != null)
			{
				// Name parts are appended to whatever text the label already holds, each one
				// joined by a space; a prefix of "None" is skipped.
				if (plLogin.CurrentUser.NamePrefix != "None")
					_lbl.Text = plLogin.CurrentUser.NamePrefix;
				if (plLogin.CurrentUser.GivenName != "")
					_lbl.Text = _lbl.Text + " " + plLogin.CurrentUser.GivenName;
				if (plLogin.CurrentUser.MiddleName != "")
					_lbl.Text = _lbl.Text + " " + plLogin.CurrentUser.MiddleName;
				if (plLogin.CurrentUser.FamilyName != "")
					_lbl.Text = _lbl.Text + " " + plLogin.CurrentUser.FamilyName;
				if (!string.IsNullOrEmpty(plLogin.CurrentUser.NameSuffix))
					_lbl.Text = _lbl.Text + " " + plLogin.CurrentUser.NameSuffix;
			}
			// Long names are cut off with an ellipsis at the end, whether or not a current user
			// exists.
			_lbl.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
		}


	}
}
