// WARNING
//
// This file has been generated automatically by Xamarin Studio from the outlets and
// actions declared in your storyboard file.
// Manual changes to this file will not be maintained.
//
using Foundation;
using System;
using System.CodeDom.Compiler;
using UIKit;

namespace BririLio.iOS
{
    [Register ("PartTwoController")]
    partial class PartTwoController
    {
        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIButton btnBackToMain { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIButton btnStartScan { get; set; }

        [Action ("BtnBackToMain_TouchUpInside:")]
        [GeneratedCode ("iOS Designer", "1.0")]
        partial void BtnBackToMain_TouchUpInside (UIKit.UIButton sender);

        [Action ("BtnStartScan_TouchUpInside:")]
        [GeneratedCode ("iOS Designer", "1.0")]
        partial void BtnStartScan_TouchUpInside (UIKit.UIButton sender);

        void ReleaseDesignerOutlets ()
        {
            if (btnBackToMain != null) {
                btnBackToMain.Dispose ();
                btnBackToMain = null;
            }

            if (btnStartScan != null) {
                btnStartScan.Dispose ();
                btnStartScan = null;
            }
        }
    }
}
