/*
 * Creates pane views by type and attaches them to a sliding pane. CreateInstance takes the hosting
 * activity from the page controller's current page and first tries the three document-children
 * panes through GetDocChildren. It then checks four other pane types, and logs and throws for
 * anything else. AddPaneToSlidingPane runs the attach on the current page's UI thread.
 */
using System;

using DalviTor.InterfaceLayer.Panes;

using NorreRex.UI.ControlLayer.Panes;
using NorreRex.UI.InterfaceLayer.SlidingPane;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.Helpers;
using Android.Content;
using Android.App;
using Android.Views;

namespace DalviTor.ControlLayer.Factories
{
    public class PaneFactory : IPaneFactory
    {
        public PaneBase CreateInstance(Type _type, Object _context)
        {
            // The 'as' cast yields null when the object is not an Android Context, and that null
            // is passed to the pane constructor unchanged.
            Context context = _context as Context;
            Activity activity = NorreRex.UI.ControlLayer.Pages.PageController.Instance.CurrentPage;

            // A null result means the type is not a document-children pane, so the remaining type
            // checks run.
            pnDocChildrenBase docChildren = GetDocChildren(_type, activity, context);
            if (docChildren != null) return docChildren;

            if (_type == typeof(pnDocSummary))
                return new pnDocSummary(activity, context);

            if (_type == typeof(pnDocQuestions))
                return new pnDocQuestions(activity, context);

            if (_type == typeof(pnListViewMP))
                return new pnListViewMP(activity, context);

            if (_type == typeof(pnListViewSP))
                return new pnListViewSP(activity, context);

            TraceFileHelper.Exception("Pane Type not found in Pane Factory {0}", _type.FullName);
            throw new TypeLoadException(String.Format("Pane Type not found in Pane Factory {0}", _type.FullName));
        }

        public pnDocChildrenBase GetDocChildren(Type _type, Activity _activity, Context _context)
        {
            if (_type == typeof(pnDocChildrenAssets))
                return new pnDocChildrenAssets(_activity, _context);

            if (_type == typeof(pnDocChildrenInspections))
                return new pnDocChildrenInspections(_activity, _context);

            if (_type == typeof(pnDocChildrenForms))
                return new pnDocChildrenForms(_activity, _context);

            return null;
        }

        public void AddPaneToSlidingPane(SlidingPane _pane, PaneBase _paneBase)
        {
            // Android views may only be changed on the UI thread; the pane is added filling its
            // parent in both width and height.
            PageController.Instance.CurrentPage.RunOnUiThread(() => { _pane.AddView(_paneBase, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent); });        
        }
    }
}
