/*
 * Shows a clock-out summary from JSON passed in DataHelper. ViewDidLoad deserializes it as
 * ClockOutAdditionalProperties and copies five fields into labels: name, clock-in time, user name,
 * clock code and current hours. The caller has to assign DataHelper between instantiating the
 * controller and pushing it, as ViewController does. Cancel pops one screen, and OK returns to the
 * navigation root.
 */
using System;
using System.CodeDom.Compiler;
using Foundation;
using RestSharp;
using UIKit;
using Newtonsoft.Json;
using BririLio.iOS.Helpers;
using BririLio.iOS.Models;

namespace BririLio.iOS
{
    public partial class SummaryOutController : UIViewController
    {
        private bool isOk { get; set; }

        public string DataHelper { private get; set; }

        public SummaryOutController(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // DataHelper carries the ClockOutAdditionalProperties that ViewController got from its
            // query, serialized there and rebuilt here, so both sides must use the same model.
            ClockOutAdditionalProperties dataHelper = JsonConvert.DeserializeObject<ClockOutAdditionalProperties>(DataHelper);
            txtAccountNumber.Text = dataHelper.fullName;
            txtDate.Text = dataHelper.clockedInOn;
            txtOperator.Text = dataHelper.userName;
            txtCode.Text = dataHelper.clockCode;
            txtHours.Text = dataHelper.currentHours;

            btnSaveOut.SetTitle("OK", UIControlState.Normal);
            btnCancel.SetTitle("Cancel".Translate(), UIControlState.Normal);
            // A radius of 25 rounds the corners and gives a pill shape only on buttons 50 points
            // tall.
            btnSaveOut.Layer.CornerRadius = 25;
            btnCancel.Layer.CornerRadius = 25;
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        private void PopupResponse(bool check)
        {
            InvokeOnMainThread(() =>
            {
                var navigation = NavigationController;
                if (check)
                    this.PopupAlert(
                       "Popup.Ok.ClockOuted".Translate(),
                        () => navigation.PushViewController(
                            this.GetViewController("PartThree"), true));

                else
                    this.PopupAlert(
                        "Popup.Error.UnknownError".Translate(),
                        () => navigation.PushViewController(
                            this.GetViewController("PartThree"), true));
                NavigationController.PopViewController(true);
            });
        }

        /// <summary>
        /// Pops only this screen, back to the controller that pushed it.
        /// </summary>
        partial void BtnCancel_TouchUpInside(UIButton sender)
        {
            NavigationController.PopViewController(true);
        }

        partial void BtnSaveOut_TouchUpInside(UIButton sender)
        {
            NavigationController.PopToRootViewController(true);
        }
    }
}
