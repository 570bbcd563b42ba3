using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.SlippyMap;
using NorreRex.UI.PresentationLayer;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// GPS position page: the map follows the device's fix, and a tap on the map picks the point
    /// by hand instead. The first accurate fix offers to accept it at once. The answer is the
    /// selected Position (the proximity searches read it as GEO_POSITION).
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize)]
    public class pInputMapTouch : pInputBase
    {
        /// <summary>
        /// The HDOP up to which SlippyMap shows a fix as good (green).
        /// </summary>
        private const double GOOD_HDOP = 3.0;

        private SlippyMap m_sMap;
        private plMapTouch m_plMapTouch;
        private bool m_bUserSelected;
        private bool m_bAskedGoodFix;

        public pInputMapTouch() : base() { }

        public pInputMapTouch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void CreateLayout()
        {
            base.CreateLayout();

            // Without Play Services there is no map; the page then keeps the stored answer.
            if (plMapTouch.CheckPlayServices(this))
            {
                m_sMap = new SlippyMap(this);
                m_sMap.HasLocationPermission = this.HavePermission(Android.Manifest.Permission.AccessFineLocation);
                m_sMap.MapMode = MapMode.SelectPoint;
                m_sMap.OnUserSelectedPosition += m_sMap_OnUserSelectedPosition;
                m_content.AddView(m_sMap, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            }

            m_plMapTouch = new plMapTouch(false);
            m_plMapTouch.OnGpsPositionAcquired += m_plMapTouch_OnGpsPositionAcquired;
            m_plMapTouch.OnPositiveGpsDialogueResponse += Next;
        }

        protected override void SwappingIn_proc()
        {
            base.SwappingIn_proc();

            // A stored answer is shown and kept; otherwise the map starts on the UI map position
            // and follows the GPS.
            Position start = m_objValue as Position;
            m_bUserSelected = start != null;
            if (start == null)
            {
                start = plCore.GetGeoPositionForUIMap();
            }

            if (m_sMap != null && start != null)
            {
                m_sMap.Start(start, plSettings.DefaultMapZoom, () =>
                {
                    if (m_objValue is Position)
                    {
                        m_sMap.SetSelectedPosition((Position)m_objValue);
                    }
                });
            }

            if (!m_bUserSelected)
            {
                m_plMapTouch.StartTimer();
            }
        }

        private void m_sMap_OnUserSelectedPosition()
        {
            // A point picked by hand stops the GPS from moving the selection.
            m_bUserSelected = true;
            m_bIsCleared = false;
            m_plMapTouch.StopTimer();
        }

        private void m_plMapTouch_OnGpsPositionAcquired(Position _position)
        {
            RunOnUiThread(() =>
            {
                if (m_bUserSelected || m_sMap == null)
                {
                    return;
                }

                m_sMap.CenterOn(_position);
                m_sMap.SetSelectedPosition(_position);
                m_bIsCleared = false;

                if (!m_bAskedGoodFix && _position.HorizontalDilutionOfPrecision > 0 && _position.HorizontalDilutionOfPrecision <= GOOD_HDOP)
                {
                    m_bAskedGoodFix = true;
                    m_plMapTouch.StopTimer();
                    m_plMapTouch.ShowGoodGpsDialogue();
                }
            });
        }

        protected override void ClearClick(object sender, EventArgs e)
        {
            base.ClearClick(sender, e);
            m_bUserSelected = false;
            m_bAskedGoodFix = false;
            m_plMapTouch.StartTimer();
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppd = new PageParameterDictionary();
            Position selected = m_sMap != null ? m_sMap.GetSelectedPosition() : null;
            if (selected == null)
            {
                selected = m_objValue as Position;
            }
            ppd.AddInputParameter(m_strFieldName, m_bIsCleared ? null : selected);
            return ppd;
        }

        protected override void SetForReentry()
        {
            //do nothing
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            if (m_plMapTouch != null)
            {
                m_plMapTouch.Dispose();
                m_plMapTouch = null;
            }

            plMapTouch.Dispose(m_sMap);
            m_sMap = null;
        }
    }
}
