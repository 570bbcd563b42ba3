/*
 * Marks WinForms controls with colored DevExpress tooltip bubbles for info, warning and error
 * states, and clears them again. Each bubble gets a new ToolTipController from a build method. The
 * three builders share every setting except the colors, and overloads add a location. The set
 * methods attach the tip text and tint the control's background, the show methods pop the hint at
 * once, and the setShow pairs run set then show. The invoke helpers and clearTip re-post
 * themselves to the control's UI thread with BeginInvoke when called from another thread.
 * ProcessResult picks the bubble from a Result's type and returns a go-on flag.
 */
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Telerik.WinControls.UI;
using NorreRex.Objects;

namespace NorreRex.UI.Helpers
{
    public static class BubbleHelper
    {
        #region Constants
        /// <summary>
        /// Each Color1/Color2 pair fills a controller's BackColor and BackColor2, the start and end
        /// of its gradient background.
        /// </summary>
        private static readonly Color WarningColor1 = Color.FromArgb(255, 255, 0);
        private static readonly Color WarningColor2 = Color.FromArgb(255, 200, 0);
        private static readonly Color WarningTextColor = Color.Black;

        private static readonly Color ErrorColor1 = Color.FromArgb(200, 0, 0);
        private static readonly Color ErrorColor2 = Color.FromArgb(100, 0, 0);
        private static readonly Color ErrorTextColor = Color.Red;

        /// <summary>
        /// These are tints for the control itself while a warning or error tip is set. Both are
        /// yellow, so the control color alone does not tell a warning from an error.
        /// </summary>
        private static readonly Color WarningTextBoxColor = Color.Yellow;
        private static readonly Color ErrorTextBoxColor = Color.Yellow;

        /// <summary>
        /// clearTip restores these: white for plain controls, the light gray for DevExpress
        /// BaseControls, and black text for both.
        /// </summary>
        private static readonly Color NormalTextBoxColor = Color.White;
        private static readonly Color NormalTextColor = Color.Black;
        private static readonly Color NormalTextBoxDevExpressColor = Color.FromArgb(242, 242, 242);


        /// <summary>
        /// Info bubbles use the same colors as warning bubbles.
        /// </summary>
        private static readonly Color InfoColor1 = Color.FromArgb(255, 255, 0);
        private static readonly Color InfoColor2 = Color.FromArgb(255, 200, 0);
        private static readonly Color InfoTextColor = Color.Black;
        #endregion Constants

        #region Enums
        enum BubbleTypes
        {
            Info,
            Error,
            Warning
        }
        #endregion

        #region Polite Invoke Declaration
        /// <summary>
        /// These delegate shapes let invokeSetHint, invokeShowHint and invokeColorChange re-post
        /// themselves through BeginInvoke with their own arguments.
        /// </summary>
        private delegate void InvokeTip(ToolTipController tc, Control cont, string text, ToolTipLocation location);
        private delegate void InvokeColorChangeDelegate(Control cont, Color color);
        #endregion

        #region Constants
        // Species the default location for notifications, doesn't do
        // anything with tool tips shown with DefaultToolTipController.
        private const ToolTipLocation DefaultLocation = ToolTipLocation.BottomCenter;
        #endregion

        #region Public Methods

        public static ToolTipController buildInfoController()
        {
            ToolTipController tt = new ToolTipController();
            // We can't change the border color, so I am adjusting
            // the colors to better highlight the field in question.
            tt.Appearance.BackColor = InfoColor1;
            tt.Appearance.BackColor2 = InfoColor2;
            tt.Appearance.ForeColor = InfoTextColor;
            tt.Appearance.Options.UseBackColor = true;
            tt.Appearance.Options.UseForeColor = true;
            // AutoPopDelay is in milliseconds, so the bubble hides itself after ten seconds.
            // CloseOnClick is off, so clicking the bubble does not dismiss it.
            tt.AutoPopDelay = 10000;
            tt.CloseOnClick = DevExpress.Utils.DefaultBoolean.False;
            tt.Rounded = true;
            tt.ShowBeak = true;
            return tt;
        }

