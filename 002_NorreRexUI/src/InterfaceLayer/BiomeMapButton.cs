using System;

using Android.Content;
using Android.Graphics;

using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Skinning;
using Android.Views;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// A button that draws its image to fill its whole bounds.
    /// </summary>
    public class BiomeMapButton : BiomeButtonBase
    {
        public BiomeMapButton(Context _context) : base(_context)
        {
            // we don't want it to not show for some reason
            this.Visibility = ViewStates.Visible;
       }

       protected override void OnDraw(Canvas _canvas)
       {
            try
            {
                // Loading is checked on every draw, so a button made before it was shown still
                // gets its image.
                LoadAfterVisibility(); // make sure we are loaded into view, if not load

                // draw image for the button as the background because it's litterly a frame
                DrawImage(_canvas, new RectF(0, 0, Width, Height));
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
            }
      }
    }
}
