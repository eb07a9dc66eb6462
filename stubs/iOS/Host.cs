// Stand-in for the iOS host: the main loop, the screen printed on standard output each time it changes,
// and the taps typed one a line on standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Foundation;
using ZXing.Mobile;

namespace UIKit
{
	internal static class Host
	{
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
		static readonly Action stop = () => { };
		static Thread main;
		static UIWindow window;
		static string screen = "";
		static long changedAt = Environment.TickCount64;

		internal static readonly List<UIAlertView> Alerts = new List<UIAlertView>();
		internal static string Loading;
		internal static MobileBarcodeScanner Camera;

		internal static Type Registered(string name) =>
			Assembly.GetEntryAssembly().GetTypes().First(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == name);

		static UINavigationController Navigation => window.RootViewController as UINavigationController;
		static UIViewController Top => Navigation?.Top ?? window.RootViewController;

		internal static void Start() => main = Thread.CurrentThread;

		internal static void Invoke(Action action)
		{
			if (Thread.CurrentThread == main)
			{
				action();
				return;
			}
			using var done = new ManualResetEventSlim();
			queue.Add(() => { try { action(); } finally { done.Set(); } });
			done.Wait();
		}

		// As on iOS, an await on the main thread resumes on the main loop.
		sealed class MainLoop : SynchronizationContext
		{
			public override void Post(SendOrPostCallback work, object state) => queue.Add(() => work(state));
			public override void Send(SendOrPostCallback work, object state) => Invoke(() => work(state));
		}

		internal static void Run(UIWindow shown)
		{
			window = shown;
			SynchronizationContext.SetSynchronizationContext(new MainLoop());
			new Thread(ReadCommands) { IsBackground = true }.Start();
			Render();
			for (Action action; (action = queue.Take()) != stop;)
			{
				// Unlike iOS, where an exception left unhandled on the main thread ends the app,
				// the loop writes it to standard error, unwrapping one inner exception, and keeps
				// running.
				try { action(); }
				catch (Exception e) { Console.Error.WriteLine(e.InnerException ?? e); }
				Render();
			}
		}

		static void Render()
		{
			var text = new StringBuilder($"== {Top.Name}\n");
			foreach (var view in Top.Views)
				view.Print(text);
			if (Navigation?.BackShown == true)
				text.Append("[back]\n");
			if (Camera != null)
				text.Append($"camera: {string.Join(" | ", new[] { Camera.TopText, Camera.BottomText }.Where(t => t != null))}\n");
			if (Loading != null)
				text.Append($"loading: {Loading}\n");
			if (Alerts.Count > 0)
			{
				text.Append($"alert: {(Alerts[0].Title == null ? "" : Alerts[0].Title + ": ")}{Alerts[0].Message}\n");
				for (var i = 0; i < Alerts[0].Buttons.Count; i++)
					text.Append($"  {i} {Alerts[0].Buttons[i]}\n");
			}
			if (text.ToString() != screen)
			{
				Console.Write("\n" + (screen = text.ToString()));
				changedAt = Environment.TickCount64;
			}
		}

		// Each command waits, up to 5 seconds, until it can apply; at the end of input the screen is given
		// time to settle before the main loop ends.
		static void ReadCommands()
		{
			for (string line; (line = Console.ReadLine()) != null;)
			{
				var words = line.Trim().Split(' ', 2);
				if (words[0] == "")
					continue;
				var done = false;
				for (var until = Environment.TickCount64 + 5000; !done && Environment.TickCount64 < until; Thread.Sleep(done ? 0 : 50))
					Invoke(() => done = Apply(words[0], words.Length > 1 ? words[1].Trim() : ""));
				if (!done)
					Invoke(() => Console.WriteLine("cannot: " + line));
			}
			for (var until = Environment.TickCount64 + 10000; Environment.TickCount64 < until && (Environment.TickCount64 - changedAt < 1000 || Loading != null);)
				Thread.Sleep(50);
			queue.Add(stop);
		}

		static bool Apply(string command, string argument)
		{
			var free = Alerts.Count == 0 && Loading == null && Camera == null;
			var view = Top.Views.FirstOrDefault(v => v.Name == argument.Split(' ')[0]);
			switch (command)
			{
				case "tap" when free && view is UIButton button:
					button.Tap();
					return true;
				case "pick" when free && view is UIPickerView picker:
					return picker.Pick(argument.Split(' ').Last());
				case "alert" when Alerts.Count > 0:
					return Alerts[0].Dismiss(argument);
				case "scan" when Camera != null:
					var camera = Camera;
					Camera = null;
					camera.Finish(argument);
					return true;
				case "back" when free && Navigation?.BackShown == true:
					Navigation.PopViewController(true);
					return true;
			}
			return false;
		}
	}
}
