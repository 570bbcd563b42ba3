/*
 * Keeps two searchable trees of all system users apart from Administrator entries, one holding
 * each user as "first last" and one as "last first", plus a traverser on each that follows the
 * search text as it changes. LoadUserSearchTree must run before UserSearchTextUpdated or
 * PopulateUserList, which use the traversers it creates. Each text change steps both traversers
 * forward, back, or resets them. It then refills the list with the first-name results followed by
 * unseen last-name results, capped at 100 rows. Static helpers turn a user Guid into a display
 * name through a static cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Resco.Controls.AdvancedList;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.UserSearching;

namespace NorreRex.UI.PresentationLayer
{
    public class plUsers : PresentationLayerBase
    {
        StringTree<StringGuidPair> m_trFirstNameTree;
        StringTree<StringGuidPair> m_trLastNameTree;

        StringTreeTraverser<StringGuidPair> m_travFirstName;
        StringTreeTraverser<StringGuidPair> m_travLastName;

        /// <summary>
        /// Static, so the user list is fetched on the first LoadUserSearchTree and reused by every
        /// instance afterwards.
        /// </summary>
        static List<QueryResult> m_lUserResults;

        /// <summary>
        /// Text from the previous update; starting empty lets the first typed character take the
        /// one-added path.
        /// </summary>
        string m_strPreviousText = "";

        #region Guid Search
        public void PopulateUserList(AdvancedList _alUsers)
        {
            _alUsers.DataRows.Clear();

            List<StringGuidPair> a_lOutputResults = new List<StringGuidPair>();
            // Keyed by display name, so a user found through both trees appears once; matching is
            // by name, not by Guid.
            Dictionary<string, StringGuidPair> a_dFirstNameDescriptions = new Dictionary<string, StringGuidPair>();
            if (m_travFirstName.CurrentNode != null)
            {
                foreach (StringGuidPair sgpCurrent in m_travFirstName.CurrentNode.Results)
                {
                    a_lOutputResults.Add(sgpCurrent);

                    this.PopulateUserListRow(_alUsers, sgpCurrent);

                    a_dFirstNameDescriptions[sgpCurrent.Description] = sgpCurrent;
                }
            }
            if (m_travLastName.CurrentNode != null)
            {
                foreach (StringGuidPair sgpCurrent in m_travLastName.CurrentNode.Results)
                {
                    if (!a_dFirstNameDescriptions.ContainsKey(sgpCurrent.Description))
                    {
                        a_lOutputResults.Add(sgpCurrent);

                        this.PopulateUserListRow(_alUsers, sgpCurrent);
                    }
                }
            }
        }

        private void PopulateUserListRow(AdvancedList _alUsers, StringGuidPair _sgpUser)
        {
            // Checked before each add, so the list stops at 100 rows while the loops keep running.
            if (_alUsers.DataRows.Count >= 100) return;

            string[] columnNames = new string[]
            {
                "PROPERTY_NAME",
                "PROPERTY_GUID"
            };
            object[] ob = new object[2];
            ob[0] = _sgpUser.Description;
            ob[1] = _sgpUser.Guid;
            // The mapping pairs PROPERTY_NAME with the description and PROPERTY_GUID with the
            // Guid, by position in ob.
            Resco.Controls.AdvancedList.Mapping map = new Resco.Controls.AdvancedList.Mapping(columnNames);
            Row row = new Row(0, 1, ob, map);
            _alUsers.DataRows.Add(row);


        }

        #endregion

        /// <summary>
        /// Loads a "global" user search tree so that the tree will be smaller and faster to navigate
        /// </summary>
        public void LoadUserSearchTree()
        {
            PartyManager party = Controllers.MobileCoreController.GetInstance().PartyManager;

            m_trFirstNameTree = new StringTree<StringGuidPair>(true);
            m_trLastNameTree = new StringTree<StringGuidPair>(true);

            List<StringGuidPair> a_sgpFirstNameResults = new List<StringGuidPair>();
            List<StringGuidPair> a_sgpLastNameResults = new List<StringGuidPair>();

            //This query result list will be static/cached
            if (m_lUserResults == null) m_lUserResults = party.GetAllSystemUsersAsQueryResults();

            QueryResult a_qrAdmin = null;
            foreach (QueryResult qrUser in m_lUserResults)
            {
                // Entries whose first or last descriptor is exactly Administrator go into neither
                // tree; a_qrAdmin keeps the last one seen.
                if (qrUser.ObjectDescriptor1 != "Administrator" && qrUser.ObjectDescriptor3 != "Administrator")
                {
                    // For Ann Lee, both entries display Ann Lee, but the first-name tree is
                    // searched by Ann Lee and the last-name tree by Lee Ann.
                    StringGuidPair sgpFirstNameResult = new StringGuidPair();
                    StringGuidPair sgpLastNameResult = new StringGuidPair();

                    sgpFirstNameResult.Description = qrUser.ObjectDescriptor1 + " " + qrUser.ObjectDescriptor3;
                    sgpFirstNameResult.String = sgpFirstNameResult.Description;
                    sgpFirstNameResult.Guid = qrUser.InternalObjectGuid;
                    sgpFirstNameResult.Result = qrUser;

                    a_sgpFirstNameResults.Add(sgpFirstNameResult);

                    sgpLastNameResult.Description = qrUser.ObjectDescriptor1 + " " + qrUser.ObjectDescriptor3;
                    sgpLastNameResult.String = qrUser.ObjectDescriptor3 + " " + qrUser.ObjectDescriptor1;
                    sgpLastNameResult.Guid = qrUser.InternalObjectGuid;
                    sgpLastNameResult.Result = qrUser;
                    a_sgpLastNameResults.Add(sgpLastNameResult);
                }
                else
                    a_qrAdmin = qrUser;
            }

            //We will not show the Administrator

            if (a_qrAdmin != null)
                m_lUserResults.Remove(a_qrAdmin);

            // New traversers are created after loading, so any earlier search position on the old
            // trees is dropped.
            m_trFirstNameTree.LoadTree(a_sgpFirstNameResults);
            m_trLastNameTree.LoadTree(a_sgpLastNameResults);

            m_travFirstName = m_trFirstNameTree.CreateTraverser();
            m_travLastName = m_trLastNameTree.CreateTraverser();
        }

        /// <summary>
        /// Shared by all callers; only users that were found are stored, so an unknown Guid is
        /// looked up again every time.
        /// </summary>
        private static BiomeDictionary<SystemUser> m_dicCachedUsers = new BiomeDictionary<SystemUser>();


        /// <summary>
        /// Retrieves the user from the controller, and concats the name properties, if those don't exist
        /// If the user is a saas account it returns "" because we don't want to show this in front of actual customers
        /// </summary>
        public static string GetUserFullName(Guid? _nUserGuid)
        {
            // A null or empty Guid returns null, while a Guid with no matching user returns an
            // empty string.
            if (NorreRex.Helpers.GuidHelper.IsNullOrEmpty(_nUserGuid)) return null;

            SystemUser a_suUser = null;

            if (m_dicCachedUsers.ContainsKey((Guid)_nUserGuid))
                a_suUser = m_dicCachedUsers[(Guid)_nUserGuid];
            else
            {
                PartyManager party = Controllers.MobileCoreController.GetInstance().PartyManager;
                a_suUser = party.GetSystemUser((Guid)_nUserGuid);
                if (a_suUser != null)
                    m_dicCachedUsers[(Guid)_nUserGuid] = a_suUser;
            }

            if (a_suUser != null)
                return GetUserFullName(a_suUser);

            return "";
        }

        //The actually appending of names
        public static string GetUserFullName(SystemUser _user)
        {
            //Don't show these users, they are scary
            if (_user.SaasManagerAccount) return "";

            // Joins whichever names are present, with a space only between two: Ann and Lee give
            // Ann Lee, only Lee gives Lee, and neither gives an empty string.
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(_user.GivenName))
                sb.Append(_user.GivenName);

            if (!string.IsNullOrEmpty(_user.FamilyName))
            {
                if (sb.Length > 0)
                    sb.Append(" ");
                sb.Append(_user.FamilyName);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Updates the search for users
        /// </summary>
        /// <param name="_strNewText">The updated list of search parameters</param>
        /// <param name="_alUsers">The List to add the results to</param>
        public void UserSearchTextUpdated(string _strNewText, AdvancedList _alUsers)
        {
            //Character Added
            if (_strNewText.Length == m_strPreviousText.Length + 1)
            {
                // A change is classed by length alone: text one character longer steps both
                // traversers with the text's final character.
                m_travFirstName.Next(_strNewText.Last());
                m_travLastName.Next(_strNewText.Last());

                PopulateUserList(_alUsers);
            } //Character Removed
            else if (_strNewText.Length == m_strPreviousText.Length - 1)
            {
                // When the depths differ, only the deeper traverser steps back and the shallower
                // one stays where it is.
                if (m_travFirstName.Depth == m_travLastName.Depth)
                {
                    m_travFirstName.Previous();
                    m_travLastName.Previous();
                }
                else if (m_travFirstName.Depth > m_travLastName.Depth)
                    m_travFirstName.Previous();
                else
                    m_travLastName.Previous();

                PopulateUserList(_alUsers);
            }
            else
            {
                // Any other change, such as a paste, clearing the text or a same-length edit,
                // repositions both traversers from the whole text.
                m_travFirstName.Reset(_strNewText);
                m_travLastName.Reset(_strNewText);

                PopulateUserList(_alUsers);
            }

            m_strPreviousText = _strNewText;
        }
    }
}
