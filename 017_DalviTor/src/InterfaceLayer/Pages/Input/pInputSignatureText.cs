using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using NorreRex.Helpers;
using NorreRex.UI.InterfaceLayer.ImageEditView;
using NorreRex.UI.Constants;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.Objects;
using NorreRex.Controllers;
using NorreRex.Managers;
using NorreRex.Enums;
using NorreRex.Objects.InputMethods;

using Thread = System.Threading.Thread;

namespace DalviTor.InterfaceLayer.Pages.Input
{
	[Activity(
		Label = "Touch Mobile",
		MainLauncher = false,
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize)]
	public class pInputSignatureText : pInputBase
	{
		private TextView m_midTextView = null;
		private ImageEditView m_iv = null;
	    private ScrollView m_textScrollView;
        private TextView m_textView;

		private Bitmap Bitmap = null;

		private Color m_previousColor;
		private float m_previousStroke;

		#region "Constants"

		private const string BTN_UNDO = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\btn_Undo";
		private const string BTN_CLEAR = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\btn_Clear";

		private const string SINGLE_SIGNATURE = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\img_SingleSignature";
		private const string MULTIPLE_SIGNATURE = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\img_TripleSignature";
		#endregion

		#region Construction
		/// <summary>
		/// Default Consturctor.  Required by runtime, not used by application.
		/// </summary>
		public pInputSignatureText()
			: base()
		{ }

		/// <summary>
		/// Default Constructor.  Required by runtime, not used by application.
		/// </summary>
		/// <param name="javaReference"></param>
		/// <param name="transfer"></param>
		public pInputSignatureText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{ }
		#endregion

		protected override void CreateLayout()
		{
			// The base layout is run synchronously on this thread, so the buttons exist before
			// they are skinned below.
			new Task(delegate
			{
				base.CreateLayout();
			}).RunSynchronously();

			m_btn3.Skin(BTN_UNDO);
			m_btn3.Click += new EventHandler(this.m_btnMidRight_Click);


			m_textView = new TextView(this);
		    m_textScrollView = new ScrollView(this);
			m_midTextView = new TextView(this);
			m_iv = new ImageEditView(this);
		}

        protected override bool OverrideLastUsed()
        {
            return true;
        }

		protected override void SetupBottle()
		{
			base.SetupBottle();
			// The bottle count is read before adding, so index points at the newly added button.
			int index = this.m_btn2.Bottle.Count;
			this.m_btn2.Bottle.AddButton(this);

			this.m_btn2.Bottle[index].Skin(BTN_CLEAR);
			this.m_btn2.Bottle[index].Click += new EventHandler(this.ClearClick);
		}

		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);

