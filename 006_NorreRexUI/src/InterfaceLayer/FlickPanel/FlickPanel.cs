using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// This is a custom control FlickPanel that has additional functions / methods / events
/// as required by the project
/// </summary>
///
namespace NorreRex.UI.InterfaceLayer.FlickPanel
{
    /// <summary>
    /// Just inlcudes everything from the Baseclass panel along with some extra custom methods
    /// includes a nice Flicking effect as you drag using your mouse.
    /// </summary>
    public partial class FlickPanel : System.Windows.Forms.Panel
    {
        /* receals if we have the mouse pressed down */

        private bool _mouseDown;

        /* inital point where user grabs the control */

        private Point _mouseDownPoint;

        /// <summary>
        /// Contructor initializes the base controls _mouseDown to false
        /// to prepare for mouse drags
        /// </summary>
        public FlickPanel()
        {
            InitializeComponent();
            this._mouseDown = false;
        }

        /* Custom MouseDown event that grabs the location of the mouse
         * down point and sets _mouseDown to true */

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The press point is the origin for the offsets computed in OnMouseUp.
            this._mouseDownPoint = e.Location;
            this._mouseDown = true;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Scrolling happens once, on release, by the offset from the press point to the release
        /// point, so moving the mouse while it is held does not scroll. For example, a press at
        /// Y=200 and a release at Y=150 give a=50, which moves the view 50 toward
        /// VerticalScroll.Maximum.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            /* distances to scroll both y direction (a) and x direction (c) */

            int a = this._mouseDownPoint.Y - e.Y;
            // c is positive when the mouse is released left of the press point, which moves the
            // view toward HorizontalScroll.Maximum.
            int c = this._mouseDownPoint.X - e.X;

            /*
             * y Vertical scrolling calculations
             */
            //if control scrolls past the maximum downwards direction
            if (this.VerticalScroll.Value + a > this.VerticalScroll.Maximum)
            {
                // then set it to the absolute maximum
                this.VerticalScroll.Value = this.VerticalScroll.Maximum;
            }
            else if (this.VerticalScroll.Value + a < this.VerticalScroll.Minimum)
            {
                //if control scrolls past the maximum upwards direction
                //then set to absolute minimum
                this.VerticalScroll.Value = this.VerticalScroll.Minimum;
            }
            else
            {
                //increment vertical value to make control scroll
                this.VerticalScroll.Value += a;
            }

            /*
             * y Vertical scrolling applied a second time
             */
            //once again checks to see if control
            //attempts to scroll past the maximum bounds
            if (this.VerticalScroll.Value + a > this.VerticalScroll.Maximum)
            {
                //if so set to the absolute maximum.
                this.VerticalScroll.Value = this.VerticalScroll.Maximum;
            }
            else if (this.VerticalScroll.Value + a < this.VerticalScroll.Minimum)
            {
                //if control attempts to scroll past min bounds set to the
                // absolute minimum
                this.VerticalScroll.Value = this.VerticalScroll.Minimum;
            }
            else
            {
                //increment the vertical value to make control scroll
                this.VerticalScroll.Value += a;
            }

            /*
             * x Horizontal Bounds
             */
            if (this.HorizontalScroll.Value + c > this.HorizontalScroll.Maximum)
            {
                // Each new value is clamped to Minimum..Maximum because ScrollProperties.Value
                // throws ArgumentOutOfRangeException outside that range.
                this.HorizontalScroll.Value = this.HorizontalScroll.Maximum;
            }
            else if (this.HorizontalScroll.Value + c < this.HorizontalScroll.Minimum)
            {
                this.HorizontalScroll.Value = this.HorizontalScroll.Minimum;
            }
            else
            {
                this.HorizontalScroll.Value += c;
            }

            // The base call comes after scrolling, so MouseUp handlers see the new scroll
            // position.
            base.OnMouseUp(e); // calls the Control class's OnMouseUp to handle any other events
        }

        private void FlickPanel_MouseDown(object sender, MouseEventArgs e)
        {
        }
    }
}
