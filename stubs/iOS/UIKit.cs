// Stand-in for Xamarin.iOS UIKit and CoreAnimation: the members the apps call, with the views kept in memory
// and shown by the console host of Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using CoreAnimation;
using Foundation;

namespace UIKit
{
	public class UIApplication : NSObject
	{
		// Does the host's part: the delegate, Info.plist's storyboard in a window, then the main loop.
		public static void Main(string[] args, string principalClassName, string delegateClassName)
		{
			Host.Start();
			var appDelegate = (UIApplicationDelegate)Activator.CreateInstance(Host.Registered(delegateClassName));
			appDelegate.FinishedLaunching(new UIApplication(), new NSDictionary());
			var plist = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Info.plist")).Root.Element("dict").Elements().ToList();
			var storyboard = plist[plist.FindIndex(e => e.Value == "UIMainStoryboardFile") + 1].Value;
			appDelegate.Window = new UIWindow { RootViewController = new UIStoryboard(Path.Combine(AppContext.BaseDirectory, storyboard + ".storyboard")).InstantiateInitialViewController() };
			Host.Run(appDelegate.Window);
		}
	}

	public class UIApplicationDelegate : NSObject
	{
		public virtual UIWindow Window { get; set; }
		public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) => true;
		/// <summary>
		/// Main raises only FinishedLaunching, so these callbacks are never called here, while iOS
		/// calls OnActivated after each launch into the foreground and the others as the app
		/// changes state.
		/// </summary>
		public virtual void OnResignActivation(UIApplication application) { }
		public virtual void DidEnterBackground(UIApplication application) { }
		public virtual void WillEnterForeground(UIApplication application) { }
		public virtual void OnActivated(UIApplication application) { }
		public virtual void WillTerminate(UIApplication application) { }
	}

	public class UIWindow : NSObject
	{
		public UIViewController RootViewController { get; set; }
	}

	public class UIStoryboard : NSObject
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		readonly XElement document;

		internal UIStoryboard(string path) { document = XDocument.Load(path).Root; }

		public UIViewController InstantiateViewController(string identifier) =>
			Create(document.Descendants().First(e => (string)e.Attribute("storyboardIdentifier") == identifier));

		public UIViewController InstantiateInitialViewController() => Create(Element((string)document.Attribute("initialViewController")));

		XElement Element(string id) => document.Descendants().First(e => (string)e.Attribute("id") == id);

		// Creates the scene's class through its (IntPtr handle) constructor, then fills its outlets and wires its actions.
		UIViewController Create(XElement scene)
		{
			var customClass = (string)scene.Attribute("customClass");
			var type = customClass != null ? Host.Registered(customClass)
				: scene.Name.LocalName == "navigationController" ? typeof(UINavigationController) : typeof(UIViewController);
			var controller = (UIViewController)Activator.CreateInstance(type, Members, null, new object[] { IntPtr.Zero }, null);
			controller.Storyboard = this;
			controller.StoryboardId = (string)scene.Attribute("storyboardIdentifier");
			var views = new Dictionary<string, UIView>();
			foreach (var element in scene.Descendants())
			{
				UIView view = element.Name.LocalName switch
				{
					"label" => new UILabel { Text = (string)element.Attribute("text") },
					"button" => new UIButton(),
					"pickerView" => new UIPickerView(),
					_ => null
				};
				if (view == null)
					continue;
				views[view.Name = (string)element.Attribute("id")] = view;
				controller.Views.Add(view);
				if (view is not UIButton button)
					continue;
				button.SetTitle((string)element.Element("state")?.Attribute("title"), UIControlState.Normal);
				foreach (var action in element.Descendants("action").Where(a => (string)a.Attribute("eventType") == "touchUpInside"))
				{
					var method = type.GetMethods(Members).First(m => m.GetCustomAttribute<ActionAttribute>()?.Selector == (string)action.Attribute("selector"));
					button.Tapped += () => method.Invoke(controller, new object[] { button });
				}
			}
			foreach (var connection in scene.Elements("connections").Elements())
			{
				if (connection.Name.LocalName == "outlet")
				{
					var view = views[(string)connection.Attribute("destination")];
					type.GetProperty(view.Name = (string)connection.Attribute("property"), Members).SetValue(controller, view);
				}
				else if ((string)connection.Attribute("relationship") == "rootViewController")
					((UINavigationController)controller).PushViewController(Create(Element((string)connection.Attribute("destination"))), false);
			}
			return controller;
		}
	}

	public class UIViewController : NSObject
	{
		internal readonly List<UIView> Views = new List<UIView>();
		internal string StoryboardId;
		bool loaded;

		protected internal UIViewController(IntPtr handle) : base(handle) { }

		public UIStoryboard Storyboard { get; internal set; }

		// Null again once the screen is popped, as on iOS.
		public UINavigationController NavigationController { get; internal set; }

		public virtual void ViewDidLoad() { }

		public virtual void DidReceiveMemoryWarning() { }

		internal void Show()
		{
			if (!loaded)
			{
				loaded = true;
				ViewDidLoad();
			}
		}

		internal string Name
		{
			get
			{
				var name = GetType().GetCustomAttribute<RegisterAttribute>(false)?.Name ?? GetType().Name;
				return StoryboardId == null || StoryboardId == name ? name : $"{name} ({StoryboardId})";
			}
		}
	}

	public class UINavigationController : UIViewController
	{
		internal readonly List<UIViewController> Stack = new List<UIViewController>();
		internal bool BarHidden;

		protected internal UINavigationController(IntPtr handle) : base(handle) { }

		internal UIViewController Top => Stack[^1];
		internal bool BackShown => !BarHidden && Stack.Count > 1;

		public void PushViewController(UIViewController viewController, bool animated)
		{
			Stack.Add(viewController);
			viewController.NavigationController = this;
			viewController.Show();
		}

		public UIViewController PopViewController(bool animated)
		{
			if (Stack.Count < 2)
				return null;
			var top = Top;
			Stack.Remove(top);
			top.NavigationController = null;
			return top;
		}

		public UIViewController[] PopToRootViewController(bool animated)
		{
			var popped = Stack.Skip(1).ToArray();
			Stack.RemoveRange(1, popped.Length);
			foreach (var controller in popped)
				controller.NavigationController = null;
			return popped;
		}

		public void SetNavigationBarHidden(bool hidden, bool animated) => BarHidden = hidden;
	}

	public enum UIControlState { Normal = 0 }

	public class UIColor : NSObject
	{
		public static UIColor White { get; } = FromRGB(255, 255, 255);
		/// <summary>
		/// The components are ignored and each call gives a new, blank color, unlike UIKit, whose
		/// colors keep the values they are made from.
		/// </summary>
		public static UIColor FromRGB(int red, int green, int blue) => new UIColor();
	}

	public class UIView : NSObject
	{
		internal string Name;
		public CALayer Layer { get; } = new CALayer();
		public UIColor BackgroundColor { get; set; }
		internal virtual void Print(StringBuilder screen) { }
	}

	public class UILabel : UIView
	{
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		internal override void Print(StringBuilder screen) => screen.Append($"{Name}: {Text}\n");
	}

	public class UIButton : UIView
	{
		string title;
		internal event Action Tapped;
		/// <summary>
		/// One title is kept for every state, so forState is ignored, while UIKit keeps a title for
		/// each control state.
		/// </summary>
		public void SetTitle(string title, UIControlState forState) => this.title = title;
		internal void Tap() => Tapped?.Invoke();
		internal override void Print(StringBuilder screen) => screen.Append($"[{Name}] {title}\n");
	}

	public class UIPickerView : UIView
	{
		nint selected;
		public UIPickerViewModel Model { get; set; }
		public bool ShowSelectionIndicator { get; set; }
		/// <summary>
		/// The component is ignored and one selection is kept for the whole picker, where UIKit
		/// keeps one for each component.
		/// </summary>
		public nint SelectedRowInComponent(nint component) => selected;

		/// <summary>
		/// Only component 0 is counted, printed and picked from, whatever GetComponentCount
		/// returns, while UIKit shows every component.
		/// </summary>
		nint Rows => Model?.GetRowsInComponent(this, 0) ?? 0;

		internal bool Pick(string row)
		{
			if (!int.TryParse(row, out var index) || index < 0 || index >= Rows)
				return false;
			Model.Selected(this, selected = index, 0);
			return true;
		}

		internal override void Print(StringBuilder screen)
		{
			screen.Append($"{Name}:\n");
			for (nint row = 0; row < Rows; row++)
				screen.Append($"  {(row == selected ? ">" : " ")} {row} {Model.GetTitle(this, row, 0)}\n");
		}
	}

	public class UIPickerViewModel : NSObject
	{
		public virtual nint GetComponentCount(UIPickerView pickerView) => 1;
		public virtual nint GetRowsInComponent(UIPickerView pickerView, nint component) => 0;
		public virtual string GetTitle(UIPickerView pickerView, nint row, nint component) => null;
		public virtual void Selected(UIPickerView pickerView, nint row, nint component) { }
		public virtual nfloat GetRowHeight(UIPickerView picker, nint component) => 0;
	}

	public class UIButtonEventArgs : EventArgs
	{
		public UIButtonEventArgs(nint buttonIndex) { ButtonIndex = buttonIndex; }
		public nint ButtonIndex { get; }
	}

	public class UIAlertView : NSObject
	{
		internal readonly string Title, Message;
		internal readonly List<string> Buttons = new List<string>();

		public UIAlertView(string title, string message, object del, string cancelButtonTitle, params string[] otherButtons)
		{
			Title = title;
			Message = message;
			CancelButtonIndex = cancelButtonTitle == null ? -1 : 0;
			Buttons.AddRange(new[] { cancelButtonTitle }.Concat(otherButtons ?? new string[0]).Where(b => b != null));
		}

		public event EventHandler<UIButtonEventArgs> Clicked;
		public nint CancelButtonIndex { get; }

		// Alerts open one at a time, in the order they were shown.
		public void Show() => Host.Alerts.Add(this);

		internal bool Dismiss(string button)
		{
			if (!int.TryParse(button, out var index) || index < 0 || index >= Buttons.Count)
				return false;
			Host.Alerts.Remove(this);
			Clicked?.Invoke(this, new UIButtonEventArgs(index));
			return true;
		}
	}
}

namespace CoreAnimation
{
	public class CALayer : NSObject
	{
		public nfloat CornerRadius { get; set; }
	}
}
