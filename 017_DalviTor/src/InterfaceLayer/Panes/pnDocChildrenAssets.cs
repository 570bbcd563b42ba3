using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.App;
using NorreRex.Enums;

namespace DalviTor.InterfaceLayer.Panes
{
	/// <summary>
	/// Child pane that lists Assets. The Assets type selects the skin colours and the doc type passed
	/// when a row is opened; the listed type comes from the SwapIn parameter.
	/// </summary>
	public class pnDocChildrenAssets : pnDocChildrenBase
	{
		public pnDocChildrenAssets(IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle)
		{
		}

		public pnDocChildrenAssets(Activity _activity, Context _context) : base(_activity, _context)
		{			
		}

		public pnDocChildrenAssets(Activity _activity, Context _context, IAttributeSet attrs) : base(_activity, _context, attrs) 
		{			
		}

		#region Public methods
		/// <summary>
		/// Selects the DRASSETS skin colour set in GetBRVTextColors and sets the doc type passed when a
		/// row is opened.
		/// </summary>
		public override DocTypeEnum GetDocTypeEnum()
		{
			return DocTypeEnum.Asset;
		}
		#endregion
	}
}
