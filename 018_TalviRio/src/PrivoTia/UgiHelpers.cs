/*
 * Exposes TalviRio's Android dialogs and alerts to managed callers. Managed delegates are wrapped
 * in small Java-object adapters that the library can call back: RunnableHelper for plain actions,
 * plus one completion helper per callback shape. Most dialog methods take the current activity
 * from Ugi.Singleton() and return the library's alert object typed as a plain object. HideUI,
 * UpdateAlert and UpdateAlertTitle cast that object back to a Java object. Utils converts Java
 * dates to local DateTime.
 */
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Util;
using JavaObject = Java.Lang.Object;
using TalviRio;
using System;
using Object = System.Object;

namespace PrivoTia
{
	internal class Utils
	{
		/// <summary>
		/// Unix epoch in UTC; Java dates count milliseconds from this instant.
		/// </summary>
		private static DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		internal static DateTime FromJavaTime(Java.Util.Date javaTime)
		{
			// Adds the Java millisecond count to the epoch, then converts from UTC to the local
			// zone; for example 86400000 becomes 1970-01-02 00:00 UTC shown in local time.
			return TimeZoneInfo.ConvertTimeFromUtc(epoch.AddMilliseconds((double)javaTime.Time), TimeZoneInfo.Local);
        }
	}

	public class UgiUiUtil
	{
		/// <summary>
		/// Receives the current input text; its bool result is handed back to the library through
		/// ShowTextInputShouldEnableHelper.
		/// </summary>
		public delegate bool ShowTextInputShouldEnableForTextDelegate(string value);

		// Helper for the various methods below.
		internal class RunnableHelper : JavaObject, IRunnable
        {
			/// <summary>
			/// May be null; Run checks for it, which lets callers that always wrap a delegate pass
			/// null safely.
			/// </summary>
			private Action action;

			public RunnableHelper(Action a)
			{
				action = a;
			}

			public void Run()
			{
				if(action != null)
	                action();
			}
		}

		/// <summary>
		/// Exec calls action without a null check, so ShowChoices only creates this helper for a
		/// non-null delegate.
		/// </summary>
		private class ShowChoicesHelper : JavaObject, TalviRio.UgiUiUtil.IShowChoicesCompletion
		{
			private Action<int, string> action;

			public ShowChoicesHelper(Action<int, string> a)
			{
				action = a;
			}

			public void Exec(int choiceIndex, string choice)
			{
				action(choiceIndex, choice);
			}
		}

		private class ShowChoicesConfirmationHelper : JavaObject, TalviRio.UgiUiUtil.IShowChoicesConfirmationCompletion
		{
			private Action<int, string, Action> action;

			public ShowChoicesConfirmationHelper(Action<int, string, Action> a)
			{
				action = a;
			}

			public void Exec(int choiceIndex, string choice, IRunnable runnable)
			{
				// Wraps the library's runnable in a C# Action so the confirmation delegate can
				// call it to let the library continue.
				action(choiceIndex, choice, () => runnable.Run());
			}
		}

		public class MenuTitleAndHandler
		{
			/// <summary>
			/// Built once in the constructor; ShowMenu passes this object to the library.
			/// </summary>
			internal TalviRio.UgiUiUtil.MenuTitleAndHandler internalHandler;

			public MenuTitleAndHandler(string title, Action handler)
			{
				// A null handler reaches the library as null rather than as an empty wrapper.
				this.internalHandler = new TalviRio.UgiUiUtil.MenuTitleAndHandler(title, (handler != null ? new RunnableHelper(handler) : null));
			}
		}

		private class ShowTextInputHelper : JavaObject, TalviRio.UgiUiUtil.IShowTextInputCompletion
		{
			private Action<string, bool> action;

			public ShowTextInputHelper(Action<string,bool> a)
			{
				action = a;
			}

			public void Exec(string value, bool switchValue)
			{
				action(value, switchValue);
			}
		}

		private class ShowTextInputShouldEnableHelper : JavaObject, TalviRio.UgiUiUtil.IShowTextInputShouldEnableForTextCompletion
		{
			private ShowTextInputShouldEnableForTextDelegate action;

			public ShowTextInputShouldEnableHelper(ShowTextInputShouldEnableForTextDelegate a)
			{
				action = a;
			}

			public bool Exec(string value)
			{
				return action(value);
			}
		}

