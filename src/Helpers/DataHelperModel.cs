/*
 * Plain data shapes for the clocking flow: replies for login, operator checks and clock-in/out, a
 * department code, and DataHelperModel, which bundles the scanned account, operator details and
 * the code list. In the shown code, ViewController fills Codes from a JSON list of DepartmentCode
 * and AccountNumber from the scanned text. It then serializes the whole model to a string for the
 * next screen.
 */
using System.Collections.Generic;

namespace BririLio.iOS.Helpers
{
	public class Models
    {
		public class amsLogin
		{
			public string Status { get; set; }
			public string ApiKey { get; set; }
			public string ErrorMessage { get; set; }
		}
		public class DepartmentCode
		{
			public string OperationCode { get; set; }
			public string Description { get; set; }
		}
		public class ClockInOutResponse
		{
			public string ClockInOutStatus { get; set; }
			public string ClockInOutMessage { get; set; }
			public string ClockInOutCustomerCode { get; set; }
			public string ClockInOutOperationCode { get; set; }
			public string ClockInDate { get; set; }
			public string ClockInHours { get; set; }
		}
		public class amsCheckoperatorResponse
		{
			public string Status { get; set; }
			public string OperatorName { get; set; }
			public string ErrorMessage { get; set; }
		}
		public class DataHelperModel
		{
			public ClockInOutResponse ClockInOutResponse { get; set; }
			public string AccountNumber { get; set; }
			public string OperatorName { get; set; }
			public string OperatorNumber { get; set; }
			/// <summary>
			/// Filled by deserializing the codes endpoint's JSON array and stays null until that
			/// happens.
			/// </summary>
			public List<DepartmentCode> Codes { get; set; }
		}
	}
}
