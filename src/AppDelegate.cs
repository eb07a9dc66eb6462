using Foundation;
using UIKit;
using ZXing.Net.Mobile.Forms.iOS;

namespace BririLio.iOS
{
	// The UIApplicationDelegate for the application. This class is responsible for launching the 
	// User Interface of the application, as well as listening (and optionally responding) to 
	// application events from iOS.
	[Register("AppDelegate")]
	public class AppDelegate : UIApplicationDelegate
	{
		/// <summary>
		/// UIKit reads this property to find the app's main window.
		/// </summary>
		public override UIWindow Window
		{
			get;
			set;
		}

		//
		// This method is invoked when the application has loaded and is ready to run. In this 
		// method you should instantiate the window, load the UI into it and then make the window
		// visible.
		//
		// You have 17 seconds to return from this method, or iOS will terminate your application.
		//
		public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
		{
			// Sets up the ZXing Forms platform renderers once at launch, before any barcode
			// scanner screen is created.
			Platform.Init();

			// Returning false here would tell iOS the launch could not be handled.
			return true;
		}

		/// <summary>
		/// Runs on interruptions such as calls; nothing is paused here.
		/// </summary>
		public override void OnResignActivation(UIApplication application)
		{
			// Invoked when the application is about to move from active to inactive state.
			// This can occur for certain types of temporary interruptions (such as an incoming phone call or SMS message) 
			// or when the user quits the application and it begins the transition to the background state.
		}

		/// <summary>
		/// Left empty, so no state is saved when the app goes to the background.
		/// </summary>
		public override void DidEnterBackground(UIApplication application)
		{
			// Use this method to release shared resources, save user data, invalidate timers and store the application state.
			// If your application supports background exection this method is called instead of WillTerminate when the user quits.
		}

		public override void WillEnterForeground(UIApplication application)
		{
			// Called as part of the transiton from background to active state.
			// Here you can undo many of the changes made on entering the background.
		}

		public override void OnActivated(UIApplication application)
		{
			// Restart any tasks that were paused (or not yet started) while the application was inactive. 
			// If the application was previously in the background, optionally refresh the user interface.
		}

		/// <summary>
		/// Nothing is persisted at exit; data only lives on the server calls.
		/// </summary>
		public override void WillTerminate(UIApplication application)
		{
			// Called when the application is about to terminate. Save data, if needed. See also DidEnterBackground.
		}

	}
}
