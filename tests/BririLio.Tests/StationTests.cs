/*
 * Runs the station app end to end against a fresh server replacement, in which OP100 is clocked in
 * before each test. Each test types a script, and Server.Run closes the input and returns
 * everything printed. The assertions check alerts, the final screen (Last) or the order of screen
 * names (Screens).
 */
using Xunit;
using static BririLio.Tests.Server;

namespace BririLio.Tests
{
	/// <summary>
	/// BririLio.iOS.Station, typed to as its users do, against the server replacement.
	/// </summary>
	public sealed class StationTests : IDisposable
	{
		const string App = "BririLio.iOS.Station";
		readonly Server server = new Server();

		/// <summary>
		/// OP100 gets an open clock record here; OP200 does not. The summary's 0.00 hours and the
		/// OP100 clock-out depend on this.
		/// </summary>
		public StationTests() => server.Get("api/ams/clockin?accountNumber=SITE1&OperatorNumber=OP100&OperationCode=LOAD");

		public void Dispose() => server.Dispose();

		string Run(params string[] script) => server.Run(App, script);

		[Fact]
		public void Launch_ShowsTheStationName()
		{
			Assert.StartsWith("\n== ViewController\nNameTTT: Fieldhouse Station\n[btnStart] Start\n", Run());
		}

		[Fact]
		public void BadgeScan_ShowsTheOpenClockRecord_AndOkGoesBackToTheRoot()
		{
			// The dashed scan "-OP-100" must reach the summary for OP100, while plain "OP100" is
			// expected to be refused below.
			var output = Run("tap btnStart", "scan -OP-100", "tap btnSaveOut");

			Assert.Matches(@"== SummaryOutController\ntxtAccountNumber: Ann Smith\ntxtOperator: OP100\ntxtCode: LOAD\n"
				+ @"txtDate: \d{4}-\d\d-\d\d \d\d:\d\d\ntxtHours: 0\.00\n\[btnSaveOut\] OK\n\[btnCancel\] Cancel\n", output);
			Assert.Equal("== ViewController\nNameTTT: Fieldhouse Station\n[btnStart] Start\n", Last(output));
		}

		[Theory]
		[InlineData("OP100")]
		[InlineData("-OP-999")]
		public void BadgeScan_OfAnInvalidCode_LeadsToPartTwo(string code)
		{
			// A plain code and an unknown dashed code must both give the invalid-code alert and
			// end on PartTwo.
			var output = Run("tap btnStart", "scan " + code, "alert 0");

			Assert.Contains("alert: Invalid code. Please scan your badge.", output);
			Assert.StartsWith("== PartTwoController (PartTwo)\n", Last(output));
		}

		[Theory]
		[InlineData("OP100", "Your clocking is saved.")]
		[InlineData("OP200", "Your clocking could not be saved.")]
		public void ClockEvent_ClocksOut_ThenOpensPartThreeInPlaceOfPartTwo(string code, string popup)
		{
			var output = Run("tap btnStart", "scan OP100", "alert 0", "tap btnStartScan", "scan " + code, "alert 0", "back");

			Assert.Contains("alert: " + popup, output);
			// Screens drops consecutive repeats, so each screen change appears once. PartThree
			// takes PartTwo's place, so back returns to the root.
			Assert.Equal(new[] { "ViewController", "PartTwoController (PartTwo)", "ViewController", "UIViewController (PartThree)", "ViewController" }, Screens(output));
			// Status N is expected for both codes, even when the popup reports a failed save.
			Assert.Contains("\"clockInOutStatus\":\"N\"", server.Get("api/ams/clockstatus?operatorNumber=" + code));
		}

		[Fact]
		public void BackButtons_ReturnToTheRoot()
		{
			var output = Run("tap btnStart", "scan OP100", "alert 0", "tap btnBackToMain", "tap btnStart", "scan -OP-100", "tap btnCancel");

			Assert.Equal(new[] { "ViewController", "PartTwoController (PartTwo)", "ViewController", "SummaryOutController", "ViewController" }, Screens(output));
		}
	}
}
