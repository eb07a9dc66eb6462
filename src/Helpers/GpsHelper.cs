/*
 * Gets a device position for the clock-in request. It prefers the cached last known location and
 * asks for a fresh fix only when nothing is cached and geolocation is both available and enabled.
 */
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace BririLio.iOS.Helpers
{
	public class GpsHelper
	{
		public static async Task<Position> GetCurrentPosition()
		{
			Position position = null;
			try
			{
				var locator = CrossGeolocator.Current;
				locator.DesiredAccuracy = 300;

				position = await locator.GetLastKnownLocationAsync();

				if (position != null)
				{
					return position;
				}

				if (!locator.IsGeolocationAvailable || !locator.IsGeolocationEnabled)
				{
					return null;
				}

				// Waits at most 15 seconds for a fix; the true argument also requests heading.
				position = await locator.GetPositionAsync(TimeSpan.FromSeconds(15), null, true);


			}
			catch (Exception ex)
			{
				// Failures are only logged, so callers get null instead of an exception.
				Debug.WriteLine(ex);
			}

			return position;
		}
	}
}
