/*
 * Runs BririLio.iOS from scripts of the commands the console host reads (tap, scan, pick, alert,
 * back) and checks the screens it prints: a "== controller" header, a line for each view, then the
 * camera, loading and alert lines. Each test builds its own Server and disposes it afterwards.
 * Tests that must act on the server partway start the app themselves, type in stages and wait for
 * a screen first.
 */
using Xunit;
using static BririLio.Tests.Server;

namespace BririLio.Tests
{
	/// <summary>
	/// BririLio.iOS, typed to as its users do, against the server replacement.
	/// </summary>
	public sealed class AppTests : IDisposable
	{
		const string App = "BririLio.iOS";
		/// <summary>
		/// Start, scan SITE1 as the site, then open the camera again for the operator; the next
		/// "scan &lt;number&gt;" answers it.
		/// </summary>
		static readonly string[] ToOperatorScan = { "tap btnStart", "scan SITE1", "tap btnStartScan" };
		readonly Server server = new Server();

		public void Dispose() => server.Dispose();

		string Run(params string[] script) => server.Run(App, script);

		/// <summary>
		/// "alert 1" answers Yes to the "Are you" alert (0 is No), so the rest of the script runs
		/// on SummaryController, or on SummaryOutController for an operator already clocked in.
		/// </summary>
		string ToSummary(string op, params string[] then) => Run(ToOperatorScan.Concat(new[] { "scan " + op, "alert 1" }).Concat(then).ToArray());

		[Fact]
		public void Launch_ShowsStart_AndACancelledScanWarns()
		{
			var output = Run("tap btnStart", "scan");

			// The first screen starts with a newline because each change is written as a newline
			// followed by the screen.
			Assert.StartsWith("\n== ViewController\nNameTTT: BririLio\n[btnStart] Start\n", output);
			Assert.Contains("camera: Hold camera up to QR code to scan", output);
			Assert.Contains("alert: Warning: Operation cancelled or code is unreadable", Last(output));
		}

		[Fact]
		public void SiteScan_OpensPartTwo()
		{
			Assert.StartsWith("== PartTwoController\n[btnStartScan]", Last(Run("tap btnStart", "scan SITE1")));
		}

		[Fact]
		public void OperatorScan_AsksWhoItIs_ThenOpensClockInWithTheSiteAndItsCodes()
		{
			var output = ToSummary("op100");

			Assert.Contains("alert: Are you: Ann Smith\n  0 No\n  1 Yes\n", output);
			Assert.Contains("loading: Checking status...", output);
			Assert.Equal("== SummaryController\ntxtAccountNumber: SITE1\ntxtOperator: OP100 Ann Smith\npvCodes:\n"
				+ "  > 0 Please select\n    1 PACK\n    2 LOAD\n[btnSaveIn] Save\n[btnCancelIn] Cancel\n", Last(output));
		}

		[Fact]
		public void ClockIn_SavesThePickedCode_ThenReturnsToMain()
		{
			// The rows are 0 Please select, 1 PACK and 2 LOAD, so picking 2 clocks in with LOAD,
			// which the status call at the end reads back.
			var output = ToSummary("OP100", "pick pvCodes 2", "tap btnSaveIn", "alert 0");

			Assert.Contains("loading: Saving data...", output);
			Assert.Contains("alert: Success: Operator OP100 clocked in.", output);
			Assert.StartsWith("== ViewController", Last(output));
			Assert.Contains("\"clockInOutOperationCode\":\"LOAD\"", server.Get("api/ams/clockstatus?operatorNumber=OP100"));
		}

		[Fact]
		public void ClockOut_ShowsTheOpenRecord_ThenClocksOut()
		{
			// OP200 is clocked in before the app runs, so its scan leads to SummaryOutController;
			// "alert 1" then answers the alert after Save, and "alert 0" closes the success alert.
			server.Get("api/ams/clockin?accountNumber=SITE1&OperatorNumber=OP200&OperationCode=PACK");

			var output = ToSummary("OP200", "tap btnSaveOut", "alert 1", "alert 0");

			// At two decimals, 0.00 holds only while less than 0.005 hours, about 18 seconds, have
			// passed since the clock-in above.
			Assert.Matches(@"== SummaryOutController\ntxtAccountNumber: SITE1\ntxtOperator: OP200 Bob Jones\ntxtCode: PACK\n"
				+ @"txtDate: \d{4}-\d\d-\d\d \d\d:\d\d\ntxtHours: 0\.00\n", output);
			Assert.Contains("loading: Saving data...", output);
			Assert.Contains("alert: Success: Operator OP200 clocked out", output);
			Assert.StartsWith("== ViewController", Last(output));
			Assert.Contains("\"clockInOutStatus\":\"N\"", server.Get("api/ams/clockstatus?operatorNumber=OP200"));
		}

