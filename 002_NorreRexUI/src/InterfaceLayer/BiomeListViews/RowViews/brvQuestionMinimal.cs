using Android.Graphics;

using Android.Content;

using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using Android;
using Android.Widget;
using Android.Util;
using NorreRex.UI.Helpers;
using Java.Interop;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
	/// <summary>
	/// Questions minimal.
	/// </summary>
	public class brvQuestionMinimal : brvQuestion
	{
		/// <summary>
		/// The lay answer.
		/// </summary>
		LinearLayout m_layAnswer;
		
		/// <summary>
		/// The rl answer.
		/// </summary>
		RelativeLayout m_rlayAnswer;
		
		/// <summary>
		/// The m_txt question.
		/// </summary>
		TextView m_txtQuestion;
		
		/// <summary>
		/// The m_txt answer.
		/// </summary>
		TextView m_txtAnswer;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvQuestionMinimal"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvQuestionMinimal (Context context, IAttributeSet attrs): base (context, attrs)
		{
			// Every constructor calls Initialize after the base constructor, so any setup added to
			// it runs whichever constructor the view inflater or caller picks.
			Initialize ();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvQuestionMinimal"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvQuestionMinimal (Context context) : base (context)
		{
			Initialize ();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvQuestionMinimal"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpanded">If set to <c>true</c> _b expanded.</param>
		public brvQuestionMinimal (Context context, bool _bExpanded) : base (context, _bExpanded)
		{
			// The expanded flag is passed to the base; Initialize is empty, so this row looks the
			// same as brvQuestion.
			Initialize ();
		}
		
		/// <summary>
		/// Initialize
		/// </summary>
		private void Initialize ()
		{

		}
	}
}
