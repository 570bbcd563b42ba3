/*
 * Contract for skinnable controls: four background colour slots, two border colours, text and
 * shadow colour, an icon skin path, and a readable background skin path.
 */
using Android.Graphics;

namespace NorreRex.UI.ControlLayer.Interfaces
{
    public interface ISkinnable
    {
        void SetBackgroundColorA(Color Color);

        void SetBackgroundColorB(Color Color);

        void SetBackgroundColorC(Color Color);

        void SetBackgroundColorD(Color Color);

        void SetBorderColorA(Color _color);

        void SetBorderColorB(Color _color);

        void SetTextColor(Color Color);

        void SetTextShadowColor(Color Color);

        void SetIconSkinPath(string _path);

        string GetbackgroundSkinPath();
    }
}
