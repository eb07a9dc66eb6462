/*
 * Runs the first step of clocking in: the start button opens a QR scanner, and the scanned text is
 * sent with the device position to the codes endpoint. If the code list is not empty, the screen
 * passes a JSON-serialized model to PartTwoController. Scanning and the HTTP call run inside
 * Task.Run, so UI changes are marshalled with InvokeOnMainThread. ScannedCode and isOk are shared
 * state: ScanCode clears ScannedCode, HandleScanResult resets and sets isOk, and the continuation
 * reads both to choose between an alert and navigation.
 */
using ZXing.Mobile;
using Foundation;
using System;
using System.Collections.Generic;
using UIKit;
using Acr.UserDialogs;
using ZXing;
using System.Threading.Tasks;
using RestSharp;
using static BririLio.iOS.Helpers.Models;
using BririLio.iOS.Helpers;
using Newtonsoft.Json;

namespace BririLio.iOS
{
    public partial class ViewController : UIViewController
    {
		private string ScannedCode { get; set; }
		/// <summary>
		/// True only after the codes request succeeded and returned at least one code.
		/// </summary>
		private bool isOk { get; set; }
		/// <summary>
		/// Lives as long as the controller, so Codes from an earlier scan stay until a later
		/// successful request replaces them.
		/// </summary>
		private DataHelperModel model = new DataHelperModel();

		public ViewController (IntPtr handle) : base (handle)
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

		partial void BtnStart_TouchUpInside(UIButton sender)
		{
			ScanCode();
		}

		private void ScanCode()
		{
			//Create a new instance of our scanner
			var scanner = new MobileBarcodeScanner(this);
			//Set the options        
			scanner.UseCustomOverlay = false;
			//Tell our scanner to use the default overlay    
			scanner.TopText = "Hold camera up to QR code to scan";              //Set the text (optional)    
			scanner.BottomText = "QR code will automatically scan";          //Set the text (optional) 

			//Start scanning
			ScannedCode = null;
			// ContinueWith runs whether the task finished or faulted, so the loading indicator is
			// hidden in both cases.
			Task.Run(async () => {
				var scanResult = await scanner.Scan();
				if (string.IsNullOrEmpty(scanResult.Text))
				{
					UserDialogs.Instance.Alert("Operation cancelled or code is unreadable", "Warning", null);
					// Returning here leaves ScannedCode null, which the continuation treats as a
					// cancelled scan.
					return;
				}

				InvokeOnMainThread(() =>
				{
					UserDialogs.Instance.ShowLoading("Please wait");
				});
				// Set before the request so the continuation can tell a read code from a cancelled
				// scan.
				ScannedCode = scanResult.Text;
				await HandleScanResult(scanResult.Text);
			}).ContinueWith(t =>
			{
				InvokeOnMainThread(() =>
				{
					UserDialogs.Instance.HideLoading();
					if (string.IsNullOrEmpty(ScannedCode))
					{
						UserDialogs.Instance.Alert("Operation cancelled or code is unreadable", "Warning", null);
					}
					else if (isOk)
					{
						// Navigation happens only when isOk is set; on each failure path
						// HandleScanResult has already shown its own alert.
						var secondView = Storyboard.InstantiateViewController("PartTwoController") as PartTwoController;
						model.AccountNumber = ScannedCode;
						// The model travels as a JSON string that carries the scanned
						// AccountNumber and the fetched Codes.
						secondView.DataHelper = JsonConvert.SerializeObject(model);
						NavigationController.SetNavigationBarHidden(true, true);
						NavigationController.PushViewController(secondView, true);
					}
				});
			});
		}

		private async Task HandleScanResult(string result)
		{
			string msg = "";
			// Reset first so a failure here cannot reuse the success of an earlier scan.
			isOk = false;

			if (!string.IsNullOrEmpty(result))
			{
				msg = "Found Barcode: " + result;
				var position = await GpsHelper.GetCurrentPosition();
				if (position == null)
				{
					// With no fix, coordinates 0,0 are sent and the user is warned, but the
					// request still goes ahead.
					position = new Plugin.Geolocator.Abstractions.Position();
					position.Longitude = 0;
					position.Latitude = 0;

					// invoke main thread to show alert
					InvokeOnMainThread(() =>
					{
						UIAlertView alert = new UIAlertView("Error", "Unable to locate device. Please allow location services.", null, "OK", null);
						alert.Show();
					});
				}

				var client = new API();
				var request = new RestRequest("api/ams/codes", Method.GET);
				request.AddParameter("accountNumber", result);
				request.AddParameter("longitude", position.Longitude);
				request.AddParameter("latitude", position.Latitude);

				// Execute the request
				IRestResponse response = client.GetClient().Execute(request);

				// Success means the request completed with a 2xx status; the body is then read as
				// a JSON array of DepartmentCode.
				if (response.IsSuccessful)
				{
					
					model.Codes = JsonConvert.DeserializeObject<List<DepartmentCode>>(response.Content);
					
					if (model.Codes.Count > 0)
					{
						isOk = true;
					}
					else
					{
						msg = "No codes available for scanned site.";
						// invoke main thread to show alert
						InvokeOnMainThread(() =>
						{
							UIAlertView alert = new UIAlertView("Warning", msg, null, "OK", null);
							alert.Show();
						});

						// invoke main thread to hide loading
						InvokeOnMainThread(() =>
						{
							UserDialogs.Instance.HideLoading();
						});
					}

				}
				else
				{
					// Request was not successful, invoke main thread to show alert
					InvokeOnMainThread(() =>
					{
						UserDialogs.Instance.HideLoading();
						// The raw response body is shown as the error text.
						UIAlertView alert = new UIAlertView("Error", response.Content, null, "OK", null);
						alert.Show();
					});
				}


			}
			else
			{
				msg = "Scanning Canceled!";
				// invoke main thread to show alert
				InvokeOnMainThread(() =>
				{
					UIAlertView alert = new UIAlertView("Barcode Result", msg, null, "OK", null);
					alert.Show();
				});
			}

		}
	}
}
