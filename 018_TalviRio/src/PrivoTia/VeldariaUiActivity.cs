using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Content.PM;
using Android.Views.Animations;
using Android.Locations;
using Android.Graphics;
using PrivoTia;


namespace PrivoTia
{
	// -------------------
    // This class is used as a portability layer from C# code to native code for our UI Activity
    public class VeldariaUiActivity : global::TalviRio.UgiUiActivity
    {
        /// <summary>
        /// Return true here to allow the UI to be characeristically fixed in landscape and portrait in appropriate situations,
        /// or return false to always allow rotation in whatever way the user (and the tablet settings) requests.
        /// This defaults to true... which means a phone always sets the UI to be portrait.. and a tablet always sets the UI to 
        /// characeristically be fixed wither landscape or portait sensitve
        /// </summary>
        /// <returns>true</returns>
        public override bool UgiShouldHandleRotation()
        {
            // Kept as an override so a subclass can change the rotation rule here. Until then the
            // base class decides, and this adds nothing to it.
            return base.UgiShouldHandleRotation();
        }

        /// <summary>
        /// Return true here to allow a tablet to ever rotate. Note this doesn't mean it will always rotate
        /// because this might be overriden based on settings... but it basically allows the "default" rotation
        /// on tablets to occurr.. which is rotation allowed in four ways (portrait, upsidedown portrait, landscape, upside-down landscape).
        /// If you return false, which is the default, the four-way orientation is eliminated and then most methods within this class
        /// should work properly no matter how the user rotates the tablet.
        /// </summary>
        /// <returns>false</returns>
        public override bool UgiAllowRotationOnTablet()
        {
            // Passes through to the base class, so the default comes from there. Override this
            // method to change whether a tablet may rotate.
            return base.UgiAllowRotationOnTablet();
        }


        /// <summary>
        /// This field specifies if the inventory activity should display a dialog box automatically when the Grokker is disconnected. This
        /// boilerplate is already present in these activity implementations but it can't be omitted since boilerplate/subclassing might not
        /// always happen in the future. This defaults to True, indicating an automatic dialog will occur.
        /// </summary>
        /// <value>True or False</value>
        public override bool DisplayDialogIfDisconnected
        {
            get
            {
                // The flag is stored in the base class. This wrapper only forwards it, so reads
                // and writes from C# and from the base class share one value.
                return base.DisplayDialogIfDisconnected;
            }
            set
            {
                // The setter writes straight through to the base class. This method keeps no state
                // of its own, so there is nothing here to fall out of step.
                base.DisplayDialogIfDisconnected = value;
            }
        }

        /// <summary>
        /// This works just like DisplayDialogIfDisconnected .. except it always displays the dialog... even if the Grokker isn't actively
        /// doing an inventory. This transparently just aliases to DisplayDialogIfDisconnected in the current implementation
        /// of this library... but is left in this way in case the behavior becomes more complex in the future.
        /// </summary>
        /// <value>True or False.. defaults to False.</value>
        public override bool	DisplayDialogIfDisconnectedEvenIfNotRunningInventory
        {
            get
            {
                // Forwards to the base class like DisplayDialogIfDisconnected. Any aliasing
                // between the two flags happens there, not in this class.
                return base.DisplayDialogIfDisconnectedEvenIfNotRunningInventory;
            }
            set
            {
                // The value goes straight to the base class without any check. The base class
                // alone decides what the flag does.
                base.DisplayDialogIfDisconnectedEvenIfNotRunningInventory = value;
            }
        }

        /// <summary>
        /// This is a callback into our library. If DisplayDialogIfDisconnected is set to true,
        /// and the user has opened the VeldariaInventionActivity, then a dialog will appear to encourage
        /// the user to reconnect. This will happen repeatedly while the VeldariaInventoryActivity is displayed if
        /// the grokker is disconnected. You don't need to ever worry about this! Trust me!
        /// </summary>
        public override void DisconnectedDialogCancelled()
        {
            // Calls the base class so its own handling of the cancelled dialog still runs. An
            // override that skips this call would drop that handling.
            base.DisconnectedDialogCancelled();
        }

        /// <summary>
        /// Specifies the primary color of the UI in Android color format.. This is formed by three hex bytes, (24 bit color).. with em
        ///  starting at the MSB as alpha = 0, red, green, blue, (LSB).. typically this is specified in hex and mapped to integer format
        /// in Java/Kotlin using some syntax like "0xff0000" for red. Play around with google color pickers
        /// and Android color digits to find your own perfect colors. Set this value when setting up your UI.. for instance
        /// you might call this in onCreate to set up your prefered theme in the UI. It will not auto-update your UI
        /// so you have to be smart about how this is handled. By default, this will follow the default Android theme
        /// color of the user's phone (if it can determine it).. and will define default values which are the Android default
        /// themes. These are both defined as primary theme relative colors.
        /// </summary>
        /// <value>.</value>
        public override int ThemeColor
        {
            get
            {
                // Colors pass through as plain ints. Nothing here checks the alpha or the range,
                // so any int the base class accepts is stored as given.
                return base.ThemeColor;
            }
            set
            {
                // Setting the color only stores it in the base class. Views already on screen are
                // not repainted by this call.
                base.ThemeColor = value;
            }
        }

