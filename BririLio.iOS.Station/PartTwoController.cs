/*
 * Runs a scan-and-submit screen: the start button opens the ZXing barcode scanner, and a scanned
 * code goes through a two-step request chain. The chain first gets a client-credentials token from
 * the security service, then POSTs a clock event to the web API with that token as a bearer
 * header. Every step after the scan runs in task continuations off the UI thread, so UIKit calls
 * are routed back through InvokeOnMainThread. Results are reported with translated popups whose
 * callback pushes the PartThree controller, and the back button returns to the navigation root.
 */
using System;
using System.CodeDom.Compiler;
using Foundation;
using RestSharp;
using System.Net;
using System.Threading.Tasks;
using UIKit;
using Newtonsoft.Json;
using BririLio.iOS.Helpers;
using BririLio.iOS.Models;
using ZXing.Mobile;

namespace BririLio.iOS
{
    public partial class PartTwoController : UIViewController
    {
        /// <summary>
        /// Decides the event sent. Nothing in this class assigns it, so it keeps its default.
        /// </summary>
        private bool isOk { get; set; }

        public string DataHelper { private get; set; }

        /// <summary>
        /// Holds the latest scanned text; HandleScanResult sets it before building the request URL
        /// from it.
        /// </summary>
        private string ScannedCode { get; set; }

        public PartTwoController(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }
        private void ScanCode()
        {
            var scanner = new MobileBarcodeScanner();

            // The continuation runs on a pool thread, so HandleScanResult is entered off the UI
            // thread; a null result means nothing was read and is dropped.
            scanner.Scan().ContinueWith(t =>
            {
                if (t.Result != null)
                    HandleScanResult(t.Result.Text);
            });
        }

        private void PopupResponse(bool check)
        {
            InvokeOnMainThread(() =>
            {
                var navigation = NavigationController;
                if (check)
                    this.PopupAlert(
                       "Popup.Ok.Clocked".Translate(),
                        () => navigation.PushViewController(
                            this.GetViewController("PartThree"), true));

                else
                    this.PopupAlert(
                        "Popup.Ok.AlreadyIn".Translate(),
                        () => navigation.PushViewController(
                            this.GetViewController("PartThree"), true));
                NavigationController.PopViewController(true);
            });
        }

        private void HandleScanResult(string result)
        {
            ScannedCode = result;

            // The token request starts before exec is built, but exec is only read inside the
            // continuation, so the order of these two statements does not matter.
            Task<IRestResponse<SecEndpoint>> requestSecEndpoint = new RestClient(SettingsHelper.Instance.Settings.SecUrl + "/api/token")
                .ExecuteTaskAsync<SecEndpoint>(new RestRequest(Method.POST).AddParameter("grant_type", "client_credentials"));
            // The code is put into the query string as it was scanned, escaped.
            string exec = "ExecuteClockEvent?code=" + Uri.EscapeDataString(ScannedCode) + "&resource=" + SettingsHelper.Instance.Settings.ApiResource;

            requestSecEndpoint.ContinueWith(task =>
            {
                IRestResponse<SecEndpoint> response = task.Result;

                // Only a 200 token response leads to the clock request; any other status shows the
                // save-error popup and leaves this screen on the stack.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // For example, a scanned "A B" gives "ExecuteClockEvent?code=A%20B&resource="
                    // plus the ApiResource setting, and then "&event=ClockOut" while isOk is
                    // false.
                    exec += "&event=" + (isOk ? "ClockIn" : "ClockOut");
                    Task<IRestResponse> requestChange = new RestClient(SettingsHelper.Instance.Settings.WebUrl + "/api/" + exec)
                        .ExecuteTaskAsync(new RestRequest(Method.POST).AddHeader("Authorization",
                            "Bearer " + response.Data.accessToken));
                    requestChange.ContinueWith(clockEventTask =>
                    {
                        InvokeOnMainThread(() =>
                        {
                            // The navigation controller is captured before the pop below, so the
                            // popup's callback still has a stack to push PartThree onto after this
                            // screen has left it.
                            var navigation = NavigationController;
                            if (clockEventTask.Result.StatusCode == HttpStatusCode.OK)
                                this.PopupAlert(
                                    "Popup.Save.Ok".Translate(),
                                    () => navigation.PushViewController(
                                        this.GetViewController("PartThree"), true));
                            else
                                this.PopupAlert(
                                    "Popup.Save.Error".Translate(),
                                    () => navigation.PushViewController(
                                        this.GetViewController("PartThree"), true));
                            NavigationController.PopViewController(true);
                        });
                    });
                }

                else
                    InvokeOnMainThread(() =>
                        this.PopupAlert(
                            "Popup.Save.Error".Translate(),
                            () => NavigationController.PushViewController(
                                this.GetViewController("PartThree"), true)));
            });
        }

        /// <summary>
        /// Returns to the root controller, skipping any screens between it and this one.
        /// </summary>
        partial void BtnBackToMain_TouchUpInside(UIButton sender)
        {
            NavigationController.PopToRootViewController(true);
        }

        partial void BtnStartScan_TouchUpInside(UIButton sender)
        {
            ScanCode();
        }
    }
}
