/*
 * Contact form dialog that collects name, company, phone and email under a title, with two skinned
 * buttons. ShowDialog sets the Input mode, whose colorset the base class loads. It then calls
 * CreateViews, which builds the title, input and button rows in that order and tints the labels,
 * and shows the dialog sized against an optional view. OK accepts only a parseable email;
 * otherwise it writes a warning into the title and keeps the dialog open. Cancel and the back key
 * close it with a Negative result, and Values hands back the four entries afterwards.
 */
using System;
using System.Net.Mail;

using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.Dialogs{
	public class BiomeContactDialog : BiomeBaseDialog{
		public enum Buttons{
			OKCancel,
			YesNo,
			OK
		}

		public delegate void MethodInvoker();

		protected TextView m_lblTitle;
		protected BiomeButtonBase m_btnPositive;
		protected BiomeButtonBase m_btnNegative;
		protected LinearLayout m_buttonLayout;
		protected EditText m_txtName;
		protected TextView m_lblName;

		protected EditText m_txtCompany;
		protected TextView m_lblCompany;

		protected EditText m_txtPhone;
		protected TextView m_lblPhone;

		protected EditText m_txtEmail;
		protected TextView m_lblEmail;

		protected LinearLayout.LayoutParams m_paramFillParent;
		#region Properties

		public Buttons DialogButtons{ get; set; }

		#endregion

		#region Events

		/// <summary>
		/// Raised after the dialog is dismissed with a valid email; handlers get no arguments and
		/// read the entries through Values.
		/// </summary>
		public event MethodInvoker PositiveEvent;

		public event MethodInvoker NegativeEvent;

		#endregion

		public BiomeContactDialog(Context context) : base(context){
			this.Initialize();
		}

		public BiomeContactDialog(Context context, int _theme) : base(context, _theme){
			this.Initialize();
		}

		#region Methods

		/// <summary>
		/// The order is name, company, phone, email; reading this before CreateViews throws, since
		/// the fields are only created there.
		/// </summary>
		public string[] Values{
			get{
				return new string[]{
					this.m_txtName.Text, this.m_txtCompany.Text, this.m_txtPhone.Text, this.m_txtEmail.Text
				};
			}
		}

		/// <summary>
		/// Empty hook called from both constructors; a subclass can override it for setup that runs
		/// before ShowDialog calls CreateViews.
		/// </summary>
		protected virtual void Initialize(){}

		protected virtual void CreateTitleLayout(){
			this.m_lblTitle = new TextView(this.Context);
			this.m_lblTitle.SetTypeface(null, TypefaceStyle.Bold);
			this.m_lblTitle.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(9, this.Context));
			this.m_lblTitle.Gravity = GravityFlags.Center;

			var paramFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

			this.m_mainLayout.AddView(this.m_lblTitle, paramFill);
		}

		/// <summary>
		/// Stacks, top to bottom: name label and field, a row of company and phone labels, a row of
		/// their fields, then the email label and field; label texts come from skin keys under
		/// PageBase\pLoginDemo\Text.
		/// </summary>
		protected virtual void CreateInputLayout(){
			this.m_lblName = new TextView(this.Context);
			this.m_lblName.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(9, this.Context));
			this.m_lblName.Gravity = GravityFlags.Left;
			this.m_lblName.Text = (string)SkinManager.Instance.LoadComponentValue("PageBase\\pLoginDemo\\Text\\txt_Name",
				true);

			var paramFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			paramFill.Gravity = GravityFlags.Left;
			this.m_mainLayout.AddView(this.m_lblName, paramFill);

			this.m_txtName = new EditText(this.Context);
			this.m_txtName.SetBackgroundColor(Color.White);
			this.m_txtName.SetSingleLine(true);
			// Next moves keyboard focus on through name, company and phone; the email field ends
			// the chain with Done.
			this.m_txtName.ImeOptions = ImeAction.Next;

			var paramNameFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

			this.m_mainLayout.AddView(this.m_txtName, paramNameFill);

			var layoutCompanyPhone = new LinearLayout(this.Context);
			layoutCompanyPhone.Orientation = Orientation.Horizontal;
			layoutCompanyPhone.SetHorizontalGravity(GravityFlags.Center);

			// Weight 0.5 on both labels splits the row in half, so each label sits above its field
			// in the row below.
			paramFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 0.5f);
			paramFill.Gravity = GravityFlags.Left;

			this.m_lblCompany = new TextView(this.Context);
			this.m_lblCompany.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(9, this.Context));
			this.m_lblCompany.Gravity = GravityFlags.Left;
			this.m_lblCompany.Text = (string)SkinManager.Instance.LoadComponentValue(
				"PageBase\\pLoginDemo\\Text\\txt_Company", true);

			layoutCompanyPhone.AddView(this.m_lblCompany, paramFill);

			this.m_lblPhone = new TextView(this.Context);
			this.m_lblPhone.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(9, this.Context));
			this.m_lblPhone.Gravity = GravityFlags.Left;
			this.m_lblPhone.Text = (string)SkinManager.Instance.LoadComponentValue("PageBase\\pLoginDemo\\Text\\txt_Phone",
				true);

			layoutCompanyPhone.AddView(this.m_lblPhone, paramFill);

			this.m_mainLayout.AddView(layoutCompanyPhone, paramNameFill);

			var layoutEntryCompanyPhone = new LinearLayout(this.Context);
			layoutEntryCompanyPhone.Orientation = Orientation.Horizontal;
			layoutEntryCompanyPhone.SetHorizontalGravity(GravityFlags.Center);

			// The company and phone fields share this 0.5 weight, with a Space of at least 5
			// pixels between them.
			var paramTxtFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 0.5f);
			paramFill.Gravity = GravityFlags.Left;

			this.m_txtCompany = new EditText(this.Context);
			this.m_txtCompany.TextSize = GuiUtility.ScaledFloat(9, this.Context);
			this.m_txtCompany.SetBackgroundColor(Color.White);
			this.m_txtCompany.SetSingleLine(true);
			this.m_txtCompany.ImeOptions = ImeAction.Next;

			layoutEntryCompanyPhone.AddView(this.m_txtCompany, paramTxtFill);

			var paramSpaceFill = new Space(this.Context);
			paramSpaceFill.SetMinimumWidth(5);

			layoutEntryCompanyPhone.AddView(paramSpaceFill);

			this.m_txtPhone = new EditText(this.Context);
			this.m_txtPhone.TextSize = GuiUtility.ScaledFloat(9, this.Context);
			this.m_txtPhone.SetBackgroundColor(Color.White);
			this.m_txtPhone.InputType = InputTypes.ClassPhone;
			this.m_txtPhone.SetSingleLine(true);
			this.m_txtPhone.ImeOptions = ImeAction.Next;

			layoutEntryCompanyPhone.AddView(this.m_txtPhone, paramTxtFill);

			this.m_mainLayout.AddView(layoutEntryCompanyPhone, paramNameFill);

			this.m_lblEmail = new TextView(this.Context);
			this.m_lblEmail.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(9, this.Context));
			this.m_lblEmail.Gravity = GravityFlags.Left;
			this.m_lblEmail.Text = (string)SkinManager.Instance.LoadComponentValue("PageBase\\pLoginDemo\\Text\\txt_Email",
				true);

			paramFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			paramFill.Gravity = GravityFlags.Left;

			this.m_mainLayout.AddView(this.m_lblEmail, paramFill);

			this.m_txtEmail = new EditText(this.Context);
			this.m_txtEmail.SetBackgroundColor(Color.White);
			this.m_txtEmail.SetSingleLine(true);
			this.m_txtEmail.ImeOptions = ImeAction.Done;
			this.m_txtEmail.InputType = InputTypes.TextVariationEmailAddress;

			paramNameFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			this.m_mainLayout.AddView(this.m_txtEmail, paramNameFill);
		}

		/// <summary>
		/// Adds the buttons created in CreateViews, so it has to run after they exist. Each button
		/// is 65 by 65 scaled units with a margin of 10 on its inner side, leaving a gap of 20, and
		/// the row sits 15 below the form.
		/// </summary>
		protected virtual void CreateButtonLayout(){
			this.m_buttonLayout = new LinearLayout(this.Context);
			this.m_buttonLayout.Orientation = Orientation.Horizontal;
			var padding = GuiUtility.ScaledInt(5, this.Context);
			this.m_buttonLayout.SetPadding(padding, padding, padding, padding);

			var paramFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			paramFill.TopMargin = GuiUtility.ScaledInt(15, this.Context);
			this.m_mainLayout.AddView(this.m_buttonLayout, paramFill);

			LinearLayout.LayoutParams param;

			param = new LinearLayout.LayoutParams(GuiUtility.ScaledInt(65, this.Context),
				GuiUtility.ScaledInt(65, this.Context));
			param.RightMargin = GuiUtility.ScaledInt(10, this.Context);
			this.m_buttonLayout.AddView(this.m_btnPositive, param);
			param = new LinearLayout.LayoutParams(GuiUtility.ScaledInt(65, this.Context),
				GuiUtility.ScaledInt(65, this.Context));
			param.LeftMargin = GuiUtility.ScaledInt(10, this.Context);
			this.m_buttonLayout.AddView(this.m_btnNegative, param);
		}

		/// <summary>
		/// The buttons must be built before CreateButtonLayout adds them, and SetColors runs last,
		/// once every label exists.
		/// </summary>
		protected virtual void CreateViews(){
			this.m_mainLayout.Orientation = Orientation.Vertical;
			this.m_mainLayout.SetHorizontalGravity(GravityFlags.Center);
			var margin = GuiUtility.ScaledInt(10, this.Context);
			this.m_mainLayout.SetPadding(margin, margin, margin, margin);

			this.m_btnPositive = new BiomeButtonBase(this.Context);
			this.m_btnNegative = new BiomeButtonBase(this.Context);

			this.m_paramFillParent = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 375);

			this.CreateTitleLayout();
			this.CreateInputLayout();
			this.CreateButtonLayout();

			// Both buttons take their captions from the skin and use the Blue button skin
			// regardless of DialogMode.
			this.m_btnPositive.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\Text\\txt_Ok",
				true);
			this.m_btnPositive.Skin("Blue", null);
			this.m_btnPositive.Click += this.m_btnPositive_Click;

			this.m_btnNegative.Text = (string)SkinManager.Instance.LoadComponentValue(
				"Dialog\\Message\\Text\\txt_Cancel", true);
			this.m_btnNegative.Skin("Blue", null);
			this.m_btnNegative.Click += this.m_btnNegative_Click;

			this.SetColors();
		}

		/// <summary>
		/// Hides rather than overrides the base SetColors, so the DialogMode setter and base
		/// Initialize still call the base version. Changing DialogMode after CreateViews therefore
		/// reloads the colors and window background but does not recolor these labels. This version
		/// applies the text and shadow colors the base version stored, and it needs every label to
		/// be created.
		/// </summary>
		protected new virtual void SetColors(){
			// Same offset rule as SetupDefaultLabel: the radius across and twice the radius down.
			var shadowOffset = new PointF(this.m_textShadowRadius, this.m_textShadowRadius * 2);

			this.m_lblTitle.SetTextColor(this.m_textColor);
			this.m_lblName.SetTextColor(this.m_textColor);
			this.m_lblCompany.SetTextColor(this.m_textColor);
			this.m_lblPhone.SetTextColor(this.m_textColor);
			this.m_lblEmail.SetTextColor(this.m_textColor);
			this.m_lblTitle.SetShadowLayer(this.m_textShadowRadius, shadowOffset.X, shadowOffset.Y, this.m_textShadowColor);
			this.m_lblName.SetShadowLayer(this.m_textShadowRadius, shadowOffset.X, shadowOffset.Y, this.m_textShadowColor);
			this.m_lblCompany.SetShadowLayer(this.m_textShadowRadius, shadowOffset.X, shadowOffset.Y, this.m_textShadowColor);
			this.m_lblPhone.SetShadowLayer(this.m_textShadowRadius, shadowOffset.X, shadowOffset.Y, this.m_textShadowColor);
			this.m_lblEmail.SetShadowLayer(this.m_textShadowRadius, shadowOffset.X, shadowOffset.Y, this.m_textShadowColor);
		}

		/// <summary>
		/// Dismisses without disposing, so NegativeEvent handlers can still read Values.
		/// </summary>
		protected virtual void m_btnNegative_Click(object sender, EventArgs e){
			this.DialogResult = Result.Negative;

			this.Dismiss();
			if (this.NegativeEvent != null){
				this.NegativeEvent();
			}
		}

		/// <summary>
		/// A failed check leaves DialogResult unchanged and the dialog open, and the title keeps
		/// the red warning text.
		/// </summary>
		protected virtual void m_btnPositive_Click(object sender, EventArgs e){
			if (!this.ValidateEmail()){
				this.m_lblTitle.Text = (string)SkinManager.Instance.LoadComponentValue(
					"PageBase\\pLoginDemo\\Text\\txt_AddressValidation", true);
				this.m_lblTitle.SetTextColor(Color.Red);
				return;
			}

			this.DialogResult = Result.Positive;

			this.Dismiss();
			if (this.PositiveEvent != null){
				this.PositiveEvent();
			}
		}

		/// <summary>
		/// Routes the back key through the Cancel button so it behaves the same way, with a
		/// Negative result and NegativeEvent.
		/// </summary>
		public override void OnBackPressed(){
			this.m_btnNegative.PerformClick();
		}

		private bool ValidateEmail(){
			try{
				var val = new MailAddress(this.m_txtEmail.Text);
				var addr = val.Address;
			}catch{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Appends to the end of the main layout, so a view added after CreateViews appears below
		/// the button row.
		/// </summary>
		public void AddView(View view){
			this.m_mainLayout.AddView(view);
		}

		#endregion

		/// <summary>
		/// The object initializer sets DialogMode before CreateViews, so the Input colorset is
		/// loaded by the time the labels are tinted. Scales 0 and -1 give a window 80% as wide as
		/// _view, or as the display when _view is null, with a wrapped height.
		/// </summary>
		public static BiomeContactDialog ShowDialog(Context _context, View _view){
			var dialog = new BiomeContactDialog(_context){DialogMode = Mode.Input};

			dialog.CreateViews();
			dialog.m_lblTitle.Text = (string)SkinManager.Instance.LoadComponentValue(
				"PageBase\\pLoginDemo\\Text\\txt_ContactTitle", true);
			dialog.Show(_view, 0f, -1f);

			return dialog;
		}
	}
}
