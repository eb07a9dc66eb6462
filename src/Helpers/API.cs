/*
 * Hands out a new RestClient for one fixed base address on each call.
 */
using RestSharp;
using RestSharp.Authenticators;

namespace BririLio.iOS.Helpers
{
	public class API
	{
		public RestClient GetClient()
		{
			var client = new RestClient("http://clocking-test.example");

			return client;
		}
	}
}
