/*
 * Drives a PageController on a host activity. Startup and Next each start the Activity named by a
 * PageState's PageType and keep that state. Previous drops the last state and returns to the first
 * page. A further Previous with one state left keeps that state. Each step runs the main loop for
 * 50 ms before checking AndroidHost.CurrentActivity.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using Xunit;

namespace NorreRex.Tests
{
    public class PageControllerTests
    {
        public class HostActivity : Activity { }
        public class FirstPage : Activity { }
        public class SecondPage : Activity { }

        [Fact]
        public void NextStartsThePageActivityAndPreviousGoesBackOneState()
        {
            AndroidHost.CreateApplication();
            // The app hands the factory its animation resource ids at start (SplashScreen).
            PageAnimationFactory.AnimationIDs = new Dictionary<string, int>
            {
                { "None_F_In_Std", 1 }, { "None_F_Out_Std", 2 }, { "None_R_In_Std", 3 }, { "None_R_Out_Std", 4 }
            };
            Activity host = AndroidHost.StartActivity(new Intent(null, typeof(HostActivity)));
            PageController controller = new PageController(null, new PageAnimationFactory(), host);

            controller.Startup(new PageState { PageType = typeof(FirstPage) });
            AndroidHost.RunMainLoop(50);
            Assert.IsType<FirstPage>(AndroidHost.CurrentActivity);

            controller.Next(new PageState { PageType = typeof(SecondPage) });
            AndroidHost.RunMainLoop(50);
            Assert.IsType<SecondPage>(AndroidHost.CurrentActivity);
            // After Startup and one Next, both states are kept, giving a count of 2.
            Assert.Equal(2, controller.PageStates.Count);

            controller.Previous();
            AndroidHost.RunMainLoop(50);
            Assert.Single(controller.PageStates);
            Assert.Equal(typeof(FirstPage), controller.CurrentPageState.PageType);
            Assert.IsType<FirstPage>(AndroidHost.CurrentActivity);

            // With one state left there is nowhere to go back to.
            controller.Previous();
            // Only the state count is checked here; the current activity is not.
            Assert.Single(controller.PageStates);
        }
    }
}
