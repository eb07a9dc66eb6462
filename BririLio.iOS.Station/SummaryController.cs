/*
 * Shows a clock-in summary. ViewDidLoad deserializes the JSON in DataHelper into a
 * ClockingHomeQueryModel, fills the two labels, and hands its clockCodes to a picker through the
 * nested CodeModel. CodeModel writes the chosen entry into the static SelectedCode. DataHelper
 * must be set before the view loads, and both buttons only navigate.
 */
using System.CodeDom.Compiler;
using System;
using BririLio.iOS.Helpers;
using Foundation;
using RestSharp;
using UIKit;
using Newtonsoft.Json;
using BririLio.iOS.Models;

namespace BririLio.iOS
{
    public partial class SummaryController : UIViewController
    {

        private bool isOk { get; set; }

        /// <summary>
        /// Static, so the choice is shared by every instance and outlives this screen; nothing here
        /// clears it.
        /// </summary>
        public static string SelectedCode { get; set; }

        public string DataHelper { private get; set; }

        public SummaryController(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // A null DataHelper makes JsonConvert throw here, so the caller has to assign it
            // before pushing.
            ClockingHomeQueryModel dataHelper = JsonConvert.DeserializeObject<ClockingHomeQueryModel>(DataHelper);
            txtAccountNumber.Text = dataHelper.fullName;
            txtOperator.Text = dataHelper.userName;
            btnCancelIn.SetTitle("Cancel".Translate(), UIControlState.Normal);
            btnSaveIn.SetTitle("OK", UIControlState.Normal);
            pvCodes.Model = new CodeModel(dataHelper.clockCodes);
            pvCodes.ShowSelectionIndicator = true;
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        partial void BtnCancelIn_TouchUpInside(UIButton sender)
        {
            NavigationController.PopViewController(true);
        }

        partial void BtnSaveIn_TouchUpInside(UIButton sender)
        {
            NavigationController.PopToRootViewController(true);
        }


        public class CodeModel : UIPickerViewModel
        {
            private string[] codes = new string[0];

            public CodeModel(string[] codes)
            {
                // A null list leaves the empty array in place, so codes is never null.
                if (codes != null) this.codes = codes;
            }

            public override void Selected(UIPickerView pickerView, nint row, nint component)
            {
                // The row index is used directly into codes, so it must lie within the list given
                // to the constructor.
                SelectedCode = codes[row];
            }
        }
    }
}