		/// <summary>
		/// Packs fixed ARGB components into an int through ToArgb; it is recomputed on each access.
		/// </summary>
		public static int NULL_COLOR => Android.Graphics.Color.Argb(69, 18, 35, 52).ToArgb();

		// We need to let someone from us call this to ensure that the linker includes this class.
		internal static void Touch() {
		}

		// Because we don't use default Android alerts, we need this switch. False will give you
		// the default style.
		public static bool UseDrataNexStyleAlerts
		{
			// Reads and writes the library's static switch directly, so the setting is global for
			// all later alerts.
			get { return TalviRio.UgiUiUtil.UseDrataNexStyleAlerts; }
			set { TalviRio.UgiUiUtil.UseDrataNexStyleAlerts = (bool)value; }
		}

		/// <summary>
		/// o should be an object returned by one of the Show methods; casting anything else to a
		/// Java object throws InvalidCastException.
		/// </summary>
		public static void HideUI(Object o)
		{
			TalviRio.UgiUiUtil.HideUI((JavaObject)o);
		}

		public static void UpdateAlert(Object o, string message)
		{
			TalviRio.UgiUiUtil.UpdateAlert((JavaObject)o, message);
		}

		public static void UpdateAlertTitle(Object o, string title)
		{
			TalviRio.UgiUiUtil.UpdateAlertTitle((JavaObject)o, title);
		}

		public static Object ShowOk(string title, string message, string okButtonTitle="", Action okDelegate=null)
		{
			// Delegates to ShowOkCancel with no cancel title and no cancel delegate.
			return ShowOkCancel(title, message, okDelegate, okButtonTitle, null, null);
		}

		public static Object ShowOkCancel(string title, string message, Action okDelegate,
			string okButtonTitle="", string cancelButtonTitle="", Action cancelDelegate=null)
		{
			// Dialogs attach to the current activity held by Ugi.Singleton(); each optional
			// delegate is wrapped only when non-null.
			return TalviRio.UgiUiUtil.ShowOkCancel(Ugi.Singleton().CurrentActivity, title, message, okButtonTitle, cancelButtonTitle,
				(okDelegate != null ? new RunnableHelper(okDelegate) : null),
				(cancelDelegate != null ? new RunnableHelper(cancelDelegate) : null));
		}

		public static Object Show3ButtonAlert(string title, string message, string button1Title, string button2Title, string cancelButtonTitle,
			Action button1Delegate, Action button2Delegate, Action cancelDelegate)
		{
			// button1 goes to the library's OK slot and button2 to its neutral slot.
			return TalviRio.UgiUiUtil.ShowOkNeutralCancel(Ugi.Singleton().CurrentActivity, title, message,
				button1Title, button2Title, cancelButtonTitle,
				(button1Delegate != null ? new RunnableHelper(button1Delegate) : null),
				(button2Delegate != null ? new RunnableHelper(button2Delegate) : null),
				(cancelDelegate != null ? new RunnableHelper(cancelDelegate) : null));
		}

		public static Object ShowChoices(string[] choices, int initialSelectedIndex, string title, string message, string actionButtonTitle, bool canCancel,
			Action<int, string> actionDelegate, Action<int, string, Action> confirmationDelegate=null, Action cancelDelegate=null)
		{
			return TalviRio.UgiUiUtil.ShowChoices(Ugi.Singleton().CurrentActivity, choices, initialSelectedIndex, title, message, actionButtonTitle,
				canCancel, (actionDelegate != null ? new ShowChoicesHelper(actionDelegate) : null),
				(confirmationDelegate != null ? new ShowChoicesConfirmationHelper(confirmationDelegate) : null),
				(cancelDelegate != null ? new RunnableHelper(cancelDelegate) : null));
		}

		public static Object ShowMenu(string title, Action cancelDelegate, params MenuTitleAndHandler[] items)
		{
			// Unwraps each item to its internal handler; items must not contain null, or the loop
			// throws NullReferenceException.
			var items2 = new TalviRio.UgiUiUtil.MenuTitleAndHandler[items.Length];
			for(var i = 0; i < items.Length; i++)
			{
				items2[i] = items[i].internalHandler;
			}
			return TalviRio.UgiUiUtil.ShowMenu(Ugi.Singleton().CurrentActivity, title,
				(cancelDelegate != null ? new RunnableHelper(cancelDelegate) : null), items2);
		}

		public static void ShowToast(string title, string message, double interval=2.0)
		{
			TalviRio.UgiUiUtil.ShowToast(Ugi.Singleton().CurrentActivity, title, message, interval);
		}

