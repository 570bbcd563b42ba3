/*
 * Base for touch listeners tied to one view, with overridable touch, draw, pre-draw and
 * size-change hooks that do nothing by default.
 */
using System;

using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Util;
using Android.Content;

namespace NorreRex.UI.InterfaceLayer
{
	public abstract class AbstractViewManipulator : Java.Lang.Object, View.IOnTouchListener
	{
		protected Boolean m_bDisposed = false;
		protected View m_view;

		public AbstractViewManipulator(View _view)
		{
			m_view = _view;
		}


		public virtual Boolean OnTouch(View v, MotionEvent e)
		{
			// Returning true marks every touch as consumed, so a subclass that wants events passed
			// on must override this.
			return true;
		}

		public virtual void OnDraw(Canvas _canvas)
		{

		}

		public virtual void OnSizeChanged(Int32 w, Int32 h, Int32 oldw, Int32 oldh)
		{

		}

		public virtual void OnPreDraw(Canvas _canvas)
		{

		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