			m_textView.Text = m_strNote;
		}

		protected override void Loading(object sender, DoWorkEventArgs e)
		{
			base.Loading(sender, e);
			LoadFromParams();
		}

		protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
		{
			base.DoneLoading(sender, e);

			// Portrait ratios sum to 1.0 (0.43 + 0.5 + 0.07); landscape gives the image more room
			// (0.23 + 0.67 + 0.1).
			float topRatio = 0.43f;
			float imageRatio = 0.5f;
			float bottomRatio = 0.07f;
			string note = (string)LoadComponent(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\txt_SignBelow");

			if (!m_bPortrait)
			{
				topRatio = 0.23f;
				imageRatio = 0.67f;
				bottomRatio = 0.1f;
			}

		    m_textScrollView.SetBackgroundColor((Color)LoadComponent(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\color_TextBackground"));
		    // A height of 0 with a weight lets the ratio decide the share of the content area.
		    var scrollViewParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, topRatio);

            m_textView.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            m_textView.SetTextColor((Color)LoadComponent(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\color_TextForeground"));
            m_textView.SetShadowLayer(2, 2, 2, (Color)LoadComponent(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\color_TextShadow"));

            var textParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            m_textScrollView.AddView(m_textView, textParams);

            m_midTextView.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_midTextView.Text = note;
			m_midTextView.Gravity = GravityFlags.Bottom;
			m_midTextView.SetTextColor((Color)LoadComponent(@"Common\Pages\Colors\color_DefaultTextColor"));
			m_midTextView.SetPadding(1, 1, 1, 1);
			var midParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, bottomRatio);

			m_iv.SetBackgroundColor(Color.Transparent);
			m_iv.ShowModeText = false;
			var lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, imageRatio);
			m_iv.Mode = ImageEditViewMode.Draw;
			// Saved before the signature colour and stroke are applied, so they can be put back
			// after output is built.
			m_previousColor = m_iv.DrawColor;
			m_previousStroke = m_iv.Stroke;
			m_iv.DrawColor = (Color)LoadComponent(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\color_Signature");
			m_iv.SetScaleType(ImageView.ScaleType.FitCenter);
			// Signature strokes use width 2; the previous colour and stroke saved above are
			// restored in FormulateOutput.
			m_iv.Stroke = 2;
			new Task(delegate
			{
                m_content.AddView(m_textScrollView, scrollViewParams);
				m_content.AddView(m_midTextView, midParams);
				m_content.AddView(m_iv, lp);
			}).RunSynchronously();


		}

		private void LoadFromParams()
		{
			// The stored value is treated as a BlobPointer; with no value the empty template is
			// shown.
			if (m_objValue != null)
				LoadImage((BlobPointer)m_objValue);
			else
				LoadImage(null);
		}

		//Load an image into the image editor, if no image is provided, use the default.
		private void LoadImage(BlobPointer _ptrBlob)
		{
			try
			{
				BlobManager mgr = MobileCoreController.GetInstance().BlobManager;
				Bitmap = null;

				//Remove out the current image
				if (m_iv.HasImage)
					m_iv.Load(null);

				//If we don't have a blob, load the default
				if (_ptrBlob == null)
				{
					// Are we single or multiple signature
					if (m_bdtType != null && m_bdtType.InputMethod is SingleSignatureInputMethod)
					{
						Bitmap = (Bitmap)LoadComponent(SINGLE_SIGNATURE);
					}
					else
					{
						Bitmap = (Bitmap)LoadComponent(MULTIPLE_SIGNATURE);
					}

					// The loaded template is copied into a mutable ARGB_8888 bitmap so strokes can
					// be drawn onto it; the source is disposed once the copy exists.
					Bitmap tb = Bitmap.Copy(Bitmap.Config.Argb8888, true);
					Bitmap.Dispose();
					Bitmap = tb;
				}
				//Otherwise we have a valid blob and need to check inmemory, then exist style
				else
				{
					if (CheckBlob(mgr, _ptrBlob, ImageStoreFileType.Drawing, MediaReferenceType.Path))//Drawing
					{
						// The in-memory drawing is taken over here and the reference cleared, so
						// this page becomes the only holder of that bitmap.
						Bitmap = _ptrBlob.DrawingMediaReference.InMemoryObject as Bitmap;
						_ptrBlob.DrawingMediaReference.InMemoryObject = null;
					}
					else
						if (!mgr.FileExsits(_ptrBlob, ImageStoreFileType.Drawing))
						{
							//Load the default, assume we are going to overwrite it,
							//however if no pokes, we want the original
							m_iv.Enabled = false;
							// The editor is disabled for a missing file, so FormulateOutput
							// returns the original value unless the user draws.
							Bitmap = LoadDefaultImage(@"Misc\MediaFile\img_SigPlaceholder");
						}
						else
						{
							// Are we single or multiple signature
							if (m_bdtType != null && m_bdtType.InputMethod is SingleSignatureInputMethod)
							{
								Bitmap = (Bitmap)LoadComponent(SINGLE_SIGNATURE);
							}
							else
							{
								Bitmap = (Bitmap)LoadComponent(MULTIPLE_SIGNATURE);
							}
						}
				}

				//Update our image
				if (Bitmap != null)
					m_iv.Load(Bitmap);
			}
			catch (Exception ex)
			{
				//Failed some where in image loading
				TraceFileHelper.Exception(ex);
			}
		}

		/// <summary>
		/// Undo discards all uncommitted strokes and reloads the stored value, so it restores the
		/// last saved state rather than removing a single stroke.
		/// </summary>
		private void m_btnMidRight_Click(object sender, EventArgs e)
		{
			m_iv.CancelChanges();
			LoadFromParams();
		}

		/// <summary>
		/// Formulate the output of the field
		/// </summary>
		/// <returns></returns>
		protected override PageParameterDictionary FormulateOutput()
		{
			PageParameterDictionary ppdOutput = new PageParameterDictionary();

			try
			{
				//Only if the image is enabled (user touched it)
				if (m_iv.Enabled && m_iv.HasDrawing)
				{
					//Save image to a file
					string strFileName = System.IO.Path.Combine(FileSystem.GetTempPath(), Guid.NewGuid().ToString());
					FileSystem.BuildFolderIfMissing(strFileName);

					using (System.IO.Stream fileStream = System.IO.File.OpenWrite(strFileName))
					{
						// Commit happens before saving so the drawn strokes are merged into the
						// bitmap written to the file.
						m_iv.CommitChanges();

						FoundationImageHelper.SaveToStream(m_iv.Bitmap, fileStream);

						fileStream.Close();
					}

					//Release the old blob
					if (m_objValue != null)
						((BlobPointer)m_objValue).Dispose();

					//Make the new blob
					m_objValue = new BlobPointer(MIMETypes.PNG);
					((BlobPointer)m_objValue).OriginalMediaReference.FileLocation = strFileName;

					//Prepare the blob file
					BlobManager mgr = MobileCoreController.GetInstance().BlobManager;
					// The blob is prepared only after its file location is set, since preparation
					// works from the file just written.
					mgr.PrepBlob(((BlobPointer)m_objValue), false, true);

					((BlobPointer)m_objValue).DrawingMediaReference.InMemoryObject = null;

					// The new blob replaces the old one as the field value; the old blob was
					// disposed above so it is not left behind.
					ppdOutput.AddInputParameter(m_strFieldName, m_objValue);

					//Clear the bitmap after we build the output
					m_iv.Load(null);
				}
				else
				{
					//Setup the original value to return
					ppdOutput.AddInputParameter(m_strFieldName, m_objValue);
				}
			}
			catch (Exception ex)
			{
				//Some exception, so send the original out, but add a trace suggesting a issue for the
				//log review to catch
				TraceFileHelper.Exception(ex);

				// On failure the original value is not added to the output, so the returned
				// dictionary may lack this field.
				BiomeMessageDialog.Show((string)LoadComponent(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\txt_MessageUpdatingSigError"),
										(string)LoadComponent(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputSignatureText\txt_CaptionUpdatingSigError"),
										BiomeMessageDialog.Buttons.OK,
										BiomeBaseDialog.Mode.Modal,
										this);
			}

			//Clean-up regardless of results
			m_iv.DrawColor = m_previousColor;
			m_iv.Stroke = m_previousStroke;

			//Return the contructed output
			return ppdOutput;
		}

		/// <summary>
		/// The stored blob is disposed and cleared before the template is reloaded, so a later
		/// output without drawing returns null.
		/// </summary>
		protected override void ClearClick(object sender, EventArgs e)
		{
			//Handle clearing out the media in the media list
			base.ClearClick(sender, e);

			//Remove the background image if able
			m_iv.CancelChanges();

			//Release the old blob
			if (m_objValue != null)
			{
				((BlobPointer)m_objValue).Dispose();
				m_objValue = null;
			}

			LoadImage(null);
		}
		#region Cleanup

		/// <summary>
		/// The bitmap and editor are released after base cleanup; the view is removed from the
		/// content before being disposed.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
			//Handle the shared cleanup
			base.Dispose(_disposing);

			//Handle the local cleanup
			if (Bitmap != null)
			{
				Bitmap.Dispose();
				Bitmap = null;
			}

			if (m_iv != null)
			{
				m_content.RemoveView(m_iv);
				m_iv.Dispose();
				m_iv = null;
			}
		}
        #endregion

        protected override void SetForReentry()
        {
           
        }
    }
}
