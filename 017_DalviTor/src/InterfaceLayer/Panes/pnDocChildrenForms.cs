/*
 * Child-documents pane for forms; it only reports DocTypeEnum.Form, so the base pane uses the form
 * skin colours and passes Form when navigating to a clicked row's details.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.App;
using NorreRex.Enums;

namespace DalviTor.InterfaceLayer.Panes
{
	public class pnDocChildrenForms : pnDocChildrenBase
	{
		public pnDocChildrenForms(IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle)
		{
		}

		public pnDocChildrenForms(Activity _activity, Context _context) : base(_activity, _context)
		{			
		}

		public pnDocChildrenForms(Activity _activity, Context _context, IAttributeSet attrs) : base(_activity, _context, attrs) 
		{			
		}

		#region Public methods
		public override DocTypeEnum GetDocTypeEnum()
		{
			return DocTypeEnum.Form;
		}
		#endregion
	}
}
