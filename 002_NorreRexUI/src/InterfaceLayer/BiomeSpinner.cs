/*
 * A Spinner that raises DialogClick after the base class has handled a click on an item in its
 * dialog list.
 */
using System;

using Android.Util;
using Android.Widget;
using Android.Content;
using Android.Content.Res;

namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeSpinner : Spinner
    {
        public event EventHandler DialogClick;

        public BiomeSpinner(Context context) : base(context)
        {
        }
        public BiomeSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
        public BiomeSpinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override void OnClick(IDialogInterface dialog, int which)
        {
            // The base call runs first, so handlers see the selection already updated.
            base.OnClick(dialog, which);

            if (this.DialogClick != null)
                this.DialogClick(this, new EventArgs());
        }
    }
}
