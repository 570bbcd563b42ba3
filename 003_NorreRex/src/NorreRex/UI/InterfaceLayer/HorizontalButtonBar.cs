/*
 * Provides a horizontally scrolling row of BiomeButtons, used as a button's bottle, that lays them
 * out in an inner horizontal LinearLayout. Each button gets a fixed width and the full bar height
 * and records this bar as its ContainerBar. `ReadjustButtonWidth` resizes all buttons at once, art
 * loading is forwarded to each button, and disposing the bar disposes every button it holds.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using System.Collections.Generic;

namespace NorreRex.UI.InterfaceLayer
{
    public class HorizontalButtonBar : HorizontalScrollView
    {
        private LinearLayout m_layout;
        /// <summary>
        /// Kept in step with m_layout's children: `AddButton` adds to both, and `Buttons` returns
        /// this same list rather than a copy.
        /// </summary>
        private List<BiomeButton> m_lButtons = new List<BiomeButton>();
        private bool m_bDisposed;
        /// <summary>
        /// The default of 100 is always overwritten by the constructor's width argument.
        /// </summary>
        private int m_buttonWidth = 100;

        public int Count { get { return m_lButtons.Count; } }

        public BiomeButton this[int i]
        {
            get { return m_lButtons[i]; }
        }

        public List<BiomeButton> Buttons
        {
            get { return m_lButtons; }
        }

        /// <summary>
        /// With _count of 0 the bar is created empty; buttons can still be appended later through
        /// `AddButton`.
        /// </summary>
        public HorizontalButtonBar(Context _context, int _buttonWidth, int _count, PageBase _page, GravityFlags _alignment) : base(_context)
        {
            m_buttonWidth = _buttonWidth;

            SetupButtons(_count, _page, _alignment);
        }

        private void SetupButtons(int _count, PageBase _page, GravityFlags _alignment)
        {
            m_layout = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
            FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams(2 * ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layoutParams.Gravity = _alignment;

            for (int i = 0; i < _count; i++)
            {
                AddButton(_page);
            }

            AddView(m_layout, layoutParams);
        }

        /// <summary>
        /// Can also be called after construction; the new button uses the current m_buttonWidth and
        /// goes at the right end of the row.
        /// </summary>
        public BiomeButton AddButton(PageBase _page)
        {
            LinearLayout.LayoutParams layout = new LinearLayout.LayoutParams(m_buttonWidth, ViewGroup.LayoutParams.MatchParent);
            BiomeButton button = new BiomeButton(Context, _page);
            button.ContainerBar = this;
            m_lButtons.Add(button);

            m_layout.AddView(button, layout);
            return button;
        }

        public void ReadjustButtonWidth(int _width)
        {
            m_buttonWidth = _width;

            // One LayoutParams instance is applied to every button, giving them all the new width
            // and full height.
            LinearLayout.LayoutParams layout = new LinearLayout.LayoutParams(m_buttonWidth, ViewGroup.LayoutParams.MatchParent);

            foreach (Button button in m_lButtons)
            {
                m_layout.UpdateViewLayout(button, layout);
            }
        }

        public void LoadArt()
        {
            foreach (BiomeButton button in m_lButtons)
            {
                button.LoadArt();
            }
        }

        public void UnloadArt()
        {
            foreach (BiomeButton button in m_lButtons)
            {
                button.UnloadArt();
            }
        }

        protected override void Dispose(bool _disposing)
        {
            TraceFileHelper.Debug("===disposing of button bar");
            // The flag makes repeated Dispose calls return without disposing the buttons or the
            // base view again.
            if (!m_bDisposed)
            {
                m_bDisposed = true;
                foreach (BiomeButton button in m_lButtons)
                {
                    button.Dispose();
                }
                // After disposal the list is empty, so Count is 0 and the indexer throws for any
                // index.
                m_lButtons.Clear();

                base.Dispose(_disposing);
            }
        }
    }
}
