/*
 * Builds the image views for a back-navigation strip. It walks the page controller's page states,
 * skips the current page and any login page, and stops after the first state marked
 * StopBackPathHere. It then reverses the collected states. The constructor creates one view per
 * state up front, so Count and GetView only read that prebuilt list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer;
using NorreRex.Helpers;

namespace NorreRex.UI.ControlLayer.Adapters
{
    public class BackPathImageAdapter : BaseAdapter
    {
        /// <summary>
        /// Collected page states in display order after the reversal; entry i here belongs to
        /// m_ImageViews[i].
        /// </summary>
        private List<PageState> m_path;
        private List<BackPathImageView> m_ImageViews;

        public override int Count
        {
            get
            {
                return m_ImageViews.Count;
            }
        }


        public BackPathImageAdapter()
        {
            m_path = new List<PageState>();


            // The stop check runs after the add, so a state with StopBackPathHere is itself
            // included unless it is the current page or a login page.
            foreach (PageState state in PageController.Instance.PageStates)
            {
                if (state != PageController.Instance.CurrentPageState)
                {
                    // Upper-casing makes the match case-insensitive, so names such as "Login" or
                    // "UserLOGINPage" are left out.
                    if (!state.PageName.ToUpper().Contains("LOGIN"))
                    {
                        m_path.Add(state);
                    }
                }

                if (state.StopBackPathHere)
                {
                    break;
                }
            }

            // Reverses the collected order, so the last state gathered is shown first.
            m_path.Reverse();

            m_ImageViews = new List<BackPathImageView>();
            foreach (PageState ps in m_path)
            {
                Context context = PageController.Instance.CurrentPage;
                global::Android.Graphics.Bitmap icon = ps.PageIcon;
                // A page without an icon gets a gray placeholder 150 pixels wide that fills the
                // parent's height, so every collected state still has an entry.
                if (icon == null)
                {
                    BackPathImageView IV = new BackPathImageView(context);
                    IV.SetBackgroundColor(global::Android.Graphics.Color.Gray);
                    IV.LayoutParameters = new Gallery.LayoutParams(150, -1);

                    IV.PageState = ps;
                    m_ImageViews.Add(IV);

                    continue;
                }
                // Width keeps the icon's aspect ratio against a height of 0.6 * 0.8 = 0.48 of the
                // main layout's height. For example, a 200x100 icon in a 1000-pixel layout gives
                // height 480 and width 960. The view itself is match-parent tall, and FitXy
                // stretches the image to the view's bounds.
                double ratio = (double)icon.Width / (double)icon.Height;
                int height = (int)(PageController.Instance.CurrentPage.MainLayout.Height * 0.6f
                                        * 0.8f
                            );

                int width = (int)(ratio * height);


                BackPathImageView imageView = new BackPathImageView(context);

                BitmapDrawable MDD = new BitmapDrawable(icon);


                imageView.SetImageDrawable(MDD);


                imageView.LayoutParameters = new Gallery.LayoutParams(width, -1);


                imageView.SetScaleType(ImageView.ScaleType.FitXy);

                imageView.PageState = ps;


                m_ImageViews.Add(imageView);


            }
        }

        public override Java.Lang.Object GetItem(int _position)
        {
            // Returns the position itself, not the page state or the view.
            return _position;
        }

        public override long GetItemId(int _position)
        {
            return _position;
        }

        public override View GetView(int _position, View _convertView, ViewGroup _parent)
        {
            // Ignores _convertView and returns the view built in the constructor for this
            // position.
            return m_ImageViews[_position];
        }

        /// <summary>
        /// Builds a single view for m_path[_position] with the constructor's icon sizing and logs
        /// the position once done.
        /// </summary>
        private BackPathImageView GetImageViewOld(int _position)
        {
            PageBase context = PageController.Instance.CurrentPage;


            global::Android.Graphics.Bitmap icon = m_path[_position].PageIcon;




            double ratio = (double)icon.Width / (double)icon.Height;
            int height = (int)(PageController.Instance.CurrentPage.MainLayout.Height * 0.6f
                                    * 0.8f
                        );

            int width = (int)(ratio * height);



            BackPathImageView imageView = new BackPathImageView(context);

            BitmapDrawable MDD = new BitmapDrawable(icon);


            imageView.SetImageDrawable(MDD);


            imageView.LayoutParameters = new Gallery.LayoutParams(width, -1);


            imageView.SetScaleType(ImageView.ScaleType.FitXy);

            imageView.PageState = m_path[_position];


            TraceFileHelper.Info("Finished GetView on Position {0}", _position);





            return imageView;
        }
    }
}
