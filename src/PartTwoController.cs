using Acr.UserDialogs;
using BririLio.iOS.Helpers;
using static BririLio.iOS.Helpers.Models;
using Foundation;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using UIKit;
using ZXing.Mobile;

namespace BririLio.iOS
{
    [Register("PartTwoController")]
    public class PartTwoController : UIViewController
    {
        private DataHelperModel model;
        public string DataHelper { get; set; }
        private bool isOk { get; set; }
        private string ScannedCode { get; set; }
        amsCheckoperatorResponse amsRes = new amsCheckoperatorResponse();

        public PartTwoController(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            model = JsonConvert.DeserializeObject<DataHelperModel>(DataHelper);
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
            // Release any cached data, images, etc that aren't in use.
        }

        void ScanCode()
        {
            var scanner = new MobileBarcodeScanner(this)
            {
                UseCustomOverlay = false,
                TopText = "Hold camera up to QR code to scan",
                BottomText = "QR code will automatically scan",
            };
            ScannedCode = null;

            Task.Run(async () =>
            {
                var result = await scanner.Scan();

                if (result == null || String.IsNullOrEmpty(result.Text))
                {
                    UserDialogs.Instance.Alert("Operation cancelled or code is unreadable", "Warning", null);
                    return;
                }

                InvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.ShowLoading("Please wait");
                });

                ScannedCode = result.Text;
                HandleScanResult(result.Text);
            }).ContinueWith((result) =>
            {
                InvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.HideLoading();

                    if (String.IsNullOrEmpty(ScannedCode))
                    {
                        UserDialogs.Instance.Alert("Operation cancelled or code is unreadable", "Warning", null);
                    }
                    else
                    {
                        if (isOk)
                        {
                            if (amsRes.Status == "1")
                            {
                                InvokeOnMainThread(() =>
                                {
                                    var alert = new UIAlertView("Are you", amsRes.OperatorName, null, NSBundle.MainBundle.LocalizedString("No", "No"), NSBundle.MainBundle.LocalizedString("Yes", "Yes"));

                                    alert.Clicked += (s, buttonArgs) => PopupResponse(buttonArgs.ButtonIndex != alert.CancelButtonIndex);

                                    alert.Show();
                                });
                            }
                            else
                            {
                                InvokeOnMainThread(() =>
                                {

                                    var alert = new UIAlertView("Error", "User not active", null, "OK", null);
                                    alert.Show();

                                });
                            }

                        }
                    }
                });
            });
        }

        async void PopupResponse(bool check)
        {
            if (check)
            {
                model.OperatorName = amsRes.OperatorName;
                model.OperatorNumber = ScannedCode.ToUpper();

                InvokeOnMainThread(() =>
                {
                    UserDialogs.Instance.ShowLoading("Checking status...");
                });

                API _api = new API();

                var request = new RestRequest("api/ams/clockstatus?operatorNumber=" + model.OperatorNumber.Trim(), Method.GET);
                var response = await _api.GetClient().ExecuteAsync(request);

                if (response.IsSuccessful)
                {
                    model.ClockInOutResponse = JsonConvert.DeserializeObject<ClockInOutResponse>(response.Content);

                    InvokeOnMainThread(() =>
                    {
                        UserDialogs.Instance.HideLoading();
                    });

                    if (model.ClockInOutResponse.ClockInOutStatus == "N")
                    {
                        var summaryController = (SummaryController)Storyboard.InstantiateViewController("SummaryController");
                        summaryController.DataHelper = JsonConvert.SerializeObject(model);

                        NavigationController.SetNavigationBarHidden(true, true);
                        NavigationController.PushViewController(summaryController, true);
                    }
                    else
                    {
                        var summaryControllerOut = (SummaryOutController)Storyboard.InstantiateViewController("SummaryOutController");
                        summaryControllerOut.DataHelper = JsonConvert.SerializeObject(model);

                        NavigationController.SetNavigationBarHidden(true, true);
                        NavigationController.PushViewController(summaryControllerOut, true);
                    }
                }
                else
                {

                    InvokeOnMainThread(() =>
                    {
                        UserDialogs.Instance.HideLoading();
                        UIAlertView alert = new UIAlertView("Error", "Something went wrong", null, "OK", null);
                        alert.Show();
                    });
                }
            }
        }

        void HandleScanResult(string result)
        {
            string msg = "";
            isOk = false;

            if (!String.IsNullOrEmpty(result))
            {
                msg = "Found Barcode: " + result;

                API _api = new API();
                var request = new RestRequest("api/ams/operator", Method.GET);
                request.AddParameter("operatorNumber", result);
                var response = _api.GetClient().Execute(request);

                if (response.IsSuccessful)
                {
                    InvokeOnMainThread(() =>
                    {
                        amsRes = JsonConvert.DeserializeObject<amsCheckoperatorResponse>(response.Content);
                    });

                    isOk = true;
                }
                else
                {
                    InvokeOnMainThread(() =>
                    {
                        UIAlertView alert = new UIAlertView("Error", "Something went wrong", null, "OK", null);
                        alert.Show();
                    });
                }

            }
            else
            {
                msg = "Scanning Canceled!";

                InvokeOnMainThread(() =>
                {
                    var av = new UIAlertView("Barcode Result", msg, null, "OK", null);
                    av.Show();
                });
            }
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnBackToMain { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnStartScan { get; set; }

        [Action("BtnBackToMain_TouchUpInside:")]
        [GeneratedCode("iOS Designer", "1.0")]
        void BtnBackToMain_TouchUpInside(UIButton sender)
        {
            NavigationController.SetNavigationBarHidden(true, true);
            NavigationController.PopToRootViewController(true);
        }

        [Action("BtnStartScan_TouchUpInside:")]
        [GeneratedCode("iOS Designer", "1.0")]
        void BtnStartScan_TouchUpInside(UIButton sender)
        {
            ScanCode();
        }

        void ReleaseDesignerOutlets()
        {
            if (btnBackToMain != null)
            {
                btnBackToMain.Dispose();
                btnBackToMain = null;
            }

            if (btnStartScan != null)
            {
                btnStartScan.Dispose();
                btnStartScan = null;
            }
        }
    }
}