        /// <summary>
        /// Same settings as buildInfoController except for the dark red gradient and red text.
        /// </summary>
        public static ToolTipController buildErrorController()
        {
            ToolTipController tt = new ToolTipController();
            // We can't change the border color, so I am adjusting
            // the colors to better highlight the field in question.
            tt.Appearance.BackColor = ErrorColor1;
            tt.Appearance.BackColor2 = ErrorColor2;
            tt.Appearance.ForeColor = ErrorTextColor;
            tt.Appearance.Options.UseBackColor = true;
            tt.Appearance.Options.UseForeColor = true;
            tt.AutoPopDelay = 10000;
            tt.CloseOnClick = DevExpress.Utils.DefaultBoolean.False;
            tt.Rounded = true;
            tt.ShowBeak = true;
            return tt;
        }

        /// <summary>
        /// Same settings as buildInfoController except for the warning palette.
        /// </summary>
        public static ToolTipController buildWarningController()
        {
            ToolTipController tt = new ToolTipController();
            // We can't change the border color, so I am adjusting
            // the colors to better highlight the field in question.
            tt.Appearance.BackColor = WarningColor1;
            tt.Appearance.BackColor2 = WarningColor2;
            tt.Appearance.ForeColor = WarningTextColor;
            tt.Appearance.Options.UseBackColor = true;
            tt.Appearance.Options.UseForeColor = true;
            tt.AutoPopDelay = 10000;
            tt.CloseOnClick = DevExpress.Utils.DefaultBoolean.False;
            tt.Rounded = true;
            tt.ShowBeak = true;
            return tt;
        }

        /// <summary>
        /// Takes the controller from the parameterless builder and adds the given ToolTipLocation.
        /// </summary>
        public static ToolTipController buildInfoController(ToolTipLocation loc)
        {
            ToolTipController tt = buildInfoController();
            tt.ToolTipLocation = loc;
            return tt;
        }

        public static ToolTipController buildErrorController(ToolTipLocation loc)
        {
            ToolTipController tt = buildErrorController();
            tt.ToolTipLocation = loc;
            return tt;
        }

        public static ToolTipController buildWarningController(ToolTipLocation loc)
        {
            ToolTipController tt = buildWarningController();
            tt.ToolTipLocation = loc;
            return tt;
        }

        /// <summary>
        /// Adds a BubbleTip to the control.
        /// Based on the type, an appropriate coloring will be used.
        /// </summary>
        public static void setInfoBubble(Control cont, string text, ToolTipLocation location)
        {
            // Info bubbles set the control's background to white rather than tinting it.
            ToolTipController tt = buildInfoController(location);

            // Both steps post to the UI thread when called from another thread. They then run
            // later, queued in this order.
            invokeSetHint(tt, cont, text, location);
            invokeColorChange(cont, NormalTextBoxColor);
        }

        public static void setInfoBubble(Control cont, string text)
        {
            // DefaultLocation is BottomCenter.
            setInfoBubble(cont, text, DefaultLocation);
        }

        /// <summary>
        /// DevExpress editors are Controls too, so the same helpers apply. setHint then stores the
        /// controller and text on the editor's own ToolTipController and ToolTip properties.
        /// </summary>
        public static void setInfoBubble(DevExpress.XtraEditors.BaseControl cont, string text, ToolTipLocation location)
        {
            ToolTipController tt = buildInfoController(location);
            invokeSetHint(tt, cont, text, location);
            invokeColorChange(cont, NormalTextBoxColor);
        }

        public static void setInfoBubble(DevExpress.XtraEditors.BaseControl cont, string text)
        {
            setInfoBubble(cont, text, DefaultLocation);
        }

        /// <summary>
        /// Creates a second controller and shows the hint directly on the calling thread. It does
        /// not post to the UI thread the way showErrorBubble does.
        /// </summary>
        public static void showInfoBubble(Control cont, string text, ToolTipLocation location)
        {
            ToolTipController tt = buildInfoController(location);
            tt.ShowHint(text, cont, location);
        }

        public static void showInfoBubble(Control cont, string text)
        {
            showInfoBubble(cont, text, DefaultLocation);
        }

