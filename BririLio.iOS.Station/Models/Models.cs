namespace BririLio.iOS.Models
{
	/// <summary>
	/// Reply of SecUrl/api/token.
	/// </summary>
	public class SecEndpoint
	{
		public string accessToken { get; set; }
	}

	/// <summary>
	/// Reply of ClockingHomeQuery, shown by SummaryOutController.
	/// </summary>
	public class ClockOutAdditionalProperties
	{
		public string fullName { get; set; }
		public string clockedInOn { get; set; }
		public string userName { get; set; }
		public string clockCode { get; set; }
		public string currentHours { get; set; }
	}

	/// <summary>
	/// Shown by SummaryController.
	/// </summary>
	public class ClockingHomeQueryModel
	{
		public string fullName { get; set; }
		public string userName { get; set; }
		public string[] clockCodes { get; set; }
	}

	/// <summary>
	/// The servers of the Station, read from settings.json.
	/// </summary>
	public class Settings
	{
		public string SecUrl { get; set; }
		public string WebUrl { get; set; }
		public string ApiResource { get; set; }
	}
}