        /// <summary>
        /// Specifies the color in Android color format of text that sits on top of theme color. An example of this might
        /// be the color of the "Grok Hardware" text in the header.
        /// </summary>
        /// <value>.</value>
        public override int TextColorOnThemeColor
        {
            get
            {
                // Read straight from the base class. This class caches nothing.
                return base.TextColorOnThemeColor;
            }
            set
            {
                // Stored in the base class as given, with no conversion or check.
                base.TextColorOnThemeColor = value;
            }
        }

        /// <summary>
        /// Specifies the color in Android color format of buttons.
        /// </summary>
        /// <value>.</value>
        public override int ButtonColor
        {
            get
            {
                // Passes straight through to the base class.
                return base.ButtonColor;
            }
            set
            {
                // Stored in the base class unchanged. The visible buttons are not updated by this
                // call.
                base.ButtonColor = value;
            }
        }

        /// <summary>
        /// Specifies the color in Android color format of buttons when pressed
        /// </summary>
        /// <value>.</value>
        public override int ButtonPressedColor
        {
            get
            {
                // Passes straight through to the base class.
                return base.ButtonPressedColor;
            }
            set
            {
                // Stored in the base class unchanged.
                base.ButtonPressedColor = value;
            }
        }

        /// <summary>
        /// Specifies the color in Android color format of text that sits on the background of the activity, typically a very large
        /// area of text. This defaults to dark gray because most backgrounds are light colored, but this can be set to whatever
        /// color you want.
        /// </summary>
        /// <value>.</value>
        public override int TextColorOnBackground
        {
            get
            {
                // Passes straight through to the base class.
                return base.TextColorOnBackground;
            }
            set
            {
                // Stored in the base class unchanged.
                base.TextColorOnBackground = value;
            }
        }

        /// <summary>
        /// Neatly defines the actions that occur when a user presses on navigation items in a TitleView.. either the left item or the right item.
        /// Just call this as a one-liner in view did load :)
        /// </summary>
        /// <param name="titleView">The TitleView defined.</param>
        public void ConfigureTitleViewNavigation(UgiTitleView titleView)
        {
            // The cast hands the base class its own title view type. A VeldariaTitleView that
            // cannot be converted to it makes this cast throw at runtime.
            base.ConfigureTitleViewNavigation((global::TalviRio.UgiTitleView)titleView);
        }

        /// <summary>
        /// Use this to cause a basic segue backwards to the last View. Whenever you navigate
        /// backwards, you'll also want to set "didAppearFromGoBackCall" to true-- the framework can be
        /// consulted on if a view has been revealed because the user backed out of the previous view-- for example, suppose
        /// a name list of people has a view for details of that person.. used to show the email, phone, and so on. When a user
        /// navigates back from the UI to the name list, didAppearFromGoBackCall will be true. Otherwise, 
        /// didAppearFromGoBackCall will be false.. that is, when a name list is truly displayed for the first time in
        /// an app using a segue. 
        /// 
        /// Because some UIViewControllers could support many forms of segue-based 
        /// backing out of the UI (or a programmer could even decide to programmatically
        /// arbitrarily rewind the UI backwards), you should also use this call to basically
        /// undo whatever the the UI was doing before.. this might mean deleting some data..
        /// putting your model/UI into a known state.. and so on. It depends on your application,
        /// but in certain states, the default behavior should be expected which is to just
        /// backout & undo, whatever happened. (For example, nothing saved in the UI).
        /// 
        /// Examples where didAppearFromGoBackCall sets things up properly so that when a user
        /// presses the back button.. this call can be made are CurvedTransitionBetween and EdgeTransitionBetween or
        /// DefaultTransitionBetween. Examples where didAppearFromGoBackCall is not set properly or used are
        /// CallPreviousActivity (deprecated), and the hardware back button pressed on android.
        /// </summary>
        public override void GoBack()
        {
            // Back navigation is done entirely by the base class.
            base.GoBack();
        }

        /// <summary>
        /// Sends any managed object back to the previous screen. The object is wrapped so it can
        /// cross into Java, and the caller reads it back through the completion of
        /// StartActivityWithTransition.
        /// </summary>
        public void GoBackWithData(Object data)
        {
            // Wraps every value, including null, so the receiving side always gets a
            // JavaObjectWrapper. A null argument therefore arrives as a wrapper whose Obj is null.
            base.GoBackWithData(new JavaObjectWrapper(data));
        }

        /// <summary>
        /// You will not typically need to use or handle this. This is designed to be overriden in certain situations by participating 
        /// activities in order to prevent entirely the backbutton behavior on Android. The best way to prevent this is to
        /// just amend your activity to tell the base class not to do anything when back is pressed. Note that when this happens
        /// the activity entirely ignores this call, and the Android default behavior is not performed. Likewise, these versions
        /// of the backbutton don't call didAppearFromGoBackCall, which allows you to differentiate their behavior.
        /// </summary>
        public override void BackButtonPressed()
        {
            base.BackButtonPressed();
        }

