/*
 * Downloads the Farmaco list from the "farmaci" resource and returns it as a Task that RestSharp's
 * response callback completes. A 200 yields the deserialized list and a 404 yields null. A
 * transport error or any other status faults the task.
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
	public class FarmacoRemoteProvider 
	{
		private static FarmacoRemoteProvider _instance;

		public FarmacoRemoteProvider()
		{
		}

		public static FarmacoRemoteProvider Instance
		{
			get { return _instance ?? (_instance = new FarmacoRemoteProvider()); }
		}

		public Task<List<Farmaco>> RetrieveFarmaci()
		{
			var tcs = new TaskCompletionSource<List<Farmaco>>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				// Resolved against BribeNorApiRoot, which is read anew on every call since the
				// client is rebuilt each time.
				var request = new RestRequest("farmaci", Method.GET);
				// Exceptions thrown synchronously while the request is built or dispatched reach
				// the catch below and are rethrown as a plain Exception with only the message.
				// Failures after dispatch reach callers through the task instead.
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
									var result = deserializer.Deserialize<List<Farmaco>>(response);

									tcs.SetResult(result);
									break;

								case System.Net.HttpStatusCode.NotFound:
									tcs.SetResult(null);
									break;

								default:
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
