/*
 * Switches between named panes with sliding animations, using the two-child ViewSwitcher as a
 * window onto a list of pane descriptors holding a name, type and parameter. A view is created
 * through the IPaneFactory when the first pane is added or a pane is navigated to, and m_nCurIndex
 * records its list position. Navigation removes the idle child, creates the target as the next
 * view, hands it its 1-based stack position and parameter, raises PaneChanged and lets the base
 * class switch. The outgoing view is disposed right after the switch in GoTo, or when the
 * in-animation ends in ShowNext and ShowPrevious.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Views.Animations;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Panes;
using System.Runtime.CompilerServices;
namespace NorreRex.UI.InterfaceLayer.SlidingPane
{
    public class SlidingPane : ViewSwitcher
    {
        /// <summary>
        /// The factory that builds pane instances by type and attaches them to this switcher.
        /// </summary>
        protected IPaneFactory m_PaneFactory;        
        /// <summary>
        /// Descriptors are kept in navigation order, and ShowNext and ShowPrevious wrap around this
        /// list.
        /// </summary>
        private List<PaneItem> m_lPanes;
        /// <summary>
        /// The index into m_lPanes of the pane most recently created by AddPaneToViews.
        /// </summary>
        private int m_nCurIndex;
        public int PaneCount { get { return m_lPanes.Count; } }

        /// <summary>
        /// The bounds check covers an empty list and an index left past the end after Remove
        /// shrinks the list; both cases return an empty string.
        /// </summary>
        public string CurrentPaneName { get {if ((m_lPanes.Count > 0) && (m_nCurIndex < m_lPanes.Count))
                return m_lPanes[m_nCurIndex].Name;
            return string.Empty; } }

        public delegate void PaneChangedEventHandler(string _name);
        public event PaneChangedEventHandler PaneChanged;

        /// <summary>
        /// ShowNext and ShowPrevious store the outgoing view here. The in-animation end handlers
        /// dispose it and clear the field.
        /// </summary>
        private View m_lastView;
        
        private TranslateAnimation m_NextAnimOut;
        private TranslateAnimation m_NextAnimIn;
        private TranslateAnimation m_PrevAnimIn;
        private TranslateAnimation m_PrevAnimOut;
        public PaneBase CurrentPane 
        {
            get
            {
                // Null when no child is showing or the shown child is not a PaneBase.
                return this.CurrentView as PaneBase;
            } 
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The current and next children are disposed after the base disposal has run.
            base.Dispose(disposing);
            if (this.CurrentView != null)
            {
                this.CurrentView.Dispose();
            }
            if (this.NextView != null)
            {
                this.NextView.Dispose();
            }
        }

        #region Constructors

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="context"></param>
        public SlidingPane(IPaneFactory _paneFactory, Context context)
            : base(context)
        {
            this.Initialize(_paneFactory);
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        public SlidingPane(IPaneFactory _paneFactory, Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            this.Initialize(_paneFactory);
        }

        #endregion

        /// <summary>
        /// Initialize
        /// </summary>
        void Initialize(IPaneFactory _paneFactory)
        {
            this.m_PaneFactory = _paneFactory;

            this.m_lPanes = new List<PaneItem>();

            // Next-in starts one own width to the right (X 1.0) and slides into place. Next-out
            // moves from 0 to -1 and leaves to the left, so forward navigation moves content
            // leftward.
            this.m_NextAnimIn = new TranslateAnimation(
                        Dimension.RelativeToSelf,
                        1.0f,
                        Dimension.RelativeToSelf,
                        0.0f,
                        Dimension.RelativeToSelf,
                        0.0f,
                        Dimension.RelativeToSelf,
                        0.0f);
            this.m_NextAnimIn.AnimationEnd += new EventHandler<Animation.AnimationEndEventArgs>(m_NextAnimIn_AnimationEnd);

            this.m_NextAnimOut = new TranslateAnimation(
                        Dimension.RelativeToSelf,
                        0.0f,
                        Dimension.RelativeToSelf,
                        -1.0f,
                        Dimension.RelativeToSelf,
                        0.0f,
                        Dimension.RelativeToSelf,
                        0.0f);
            this.m_NextAnimOut.AnimationEnd += new EventHandler<Animation.AnimationEndEventArgs>(m_NextAnimOut_AnimationEnd);

            this.m_NextAnimIn.Duration = 500;
            this.m_NextAnimOut.Duration = 500;

            // The previous animations mirror those: the incoming view enters from the left (X
            // -1.0) and the outgoing one leaves to the right.
            this.m_PrevAnimIn = new TranslateAnimation(
                        Dimension.RelativeToSelf,
                        -1.0f,
                        Dimension.RelativeToSelf,
                        0.0f,
                        Dimension.RelativeToSelf,
                        0.0f,
                        Dimension.RelativeToSelf,
                        0.0f);
            this.m_PrevAnimIn.AnimationEnd += new EventHandler<Animation.AnimationEndEventArgs>(m_PrevAnimIn_AnimationEnd);

            this.m_PrevAnimOut = new TranslateAnimation(
                        Dimension.RelativeToSelf,
                        0.0f,
                        Dimension.RelativeToSelf,
                        1.0f,
                        Dimension.RelativeToSelf,
                        0.0f,
                        Dimension.RelativeToSelf,
                        0.0f);
            this.m_PrevAnimOut.AnimationEnd += new EventHandler<Animation.AnimationEndEventArgs>(m_PrevAnimOut_AnimationEnd);

            this.m_PrevAnimIn.Duration = 500;
            this.m_PrevAnimOut.Duration = 500;

            // The forward pair is the default until ShowPrevious swaps in the backward pair.
            this.InAnimation = this.m_NextAnimIn;
            this.OutAnimation = this.m_NextAnimOut;
        }

        private void m_PrevAnimOut_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
        {
        }

        private void m_PrevAnimIn_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            // Disposal waits until the incoming slide ends, so the outgoing view is not torn down
            // mid-animation. Clearing the field prevents a second dispose.
            if (this.m_lastView != null)
            {
                this.RemoveExtraView(this.m_lastView);
                this.m_lastView = null;
            }
        }

        private void m_NextAnimOut_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
        {
        }

        private void m_NextAnimIn_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            if (this.m_lastView != null)
            {
                this.RemoveExtraView(this.m_lastView);
                this.m_lastView = null;
            }
        }

        private void OnPaneChanged(string _paneName)
        {
            if (this.PaneChanged != null)
            {
                this.PaneChanged(_paneName);
            }
        }
        
        /// <summary>
        /// PaneItem
        /// </summary>
        class PaneItem
        {
            public string    Name            { get; set; }
            public Type      Type            {get; set;}                                                    
            public object    Parameter       {get; set;}
        }

        /// <summary>
        /// AddPane
        /// </summary>
        /// <param name="_type"></param>
        /// <param name="_name"></param>
        /// <param name="_param"></param>
        public void AddPane(Type _type, string _name, object _param)
        {
            // Names already present are ignored. This check compares names exactly, while Exists,
            // AddPaneToViews and Remove ignore case, so names differing only in case are both
            // stored but lookups find the first.
            if (this.m_lPanes.Any<PaneItem>(p => p.Name == _name))
            {
                return;
            }

            this.m_lPanes.Add(new PaneItem() { Name = _name, Type = _type, Parameter = _param });
            // Only the very first pane is created and swapped in at once; later panes are just
            // recorded until someone navigates to them.
            if (this.m_lPanes.Count <= 1) // Need to add a single view to the viewgroup
            {
                this.AddPaneToViews(_name, true);
            }
        }

        /// <summary>
        /// Print
        /// </summary>
        /// <param name="_printName"></param>
        /// <param name="_name"></param>
        public void Print(string _printName, string _name = null)
        {
            // With the default null name, Exists throws NullReferenceException as soon as any pane
            // is registered, because it calls ToUpper on the argument.
            if (!this.Exists(_name))
            {
                return;
            }

            // GoTo does nothing when fewer than two panes exist, so Print then acts on whatever
            // pane is current.
            this.GoTo(_name, false);
            this.CurrentPane.Print(_printName);
        }

        /// <summary>
        /// Exists
        /// </summary>
        /// <param name="_name"></param>
        public bool Exists(string _name)
        {
            int nIndex = 0;
            foreach (PaneItem pi in this.m_lPanes)
            {
                if (pi.Name.ToUpper() == _name.ToUpper())
                {
                    return true;
                }
                
                nIndex++;
            }
            return false;
        }

        /// <summary>
        /// AddPaneToViews
        /// </summary>
        /// <param name="_name"></param>
        private void AddPaneToViews(string _name, bool _swapIn)
        {
            // Initialize all to null
            Type pType = null;

            // Look for the pane
            int nIndex = 0;
            foreach (PaneItem pi in this.m_lPanes)
            {
                // The first case-insensitive match wins, and m_nCurIndex is updated here before
                // the view is shown; the navigation methods rely on this to read the new pane's
                // parameter afterwards. An unknown name leaves the index unchanged and creates
                // nothing.
                if (pi.Name.ToUpper() == _name.ToUpper())
                {
                    pType = pi.Type;
                    this.m_nCurIndex = nIndex;
                    break;
                }
                
                nIndex++;
            }

            // If a pane is found
            if (pType != null)
            {
                // Create and add a pane instance to the viewgroup
                PaneBase pb = this.m_PaneFactory.CreateInstance(pType, base.Context);
                // The factory attaches the view. With one child already shown in the ViewSwitcher,
                // the new view becomes NextView.
                this.m_PaneFactory.AddPaneToSlidingPane(this, pb);

                TraceFileHelper.Debug("Added view to ViewGroup, length = {0}", this.ChildCount);

                if (_swapIn)
                {
                    // The stack count is 1-based, so the pane at list index 2 gets 3.
                    pb.CurrentStackCount = m_nCurIndex + 1;
                    pb.SwapIn(this.m_lPanes[this.m_nCurIndex].Parameter);
                }
            }
        }

        /// <summary>
        /// RemoveExtraView
        /// </summary>
        private void RemoveExtraView(View lastView)
        {
            // There's only current in...
            if (this.ChildCount > 0)
            {
                // The pane is only disposed here; the child stays in the group until a later
                // navigation removes it as NextView.
                PaneBase pbRemove = lastView as PaneBase;
                pbRemove.Dispose();
            }
        }

        /// <summary>
        /// RemovePane
        /// </summary>
        /// <param name="_name"></param>
        public void Remove(string _name)
        {
            // Initialize all to null
            PaneItem piRemove = null;

            foreach (PaneItem pi in this.m_lPanes)
            {
                // Names are compared ignoring case. Only the descriptor is removed; the shown view
                // and m_nCurIndex are left as they are.
                if (string.Compare(pi.Name, _name, true) == 0)
                {
                    piRemove = pi;
                    break;
                }
            }

            if (piRemove != null)
            {
                this.m_lPanes.Remove(piRemove);
            }
        }

        /// <summary>
        /// RemovePane
        /// </summary>
        /// <param name="_index"></param>
        public void Remove(int _index)
        {
            // Only the upper bound is checked. A negative index reaches RemoveAt, which throws
            // ArgumentOutOfRangeException.
            if (_index >= this.m_lPanes.Count)
            {
                return;
            }

            this.m_lPanes.RemoveAt(_index);
        }

        /// <summary>
        /// RemoveLast
        /// </summary>
        public void RemoveLast()
        {
            // This never removes the last remaining descriptor, so at least one always stays.
            if (this.m_lPanes.Count <= 1)
            {
                return;
            }

            this.m_lPanes.RemoveAt(this.m_lPanes.Count - 1);
        }

        /// <summary>
        /// GoTo
        /// </summary>
        /// <param name="_name"></param>
        public void GoTo(string _name, bool _showAnimation)
        {
            // This can only work with more than 1 pane
            if (this.m_lPanes.Count <= 1)
            {
                return;
            }

            // Remove extra panes
            View lastView = this.CurrentView;

            // After a switch, the old child stays in the group as NextView. Removing it leaves
            // only the current view, so the new pane takes the next slot.
            if (this.NextView != null)
            {
                this.RemoveView(this.NextView);
            }

            // Add the next pane
            this.AddPaneToViews(_name, false);

            // Add the params
            ((PaneBase)NextView).CurrentStackCount = this.m_nCurIndex + 1;
            ((PaneBase)this.NextView).SwapIn(this.m_lPanes[this.m_nCurIndex].Parameter);

            // Subscribers hear of the change before the switch is shown. The base ShowNext below
            // bypasses the wrap logic of the override and animates with whichever pair was set
            // last, and the outgoing view is disposed straight after rather than at animation end.
            OnPaneChanged(this.m_lPanes[this.m_nCurIndex].Name);
            // Adios!
            base.ShowNext();

            // Remove extra panes
            this.RemoveExtraView(lastView);
        }

        public void Refresh()
        {
            PaneBase pb = this.CurrentView as PaneBase;
            // Hands the current descriptor's parameter to the shown pane again; nothing happens
            // when the shown child is not a PaneBase.
            pb?.Refresh(this.m_lPanes[m_nCurIndex].Parameter);
        }

        /// <summary>
        /// ShowNext
        /// </summary>
        public override void ShowNext()
        {
            // This can only work with more than 1 pane
            if (this.m_lPanes.Count <= 1)
            {
                return;
            }
            
            this.InAnimation = this.m_NextAnimIn;
            this.OutAnimation = this.m_NextAnimOut;

            // Saved so the in-animation end handler can dispose it.
            this.m_lastView = this.CurrentView;

            if (this.NextView != null)
            {
                this.RemoveView(this.NextView);
            }
            
            // Moves forward with wrap-around. With three panes at index 2, the next pane is pane
            // 0, which becomes m_nCurIndex 0 with stack count 1.
            if ((this.m_nCurIndex + 1) < this.m_lPanes.Count)
            {
                this.AddPaneToViews(this.m_lPanes[this.m_nCurIndex + 1].Name, false);
            }
            else
            {
                this.AddPaneToViews(this.m_lPanes[0].Name, false);
            }

            ((PaneBase)NextView).CurrentStackCount = this.m_nCurIndex + 1;
            ((PaneBase)this.NextView).SwapIn(this.m_lPanes[this.m_nCurIndex].Parameter);
            // m_nCurIndex already points at the new pane here, because AddPaneToViews set it.
            OnPaneChanged(this.m_lPanes[this.m_nCurIndex].Name);
            
            base.ShowNext();
        }

        /// <summary>
        /// ShowPrevious
        /// </summary>
        public override void ShowPrevious()
        {
            // This can only work with more than 1 pane
            if (this.m_lPanes.Count <= 1)
            {
                return;
            }

            // The backward pair stays set until ShowNext restores the forward pair; GoTo uses
            // whichever pair is current at the time.
            this.InAnimation = this.m_PrevAnimIn;
            this.OutAnimation = this.m_PrevAnimOut;

            this.m_lastView = this.CurrentView;

            if (this.NextView != null)
            {
                this.RemoveView(this.NextView);
            }

            // Moves backward with wrap-around. With three panes at index 0, the previous pane is
            // the last one, index 2, with stack count 3.
            if (this.m_nCurIndex == 0)
            {
                this.AddPaneToViews(this.m_lPanes.Last<PaneItem>().Name, false);
            }
            else
            {
                this.AddPaneToViews(this.m_lPanes[this.m_nCurIndex - 1].Name, false);
            }

            ((PaneBase)NextView).CurrentStackCount = this.m_nCurIndex + 1;
            ((PaneBase)this.NextView).SwapIn(this.m_lPanes[this.m_nCurIndex].Parameter);
            OnPaneChanged(this.m_lPanes[this.m_nCurIndex].Name);   

            base.ShowPrevious();
        }
    }
}
