/*
 * Line-weight picker built on the message dialog: a gray preview strip draws a line at the current
 * stroke, with a SeekBar from 0 to 75 below it. Moving the bar writes the new width to both the
 * preview and Stroke and redraws. OK or Cancel dismisses the dialog, raises the matching event and
 * disposes the dialog.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.Dialogs{
	public class BiomeLineWeightDialog : BiomeMessageDialog{
		public BiomeLineWeightDialog(Context context) : base(context){
			this.Initialize();
		}

		public BiomeLineWeightDialog(Context context, int _theme) : base(context, _theme){
			this.Initialize();
		}

		public float Stroke
		{
			get { return this.m_stroke; }
			set { this.m_stroke = value; }
		}

		protected override void Initialize(){
			base.Initialize();
		}

		#region Internal members

		private LinePreviewView m_linePreview;
		private float m_stroke;

		#endregion Internal members

		#region Events

		public event EventHandler PositiveEvent;

		public event EventHandler NegativeEvent;

		#endregion Events

		public static BiomeLineWeightDialog Show(string _title, string _message, float _stroke, Context _context){
			var msgBox = new BiomeLineWeightDialog(_context){
				Stroke = _stroke,
				DialogButtons = Buttons.OKCancel,
				DialogMode = Mode.Input
			};

			msgBox.CreateViews();
			msgBox.SetTitle(_title);
			msgBox.m_txtMessage.Text = _message;
			// Scales 0 and -1 give 80% of the display width and a wrapped height in
			// BiomeBaseDialog.ResizeDialog.
			msgBox.Show(0f, -1f);

			return msgBox;
		}

		protected override void CreateInputLayout(LinearLayout.LayoutParams _paramFill){
			var lineWeightDescriptionLayout = new LinearLayout(this.Context);
			lineWeightDescriptionLayout.SetBackgroundColor(Color.LightGray);
			var param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, GuiUtility.ScaledInt(101, this.Context));
			param.TopMargin = GuiUtility.ScaledInt(10, this.Context);
			param.BottomMargin = GuiUtility.ScaledInt(10, this.Context);
			param.Gravity = GravityFlags.CenterVertical;

			this.m_linePreview = new LinePreviewView(this.Context, this.m_stroke);
			var paramFill2 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

			this.m_mainLayout.AddView(lineWeightDescriptionLayout, param);
			lineWeightDescriptionLayout.AddView(this.m_linePreview, paramFill2);

			// Progress takes the stroke truncated to an int, clamped by Android to 0..75, while
			// the preview starts at the exact value. A stroke of 3.7 draws at 3.7 with the bar on
			// 3, and the first drag replaces Stroke with a whole number.
			var seekbar = new SeekBar(this.Context);
			seekbar.Max = 75;
			seekbar.Progress = (int)this.m_stroke;
			seekbar.ProgressChanged += this.SeekbarOnProgressChanged;

			this.m_mainLayout.AddView(seekbar, _paramFill);
		}

		private void SeekbarOnProgressChanged(object sender, SeekBar.ProgressChangedEventArgs progressChangedEventArgs){
			this.m_linePreview.Stroke = progressChangedEventArgs.Progress;
			this.m_stroke = progressChangedEventArgs.Progress;
			// Invalidate makes the preview redraw at the new width.
			this.m_linePreview.Invalidate();
		}

		protected override void m_btnNegative_Click(object sender, EventArgs e){
			this.DialogResult = Result.Negative;
			this.Dismiss();

			if (this.NegativeEvent != null){
				this.NegativeEvent(this, e);
			}

			this.Dispose();
		}

		protected override void m_btnPositive_Click(object sender, EventArgs e){
			this.DialogResult = Result.Positive;
			this.Dismiss();

			// Handlers run after Dismiss and before Dispose, so they can still read Stroke and
			// DialogResult.
			if (this.PositiveEvent != null){
				this.PositiveEvent(this, e);
			}

			this.Dispose();
		}
	}
}