        /// <summary>
        /// Attaches the tip and tints the control first, then pops the bubble at once with a
        /// separate controller.
        /// </summary>
        public static void setShowInfoBubble(Control cont, string text, ToolTipLocation location)
        {
            setInfoBubble(cont, text, location);
            showInfoBubble(cont, text, location);
        }

        public static void setShowInfoBubble(Control cont, string text)
        {
            setInfoBubble(cont, text);
            showInfoBubble(cont, text);
        }

        public static void setErrorBubble(Control cont, string text, ToolTipLocation location)
        {
            ToolTipController tc = buildErrorController(location);
            invokeSetHint(tc, cont, text, location);
            // The control gets ErrorTextBoxColor, while ErrorTextColor colors only the bubble's
            // text.
            invokeColorChange(cont, ErrorTextBoxColor);
        }

        public static void setErrorBubble(Control cont, string text)
        {
            setErrorBubble(cont, text, DefaultLocation);
        }

        public static void setErrorBubble(DevExpress.XtraEditors.BaseControl cont, string text, ToolTipLocation location)
        {
            ToolTipController tt = buildErrorController(location);
            invokeSetHint(tt, cont, text, location);
            invokeColorChange(cont, ErrorTextBoxColor);
        }

        public static void setErrorBubble(DevExpress.XtraEditors.BaseControl cont, string text)
        {
            setErrorBubble(cont, text, DefaultLocation);
        }

        /// <summary>
        /// Unlike the info and warning show methods, this routes through invokeShowHint and so
        /// reaches the UI thread when called from another thread.
        /// </summary>
        public static void showErrorBubble(Control cont, string text, ToolTipLocation location)
        {
            ToolTipController tt = buildErrorController(location);
            invokeShowHint(tt, cont, text, location);
        }

        public static void showErrorBubble(Control cont, string text)
        {
            showErrorBubble(cont, text, DefaultLocation);
        }

        public static void setShowErrorBubble(Control cont, string text, ToolTipLocation location)
        {
            setErrorBubble(cont, text, location);
            showErrorBubble(cont, text, location);
        }

        public static void setShowErrorBubble(Control cont, string text)
        {
            setErrorBubble(cont, text);
            showErrorBubble(cont, text);
        }

        /// <summary>
        /// Warning bubbles tint the control with the same yellow as error bubbles.
        /// </summary>
        public static void setWarningBubble(Control cont, string text, ToolTipLocation location)
        {
            ToolTipController tt = buildWarningController(location);
            invokeSetHint(tt, cont, text, location);
            invokeColorChange(cont, WarningTextBoxColor);
        }

        public static void setWarningBubble(Control cont, string text)
        {
            setWarningBubble(cont, text, DefaultLocation);
        }

        public static void setWarningBubble(DevExpress.XtraEditors.BaseControl cont, string text, ToolTipLocation location)
        {
            ToolTipController tt = buildWarningController(location);
            invokeSetHint(tt, cont, text, location);
            invokeColorChange(cont, WarningTextBoxColor);
        }

        public static void setWarningBubble(DevExpress.XtraEditors.BaseControl cont, string text)
        {
            setWarningBubble(cont, text, DefaultLocation);
        }

        public static void showWarningBubble(Control cont, string text, ToolTipLocation location)
        {
            // Shows the hint on the calling thread, like showInfoBubble.
            ToolTipController tt = buildWarningController(location);
            tt.ShowHint(text, cont, location);
        }

        public static void showWarningBubble(Control cont, string text)
        {
            showWarningBubble(cont, text, DefaultLocation);
        }

        public static void setShowWarningBubble(Control cont, string text, ToolTipLocation location)
        {
            setWarningBubble(cont, text, location);
            showWarningBubble(cont, text, location);
        }

        public static void setShowWarningBubble(Control cont, string text)
        {
            setWarningBubble(cont, text);
            showWarningBubble(cont, text);
        }

        #region Private Source
        private static void invokeColorChange(Control cont, Color color)
        {
            // When called from another thread, the method re-posts itself with the same arguments
            // and returns at once, so the color changes later and asynchronously. On the UI thread
            // it sets BackColor directly.
            if (cont.InvokeRequired)
            {
                cont.BeginInvoke(new InvokeColorChangeDelegate(invokeColorChange), new object[] { cont, color });
                return;
            }

            cont.BackColor = color;
        }

