using Acr.UserDialogs;
using BririLio.iOS.Helpers;
using static BririLio.iOS.Helpers.Models;
using Foundation;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.CodeDom.Compiler;
using UIKit;

namespace BririLio.iOS
{
    [Register("SummaryOutController")]
    public class SummaryOutController : UIViewController
    {
        DataHelperModel model { get; set; }
        public string DataHelper { get; set; }
        bool isOk { get; set; }
        public SummaryOutController(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            model = JsonConvert.DeserializeObject<DataHelperModel>(DataHelper);

            txtAccountNumber.Text = model.AccountNumber;
            txtOperator.Text = model.OperatorNumber + " " + model.OperatorName;
            txtCode.Text = model.ClockInOutResponse.ClockInOutOperationCode;

            txtDate.Text = model.ClockInOutResponse.ClockInDate;
            txtHours.Text = model.ClockInOutResponse.ClockInHours;
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
            // Release any cached data, images, etc that aren't in use.
        }

        async void PopupResponse(bool check)
        {
            if (check)
            {
                InvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.ShowLoading("Saving data...");
                });

                API _api = new API();
                var request = new RestRequest("api/ams/clockout?accountNumber=" + model.AccountNumber + "&OperatorNumber=" + model.OperatorNumber, Method.GET);
                var r = await _api.GetClient().ExecuteAsync(request);

                InvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.HideLoading();
                });

                if (r.IsSuccessful)
                {
                    var response = JsonConvert.DeserializeObject<ClockInOutResponse>(r.Content);

                    InvokeOnMainThread(() =>
                    {
                        var alertR = new UIAlertView("Success", response.ClockInOutMessage, null, "OK", null);

                        alertR.Clicked += (s, args) =>
                        {
                            NavigationController.SetNavigationBarHidden(true, true);
                            NavigationController.PopToRootViewController(true);
                        };

                        alertR.Show();
                    });
                }
                else
                {
                    InvokeOnMainThread(() =>
                    {
                        var av = new UIAlertView("Error", r.Content, null, "OK", null);
                        av.Show();
                    });
                }
            }
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnCancel { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnSaveOut { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtAccountNumber { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtCode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtDate { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtHours { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtOperator { get; set; }

        [Action("BtnCancel_TouchUpInside:")]
        [GeneratedCode("iOS Designer", "1.0")]
        void BtnCancel_TouchUpInside(UIButton sender)
        {
            NavigationController.SetNavigationBarHidden(true, true);
            NavigationController.PopToRootViewController(true);
        }

        [Action("BtnSaveOut_TouchUpInside:")]
        [GeneratedCode("iOS Designer", "1.0")]
        void BtnSaveOut_TouchUpInside(UIButton sender)
        {
            InvokeOnMainThread(() =>
            {
                var alert = new UIAlertView("Confirm", "Do you want to clock out operator: " + model.OperatorNumber + " " + model.OperatorName + " ?", null, NSBundle.MainBundle.LocalizedString("No", "No"), NSBundle.MainBundle.LocalizedString("Yes", "Yes"));

                alert.Clicked += (s, buttonArgs) => PopupResponse(buttonArgs.ButtonIndex != alert.CancelButtonIndex);

                alert.Show();
            });
        }

        void ReleaseDesignerOutlets()
        {
            if (btnCancel != null)
            {
                btnCancel.Dispose();
                btnCancel = null;
            }

            if (btnSaveOut != null)
            {
                btnSaveOut.Dispose();
                btnSaveOut = null;
            }

            if (txtAccountNumber != null)
            {
                txtAccountNumber.Dispose();
                txtAccountNumber = null;
            }

            if (txtCode != null)
            {
                txtCode.Dispose();
                txtCode = null;
            }

            if (txtDate != null)
            {
                txtDate.Dispose();
                txtDate = null;
            }

            if (txtHours != null)
            {
                txtHours.Dispose();
                txtHours = null;
            }

            if (txtOperator != null)
            {
                txtOperator.Dispose();
                txtOperator = null;
            }
        }
    }
}
