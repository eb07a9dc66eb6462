// Stand-in for Xamarin.iOS Foundation: the members the apps call, run on the console host of Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UIKit;

namespace Foundation
{
	[AttributeUsage(AttributeTargets.Class)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { Name = name; }
		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class OutletAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class ActionAttribute : Attribute
	{
		public ActionAttribute(string selector) { Selector = selector; }
		public string Selector { get; }
	}

	public class NSObject : IDisposable
	{
		public NSObject() { }
		protected internal NSObject(IntPtr handle) { }

		// Queues the action on the main loop and waits for it; on the main thread it runs at once.
		public void InvokeOnMainThread(Action action) => Host.Invoke(action);

		public void Dispose() { }
	}

	public class NSDictionary : NSObject { }

	public class NSBundle : NSObject
	{
		public static NSBundle MainBundle { get; } = new NSBundle();
		Dictionary<string, string> strings;

		// Reads Localizable.strings ("key" = "value";) from the app's folder.
		public string LocalizedString(string key, string value)
		{
			if (strings == null)
			{
				strings = new Dictionary<string, string>();
				var file = Path.Combine(AppContext.BaseDirectory, "Localizable.strings");
				if (File.Exists(file))
					foreach (Match m in Regex.Matches(File.ReadAllText(file), "\"([^\"]*)\"\\s*=\\s*\"([^\"]*)\"\\s*;"))
						strings[m.Groups[1].Value] = m.Groups[2].Value;
			}
			return strings.TryGetValue(key, out var text) ? text : value;
		}
	}
}
