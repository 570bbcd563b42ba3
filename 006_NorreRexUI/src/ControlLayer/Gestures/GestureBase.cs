/*
 * Collects pointer positions from mouse down to mouse up. On release it raises OnGesture if the
 * press lasted no longer than the given maximum and the subclass's ValidateGesture accepts the
 * points. Capture works only while Bounds is not empty. Click events end the press without any
 * check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace NorreRex.UI.ControlLayer.Gestures
{
    public abstract class GestureBase
    {
        public delegate void Gesture();
        public event Gesture OnGesture;

        public Rectangle Bounds
        {
            get { return this.m_rectBounds; }
            set { this.m_rectBounds = value; }
        }
        /// <summary>
        /// In this class Bounds only acts as an on/off switch. Empty disables capture and firing,
        /// and points are not tested against it here.
        /// </summary>
        protected Rectangle m_rectBounds = Rectangle.Empty;
        protected List<Point> m_lPoints = new List<Point>();
        protected int m_nMaxDuration;
        private int m_nStart;
        protected bool m_bMouseDown;

        protected GestureBase(int _nMaxDuration)
        {
            this.m_nMaxDuration = _nMaxDuration;
        }

        public virtual void MouseDown(object sender, MouseEventArgs e)
        {
            if (this.m_rectBounds != Rectangle.Empty)
            {
                //reset before capture
                this.m_lPoints.Clear();
                this.m_nStart = Environment.TickCount;
                Point pt = new Point(e.X, e.Y);
                this.m_lPoints.Add(pt);
                this.m_bMouseDown = true;
            }
        }

        public virtual void MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_rectBounds != Rectangle.Empty && this.m_bMouseDown)
            {
                this.m_lPoints.Add(new Point(e.X, e.Y));
            }
        }

        public virtual void MouseUp(object sender, MouseEventArgs e)
        {
            this.m_bMouseDown = false;

            this.CheckGesture();
        }

        public virtual void Click(object sender, System.EventArgs e)
        {
            // Click events end the press without checking, so tracking stops but no gesture fires
            // from them.
            this.m_bMouseDown = false;
        }

        public virtual void ButtonClick(object sender, CellEventArgs e)
        {
            this.m_bMouseDown = false;
        }

        public virtual void CellClick(object sender, CellEventArgs e)
        {
            this.m_bMouseDown = false;
        }


        protected void CheckGesture()
        {
            // All three conditions must hold before the subclass check runs. With no subscriber,
            // ValidateGesture is not called.
            if (this.VerifyDuration() && this.OnGesture != null && this.m_rectBounds != Rectangle.Empty)
            {
                if (this.ValidateGesture())
                {
                    this.OnGesture();
                }
            }
        }

        protected bool VerifyDuration()
        {
            // Example: with a maximum of 500 and a start of 1000, a release at 1400 gives 400 and
            // is accepted, while a release at 1600 gives 600 and is rejected. A difference exactly
            // equal to the maximum is accepted.
            if (Environment.TickCount - this.m_nStart > this.m_nMaxDuration)
                return false;

            return true;
        }

        protected abstract bool ValidateGesture();
    }
}