		public static Object ShowTextInput(string title, string message, string actionButtonTitle, string initialText, bool allowAutoCorrection,
			string switchText, bool switchInitialState,
			Action<string, bool> actionDelegate, Action cancelDelegate=null, ShowTextInputShouldEnableForTextDelegate shouldEnableForTextDelegate=null)
		{
			// Always a text class input, with the autocorrect flag added only when
			// allowAutoCorrection is true; the flags are passed as an int.
			var inputType = Android.Text.InputTypes.ClassText |
				(allowAutoCorrection ? Android.Text.InputTypes.TextFlagAutoCorrect : 0);

			return TalviRio.UgiUiUtil.ShowTextInput(Ugi.Singleton().CurrentActivity, title, message, actionButtonTitle, initialText, (int)inputType,
				switchText, switchInitialState, (actionDelegate != null ? new ShowTextInputHelper(actionDelegate) : null),
				(cancelDelegate != null ? new RunnableHelper(cancelDelegate) : null),
				(shouldEnableForTextDelegate != null ? new ShowTextInputShouldEnableHelper(shouldEnableForTextDelegate) : null));
		}

		public static void ShowWaiting(string message, Action cancelDelegate=null)
		{
			TalviRio.UgiUiUtil.ShowWaiting(Ugi.Singleton().CurrentActivity, message,
				(cancelDelegate != null ? new RunnableHelper(cancelDelegate) : null));
		}

		public static void UpdateWaiting(string message)
		{
			TalviRio.UgiUiUtil.UpdateWaiting(message);
		}

		public static void HideWaiting()
		{
			TalviRio.UgiUiUtil.HideWaiting();
		}

		public static void StopInventoryWithCompletionShowWaiting(Action del)
		{
			// del is wrapped in UgiInventory's stop-inventory helper rather than RunnableHelper.
			TalviRio.UgiUiUtil.StopInventoryWithCompletionShowWaiting(Ugi.Singleton().CurrentActivity, new UgiInventory.StopInventoryDelegateHelper(del));
		}

		public static void StartDisconnectedAlert(Action cancelDelegate)
		{
			// Always wraps cancelDelegate, even when null; RunnableHelper.Run skips a null action.
			TalviRio.UgiUiUtil.StartDisconnectedAlert(Ugi.Singleton().CurrentActivity,
				new RunnableHelper(cancelDelegate));
		}

		public static void StopDisconnectedAlert()
		{
			TalviRio.UgiUiUtil.StopDisconnectedAlert();
		}

		public static bool IsDisconnectedAlertActive {
			get { return TalviRio.UgiUiUtil.IsDisconnectedAlertActive; }
		}

		public static Object ShowInventoryError(UgiInventory.InventoryResults result, Action del=null) {
			// The result enum is passed as its integer value; del is always wrapped, relying on
			// Run's null check.
			return TalviRio.UgiUiUtil.ShowInventoryError(Ugi.Singleton().CurrentActivity, (int)result, new RunnableHelper(del));
		}

		public static string GetInventoryErrorMessage(UgiInventory.InventoryResults result)
		{
			return TalviRio.UgiUiUtil.GetInventoryErrorMessage((int)result);
		}

		public static string GetTagAccessErrorMessage(UgiInventory.TagAccessReturnValues result)
		{
			// The managed return value is converted back to the library's form by
			// UgiInventory.ReverseMapTagAccessReturnValue before the message lookup.
			return TalviRio.UgiUiUtil.GetTagAccessErrorMessage(UgiInventory.ReverseMapTagAccessReturnValue(result));
		}

		public static string BarcodeScanErrorMessage => TalviRio.UgiUiUtil.BarcodeScanErrorMessage;

		public static Object ShowBarcodeError(Action del=null)
		{
			// As with ShowInventoryError, a null del still produces a wrapper that does nothing
			// when run.
			return TalviRio.UgiUiUtil.ShowBarcodeError(Ugi.Singleton().CurrentActivity, new RunnableHelper(del));
		}

		public static Object ShowVersionAlert(string title=null, bool showExtraInfo=false)
		{
			// title and showExtraInfo are passed unchanged, so a null title reaches the library as
			// null.
			return TalviRio.UgiUiUtil.ShowVersionAlert(Ugi.Singleton().CurrentActivity, title, (bool)showExtraInfo);
		}
	}
}
