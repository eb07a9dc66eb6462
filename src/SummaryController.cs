using Acr.UserDialogs;
using BririLio.iOS.Helpers;
using static BririLio.iOS.Helpers.Models;
using System.Collections.Generic;
using Foundation;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.CodeDom.Compiler;
using UIKit;

namespace BririLio.iOS
{
    [Register("SummaryController")]
    public class SummaryController : UIViewController
    {
        DataHelperModel model { get; set; }
        public string DataHelper { get; set; }

        public static string SelectedCode { get; set; }
        bool isOk { get; set; }

        public SummaryController(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            model = JsonConvert.DeserializeObject<DataHelperModel>(DataHelper);
            SelectedCode = null;

            txtAccountNumber.Text = model.AccountNumber;
            txtOperator.Text = model.OperatorNumber + " " + model.OperatorName;

            List<string> strings = new List<string>() { "Please select" };

            foreach (var item in model.Codes)
            {
                strings.Add(item.OperationCode);
            }

            pvCodes.Model = new CodeModel(strings.ToArray());
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
            // Release any cached data, images, etc that aren't in use.
        }

        public class CodeModel : UIPickerViewModel
        {
            string[] codes;
            public CodeModel(string[] codes)
            {
                this.codes = codes;
            }

            public override nint GetComponentCount(UIPickerView pickerView) => 1;

            public override nint GetRowsInComponent(UIPickerView pickerView, nint component) => codes.Length;

            public override string GetTitle(UIPickerView pickerView, nint row, nint component)
            => component == 0 ? codes[row] : row.ToString();

            public override void Selected(UIPickerView pickerView, nint row, nint component)
            {
                SelectedCode = codes[pickerView.SelectedRowInComponent(0)];
            }

            public override nfloat GetRowHeight(UIPickerView picker, nint component)
            {
                return 50;
            }
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnCancelIn { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnSaveIn { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIPickerView pvCodes { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtAccountNumber { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtOperator { get; set; }

        [Action("BtnCancelIn_TouchUpInside:")]
        [GeneratedCode("iOS Designer", "1.0")]
        void BtnCancelIn_TouchUpInside(UIButton sender)
        {
            NavigationController.SetNavigationBarHidden(true, true);
            NavigationController.PopToRootViewController(true);
        }

        [Action("BtnSaveIn_TouchUpInside:")]
        [GeneratedCode("iOS Designer", "1.0")]
        async void BtnSaveIn_TouchUpInside(UIButton sender)
        {

            if (String.IsNullOrEmpty(SelectedCode) || SelectedCode == "Please select")
            {
                InvokeOnMainThread(() =>
                {
                    var av = new UIAlertView("Error", "Please select code", null, "OK", null);
                    av.Show();
                });

                return;
            }

            InvokeOnMainThread(() =>
            {
                UserDialogs.Instance.ShowLoading("Saving data...");
            });

            API _api = new API();
            var request = new RestRequest("api/ams/clockin?accountNumber=" + model.AccountNumber + "&OperatorNumber=" + model.OperatorNumber + "&OperationCode=" + SelectedCode, Method.GET);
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

        void ReleaseDesignerOutlets()
        {
            if (btnCancelIn != null)
            {
                btnCancelIn.Dispose();
                btnCancelIn = null;
            }

            if (btnSaveIn != null)
            {
                btnSaveIn.Dispose();
                btnSaveIn = null;
            }

            if (pvCodes != null)
            {
                pvCodes.Dispose();
                pvCodes = null;
            }

            if (txtAccountNumber != null)
            {
                txtAccountNumber.Dispose();
                txtAccountNumber = null;
            }

            if (txtOperator != null)
            {
                txtOperator.Dispose();
                txtOperator = null;
            }
        }
    }
}
