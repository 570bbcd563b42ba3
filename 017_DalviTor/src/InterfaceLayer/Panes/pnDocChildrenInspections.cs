/*
 * Child-documents pane for inspections; all loading and display live in the base pane, and this
 * class only answers GetDocTypeEnum with Inspection, which selects the inspection skin colours and
 * the type passed to detail navigation.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.App;
using NorreRex.Enums;

namespace DalviTor.InterfaceLayer.Panes
{
	/// <summary>
	/// Display child Inspections
	/// </summary>
	public class pnDocChildrenInspections : pnDocChildrenBase
	{
		public pnDocChildrenInspections(IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle)
		{
		}

		public pnDocChildrenInspections(Activity _activity, Context _context) : base(_activity, _context)
		{			
		}

		public pnDocChildrenInspections(Activity _activity, Context _context, IAttributeSet attrs) : base(_activity, _context, attrs) 
		{			
		}

		#region Public methods
		public override DocTypeEnum GetDocTypeEnum()
		{
			return DocTypeEnum.Inspection;
		}
		#endregion
	}
}
