/*
 * Parses settings.json from the app's folder once, as the shared Instance is built, so a missing
 * file fails on first use of Instance.
 */
using System;
using System.IO;
using BririLio.iOS.Models;
using Newtonsoft.Json;

namespace BririLio.iOS.Helpers
{
	public class SettingsHelper
	{
		public static SettingsHelper Instance { get; } = new SettingsHelper();

		public Settings Settings { get; } =
			JsonConvert.DeserializeObject<Settings>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
	}
}
