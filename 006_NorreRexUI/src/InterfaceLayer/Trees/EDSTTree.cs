/*
 * Builds a Telerik tree of an enterprise client, its parties and their system users, and decides
 * which drag-and-drop moves it allows. loadClient and LoadSystemUsers each clear the tree and put
 * one EnterpriseNode at the root. loadClient then nests parties under their parent party through
 * getPartyTree. LoadSystemUsers instead lists users flat, in the order of the keys from
 * GetSystemUsersNameAndEmail, and both paths place users through LoadSystemUsersByParty. A party
 * whose role is switched off is kept as a ghost node when recursivePartyExist finds a shown-role
 * party beneath it, and is hidden otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorreRex.Helpers;
using NorreRex.Objects;
using static NorreRex.UI.Constants.Trees;
using NorreRex.UI.ControlLayer.EventArgs;
using NorreRex.UI.ControlLayer.Factories;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.EDSTTree;
using Telerik.WinControls.UI;
using Party = NorreRex.Objects.Party;

namespace NorreRex.UI.InterfaceLayer.Trees
{
    /// <summary>
    /// Tree shown in a ghost or non-ghost state; CurrentState is never assigned here and is read
    /// only by isValidDrop, so the caller must set it.
    /// </summary>
    public class EdstTree : AbstractTree
    {
        #region Member Variables

        /// <summary>
        /// Tree state :  Ghost or nonghost
        /// </summary>
        public State CurrentState;
        #endregion

        #region Constructor

        public EdstTree()
        {
        }
        #endregion

        #region Load

        /// <summary>
        /// Rebuilds the whole tree for client c. bDep, bCust and bVend choose which party roles are
        /// shown, the SU flags whose users are shown, and bRootSU the client's own users;
        /// bViewInactive lets inactive parties and users through.
        /// </summary>
        public void loadClient(Client c, List<NorreRex.Objects.Party> pList, List<SystemUser> suList, bool bViewInactive, bool bDep, bool bCust, bool bVend, bool bDepSU, bool bCustSU, bool bVendSU, bool bRootSU)
        {
            //Load enterprise here
            this.Nodes.Clear();

            EnterpriseNode enode = new EnterpriseNode(c);
            this.Nodes.Add(enode);

            //Add enterprise system users

            if (bRootSU)
            {
                // The client's own users go directly under the enterprise node in sequence order,
                // and SaaS manager accounts are skipped.
                foreach (SystemUser su in ListHelper.GetListSortedBySequence<NorreRex.Objects.SystemUser>(suList)) //loop through enterprise system users
                {
                    if (su.PartyGuid == c.Guid && !su.SaasManagerAccount)
                        if (su.Active || bViewInactive)
                        {

                            SystUserNode usern = new SystUserNode(su, c);
                            enode.Nodes.Add(usern);
                            // Users are not drop targets, unlike party nodes, which get AllowDrop
                            // true.
                            usern.AllowDrop = false;
                        }
                }
            }

            // Parties are added after the client's users, so they appear below them; the client's
            // Guid roots the party hierarchy.
            this.getPartyTree<Client>(enode, pList, suList, bViewInactive, bDep, bCust, bVend, bDepSU, bCustSU, bVendSU);
            enode.ExpandAll();
        }

        /// <summary>
        /// Flat view: each shown user sits directly under the enterprise node, ordered by family
        /// name plus user name, descending when radioReverse is set.
        /// </summary>
        public void LoadSystemUsers(Client c, List<NorreRex.Objects.Party> pList, List<SystemUser> suList, bool bViewInactive,
                                               bool chkShowDepUsers, bool chkShowCustUsers, bool chkShowVendUsers, bool radioReverse)
        {
            this.Nodes.Clear();

            EnterpriseNode enode = new EnterpriseNode(c);
            this.Nodes.Add(enode);

            string[] sortingString = this.GetSystemUsersNameAndEmail(c, pList, suList, bViewInactive, chkShowDepUsers, chkShowCustUsers, chkShowVendUsers, radioReverse);

            // A null result means the client has no users of its own, and then no users are listed
            // at all, not even those of departments, customers or vendors.
            if (sortingString != null)
                this.LoadSystemUsersByParty(enode, pList, suList, sortingString, bViewInactive);
            enode.ExpandAll();
        }
        //Builds the sort keys (family name + user name) of the users of the shown parties
        public string[] GetSystemUsersNameAndEmail(Party _party, List<Party> _parties, List<SystemUser> _users, bool bViewInactive,
                                               bool chkShowDepUsers, bool chkShowCustUsers, bool chkShowVendUsers, bool radioReverse)
        {
            // The null check counts every user of _party, including inactive users and SaaS
            // manager accounts; the keys themselves come only from the parties in _parties.
            var enterpriseUsers = from user in _users.ToArray()
                                  where user.PartyGuid == _party.Guid
                                  select user;
            if (!enterpriseUsers.Any()) return null;

            ArrayList sortingList = new ArrayList();
            foreach (Party p in _parties.ToArray())
            {
                List<SystemUser> suList = _users.FindAll(s => s.PartyGuid == p.Guid && (s.Active || bViewInactive) && !s.SaasManagerAccount);
                // A party adds keys only if the flag for its role is set and it is active or
                // inactive ones are viewed; parties of any other role add none.
                if ((p.PartyRole == NorreRex.Enums.PartyRole.Department && chkShowDepUsers != false && (p.Active || bViewInactive)) ||
                    (p.PartyRole == NorreRex.Enums.PartyRole.Customer && (p.Active || bViewInactive) && chkShowCustUsers != false) ||
                    (p.PartyRole == NorreRex.Enums.PartyRole.Vendor && (p.Active || bViewInactive) && chkShowVendUsers != false))
                {
                    foreach (NorreRex.Objects.SystemUser user in suList)
                    {
                        string st = string.Empty;
                        StringBuilder sb = new StringBuilder(st);
                        sb.Append(user.FamilyName);
                        sb.Append(user.Username);
                        sortingList.Add(sb.ToString());
                    }
                }
            }
            // ArrayList.Sort uses the default string comparer. For example, keys "Smithjo" and
            // "Adamsli" come out as Adamsli, Smithjo, or reversed when radioReverse is set.
            sortingList.Sort();
            if (radioReverse)
                sortingList.Reverse();

            return (string[])sortingList.ToArray(typeof(string));
        }

        /// <summary>
        /// Adds one SystUserNode per match, in key order. Each key is compared, ignoring case,
        /// against every user's FamilyName plus Username, so a user appears under every key equal
        /// to its own.
        /// </summary>
        public void LoadSystemUsersByParty(AbstractNode _node, List<Party> pList, List<SystemUser> suList, string[] sortingString, bool bViewInactive)
        {
            for (int j = 0; j < sortingString.Length; j++)
            {
                foreach (SystemUser su in suList)
                {
                    string st = string.Empty;
                    StringBuilder sb = new StringBuilder(st);
                    sb.Append(su.FamilyName);
                    sb.Append(su.Username);
                    if (string.Compare(sb.ToString(), sortingString[j], true) == 0 && !su.SaasManagerAccount)
                    {
                        if (su.Active || bViewInactive)
                        {
                            // This lookup drops users whose party is not in pList and supplies the
                            // party the node is built with.
                            foreach (Party p in pList)
                            {
                                if (su.PartyGuid == p.Guid)
                                {
                                    SystUserNode usern = new SystUserNode(su, p);
                                    _node.Nodes.Add(usern);
                                    usern.AllowDrop = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the shown children of parentNode depth-first, each followed by its users and then
        /// its own children.
        /// </summary>
        private void getPartyTree<T>(GenericNode<T> parentNode, List<Party> pList, List<SystemUser> suList, bool bViewInactive
                                                             , bool bDep, bool bCust, bool bVend, bool bDepSU, bool bCustSU, bool bVendSU) where T : AbstractObject
        {
            // Children are visited in sequence order and renumbered 1, 2, 3 among the shown ones,
            // and the new number is written back to the Party object. For example, shown siblings
            // with sequence 2, 5, 9 become 1, 2, 3, and hidden inactive siblings use up no number.
            int seq = 1;
            List<Party> localList = ListHelper.GetListSortedBySequence<Party>(pList).ToList();

            foreach (Party p in localList)
            {
                if (p.ParentPartyGuid == parentNode.InternalObject.Guid)
                {
                    if (p.Active || bViewInactive)
                    {
                        if (p.SequenceNumber != seq)
                            p.SequenceNumber = seq;

                        seq++;

                        PartyNode pn = NodeFactory.createNode(p);
                        pn.SequenceNumber = p.SequenceNumber;
                        parentNode.Nodes.Add(pn);
                        pn.AllowDrop = true;

                        // A party of a switched-off role still gets a node. It becomes a ghost if
                        // a shown-role descendant exists, which keeps that descendant's path to
                        // the root, and is hidden otherwise; its children are still walked below
                        // it.
                        if ((!bDep && p.PartyRole == NorreRex.Enums.PartyRole.Department)
                            || (!bCust && p.PartyRole == NorreRex.Enums.PartyRole.Customer)
                            || (!bVend && p.PartyRole == NorreRex.Enums.PartyRole.Vendor))
                        {
                            if (recursivePartyExist(pn, pList, bDep, bCust, bVend))
                                pn.isGhost = true;
                            else
                                pn.Visible = false;
                        }

                        List<Party> tempList = new List<Party>();
                        tempList.Add(p);
                        // Users are loaded per party with the SU flags and are never reversed. The
                        // one-item list limits the keys to p's users, and null comes back when p
                        // has no users.
                        string[] sortingString = this.GetSystemUsersNameAndEmail(p, tempList, suList, bViewInactive, bDepSU, bCustSU, bVendSU, false);
                        if (sortingString != null)
                        {
                            LoadSystemUsersByParty(pn, tempList, suList, sortingString, bViewInactive);
                        }

                        // Recursion passes the full unsorted pList, and each level sorts it again.
                        this.getPartyTree(pn, pList, suList, bViewInactive, bDep, bCust, bVend, bDepSU, bCustSU, bVendSU);
                    }
                }
            }
        }

        /// <summary>
        /// Searches below parentNode for a party whose role is shown, walking only through parties
        /// of hidden roles. A child of a shown role returns true, and any other child is searched
        /// recursively. The branch taken depends on the node type NodeFactory.createNode returns.
        /// Active is not looked at, and the nodes built here serve only the type tests and are
        /// never added to the tree.
        /// </summary>
        private bool recursivePartyExist(PartyNode parentNode, List<Party> pList, bool bDep, bool bCust, bool bVend)
        {
            bool bExists = false;

            if (parentNode == null)
                return bExists;

            foreach (Party p in pList)
            {
                if (p.ParentPartyGuid == parentNode.InternalObject.Guid)
                {
                    if (parentNode is DepartmentNode && !bDep)
                    {
                        if ((p.PartyRole == NorreRex.Enums.PartyRole.Customer && bCust != false) ||
                            (p.PartyRole == NorreRex.Enums.PartyRole.Vendor && bVend != false))
                        {
                            bExists = true;
                            return bExists;
                        }
                        PartyNode pn = NodeFactory.createNode(p);
                        bool d = recursivePartyExist(pn, pList, bDep, bCust, bVend);
                        if (d)
                            return true;
                    }
                    else if (parentNode is CustomerNode && !bCust)
                    {
                        if ((p.PartyRole == NorreRex.Enums.PartyRole.Department && bDep != false) ||
                            (p.PartyRole == NorreRex.Enums.PartyRole.Vendor && bVend != false))
                        {
                            bExists = true;
                            return bExists;
                        }
                        PartyNode pn = NodeFactory.createNode(p);
                        bool c = recursivePartyExist(pn, pList, bDep, bCust, bVend);
                        if (c)
                            return true;
                    }
                    else if (parentNode is VendorNode && !bVend)
                    {
                        if ((p.PartyRole == NorreRex.Enums.PartyRole.Department && bDep != false) ||
                            (p.PartyRole == NorreRex.Enums.PartyRole.Customer && bCust != false))
                        {
                            bExists = true;
                            return bExists;
                        }
                        PartyNode pn = NodeFactory.createNode(p);
                        bool v = recursivePartyExist(pn, pList, bDep, bCust, bVend);
                        if (v)
                            return true;
                    }
                }
            }
            return bExists;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// A disabled target always refuses. In the ghost state every drop is refused; in the
        /// non-ghost state only a client dropped onto a client is refused.
        /// </summary>
        public override bool isValidDrop(RadTreeViewDragCancelEventArgs e)
        {
            if (!e.TargetNode.Enabled)
                return false;

            if (CurrentState == State.NonGhost)
            {
                if (e.Node is ClientNode && e.TargetNode is ClientNode)
                    return false;
                else
                    return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Form Components
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // this
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FullRowSelect = true;
            this.LineColor = System.Drawing.Color.Gray;
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
