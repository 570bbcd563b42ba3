/*
 * Builds a button that can own a "bottle": a HorizontalButtonBar of child BiomeButtons shown in
 * the page's BottleLayer above or below earlier bars. `UseBottle` creates the bar and links each
 * child back through ParentButton, while the bar itself records itself as each child's
 * ContainerBar. `ShowBottle` first prunes any bars not on this button's chain of ancestors, then
 * inserts its own bar and realigns the whole layer. `HideBottle` removes the bar after a short
 * timer, switching back to the UI thread. `ToggleBottle` chooses between the two by checking
 * whether the bar is already in the layer.
 */
using System.Timers;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.InterfaceLayer.Pages;
using Timer = System.Timers.Timer;
using System.Collections.Generic;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// This is a biome button that can show a "bottle" of further buttons,
    /// laid out horizontally above or below it.
    /// </summary>
    public class BiomeButton : BiomeButtonBase
    {
        public enum BottleDirection
        {
            /// <summary>
            /// Only Up and Down differ; every alias below equals Up, so code compares against Up
            /// and treats all other names as going up.
            /// </summary>
            Up = 0,
            Down,

            // Names the Touch Mobile (017) callers use for the members above.
            VERTICAL = Up,
            RightUp = Up,
            Left = Up,
            Horizontal = Up
        }

        private HorizontalButtonBar m_bottle;
        /// <summary>
        /// Set by the page constructors and again by `UseBottle`; bottle methods read the page's
        /// BottleLayer through it.
        /// </summary>
        private PageBase m_page;        
        /// <summary>
        /// Assigned by HorizontalButtonBar.AddButton when this button sits inside another button's
        /// bottle; `HideUneededBottles` uses it to keep that bar visible.
        /// </summary>
        private HorizontalButtonBar m_containerBar;
        private BottleDirection m_bottleDirection;
        private GravityFlags m_alignment;

        public HorizontalButtonBar Bottle
        {
            get { return m_bottle; }
        }

        public HorizontalButtonBar ContainerBar
        {
            get { return m_containerBar; }
            set { m_containerBar = value; }
        }

        public bool IsAllowedInMore { get; set; }

        #region Constructors

        public BiomeButton(Context _context) : base(_context)
        {
            Initialize();
        }

        public BiomeButton(Context _context, PageBase _page) : base(_context)
        {
            m_page = _page;
            Initialize();
        }

        public BiomeButton(Context _context, Drawable _icon, PageBase _page) : base(_context, _icon)
        {
            m_page = _page;
            Initialize();
        }

        public BiomeButton(Context _context, string _iconSkinPath, PageBase _page) : base(_context, _iconSkinPath)
        {
            m_page = _page;
            Initialize();
        }

        /// <summary>
        /// The JNI constructor skips `Initialize`, so such an instance has IsAllowedInMore left
        /// false and no Click handler attached.
        /// </summary>
        public BiomeButton(System.IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle)
        {
        }
        #endregion

        void Initialize()
        {          
            IsAllowedInMore = true;
            Click += BiomeButton_Click;
           
        }

        void BiomeButton_Click(object sender, System.EventArgs e)
        {           
        }

        private void CloseAllBottles()
        {
            if ((m_bottle == null) && (m_page is FourButtonPage))
            {
                m_page.RunOnUiThread(() =>
                {
                    (m_page as FourButtonPage).CloseAllBottles();
                });
            }
        }

        #region Dispose
        private void DisposeBottle()
        {
            try
            {
                if (m_bottle != null)
                {
                    m_bottle.Dispose();
                    // Clearing the field makes a second call a no-op and lets `UseBottle` replace
                    // the bar.
                    m_bottle = null;
                }
            }
            catch (System.Exception)
            {//Fields were disposed when we actually need them (Exception On Rendered)
            }
        }
        #endregion

        #region Button Property Copying

        public override void CopyButtonProperties(BiomeButtonBase _biomeButton)
        {
            base.CopyButtonProperties(_biomeButton);

            if (_biomeButton is BiomeButton)
            {
                BiomeButton button = _biomeButton as BiomeButton;

                // Shares the source button's bar object rather than building a new one, so both
                // buttons then refer to the same HorizontalButtonBar.
                m_bottle = button.Bottle;
            }
        }

        #endregion

        #region Bottle Logic

        public void UseBottle(int _count, BottleDirection _direction, PageBase _page, GravityFlags _alignment)
        {
            // Any previous bar is disposed before a new one is built.
            DisposeBottle();

            m_page = _page;

            m_alignment = _alignment;

            // The bar is built with this button's current Width, which is 0 before layout;
            // `RealignAllBottles` later resizes the child buttons to the real width.
            m_bottle = new HorizontalButtonBar(Context, Width, _count, _page, _alignment);
            m_bottleDirection = _direction;
            m_bottle.SmoothScrollingEnabled = true;

            for (int i = 0; i < _count; i++)
            {
                // Linking each child to this button lets `HideUneededBottles` on a child walk back
                // up through ParentButton to this button and its ancestors.
                m_bottle[i].ParentButton = this;
            }               
        }

        private Animation BumpUpAnimation()
        {
            return new TranslateAnimation(0, 0, 0, -20) { RepeatMode = RepeatMode.Reverse, Duration = 200 };
        }

        private Rotate3dAnimation RotationAnimation3D()
        {
            Rotate3dAnimation animation3D = new Rotate3dAnimation(0, 180, Width / 2, Height / 2, 0, false);

            if (Width > Height)
            {
                animation3D.YRotation = false;
            }

            animation3D.Duration = 400;

            return animation3D;
        }

        public void HideBottle()
        {
            // A one-shot System.Timers.Timer with a 5 ms interval; it fires on a worker thread, so
            // the handler must pass the work to the UI thread.
            Timer timer = new Timer(5.0) {AutoReset = false};
            timer.Elapsed += TimerOnElapsed;
            timer.Start();
        }

        public void StartHideBottle()
        {
            if (m_bottle != null)
            {
                // Nested bottles of the child buttons are taken down first, so no descendant bar
                // stays in the layer after its parent bar is gone.
                foreach (BiomeButton button in m_bottle.Buttons)
                {
                    button.StartHideBottle();
                }

                m_bottle.UnloadArt();
                // The bar is only unloaded and removed, not disposed, so `ShowBottle` can add it
                // again later.
                m_page.BottleLayer.RemoveView(m_bottle);
            }
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            m_page.RunOnUiThread(() =>
            {
                StartHideBottle();
            });
        }

        public void ShowBottle()
        {
            if (m_bottle != null)
            {
                // Prunes unrelated bars before adding this one, so only this button's ancestor
                // bars stay together with the new bar.
                HideUneededBottles();
                SetBottleLayout();
                m_bottle.LoadArt();

                // Each bar is as tall as this button and as wide as the layer.
                LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Height);

                // Up inserts the bar at index 0 while the layer has bottom gravity, so the new bar
                // stacks above the others; Down appends it under the others while the layer has
                // top gravity.
                if (m_bottleDirection == BottleDirection.Up)
                {
                    m_page.BottleLayer.AddView(m_bottle, 0, layoutParams);
                }
                else
                {
                    m_page.BottleLayer.AddView(m_bottle, layoutParams);
                }

                RealignAllBottles();
            }
        }

        private void SetBottleLayout()
        {
            if (m_bottleDirection == BottleDirection.Up)
            {
                m_page.BottleLayer.SetGravity(GravityFlags.Bottom);
            }
            else
            {
                m_page.BottleLayer.SetGravity(GravityFlags.Top);
            }
        }

        private void RealignAllBottles()
        {
            if (m_bottle != null)
            {
                View bottle;
                LinearLayout.LayoutParams layout;
                // Resets every bar in the layer to zero margins and this button's height, removing
                // any gap left by an earlier realignment.
                for (int i = 0; i < m_page.BottleLayer.ChildCount; i++)
                {
                    bottle = m_page.BottleLayer.GetChildAt(i);
                    layout = new LinearLayout.LayoutParams(bottle.LayoutParameters);
                    layout.TopMargin = 0;
                    layout.BottomMargin = 0;
                    layout.Height = Height;

                    m_page.BottleLayer.UpdateViewLayout(bottle, layout);
                }

                //Only last select highlight the span between
                if (m_bottleDirection == BottleDirection.Up)
                {
                    // Example: with Height 80 and three bars going up, each bar is 80 tall and the
                    // last child gets an 80 px bottom margin, leaving a button-high gap below the
                    // stack.
                    bottle = m_page.BottleLayer.GetChildAt(m_page.BottleLayer.ChildCount - 1);
                    layout = new LinearLayout.LayoutParams(bottle.LayoutParameters);
                    layout.BottomMargin = Height;
                }
                else
                {
                    bottle = m_page.BottleLayer.GetChildAt(0);
                    layout = new LinearLayout.LayoutParams(bottle.LayoutParameters);
                    layout.TopMargin = Height;
                }

                m_page.BottleLayer.UpdateViewLayout(bottle, layout);
                m_page.BringBottleLayerToFront();

                // Gives every child button in this bar the same width as this button.
                m_bottle.ReadjustButtonWidth(Width);
            }
        }

        public void ToggleBottle()
        {
            if (m_bottle != null)
            {
                bool exsist = false;

                // Looks for this exact bar object among the layer's children to decide whether the
                // bottle is currently open.
                for (int i = 0; i < m_page.BottleLayer.ChildCount; i++)
                {
                    if (m_bottle == m_page.BottleLayer.GetChildAt(i))
                    {
                        exsist = true;
                        break;
                    }
                }

                if (exsist)
                {
                    // Removal is scheduled on the timer, so the bar stays in the layer for a few
                    // milliseconds after the toggle.
                    HideBottle();
                }
                else
                {
                    ShowBottle();
                }
            }
        }

        public void HideUneededBottles()
        {
            try
            {
                if (m_page != null)
                {
                    List<HorizontalButtonBar> lButtons = new List<HorizontalButtonBar>();

                    if (m_bottle != null)
                    {
                        lButtons.Add(m_bottle);
                    }

                    BiomeButton compButton = this;

                    // Starting from this button itself, the container bar of this button and of
                    // each ancestor reached through ParentButton is kept; the walk ends when a
                    // parent is not a BiomeButton.
                    do
                    {
                        if (compButton.m_containerBar != null)
                        {
                            lButtons.Add(compButton.m_containerBar);
                        }

                        compButton = compButton.ParentButton as BiomeButton;

                    } while (compButton != null);

                    for (int i = 0; i < m_page.BottleLayer.ChildCount; i++)
                    {
                        // Every child is cast to HorizontalButtonBar; any other view type throws,
                        // and the catch below logs it.
                        HorizontalButtonBar child = (HorizontalButtonBar)m_page.BottleLayer.GetChildAt(i);

                        if (!lButtons.Contains(child))
                        {
                            m_page.BottleLayer.RemoveViewAt(i);
                            // Steps the index back after a removal so the child that moved into
                            // slot i is not skipped.
                            i--;
                        }                        
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }
        #endregion

        protected override void Dispose(bool _disposing)
        {
            TraceFileHelper.Debug("===== Disposing Image");
            // The bar is disposed only when disposing is true, after the base dispose.
            base.Dispose(_disposing);
            if (_disposing)
            {
                DisposeBottle();
            }
        }
    }
}
