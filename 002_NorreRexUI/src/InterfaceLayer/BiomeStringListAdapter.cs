/*
 * Adapts a list of strings to an Android list view, showing each entry as a white, left-padded
 * TextView with a gradient background that changes when pressed. GetView builds and styles a view
 * only when no recycled one is given. Recycled views keep their old styling and only get new text,
 * so later changes to ViewHeight or TextHeight reach only newly created views.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics;
using NorreRex.UI.Helpers;


namespace NorreRex.UI.InterfaceLayer
{
	public class BiomeStringListAdapter : BaseAdapter
	{
		private List<string> m_list;
		public int ViewHeight { get; set; }
		public float TextHeight { get; set; }
		Context context;

		public BiomeStringListAdapter(Context _context, List<string> list)
		{
			m_list = list;
			context = _context;
			ViewHeight = 70;
			TextHeight = 17f;
		}

		#region implemented abstract members of BaseAdapter
		public override Java.Lang.Object GetItem(int position)
		{
			// Returns the position number, not the string at that position, so callers that need
			// the text must index the list themselves.
			return position;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			TextView _textView;

			if (convertView != null){
				_textView = convertView as TextView;
			}
			else
			{
				_textView = new TextView(context);
				SetupBackgroud(_textView);
				_textView.SetHeight(GuiUtility.ScaledInt(ViewHeight, context));
				_textView.Gravity = GravityFlags.CenterVertical;
				_textView.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(TextHeight, context));
				_textView.SetTextColor(Android.Graphics.Color.White);
				_textView.SetPadding(GuiUtility.ScaledInt(5, context), 0, 0, 0);
			}
				
			_textView.Text = m_list[position];
			return _textView;
		}


		public override int Count
		{
			get
			{
				return m_list.Count;
			}
		}
		#endregion

		private void SetupBackgroud(View _view)
		{
			StateListDrawable _state = new StateListDrawable();
			ShapeDrawable _shapeSelected = new ShapeDrawable(new RectShape());
			Color _clrSelTop = Color.Black;
			Color _clrSelBot = Color.Navy;

			// The gradient runs over 35 pixels vertically; Mirror repeats it reflected past that
			// height, while the unpressed gradient uses Clamp to extend its end colours.
			LinearGradient _lgSelected = new LinearGradient(0, 0, 0, 35, _clrSelTop, _clrSelBot, Shader.TileMode.Mirror);
			_shapeSelected.Paint.SetShader(_lgSelected);

			ShapeDrawable _shapeUnSelected = new ShapeDrawable(new RectShape());
			Color _clrUnSelTop = Color.Navy;
			Color _clrUnSelBot = Color.MediumBlue;
			LinearGradient _lgUnSelected = new LinearGradient(0, 0, 0, 35, _clrUnSelTop
				, _clrUnSelBot, Shader.TileMode.Clamp);
			_shapeUnSelected.Paint.SetShader(_lgUnSelected);

			// States are matched in the order they are added, so the pressed entry must come
			// before the empty state set, which matches any state and serves as the fallback.
			_state.AddState(new[] { Android.Resource.Attribute.StatePressed }, _shapeSelected);
			_state.AddState(new int[]{}, _shapeUnSelected);

			_view.SetBackgroundDrawable(_state);
		}
	}
}
