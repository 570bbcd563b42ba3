/*
 * Color-picker version of the message dialog that lays out eight fixed colors as tappable squares
 * in two rows below the message. The static Show builds the views, sets the title and message, and
 * shows the dialog. Tapping a square updates CurrentColor. OK or Cancel dismisses the dialog,
 * raises the matching event, clears the COLORS group of squares and disposes the dialog.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.Dialogs{
	public class BiomeColorPickerDialog : BiomeMessageDialog{
		public BiomeColorPickerDialog(Context context) : base(context){
			this.Initialize();
		}

		public BiomeColorPickerDialog(Context context, int _theme) : base(context, _theme){
			this.Initialize();
		}

		public Color CurrentColor
		{
			get { return this.m_currentColor; }
			set { this.m_currentColor = value; }
		}

		protected override void Initialize(){
			base.Initialize();
			// Palette order decides placement: the first four colors fill the top row and the rest
			// fill the bottom row.
			this.m_Colors = new[]{
				Color.Red,
				Color.Blue,
				Color.Yellow,
				Color.Black,
				Color.Magenta,
				Color.Teal,
				Color.LimeGreen,
				Color.White
			};
		}

		#region Internal members

		private Color[] m_Colors;
		private const string COLORS = "Colors";
		private Color m_currentColor;

		#endregion Internal members

		#region Events

		public event EventHandler PositiveEvent;

		public event EventHandler NegativeEvent;

		#endregion Events

		public static BiomeColorPickerDialog Show(string _title, string _message, Color _currentColor, Context _context){
			var msgBox = new BiomeColorPickerDialog(_context){CurrentColor = _currentColor, DialogButtons = Buttons.OKCancel, DialogMode = Mode.Input};

			msgBox.CreateViews();
			msgBox.SetTitle(_title);
			msgBox.m_txtMessage.Text = _message;
			// Scales 0 and -1 make BiomeBaseDialog.ResizeDialog use 80% of the display width and
			// wrap the height.
			msgBox.Show(0f, -1f);

			return msgBox;
		}

		protected override void CreateInputLayout(LinearLayout.LayoutParams _paramFill){
			var firstLinearLayout = new LinearLayout(this.Context);
			// Zero height with weight 1 makes the two rows split the available height equally.
			var firstParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1);
			firstParam.TopMargin = GuiUtility.ScaledInt(20, this.Context);
			firstParam.BottomMargin = GuiUtility.ScaledInt(10, this.Context);

			var secondLinearLayout = new LinearLayout(this.Context);
			var secondParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1);
			secondParam.TopMargin = GuiUtility.ScaledInt(10, this.Context);
			secondParam.BottomMargin = GuiUtility.ScaledInt(20, this.Context);

			this.m_mainLayout.AddView(firstLinearLayout, firstParam);
			this.m_mainLayout.AddView(secondLinearLayout, secondParam);

			int count = 1;
			foreach (var color in this.m_Colors){
				LinearLayout layout = null;
				if (count <= 4){
					layout = firstLinearLayout;
				} else{
					layout = secondLinearLayout;
				}

				var mainLayout = new LinearLayout(this.Context);
				mainLayout.SetGravity(GravityFlags.Center);
				mainLayout.Orientation = Orientation.Horizontal;
				var paraFill = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1);

				// Every square joins the COLORS group, which the button handlers remove when the
				// dialog closes.
				var custom = new RectangleView(this.Context, color, COLORS);
				custom.Click += this.colorGrid_ItemClick;
				custom.LayoutParameters = new AbsListView.LayoutParams(GuiUtility.ScaledInt(50, this.Context), GuiUtility.ScaledInt(50, this.Context));

				mainLayout.AddView(custom);
				// Only the palette entry equal to the incoming CurrentColor starts checked; a
				// color outside the palette leaves every square unchecked.
				if (color == this.CurrentColor){
					custom.Checked = true;
				}

				layout.AddView(mainLayout, paraFill);
				count++;
			}
		}

		/// <summary>
		/// The sender is always one of the squares wired up in CreateInputLayout, so the cast
		/// holds.
		/// </summary>
		private void colorGrid_ItemClick(object sender, EventArgs eventArgs){
			this.m_currentColor = ((RectangleView)sender).Color;
			((RectangleView)sender).Checked = true;
		}

		protected override void m_btnNegative_Click(object sender, EventArgs e){
			this.DialogResult = Result.Negative;
			this.Dismiss();

			// Handlers run after Dismiss but before Dispose, so they can still read DialogResult
			// and CurrentColor from the dialog.
			if (this.NegativeEvent != null){
				this.NegativeEvent(this, e);
			}

			RectangleView.RemoveViewsofGroup(COLORS);

			this.Dispose();
		}

		protected override void m_btnPositive_Click(object sender, EventArgs e){
			this.DialogResult = Result.Positive;
			this.Dismiss();

			if (this.PositiveEvent != null){
				this.PositiveEvent(this, e);
			}

			RectangleView.RemoveViewsofGroup(COLORS);

			this.Dispose();
		}
	}
}
