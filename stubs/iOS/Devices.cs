// Stand-ins for the device libraries the apps call: ZXing.Net.Mobile's camera scanner (its result is ZXing.Net's
// real Result), Xam.Plugin.Geolocator's GPS, Acr.UserDialogs and ZXing.Net.Mobile.Forms' platform set-up.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;
using UIKit;
using ZXing;

namespace ZXing.Mobile
{
	// The camera: Scan opens it on screen, and the typed `scan <text>` is what it sees (`scan` alone cancels).
	public class MobileBarcodeScanner
	{
		TaskCompletionSource<Result> result;

		public MobileBarcodeScanner() { }
		public MobileBarcodeScanner(UIViewController delegateController) { }

		public bool UseCustomOverlay { get; set; }
		public string TopText { get; set; }
		public string BottomText { get; set; }

		public Task<Result> Scan()
		{
			result = new TaskCompletionSource<Result>(TaskCreationOptions.RunContinuationsAsynchronously);
			Host.Invoke(() => Host.Camera = this);
			return result.Task;
		}

		internal void Finish(string text) =>
			result.SetResult(string.IsNullOrEmpty(text) ? null : new Result(text, null, null, BarcodeFormat.QR_CODE));
	}
}

namespace ZXing.Net.Mobile.Forms.iOS
{
	// The Forms renderers need no set-up on the console host.
	public static class Platform
	{
		public static void Init() { }
	}
}

namespace Acr.UserDialogs
{
	// Dialogs on the console host's main loop: an alert with one button, and the loading text.
	public class UserDialogs
	{
		public static UserDialogs Instance { get; } = new UserDialogs();

		public void Alert(string message, string title = null, string okText = null) =>
			Host.Invoke(() => new UIAlertView(title, message, null, okText ?? "Ok").Show());

		public void ShowLoading(string title = null) => Host.Invoke(() => Host.Loading = title ?? "Loading");

		public void HideLoading() => Host.Invoke(() => Host.Loading = null);
	}
}

namespace Plugin.Geolocator.Abstractions
{
	public class Position
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}
}

namespace Plugin.Geolocator
{
	// The GPS device: its position comes from GEOLOCATION=<latitude>,<longitude>; without it location services are off.
	public static class CrossGeolocator
	{
		public static Geolocator Current { get; } = new Geolocator();
	}

	public class Geolocator
	{
		readonly Position position = Read(Environment.GetEnvironmentVariable("GEOLOCATION"));

		static Position Read(string setting)
		{
			var parts = setting?.Split(',');
			return parts?.Length == 2 ? new Position { Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture), Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture) } : null;
		}

		public double DesiredAccuracy { get; set; }
		public bool IsGeolocationAvailable => position != null;
		public bool IsGeolocationEnabled => position != null;

		// The device answers later, never at once.
		public async Task<Position> GetLastKnownLocationAsync()
		{
			await Task.Yield();
			return position;
		}

		public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false) => GetLastKnownLocationAsync();
	}
}
