using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BririLio.Tests
{
	/// <summary>
	/// A program of the solution started as its users start it, typed to on standard input.
	/// </summary>
	public sealed class Started : IDisposable
	{
#if DEBUG
		const string Configuration = "Debug";
#else
		const string Configuration = "Release";
#endif
		static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
		readonly Process process;
		readonly StringBuilder output = new StringBuilder();

		public Started(string project, string arguments, IDictionary<string, string> environment)
		{
			var start = new ProcessStartInfo("dotnet", $"{Path.Combine(Root, project, "bin", Configuration, "net10.0", Path.GetFileName(project))}.dll {arguments}")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true
			};
			foreach (var (name, value) in environment)
				start.Environment[name] = value;
			process = Process.Start(start);
			process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Append(e.Data + "\n"); };
			process.BeginOutputReadLine();
		}

		public string Output { get { lock (output) return output.ToString(); } }

		public void Type(params string[] lines)
		{
			foreach (var line in lines)
				process.StandardInput.WriteLine(line);
			process.StandardInput.Flush();
		}

		public void WaitFor(string text)
		{
			for (var until = DateTime.Now.AddSeconds(30); !Output.Contains(text); Thread.Sleep(50))
				Assert.True(DateTime.Now < until, $"no \"{text}\" in:\n{Output}");
		}

		/// <summary>
		/// Ends the input and gives all that the program printed.
		/// </summary>
		public string End()
		{
			process.StandardInput.Close();
			Assert.True(process.WaitForExit(60000), "the program did not end");
			process.WaitForExit();
			return Output;
		}

		public void Dispose()
		{
			if (!process.HasExited)
				process.Kill(true);
		}
	}

	/// <summary>
	/// A new server replacement on a free port, and the apps started against it.
	/// </summary>
	public sealed class Server : IDisposable
	{
		readonly Started server;
		readonly HttpClient client;
		readonly int port;

		public Server()
		{
			var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			server = new Started("stubs/ClockingServer", $"--urls http://127.0.0.1:{port}", new Dictionary<string, string>());
			server.WaitFor("Now listening");
			client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/") };
		}

		public string Get(string query) => client.GetAsync(query).Result.Content.ReadAsStringAsync().Result;

		public Started Start(string app, string location = "51.5,-0.12") => new Started(app, "", new Dictionary<string, string>
		{
			["http_proxy"] = $"http://127.0.0.1:{port}",
			["GEOLOCATION"] = location
		});

		/// <summary>
		/// Runs the app with the typed script and gives all that it printed.
		/// </summary>
		public string Run(string app, params string[] script)
		{
			using var started = Start(app);
			started.Type(script);
			return started.End();
		}

		public void Dispose()
		{
			server.Dispose();
			client.Dispose();
		}

		/// <summary>
		/// The screen printed last.
		/// </summary>
		public static string Last(string output) => output[output.LastIndexOf("== ")..];

		/// <summary>
		/// The screens shown one after the other, by their names.
		/// </summary>
		public static string[] Screens(string output) => output.Split('\n').Where(l => l.StartsWith("== "))
			.Aggregate(new List<string>(), (screens, l) => { if (screens.LastOrDefault() != l[3..]) screens.Add(l[3..]); return screens; }).ToArray();
	}
}
