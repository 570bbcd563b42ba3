using System;
using Android.Graphics;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Interfaces;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.PresentationLayer
{
    /// <summary>
    /// Reads button colours, text and icon paths from the skin manager and applies them to
    /// skinnable controls.
    /// </summary>
    public class plButtonSkin
    {
        #region Constants

        /// <summary>
        /// Grayscale luminance weights; they sum to 1.0.
        /// </summary>
        private const float r = 0.3f;
        private const float g = 0.59f;
        private const float b = 0.11f;

        private const string BACKGROUND_COLOR_A = "\\color_A";
        private const string BACKGROUND_COLOR_B = "\\color_B";
        private const string BACKGROUND_COLOR_C = "\\color_C";
        private const string BACKGROUND_COLOR_D = "\\color_D";
        private const string BORDER_COLOR_A = "\\color_Border_A";
        private const string BORDER_COLOR_B = "\\color_Border_B";
        private const string TEXT_COLOR_SKIN_PATH = "\\color_Text";
        private const string TEXT_SHADOW_SKIN_PATH = "\\color_Shadow";

        #endregion

        #region Member Variables

        private int m_backgroundA = -1;
        private int m_backgroundB = -1;
        private int m_backgroundC = -1;
        private int m_backgroundD = -1;
        private int m_textColor = -1;
        private int m_textShadowColor = 16777216;

        #endregion

        #region Methods - Public

        // pulls the skins data from the skin and assigns it to the sender
        public static void Skin(string _buttonPath, ISkinnable sender)
        {
            //now that we have have the final string, skin the control
            string _color = (string)SkinManager.Instance.LoadComponentValue(_buttonPath + "\\txt_ColorSet");
            // The text path is passed on for the full Skin overload to load the label text itself.
            string _textSkinPath = _buttonPath + "\\txt_ButtonText";
            string _iconSkinPath = (string)SkinManager.Instance.LoadComponentValue(_buttonPath + "\\txt_ImagePath");

            Skin(_color, _iconSkinPath, _textSkinPath, sender);
        }

        // reskins the text of the button via the skins data and assigns it to the sender
        public static void SkinTextOverride(string _buttonPath, ISkinnable sender)
        {
            //now that we have have the final string, skin the control
            string _color = (string)SkinManager.Instance.LoadComponentValue(_buttonPath + "\\txt_ColorSet");
            string _iconSkinPath = (string)SkinManager.Instance.LoadComponentValue(_buttonPath + "\\txt_ImagePath");

            // Passing null as the text path keeps the label the button already shows.
            Skin(_color, _iconSkinPath, null, sender);
        }

        // pulls the skins data from the skin passed in and assigns it to the sender
        public static void Skin(string _color, string _iconSkinPath, ISkinnable sender)
        {
            Skin(_color, _iconSkinPath, null, sender);
        }

        // overwrites the text on the sender and pulls the skins data from the skin passed in and assigns it to the sender
        public static void SkinTextOverride(string _buttonPath, string _text, ISkinnable sender)
        {
            // show the text
            if (!string.IsNullOrEmpty(_text) && (sender as BiomeButtonBase) != null)
            {
                (sender as BiomeButtonBase).Text = _text;
            }

            //now that we have have the final string, skin the control
            string _color = (string)SkinManager.Instance.LoadComponentValue(_buttonPath + "\\txt_ColorSet");
            // The button text is assigned both before and after the skin lookups.
            string _iconSkinPath = (string)SkinManager.Instance.LoadComponentValue(_buttonPath + "\\txt_ImagePath");

            // show the text
            if (!string.IsNullOrEmpty(_text) && (sender as BiomeButtonBase) != null)
            {
                (sender as BiomeButtonBase).Text = _text;
            }

            // Text path is null so the skin does not overwrite the text set above.
            Skin(_color, _iconSkinPath, null, sender);
        }

        // Skin overload taking a force redraw flag
        public static void Skin(string _color, string _iconSkinPath, bool _forceRedraw, ISkinnable sender)
        {
            // The force redraw flag is not used; this behaves like the three-argument overload.
            Skin(_color, _iconSkinPath, null, sender);
        }

        /// <summary>
        /// An empty colour set leaves the existing colours; an empty icon path clears the icon.
        /// </summary>
        public static void Skin(string _color, string _iconSkinPath, string _textSkinPath, ISkinnable sender)
        {
            try
            {
                if (!string.IsNullOrEmpty(_color))
                {
                    // All eight colours are looked up under the sender's background branch
                    // followed by the colour set name.
                    string sBackgroundBranch = sender.GetbackgroundSkinPath();

                    sender.SetBackgroundColorA((Color)SkinManager.Instance.LoadComponentValue(sBackgroundBranch + _color + BACKGROUND_COLOR_A, true, null));
                    sender.SetBackgroundColorB((Color)SkinManager.Instance.LoadComponentValue(sBackgroundBranch + _color + BACKGROUND_COLOR_B, true, null));
                    sender.SetBackgroundColorC((Color)SkinManager.Instance.LoadComponentValue(sBackgroundBranch + _color + BACKGROUND_COLOR_C, true, null));
                    sender.SetBackgroundColorD((Color)SkinManager.Instance.LoadComponentValue(sBackgroundBranch + _color + BACKGROUND_COLOR_D, true, null));
                    sender.SetBorderColorA((Color)SkinManager.Instance.LoadComponentValue(sBackgroundBranch + _color + BORDER_COLOR_A, true, null));
                    sender.SetBorderColorB((Color)SkinManager.Instance.LoadComponentValue(sBackgroundBranch + _color + BORDER_COLOR_B, true, null));

                    //text colors
                    sender.SetTextColor((Color)SkinManager.Instance.LoadComponentValue(sBackgroundBranch + _color + TEXT_COLOR_SKIN_PATH, true, null));
                    sender.SetTextShadowColor((Color)SkinManager.Instance.LoadComponentValue(sBackgroundBranch + _color + TEXT_SHADOW_SKIN_PATH, true, null));
                }

                if (!string.IsNullOrEmpty(_textSkinPath) && (sender as BiomeButtonBase) != null)
                {
                    (sender as BiomeButtonBase).Text = (string)SkinManager.Instance.LoadComponentValue(_textSkinPath, false, null);
                }

                //used for the icon buttons
                if (!string.IsNullOrEmpty(_iconSkinPath))
                {
                    // Icon paths in the skin are relative to the shared button image folder.
                    sender.SetIconSkinPath("Common\\Buttons\\Images\\" + _iconSkinPath);
                }
                else
                {
                    // Set explicitly so a previously assigned icon does not stay on a reused
                    // control.
                    sender.SetIconSkinPath("");
                }

                // need to force a load on parent buttons(root parent button will not propagate backwards
                if ((sender as BiomeButtonBase) != null && ((sender as BiomeButtonBase).ParentButton == null))
                {
                    (sender as BiomeButtonBase).LoadArt();
                }

                (sender as BiomeButtonBase).RefreshDrawableState();
            }
            catch (Exception _exception)
            {
                // Any failure during skinning is logged and swallowed, so the control keeps
                // whatever state it had reached.
                TraceFileHelper.Exception(_exception);
                TraceFileHelper.Exception("Failed to load skin {0}", _textSkinPath);
            }
        }

        #endregion
	}
}
