/*
 * Keeps a Context so that GoToQuestion, given a question identifier string, writes it to the trace
 * log and shows it in a short toast.
 */
using System;
using Android.Content;
using Android.Webkit;
using Android.Widget;

using NorreRex.Helpers;

namespace DalviTor.ControlLayer
{
    public class SummaryJavaScriptInterface : Java.Lang.Object
    {
        Context m_Context;

        public SummaryJavaScriptInterface(Context _context)
        {
            m_Context = _context;
        }

        public void GoToQuestion(string _questionGuid)
        {
            TraceFileHelper.Info(_questionGuid);
            Toast.MakeText(m_Context, _questionGuid, ToastLength.Short).Show();
        }
    }
}
