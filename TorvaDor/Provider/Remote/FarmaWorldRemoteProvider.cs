/*
 * Retrieves the FarmaWorld list from the "farmaworld" resource under BribeNorApiRoot, wrapping
 * RestSharp's callback API in a TaskCompletionSource. A new RestClient is built on every call, and
 * the shared Instance holds no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Serialization.Json;

using TorvaDor.Model;
using TorvaDor.Settings;

namespace TorvaDor.Provider.Remote
{
	public class FarmaWorldRemoteProvider 
	{
		private static FarmaWorldRemoteProvider _instance;

		public FarmaWorldRemoteProvider()
		{
		}

		public static FarmaWorldRemoteProvider Instance
		{
			get { return _instance ?? (_instance = new FarmaWorldRemoteProvider()); }
		}

		public Task<List<FarmaWorld>> RetrieveFarmaWorld()
		{
			var tcs = new TaskCompletionSource<List<FarmaWorld>>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				var request = new RestRequest("farmaworld", Method.GET);
				request.AddHeader("Content-Type", "application/json");

				client.ExecuteAsync(request, response =>
					{
						if (response.ErrorException != null)
						{
							tcs.SetException(response.ErrorException);
						}
						else
						{
							switch (response.StatusCode)
							{
								case System.Net.HttpStatusCode.OK:

									var deserializer = new JsonDeserializer();
									var result = deserializer.Deserialize<List<FarmaWorld>>(response);

									// The deserialized list is passed through unchanged, so a "[]"
									// body gives an empty list.
									tcs.SetResult(result);
									break;

								case System.Net.HttpStatusCode.NotFound:
									tcs.SetResult(null);
									break;

								default:
									// Any status other than 200 or 404, such as 500, faults the
									// task with an Exception whose message is the enum name, e.g.
									// "InternalServerError".
									tcs.SetException(new Exception(response.StatusCode.ToString()));
									break;
							}
						}
					});

				return tcs.Task;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

	}
}
