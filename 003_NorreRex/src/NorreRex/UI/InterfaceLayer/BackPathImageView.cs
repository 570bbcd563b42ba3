/*
 * Gallery image view that also carries the PageState it stands for, so a selection can be mapped
 * back to a page.
 */
using Android.Content;
using NorreRex.UI.ControlLayer.Pages;
using Android.Graphics;
using Android.Widget;

namespace NorreRex.UI.InterfaceLayer
{
    public class BackPathImageView : ImageView
    {
        public PageState PageState { get; set; }

        public BackPathImageView(Context _context) : base(_context)
        {
        }                      
    }
}
