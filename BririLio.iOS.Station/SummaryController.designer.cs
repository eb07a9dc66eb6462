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
    [Register ("SummaryController")]
    partial class SummaryController
    {
        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIButton btnCancelIn { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIButton btnSaveIn { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIPickerView pvCodes { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel txtAccountNumber { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel txtOperator { get; set; }

        [Action ("BtnCancelIn_TouchUpInside:")]
        [GeneratedCode ("iOS Designer", "1.0")]
        partial void BtnCancelIn_TouchUpInside (UIKit.UIButton sender);

        [Action ("BtnSaveIn_TouchUpInside:")]
        [GeneratedCode ("iOS Designer", "1.0")]
        partial void BtnSaveIn_TouchUpInside (UIKit.UIButton sender);

        void ReleaseDesignerOutlets ()
        {
            if (btnCancelIn != null) {
                btnCancelIn.Dispose ();
                btnCancelIn = null;
            }

            if (btnSaveIn != null) {
                btnSaveIn.Dispose ();
                btnSaveIn = null;
            }

            if (pvCodes != null) {
                pvCodes.Dispose ();
                pvCodes = null;
            }

            if (txtAccountNumber != null) {
                txtAccountNumber.Dispose ();
                txtAccountNumber = null;
            }

            if (txtOperator != null) {
                txtOperator.Dispose ();
                txtOperator = null;
            }
        }
    }
}
