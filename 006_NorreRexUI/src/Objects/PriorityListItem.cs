/*
 * A priority list entry that carries display text and any data object, and raises add and edit
 * events that handlers can cancel. OnItemAdd hands subscribers a copy of the item and returns that
 * copy, or null if they cancel. OnItemEdit lets subscribers change the item in place and restores
 * the earlier values if they cancel.
 */
#region Using Directives

using System;
using NorreRex.UI.ControlLayer.EventArgs;
#endregion

namespace NorreRex.UI.Objects {
    [Serializable]
    public class PriorityListItem {
        #region Constructor
        public PriorityListItem() {
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// Guid is not copied, so the copy does not take on the source item's identity.
        /// </summary>
        public PriorityListItem(PriorityListItem _copyListItem) {
            Copy(_copyListItem);
        }
        #endregion

        #region Public Event(s)
        public event EventHandler<PriorityListItemEventArgs> ItemAdded;
        public event EventHandler<PriorityListItemEventArgs> ItemEdited;
        #endregion

        #region Private Method(s)
        /// <summary>
        /// Only references are assigned, so the copy shares the same handlers and data object;
        /// restoring from it resets which object is held, not changes made inside that object.
        /// </summary>
        private void Copy(PriorityListItem _copyListItem) {
            ItemEdited = _copyListItem.ItemEdited;
            ItemAdded = _copyListItem.ItemAdded;
            InternalObject = _copyListItem.InternalObject;
            DisplayText = _copyListItem.DisplayText;
        }
        #endregion

        #region Public Propert(ies)
        /// <summary>
        /// We're using this to uniquely identify the priority list item throughout the application
        /// </summary>
        public Guid Guid {
            get; set;
        }

        /// <summary>
        /// Returns if an object has been subscribed to the <see cref="ItemEdited"/> event
        /// </summary>
        public bool IsEditable {
            get {
                if (ItemEdited != null) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Display text of the item
        /// </summary>
        public string DisplayText {
            get; set;
        }

        /// <summary>
        /// The data-object which the priority list item carries
        /// </summary>
        public object InternalObject {
            get; set;
        }
        #endregion

        #region Public Method(s)
        public PriorityListItem OnItemAdd() {
            if (ItemAdded != null) {
                // Handlers fill in this new copy rather than the template item, so the template
                // stays as it was.
                PriorityListItem _newInstance = new PriorityListItem(this);
                PriorityListItemEventArgs _eventArgs = new PriorityListItemEventArgs(_newInstance);
                ItemAdded(this, _eventArgs);
                if (_eventArgs.Cancel) {
                    return null;
                }
                else {
                    return _newInstance;
                }
            }
            // With no subscribers, the caller gets this same instance back, not a copy.
            return this;
        }

        public PriorityListItem OnItemEdit() {
            if (ItemEdited != null) {
                // A snapshot is taken before handlers run so that a cancel can undo their edits.
                PriorityListItem _eventHostOldCopy = new PriorityListItem(this);
                PriorityListItemEventArgs _eventArgs = new PriorityListItemEventArgs(this);
                ItemEdited(this, _eventArgs);
                if (_eventArgs.Cancel) {
                    Copy(_eventHostOldCopy);
                    return this;
                }
            }
            // The same instance is returned whether the edit went ahead, was cancelled or had no
            // subscribers.
            return this;
        }

        public override string ToString() {
            return DisplayText;
        }
        #endregion
    }
}