        private static void invokeShowHint(ToolTipController tc, Control cont, string text, ToolTipLocation location)
        {
            // Same re-post pattern as invokeColorChange. Once on the UI thread, the given
            // controller shows the text at the location.
            if (cont.InvokeRequired)
            {
                cont.BeginInvoke(new InvokeTip(invokeShowHint), new object[] { tc, cont, text, location });
                return;
            }

            tc.ShowHint(text, cont, location);
        }

        private static void invokeSetHint(ToolTipController tc, Control cont, string text, ToolTipLocation location)
        {
            if (cont.InvokeRequired)
            {
                cont.BeginInvoke(new InvokeTip(invokeSetHint), new object[] { tc, cont, text, location });
                return;
            }

            // Reached only on the control's UI thread, after any re-post.
            setHint(tc, cont, text);

        }

        private static void setHint(ToolTipController tc, Control cont, string text)
        {
            // Controls related to BaseControl take the controller and text through their own
            // properties. All other controls are registered with the controller through
            // SetToolTip.
            if (NorreRex.Helpers.ReflectionHelper.IsRelated(cont.GetType(),
                                typeof(DevExpress.XtraEditors.BaseControl)))
            {
                DevExpress.XtraEditors.BaseControl bc =
                    cont as DevExpress.XtraEditors.BaseControl;
                bc.ToolTipController = tc;
                bc.ToolTip = text;
                return;
            }

            tc.SetToolTip(cont, text);
        }
        #endregion

        public static void hideBubbles()
        {
            // Uses a short-lived controller to show an empty hint and hide it again, then disposes
            // it.
            ToolTipController tc = new ToolTipController();
            tc.ShowHint("");
            tc.HideHint();
            tc.Dispose();
        }

        private delegate void InvokeClearTip(Control cont);

        public static void clearTip(Control cont)
        {
            // Re-posts to the UI thread when needed, so everything below touches the control only
            // on its own thread.
            if (cont.InvokeRequired)
            {
                cont.BeginInvoke(new InvokeClearTip(clearTip), new object[] { cont });
                return;
            }

            hideBubbles();

            // A fresh controller replaces the one set earlier, so the old tip text is no longer
            // linked to the control.
            ToolTipController tc = new ToolTipController();

            // The choice between BaseControl and plain control matches setHint's, so each kind is
            // cleared through the same route it was set on.
            if (NorreRex.Helpers.ReflectionHelper.IsRelated(cont.GetType(),
                                typeof(DevExpress.XtraEditors.BaseControl)))
            {
                DevExpress.XtraEditors.BaseControl bc =
                    cont as DevExpress.XtraEditors.BaseControl;
                bc.ToolTipController = tc;
                bc.ToolTip = null;

                cont.BackColor = NormalTextBoxDevExpressColor;
            }
            else
            {
                tc.SetToolTip(cont, "");

                cont.BackColor = NormalTextBoxColor;
            }

            // The text color goes back to black on both paths, and the temporary controller is
            // disposed after it has been assigned.
            cont.ForeColor = NormalTextColor;
            tc.Dispose();
        }



        /// <summary>
        /// Maps a Result to bubble feedback on the control. Failure shows an error and returns
        /// false. Warning shows a warning and returns true. Any other type clears the tip and
        /// returns true. For example, a Warning result leaves the control yellow with the bubble
        /// showing and still returns true.
        /// </summary>
        public static bool ProcessResult(Result _result, Control cont)
        {
            bool executeReturning = false;
            switch (_result.ResultType)
            {
                case NorreRex.Helpers.SystemUserValidationHelper.ResultType.Failure:
                    BubbleHelper.setShowErrorBubble(cont, _result.Message);
                    executeReturning = false;
                    break;
                case NorreRex.Helpers.SystemUserValidationHelper.ResultType.Warning:
                    BubbleHelper.setShowWarningBubble(cont, _result.Message);
                    executeReturning = true;
                    break;
                default:
                    BubbleHelper.clearTip(cont);
                    executeReturning = true;
                    break;
            }
            return executeReturning;
        }

        #endregion
    }
}