        /// <summary>
        /// You can use this method to technically go to any activity at any time. In order for this to behave properly
        /// you must ensure that its parent-child relationship in the AndroidManifest is properly formed. Basically each participating
        /// activity in our framework needs to define a parent activity as another activity within the framework.. otherwise
        /// the activity might not be able to properly handle popping back or crashing strangely on .. the Android back button. Also all Activities need
        /// to define <intent-filter><action android:name="android.intent.action.VIEW" /><category android:name="android.intent.category.DEFAULT" /></intent-filter> so that they
        /// are spawned properly when we request them to start.
        /// This gives you a somewhat crude way to transition to other activities avilable in our UI and programatically push or pop them.. such as if you want
        /// to wrap our UI in your own activity. If you think you need to use this in order to avoid bootstrapping an "activity chain", 
        /// you can take advantage of this feature with a lot of additional pain.. although the librariy should be able to absorb your
        /// current activity if you extended the UiActivity class provided. If you use doTransitionBetween or CurvedTransitionBetween 
        /// or DefaultTransitionBetween, instead of startActivityWithTransition, then the current activity will be automatically bootstrapped.
        /// You may find it easiest to just leave in all the UI activities provided and layer your own UI on top.. although in this case you
        /// need to implement your own bottom navigation bar with your own activies. Activities can be implemented in Java/Kotlin and Objective-C/Swift.
        /// 
        /// </summary>
        /// 
        public void StartActivityWithTransition(System.Type activityType)
        {
            // Class.FromType needs a managed type that has a Java peer, such as an Activity
            // subclass registered with Android. A plain .NET type has no Java class to start.
            base.StartActivityWithTransition(Java.Lang.Class.FromType(activityType));
        }

        /// <summary>
        /// Starts an activity, passes data to it, and gets a result back through completion. The
        /// completion delegate must not be null, because the helper calls it without checking.
        /// </summary>
        public void StartActivityWithTransition(System.Type activityType, Object data, Action<Object> completion)
        {
            // The data is wrapped so the new activity can read it back through DataPassedIn. The
            // completion is wrapped in a Java callback object so the Java side can invoke it.
            base.StartActivityWithTransition(Java.Lang.Class.FromType(activityType), new JavaObjectWrapper(data), 
                                             new StartActivityWithTransitionCompletionHelper(completion));
        }

        /// dataPassedIn contains the object passed in from the prevailing activity. This
        /// lets you get data that was passed in during startActivityWithTransition.
        /// This is similar to data returned by didAppearFromGoBackCall, but should only be called under unique
        /// circumstances per activity. This is closer to an initial parameter passed in when a view is constructed.
        /// If you are using transitions the earlier didAppearFromGoBackCall returns back you data that you passed in. In general this
        /// library tries to hide any knowledge of how data is passed back... behind the scenes it uses an NSObject and passes that.
        /// This is designed to be a bit like View Controller constructor parameters for the sake of abstraction, but more like named parameters
        /// for description
        public Object DataPassedIn
        {
            get
            {
                // Whatever the base class holds, as a Java object.
                Object o = base.DataPassedIn;

                Object retVal = null;
                // Only values that were wrapped by this class come back as managed objects.
                // Anything else, such as data that did not pass through JavaObjectWrapper, reads
                // as null.
                if (o != null && o is JavaObjectWrapper)
                {
                    // Unwraps to the exact managed object that was passed in, so the caller can
                    // cast it back to its own type.
                    retVal = (o as JavaObjectWrapper).Obj;
                }

                return retVal;
            }
        }

        // --------------------

        private class JavaObjectWrapper : Java.Lang.Object
        {
            /// <summary>
            /// Holds a managed object inside a Java.Lang.Object so it can be stored and passed by
            /// the Java side. The Java side never looks inside it; it only hands the wrapper back.
            /// </summary>
            public JavaObjectWrapper (Object o)
            {
                // A null value is allowed and is kept as is.
                Obj = o;
            }

            public Object Obj
            {
                // The setter is private, so the wrapped object cannot be swapped once it has been
                // handed over.
                get; private set;
            }

        }

        /// <summary>
        /// Turns a managed Action into the Java completion interface that
        /// StartActivityWithTransition expects.
        /// </summary>
        private class StartActivityWithTransitionCompletionHelper: Java.Lang.Object, global::TalviRio.UgiUiActivity.IStartActivityWithTransitionCompletion
        {
		    private readonly Action<Object> completion;

            public StartActivityWithTransitionCompletionHelper (Action<Object> completion)
			{
				this.completion = completion;
			}

            /// <summary>
            /// Called from the Java side with the value handed back to this screen. That value is a
            /// wrapper from GoBackWithData, or null.
            /// </summary>
            public void Exec (Java.Lang.Object value)
            {
                Object o = null;
                // A value that is not a JavaObjectWrapper, including one created by Java code, is
                // passed to the callback as null.
                if (value != null && value is JavaObjectWrapper)
                {
                    o = (value as JavaObjectWrapper).Obj;
                }

                // The delegate is called with no null check. Passing a null completion therefore
                // throws here when the result arrives, not when the screen is started.
                completion(o);
            }
        }
    }
}
