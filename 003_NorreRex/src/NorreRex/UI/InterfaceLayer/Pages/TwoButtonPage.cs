/*
 * Builds the common page frame: a vertical stack of header, content area and a bottom bar with a
 * previous and a next button. The rows are sized by layout weights that depend on orientation and
 * keyboard mode. Subclasses shape the frame through virtual hooks for header and content weights,
 * button skins and click handlers. They add their own views after calling CreateLayout. In
 * keyboard mode the three weights are swapped as the keyboard shows or hides. A long press sets a
 * per-button flag that makes that button's next click be skipped once, and a long press on
 * previous opens the back path.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.Helpers;
using Android.Views;
using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.InterfaceLayer.Pages
{
    public class TwoButtonPage : PageBase
    {
        #region Protected Fields

        /// <summary>
        /// Row weights. Each row has height 0, so it gets its weight divided by the sum of the row
        /// weights. Portrait sums to 0.16+0.72+0.14 = 1.02, so a 1020-pixel frame gives a 160-pixel
        /// header, 720 for content and 140 for the bar. Landscape sums to 0.20+0.66+0.14 = 1.0.
        /// </summary>
        protected const float HEADER_FULL = 0.16f;

        protected const float HEADER_FULL_L = 0.20f;

        private const float BOT_BAR_FULL = 0.14f;

        private const float BOT_BAR_FULL_L = 0.14f;

        /// <summary>
        /// Holds the Sizings of our main layout.
        /// </summary>
        protected LinearLayout m_topLayout;


        protected LinearLayout m_bottomBarLayout;

        protected BiomeButton m_btn1;

        protected BiomeButton m_btn4;

        protected PageHeader m_pageHeader;

        protected LinearLayout m_content;

        protected LinearLayout.LayoutParams m_buttonParams;

        /// <summary>
        /// Set by a long press on the previous button so that button's next click is skipped once.
        /// </summary>
        private bool m_bLongClickPerformedOnPreviousButton;

        private bool m_bLongClickPerformedOnNextButton;
        #endregion Protected Fields

        protected LinearLayout.LayoutParams m_bottomBarLayoutParams;
        protected bool m_bShowFullHeader = true;

        /// <summary>
        /// When false, a long press on the previous button does nothing.
        /// </summary>
        protected bool m_bAllowBackPath = true;
        /// <summary>
        /// Last keyboard state applied; null until the first change is handled, so that first
        /// change is never treated as a repeat.
        /// </summary>
        private bool? m_bShownState;
        /// <summary>
        /// Keyboard-mode weights sum to 0.29+0.40+0.24 = 0.93, giving the header about 31%, the
        /// content about 43% and the bar about 26% of the height.
        /// </summary>
        private const float HEADER_KEYBOARD = 0.29f;
        private const float CONTENT_FULL = 0.72f;
        private const float CONTENT_FULL_L = 0.66f;
        private const float CONTENT_KEYBOARD = 0.40f;
        private const float BOT_BAR_KEYBOARD = 0.24f;

        public TwoButtonPage() : base()
        {
        }

        public TwoButtonPage(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        #region Protected Methods



        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_topLayout = new LinearLayout(this);
            m_topLayout.Orientation = Orientation.Vertical;
            // Width 0 with weight 0.25 shares the bar by weight. The same params object is reused
            // for every button, so two buttons split the bar in halves and four in quarters.
            m_buttonParams = new LinearLayout.LayoutParams(0, -1, .25f);
            LinearLayout.LayoutParams headerParams;
            LinearLayout.LayoutParams contentParams;
            // KeyboardMode and m_bPortrait come from the base page and pick one of three weight
            // sets; orientation is ignored in keyboard mode.
            if (!KeyboardMode)
            {
                if (m_bPortrait)
                {
                    //Portrait
                    headerParams = HeaderParamPortrait();
                    contentParams = ContentParamPortrait();
                    m_bottomBarLayoutParams = new LinearLayout.LayoutParams(-1, 0, BOT_BAR_FULL);
                }
                else
                {
                    //Landscape
                    headerParams = HeaderParamLandscape();
                    contentParams = ContentParamLandscape();
                    m_bottomBarLayoutParams =new LinearLayout.LayoutParams(-1, 0, BOT_BAR_FULL_L);
                }
                
            }
            else
            {
                TraceFileHelper.Debug("Special keyboard layout");
                //KeyBoard Mode
                //Header will be remain the same across portrait/landscape
                headerParams = new LinearLayout.LayoutParams(-1, 0, HEADER_KEYBOARD);

                //Content size will be adjusted via setContentSize
                contentParams = new LinearLayout.LayoutParams(-1, 0, CONTENT_KEYBOARD);

                //BottomBar will be adjusted
                m_bottomBarLayoutParams = new LinearLayout.LayoutParams(-1, 0, BOT_BAR_KEYBOARD);
            }
            m_bottomBarLayout = new LinearLayout(this);
            m_bottomBarLayout.Orientation = Orientation.Horizontal;
            m_btn1 = new BiomeButton(this, this);
            m_btn4 = new BiomeButton(this, this);
            m_pageHeader = new PageHeader(this);

            // m_btn1 goes in first and m_btn4 after it, so FourButtonPage can insert at indexes 1
            // and 2 between them.
            m_bottomBarLayout.AddView(m_btn1, m_buttonParams);
            m_bottomBarLayout.AddView(m_btn4, m_buttonParams);


            // Skins are set through virtual methods so subclasses can choose other skin paths.
            SetPreviousButtonSkin();
            m_btn1.Click += btn1_Click;
            m_btn1.LongClick += m_btn1_LongClick;

            SetNextButtonSkin();


            m_btn4.Click += m_btn4_Click;
            m_btn4.LongClick += m_btn4_LongClick;
            m_content = new LinearLayout(this);
            m_content.Orientation = Orientation.Vertical;

            // Rows go in as header, content, bottom bar; OnKeyboardStateChanged later updates
            // these same three children by reference.
            m_topLayout.AddView(m_pageHeader, headerParams);
            m_topLayout.AddView(m_content, contentParams);

            var prm = new global::Android.Widget.LinearLayout.LayoutParams(-1, -1);
            m_topLayout.Orientation = Orientation.Vertical;

            m_topLayout.AddView(m_bottomBarLayout, m_bottomBarLayoutParams);
            m_mainLayout.AddView(m_topLayout, prm);
            SetHeaderColor(PageHeader.Mode.Blue);
            // Keyboard show and hide events go to OnKeyboardStateChanged, which acts only in
            // keyboard mode.
            MainLayout.OnKeyboardStateChanged += OnKeyboardStateChanged;
        }

        protected virtual LinearLayout.LayoutParams HeaderParamPortrait()
        {
            return new LinearLayout.LayoutParams(-1, 0, HEADER_FULL);
        }
        protected virtual LinearLayout.LayoutParams HeaderParamLandscape()
        {
            return new LinearLayout.LayoutParams(-1, 0, HEADER_FULL_L);
        }

        protected virtual LinearLayout.LayoutParams ContentParamPortrait()
        {
            return new LinearLayout.LayoutParams(-1, 0, CONTENT_FULL);
        }

        protected virtual LinearLayout.LayoutParams ContentParamLandscape()
        {
            return new LinearLayout.LayoutParams(-1, 0, CONTENT_FULL_L);
        }

        protected virtual bool OnKeyboardStateChanged(bool _bShown)
        {
            // Returns false without changes outside keyboard mode or when the state equals the
            // last one applied.
            if (!KeyboardMode || (m_bShownState != null && m_bShownState.Value == _bShown))
            {
                return false;
            }
            // Showing uses the overridable HeaderKeyboard and BottomBarKeyboard weights with
            // CONTENT_KEYBOARD; hiding restores HEADER_FULL, CONTENT_FULL and BOT_BAR_FULL, the
            // portrait set.
            if (_bShown)
            {
                m_topLayout.UpdateViewLayout(m_pageHeader,
            new LinearLayout.LayoutParams(-1, 0, HeaderKeyboard));

                m_topLayout.UpdateViewLayout(m_content,
                    new LinearLayout.LayoutParams(-1, 0, CONTENT_KEYBOARD));

                m_topLayout.UpdateViewLayout(m_bottomBarLayout,
                  new LinearLayout.LayoutParams(-1, 0, BottomBarKeyboard));
                TraceFileHelper.Debug("Showing kb");
            }
            else
            {
                m_topLayout.UpdateViewLayout(m_pageHeader,
            new LinearLayout.LayoutParams(-1, 0, HEADER_FULL));

                m_topLayout.UpdateViewLayout(m_content,
                    new LinearLayout.LayoutParams(-1, 0, CONTENT_FULL));

                m_topLayout.UpdateViewLayout(m_bottomBarLayout,
                  new LinearLayout.LayoutParams(-1, 0, BOT_BAR_FULL));
                TraceFileHelper.Debug("Hiding kb");
            }
            // Remembered so a repeated event for the same state returns early next time.
            m_bShownState = _bShown;
            //Hack to make the layout body call requestLayout to allow us to hvae proper textwatchers
            //Since the below view does not call requestLayout on the change at the same time...
            m_content.PostDelayed(delegate
            {
                m_content.RequestLayout();

            }, 10);

            //Hack to make the layout body call requestLayout to allow us to hvae proper textwatchers
            //Since the below view does not call requestLayout on the change at the same time...
            m_bottomBarLayout.PostDelayed(delegate
            {
                m_bottomBarLayout.RequestLayout();
            }, 10);

            return true;
        }

        /// <summary>
        /// Subclasses override these to change the header and bottom-bar weights while the keyboard
        /// is shown; the content weight stays CONTENT_KEYBOARD.
        /// </summary>
        protected virtual float HeaderKeyboard
        {
            get
            {
                return HEADER_KEYBOARD;
            }
        }

        protected virtual float BottomBarKeyboard
        {
            get
            {
                return BOT_BAR_KEYBOARD;
            }
        }

        protected override void Dispose(bool _disposing)
        {
            // Buttons are removed from the bar before disposal; the header is disposed and nulled
            // but stays a child of m_topLayout.
            base.Dispose(_disposing);

            if (m_btn4 != null)
            {
                m_bottomBarLayout.RemoveView(m_btn4);
                m_btn4.Dispose(); m_btn4 = null;
            }

            if (m_btn1 != null)
            {
                m_bottomBarLayout.RemoveView(m_btn1);
                m_btn1.Dispose(); m_btn1 = null;
            }

            if (m_pageHeader != null)
            {
                m_pageHeader.Dispose(); m_pageHeader = null;
            }
        }



        protected void SetEnableNextButton(bool _enabled)
        {
            m_btn4.Enabled = _enabled;
        }

        protected void m_btn4_LongClick(object _sender, EventArgs _e)
        {
            m_bLongClickPerformedOnNextButton = true;
            NextButtonLongClick(_sender, _e);
        }

        /// <summary>
        /// Empty and not virtual, so a long press on the next button only sets the skip flag.
        /// </summary>
        protected void NextButtonLongClick(object _sender, EventArgs _e)
        { }

        protected void SetNextButtonSkin(string _skin)
        {
            m_btn4.Skin(_skin);
        }

        protected virtual void SetNextButtonSkin()
        {
            SetNextButtonSkin("PageBase\\TwoButtonPage\\btn_BottomRight");
        }

        protected void SetNextButtonVisibility(ViewStates _viewState)
        {
            m_btn4.Visibility = _viewState;
        }

        protected void SetPreviousButtonSkin(string _skin)
        {
            m_btn1.Skin(_skin);
        }

        protected void SetPreviousButtonVisibility(ViewStates _viewState)
        {
            m_btn1.Visibility = _viewState;
        }

        protected virtual void SetPreviousButtonSkin()
        {
            SetPreviousButtonSkin("PageBase\\TwoButtonPage\\btn_BottomLeft");
        }

        protected virtual void PageHeaderLongClick(object _sender, View.LongClickEventArgs _e)
        { }

        protected virtual void PageHeaderClick(object sender, EventArgs e)
        { }


        private void btn1_Click(object _sender, EventArgs _e)
        {
            // If a long press set the flag, this click is skipped and the flag cleared; otherwise
            // the normal previous action runs.
            if (!m_bLongClickPerformedOnPreviousButton)
            {
                PreviousButtonClick(_sender, _e);
            }
            else
            {
                m_bLongClickPerformedOnPreviousButton = false;
            }
        }

        protected virtual void PreviousButtonClick(object _sender, EventArgs _e)
        {
            // Default previous action steps back through the page controller; subclasses override
            // it to change the behaviour.
            PageController.Instance.Previous();
        }

        protected virtual void m_btn4_Click(object _sender, EventArgs _e)
        {
            // Same long-press skip as the previous button, with NextButtonClick as the action,
            // which is empty here.
            if (!m_bLongClickPerformedOnNextButton)
            {
                NextButtonClick(_sender, _e);
            }
            else
            {
                m_bLongClickPerformedOnNextButton = false;
            }
        }

        protected virtual void NextButtonClick(object _sender, EventArgs _e)
        { }


        /// <summary>
        /// Set the Top Header Text.
        /// </summary>
        /// <remarks>
        /// Horizontal Header Scrollers should only exist in specified places.
        /// </remarks>
        /// <param name="_text"></param>
        protected void SetTopHeaderText(string _text)
        {
            m_pageHeader.TextTop = _text;
        }

        /// <summary>
        /// Set the Lower Header Text.
        /// </summary>
        /// <remarks>
        /// Horizontal Header Scrollers should only exist in specified places.
        /// </remarks>
        /// <param name="_text"></param>
        protected void SetLowerHeaderText(string _text)
        {
            m_pageHeader.TextLower = _text;
        }

        /// <summary>
        /// Sets the color of the header.
        /// </summary>
        /// <param name="_color"></param>
        protected void SetHeaderColor(PageHeader.Mode _color)
        {
            m_pageHeader.CurrentMode = _color;
        }

        /// <summary>
        /// Used by the Back Button to fire the Click event on the
        /// Previous Button.
        /// </summary>
        public void PerformClickOnBackButton()
        {
            // Goes through btn1_Click, so a pending long-press flag still makes this click be
            // skipped.
            m_btn1.PerformClick();
        }

        private void m_btn1_LongClick(object sender, EventArgs e)
        {
            m_bLongClickPerformedOnPreviousButton = true;
            PreviousButtonLongClick(sender, e);
        }

        protected virtual void PreviousButtonLongClick(object sender, EventArgs e)
        {

            // The back path is shown only when m_bAllowBackPath is true; the long-press flag has
            // already been set either way.
            if (m_bAllowBackPath)
            {
                BackPath.Show(this);
            }
        }

        #endregion Protected Methods
    }
}
