using System;
using Foundation;
using UIKit;

namespace BririLio.iOS.Helpers
{
	public static class Extensions
	{
		/// <summary>
		/// The text of a key of Localizable.strings, or the key itself.
		/// </summary>
		public static string Translate(this string key) => NSBundle.MainBundle.LocalizedString(key, key);

		/// <summary>
		/// Shows the message with an OK button that runs onClose.
		/// </summary>
		public static void PopupAlert(this UIViewController controller, string message, Action onClose)
		{
			var alert = new UIAlertView(null, message, null, "OK", null);
			alert.Clicked += (s, args) => onClose();
			alert.Show();
		}

		/// <summary>
		/// A new controller of the scene with that storyboard ID.
		/// </summary>
		public static UIViewController GetViewController(this UIViewController controller, string name) =>
			controller.Storyboard.InstantiateViewController(name);
	}
}
