/*
 * A generic WinForms user control that hosts data-entry controls of type T inside an AndOrListBox
 * and grows as entries are added. The constructors create T instances, optionally initialise them
 * from an argument, a data provider or each condition in a collection, and add them to the list
 * box as AND or OR boxes. Pressing OR appends another T and enlarges both the list box and this
 * control by the height the list box reports. Pressing AND only raises AndClicked. When a child
 * raises Removing, it is taken out of the list box and the list, and the removal is passed up
 * through this control's own Removing and Removed events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Interfaces;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.Interfaces;
using DevExpress.XtraEditors;
using NorreRex.UI.InterfaceLayer.Common;
using NorreRex.Constants;

namespace NorreRex.UI.InterfaceLayer.AndOr
{
    /// <summary>
    /// Allows for use of an AND/OR box that can be used for data entry.
    /// </summary>
    /// <typeparam name="T">Dataentry control, example: InactivateCenterSelector</typeparam>
    public partial class AndOrInteriorBox<T> : XtraUserControl, IRemovable 
        where T : Control, Common.IInitialize, new()
    {
        #region Class Attributes
        #region Private
        /// <summary>
        /// Kept from the constructors so that entries added later by the OR button can be
        /// initialised with the same object.
        /// </summary>
        private object m_dataEntryArgument = null;
        #endregion
        #endregion

        #region Events
        public event EventHandler AndClicked;
        #endregion

        #region Interface Controls
        /// <summary>
        /// The T entries recorded by the constructors that take arguments and by the OR button. A
        /// child's Removing event also drops the child from here.
        /// </summary>
        public List<T> InteriorControls
        {
            get { return m_interiorControls; }
        }
        private List<T> m_interiorControls = new List<T>();
        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// Creates the form that allows for the display of controls in their custom designed and
        /// displayed AND/OR control boxes
        /// </summary>
        public AndOrInteriorBox()
        {
            InitializeComponent();
            T _dataEntry = new T();
            _dataEntry.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            SetUpRemovable(_dataEntry);

            andOrListBox1.AddOrBox(_dataEntry);
        }

        #region Set ups
        private void SetUpRemovable(T dataEntry)
        {
            // Only children implementing IRemovable get a Removing subscription. Other T types
            // stay in place once added.
            if (dataEntry is Interfaces.IRemovable)
            {
                IRemovable removable = dataEntry as Interfaces.IRemovable;

                removable.Removable = true;
                removable.Removing += new HandledEventHandler(removable_Removing);
            }
        }
        private void removable_Removing(object sender, HandledEventArgs e)
        {
            andOrListBox1.RemoveControl(sender as Control);
            m_interiorControls.Remove(sender as T);

            // Only after the child is gone does this box ask its own listeners. If none of them
            // set Handled, Removed is raised for this whole box.
            if (Removable && Removing != null)
            {
                HandledEventArgs handledEventArgs = new HandledEventArgs();
                Removing(this, handledEventArgs);
                if (!handledEventArgs.Handled)
                    OnRemoved();
            }
        }
        #endregion
        /// <summary>
        /// Creates the form that allows for the display of controls in their custom designed and
        /// displayed AND/OR control boxes
        /// </summary>
        public AndOrInteriorBox(BooleanOperators _operator, object _object, IClientDataProvider _dataProvider)
        {
            InitializeComponent();
            m_dataEntryArgument = _object;
            T _dataEntry = new T();
            _dataEntry.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            _dataEntry.Initialize(_object, _dataProvider);
            SetUpRemovable(_dataEntry);

            m_interiorControls.Add(_dataEntry);

            // An operator other than And or Or leaves the new entry unattached to the list box,
            // although it is still recorded in m_interiorControls.
            switch (_operator)
            {
                case BooleanOperators.And:
                    andOrListBox1.AddAndBox(_dataEntry);
                    break;
                case BooleanOperators.Or:
                    andOrListBox1.AddOrBox(_dataEntry);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Creates the form that allows for the display of controls in their custom designed and
        /// displayed AND/OR control boxes
        /// </summary>
        public AndOrInteriorBox(BooleanOperators _operator, 
                                object _object, 
                                IClientDataProvider _dataProvider,
                                ConditionCollection _conditionCollection)
        {
            InitializeComponent();
            m_dataEntryArgument = _object;
            bool wasAdded = false;
            foreach (NorreRex.Interfaces.ICondition item in _conditionCollection)
            {
                T _dataEntry = new T();

                _dataEntry.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                
                SetUpRemovable(_dataEntry);
                // Each condition gets its own T, initialised with that condition, so one entry
                // appears per item and an empty collection adds none.
                _dataEntry.Initialize(_object, _dataProvider, item);
                m_interiorControls.Add(_dataEntry);

                int addedHeight = 0;
                switch (_operator)
                {
                    case BooleanOperators.And:
                        addedHeight = andOrListBox1.AddAndBox(_dataEntry);
                        break;
                    case BooleanOperators.Or:
                        addedHeight = andOrListBox1.AddOrBox(_dataEntry);
                        break;
                    default:
                        break;
                }
                
                // The first entry fits in the designer size, so growth starts from the second.
                // With three conditions each reporting 30 pixels, the list box and this control
                // grow by 60.
                if (wasAdded)
                {
                    andOrListBox1.Size = new Size(andOrListBox1.Width,
                                                    andOrListBox1.Height + addedHeight);
                    this.Height = this.Height + addedHeight;
                }
                wasAdded = true;
            }
        }
        #endregion
        #region Private Interface Methods

        #region Button Clicks
        private void cmdAddOr_Click(object sender, EventArgs e)
        {
            T _dataEntry = new T();
            _dataEntry.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            SetUpRemovable(_dataEntry);
            // Without a stored argument, as after the parameterless constructor, the new entry is
            // left uninitialised.
            if (m_dataEntryArgument != null)
                _dataEntry.Initialize(m_dataEntryArgument);

            m_interiorControls.Add(_dataEntry);

            int addedHeight = andOrListBox1.AddOrBox(_dataEntry);
            // The list box and this control grow by the same amount, so the buttons anchored to
            // the bottom stay below the new entry.
            andOrListBox1.Size = new Size(andOrListBox1.Width, 
                                            andOrListBox1.Height + addedHeight);
            this.Height = this.Height + addedHeight;
        }
        private void cmdAnd_Click(object sender, EventArgs e)
        {
            // The AND button adds nothing here. Whoever handles AndClicked decides what an AND
            // does.
            OnAndClick();
        }
        #endregion

        #region Event Raisers
        private void OnAndClick()
        {
            if (AndClicked != null)
                AndClicked(this, new EventArgs());
        }
        #endregion

        #endregion
        #region Event Handlers
        public bool Removable
        {
            get
            {
                // Removability is read from the inner list box, which the designer initialises to
                // true.
                if (andOrListBox1.Removable)
                    return true;
                return false;
            }
            set { /*nothing since this hits the underlying containers already */ }
        }

        public event EventHandler Removed;
        public event HandledEventHandler Removing;

        private void OnRemoved()
        {
            if (Removed != null)
                Removed(this, new EventArgs());
        }
        #endregion
    }
}