		[Fact]
		public void BackAndCancel_ReturnToAMainScreen()
		{
			server.Get("api/ams/clockin?accountNumber=SITE1&OperatorNumber=OP200&OperationCode=PACK");

			// Three rounds: back from PartTwoController, cancel from SummaryController for OP100,
			// then cancel from SummaryOutController for OP200, who is clocked in above.
			var output = Run(ToOperatorScan.Take(2).Append("tap btnBackToMain")
				.Concat(ToOperatorScan).Concat(new[] { "scan OP100", "alert 1", "tap btnCancelIn" })
				.Concat(ToOperatorScan).Concat(new[] { "scan OP200", "alert 1", "tap btnCancel" }).ToArray());

			Assert.Equal(new[] { "ViewController", "PartTwoController", "ViewController", "PartTwoController", "SummaryController",
				"ViewController", "PartTwoController", "SummaryOutController", "ViewController" }, Screens(output));
		}

		[Theory]
		[InlineData("SITE2", "51.5,-0.12", "ViewController", "Warning: No codes available for scanned site.")]
		[InlineData("SITE9", "51.5,-0.12", "ViewController", "Error: Unknown site SITE9.")]
		[InlineData("SITE1", null, "PartTwoController", "Error: Unable to locate device. Please allow location services.")]
		public void SiteScan_Errors(string site, string location, string screen, string alert)
		{
			// SITE2 has no codes and SITE9 is unknown, so both stay on ViewController; with a null
			// location the scan reaches PartTwoController before the location alert.
			using var app = server.Start(App, location);
			app.Type("tap btnStart", "scan " + site);
			var last = Last(app.End());

			Assert.StartsWith($"== {screen}\n", last);
			Assert.Contains("alert: " + alert, last);
		}

		[Theory]
		[InlineData("scan OP300", "Error: User not active")]
		[InlineData("scan", "Warning: Operation cancelled or code is unreadable")]
		[InlineData("scan OP200;alert 0;tap btnStartScan;scan;alert 0", "Warning: Operation cancelled or code is unreadable")]
		public void OperatorScan_Errors(string script, string alert)
		{
			var last = Last(Run(ToOperatorScan.Concat(script.Split(';')).ToArray()));

			Assert.StartsWith("== PartTwoController\n", last);
			Assert.Contains("alert: " + alert, last);
		}

		[Fact]
		public void OperatorScan_WithTheServerGone_HidesTheLoadingBehindTheError()
		{
			using var app = server.Start(App);
			app.Type(ToOperatorScan.Append("scan OP100").ToArray());
			app.WaitFor("alert: Are you");
			// The server goes away while the "Are you" alert is open, so the Yes typed next makes
			// the status request fail; the expected screen has no loading line.
			server.Dispose();
			app.Type("alert 1");

			Assert.Equal("== PartTwoController\n[btnStartScan] Scan operator\n[btnBackToMain] Back\n"
				+ "alert: Error: Something went wrong\n  0 OK\n", Last(app.End()));
		}

		[Theory]
		[InlineData(false, "Please select code")]
		[InlineData(true, "Operator OP100 is already clocked in.")]
		public void ClockIn_Errors(bool clockedInMeanwhile, string reply)
		{
			using var app = server.Start(App);
			app.Type(ToOperatorScan.Concat(new[] { "scan OP200", "alert 1", "pick pvCodes 2", "tap btnSaveIn", "alert 0" })
				.Concat(ToOperatorScan).Concat(new[] { "scan OP100", "alert 1" }).ToArray());
			// The wait lets the app check OP100's status before the server clocks it in; otherwise
			// the app would open SummaryOutController instead.
			app.WaitFor("txtOperator: OP100");
			if (clockedInMeanwhile)
			{
				server.Get("api/ams/clockin?accountNumber=SITE1&OperatorNumber=OP100&OperationCode=PACK");
				app.Type("pick pvCodes 1");
			}
			// Without a pick the row stays at 0, Please select; with row 1, PACK, picked, the
			// server refuses the second clock-in.
			app.Type("tap btnSaveIn");

			Assert.Contains("alert: Error: " + reply, Last(app.End()));
		}
	}
}
