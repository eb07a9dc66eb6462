// Stand-in for the clocking server that src/Helpers/API.cs and the Station settings name: the ams API of
// BririLio.iOS and the token, ClockingHomeQuery and ExecuteClockEvent API of BririLio.iOS.Station. Sites and
// operators come from data.json; clock records are kept in memory. The apps reach it through http_proxy.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json;

var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), JsonSerializerOptions.Web);
var sites = data.Sites.ToDictionary(s => s.AccountNumber, StringComparer.OrdinalIgnoreCase);
var operators = data.Operators.ToDictionary(o => o.Number, StringComparer.OrdinalIgnoreCase);
var clockedIn = new ConcurrentDictionary<string, Clock>(StringComparer.OrdinalIgnoreCase);
var tokens = new ConcurrentDictionary<string, bool>();

Operator Find(string number) => number != null && operators.TryGetValue(number, out var found) ? found : null;
IResult Refuse(int status, string message) => Results.Text(message, statusCode: status);
IResult UnknownOperator(string number) => Refuse(404, $"Unknown operator {number}.");
Clock Open(Operator op) => clockedIn.TryGetValue(op.Number, out var clock) ? clock : null;
string Date(Clock clock) => clock?.Since.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
string Hours(Clock clock) => clock == null ? null : (DateTime.Now - clock.Since).TotalHours.ToString("0.00", CultureInfo.InvariantCulture);
object Status(Clock clock, string message) => new
{
	ClockInOutStatus = clock == null ? "N" : "Y",
	ClockInOutMessage = message,
	ClockInOutCustomerCode = clock?.Account,
	ClockInOutOperationCode = clock?.Code,
	ClockInDate = Date(clock),
	ClockInHours = Hours(clock)
};
IResult ClockIn(Operator op, string account, string code)
{
	var clock = new Clock(account, code, DateTime.Now);
	return clockedIn.TryAdd(op.Number, clock)
		? Results.Ok(Status(clock, $"Operator {op.Number} clocked in."))
		: Refuse(409, $"Operator {op.Number} is already clocked in.");
}
IResult ClockOut(Operator op) => clockedIn.TryRemove(op.Number, out var clock)
	? Results.Ok(Status(null, $"Operator {op.Number} clocked out after {Hours(clock)} hours."))
	: Refuse(409, $"Operator {op.Number} is not clocked in.");
bool Authorized(HttpRequest request) =>
	request.Headers.Authorization.ToString() is var header && header.StartsWith("Bearer ") && tokens.ContainsKey(header[7..]);

var app = WebApplication.Create(args);

app.MapGet("/api/ams/codes", (string accountNumber) =>
	accountNumber != null && sites.TryGetValue(accountNumber, out var site) ? Results.Ok(site.Codes) : Refuse(404, $"Unknown site {accountNumber}."));

app.MapGet("/api/ams/operator", (string operatorNumber) => Find(operatorNumber) is { } op
	? Results.Ok(new { Status = op.Active ? "1" : "0", OperatorName = op.Name, ErrorMessage = op.Active ? null : "User not active" })
	: UnknownOperator(operatorNumber));

app.MapGet("/api/ams/clockstatus", (string operatorNumber) => Find(operatorNumber) is { } op
	? Results.Ok(Status(Open(op), null))
	: UnknownOperator(operatorNumber));

app.MapGet("/api/ams/clockin", (string accountNumber, string operatorNumber, string operationCode) =>
{
	if (accountNumber == null || !sites.TryGetValue(accountNumber, out var site))
		return Refuse(404, $"Unknown site {accountNumber}.");
	if (Find(operatorNumber) is not { } op)
		return UnknownOperator(operatorNumber);
	if (!site.Codes.Any(c => c.OperationCode == operationCode))
		return Refuse(400, $"Code {operationCode} is not used at site {site.AccountNumber}.");
	return ClockIn(op, site.AccountNumber, operationCode);
});

app.MapGet("/api/ams/clockout", (string operatorNumber) =>
	Find(operatorNumber) is { } op ? ClockOut(op) : UnknownOperator(operatorNumber));

app.MapPost("/api/token", async (HttpRequest request) =>
{
	if (!request.HasFormContentType || (await request.ReadFormAsync())["grant_type"] != "client_credentials")
		return Results.BadRequest(new { error = "unsupported_grant_type" });
	var token = Guid.NewGuid().ToString("N");
	tokens[token] = true;
	return Results.Ok(new { access_token = token, token_type = "bearer" });
});

app.MapGet("/api/ClockingHomeQuery", (HttpRequest request, string code) =>
{
	if (!Authorized(request))
		return Results.Unauthorized();
	if (Find(code) is not { } op)
		return Results.NotFound();
	var clock = Open(op);
	return Results.Ok(new { fullName = op.Name, userName = op.Number, clockCode = clock?.Code, clockedInOn = Date(clock), currentHours = Hours(clock) });
});

app.MapPost("/api/ExecuteClockEvent", (HttpRequest request, string code, string @event) =>
{
	if (!Authorized(request))
		return Results.Unauthorized();
	if (Find(code) is not { } op)
		return UnknownOperator(code);
	return @event switch
	{
		"ClockIn" => ClockIn(op, null, null),
		"ClockOut" => ClockOut(op),
		_ => Refuse(400, $"Unknown event {@event}.")
	};
});

app.Run();

record Code(string OperationCode, string Description);
record Site(string AccountNumber, List<Code> Codes);
record Operator(string Number, string Name, bool Active);
record Data(List<Site> Sites, List<Operator> Operators);
record Clock(string Account, string Code, DateTime Since);
