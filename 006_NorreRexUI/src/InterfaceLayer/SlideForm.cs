namespace NorreRex.UI.InterfaceLayer
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// SlideForm class is a base form that animates itself when it is shown and closed.
    /// </summary>
    public class SlideForm : frmAbstractForm
    {
        /// <summary>
        /// This constant specifies that the window is to be hidden.
        /// </summary>
        private const int AW_HIDE = 0x00010000;
        /// <summary>
        /// This constant specifies that the window is to be show.
        /// </summary>
        private const int AW_ACTIVATE = 0x00020000;
        /// <summary>
        /// This constant specifies that the window is to animate from left to right. This flag can be used with roll or slide animation. It is ignored when used with AW_CENTER or AW_BLEND.
        /// </summary>
        private const int AW_HOR_POSITIVE = 0x00000001;
        /// <summary>
        /// This constant specifies that the window is to animate from right to left. This flag can be used with roll or slide animation. It is ignored when used with AW_CENTER or AW_BLEND.
        /// </summary>
        private const int AW_HOR_NEGATIVE = 0x00000002;
        /// <summary>
        /// This constant specifies that the window is to slide instead of roll. Ignored if used with AW_CENTER.
        /// </summary>
        private const int AW_SLIDE = 0x00040000;
        /// <summary>
        /// This constant specifies that the window is to fade in or out.
        /// </summary>
        private const int AW_BLEND = 0x00080000;
        /// <summary>
        /// Set only in the constructor; true picks a horizontal slide, false a fade, for every
        /// animation below.
        /// </summary>
        bool _UseSlideAnimation;

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "AnimateWindow")]
        extern static int NativeAnimateWindow(IntPtr hwand, int dwTime, int dwFlags);

        /// <summary>
        /// Off Windows (Mono) there is no user32: the form then shows and hides without animation.
        /// </summary>
        static int AnimateWindow(IntPtr hwand, int dwTime, int dwFlags)
        {
            try
            {
                return NativeAnimateWindow(hwand, dwTime, dwFlags);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Initialize a new instance of the SlideForm class.
        /// </summary>
        public SlideForm()
            : this(true)
        {
        }

        /// <summary>
        /// Initialize a new instance of the SlideForm class.
        /// </summary>
        /// <param name="useSlideAnimation">flag indicating whether the form slides
        ///   instead of fading</param>
        public SlideForm(bool useSlideAnimation) : base()
        {
            _UseSlideAnimation = useSlideAnimation;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad so Load handlers finish before the window is revealed; 1000
            // is the duration in milliseconds.
            AnimateWindow(Handle, 1000, AW_ACTIVATE | (_UseSlideAnimation?AW_SLIDE | AW_HOR_POSITIVE:AW_BLEND));
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // A Closing handler may have cancelled; hiding then would leave a still-open form
            // invisible.
            if (!e.Cancel)
            {
                // Hiding uses AW_HOR_NEGATIVE, the reverse direction of the show, so the window
                // leaves the way it came.
                AnimateWindow(Handle, 1000, AW_HIDE | (_UseSlideAnimation ? AW_SLIDE | AW_HOR_NEGATIVE : AW_BLEND));
            }
        }

        /// <summary>
        /// Same flags as OnLoad and OnClosing, so callers can replay the show or hide without
        /// reloading or closing the form.
        /// </summary>
        public void SlideInLeft()
        {
            AnimateWindow(Handle, 1000, AW_ACTIVATE | (_UseSlideAnimation ? AW_SLIDE | AW_HOR_POSITIVE : AW_BLEND));
        }

        public void SlideOutRight()
        {
            AnimateWindow(Handle, 1000, AW_HIDE | (_UseSlideAnimation ? AW_SLIDE | AW_HOR_NEGATIVE : AW_BLEND));
        }

        public delegate void UnloadForm();
    }
}
