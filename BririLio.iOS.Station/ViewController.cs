/*
 * Home screen that scans a code and looks it up. A code must begin with "-", its dashes are
 * stripped, a client-credentials token is fetched, and a GET ClockingHomeQuery with that token
 * returns clock-out details. Found details are serialized into a storyboard-built
 * SummaryOutController, which is then pushed. A bad prefix or an empty result shows an
 * invalid-code popup whose callback pushes PartTwo. Replies arrive in task continuations, so UI
 * work is sent through InvokeOnMainThread.
 */
using System;
using System.Threading.Tasks;
using System.CodeDom.Compiler;
using UIKit;
using Foundation;
using RestSharp;
using System.Net;
using Newtonsoft.Json;
using BririLio.iOS.Helpers;
using BririLio.iOS.Models;
using ZXing.Mobile;

namespace BririLio.iOS
{
    public partial class ViewController : UIViewController
    {
        private string ScannedCode { get; set; }

        private bool isOk { get; set; }

        public ViewController(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // FromRGB(128,0,0) sets a dark red banner behind white text.
            NameTTT.Text = "Fieldhouse Station";
            NameTTT.BackgroundColor = UIColor.FromRGB(128,0,0);
            NameTTT.TextColor = UIColor.White;
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }
        private void ScanCode()
        {
            var scanner = new MobileBarcodeScanner();

            // The continuation runs off the UI thread, and a null result (no code read) is
            // ignored.
            scanner.Scan().ContinueWith(t =>
                {
                    if (t.Result != null)
                        HandleScanResult(t.Result.Text);
                });
        }

        private void HandleScanResult(string result)
        {
            // The leading dash marks a valid code, e.g. "-12-34" passes the check, and Replace
            // then removes every dash, not only the first, leaving "1234".
            bool valid = result.StartsWith("-");

            if (valid)
            {
                result = result.Replace("-", "");
                ScannedCode = result;

                Task<IRestResponse<SecEndpoint>> requestSecEndpoint = new RestClient(SettingsHelper.Instance.Settings.SecUrl + "/api/token")
                    .ExecuteTaskAsync<SecEndpoint>(new RestRequest(Method.POST).AddParameter("grant_type",
                        "client_credentials"));
                // The stripped code is escaped before it goes into the query string, and the
                // resource setting is appended as it stands.
                string exec = "ClockingHomeQuery?code=" + Uri.EscapeDataString(ScannedCode) + "&resource=" +
                              SettingsHelper.Instance.Settings.ApiResource;

                requestSecEndpoint.ContinueWith(task =>
                {
                    IRestResponse<SecEndpoint> response = task.Result;

                    // When the token request fails, the unknown-error popup is shown.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Task<IRestResponse<ClockOutAdditionalProperties>> request = new RestClient(
                                SettingsHelper.Instance.Settings.WebUrl + "/api/" + exec)
                            .ExecuteTaskAsync<ClockOutAdditionalProperties>(new RestRequest(Method.GET)
                                .AddHeader("Authorization", "Bearer " + response.Data.accessToken)
                                .AddHeader("Content-Type", "application/json"));
                        request.ContinueWith(queryTask =>
                        {
                            InvokeOnMainThread(() =>
                            {
                                // A null Data, whatever the status code, is treated as an invalid
                                // code, and the return skips the summary push.
                                if (queryTask.Result.Data == null)
                                {
                                    this.PopupAlert(
                                        "Popup.Error.InvalidCode".Translate(),
                                        () => NavigationController.PushViewController(
                                            this.GetViewController("PartTwo"), true));
                                    return;
                                }

                                // The summary is built from the storyboard so its outlets are
                                // connected, and DataHelper is set before the push because
                                // SummaryOutController reads it in ViewDidLoad.
                                var summary =
                                    (SummaryOutController)
                                    Storyboard.InstantiateViewController("SummaryOutController");
                                summary.DataHelper = JsonConvert.SerializeObject(queryTask.Result.Data);

                                // Pushed without animation, on top of this home screen.
                                NavigationController.PushViewController(summary, false);
                            });
                        });
                    }
                    else
                        InvokeOnMainThread(() =>
                            this.PopupAlert("Popup.Error.UnknownError".Translate(), () => { }));
                });
            }

            else
                InvokeOnMainThread(() =>
                    this.PopupAlert(
                        "Popup.Error.InvalidCode".Translate(),
                        () => NavigationController.PushViewController(
                            this.GetViewController("PartTwo"), true)));
        }

        /// <summary>
        /// Each tap creates a new scanner and starts a new scan.
        /// </summary>
        partial void BtnStart_TouchUpInside(UIButton sender)
        {
            ScanCode();
        }
    }
}
