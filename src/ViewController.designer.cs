using Foundation;
using System.CodeDom.Compiler;

namespace BririLio.iOS
{
	[Register ("ViewController")]
	partial class ViewController
	{
		[Outlet]
		[GeneratedCode ("iOS Designer", "1.0")]
		UIKit.UIButton btnStart { get; set; }

		[Outlet]
		[GeneratedCode ("iOS Designer", "1.0")]
		UIKit.UILabel NameTTT { get; set; }

		[Action ("BtnStart_TouchUpInside:")]
		[GeneratedCode ("iOS Designer", "1.0")]
		partial void BtnStart_TouchUpInside (UIKit.UIButton sender);

		void ReleaseDesignerOutlets ()
		{
			if (btnStart != null) {
				btnStart.Dispose ();
				btnStart = null;
			}

			if (NameTTT != null) {
				NameTTT.Dispose ();
				NameTTT = null;
			}
		}
	}
}
