/*
 * Retrieves the SostanzaAllergizzante list from the "sostanzeallergizzanti" resource under
 * BribeNorApiRoot. Each call builds its own RestClient and request, then returns a Task that the
 * ExecuteAsync callback settles. The task gets the list on 200 and null on 404, and it faults on
 * transport errors and on every other status.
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
	public class SostanzeAllergizzantiRemoteProvider 
	{
		private static SostanzeAllergizzantiRemoteProvider _instance;

		public SostanzeAllergizzantiRemoteProvider()
		{
		}

		public static SostanzeAllergizzantiRemoteProvider Instance
		{
			get { return _instance ?? (_instance = new SostanzeAllergizzantiRemoteProvider()); }
		}

		public Task<List<SostanzaAllergizzante>> RetrieveSostanzeAllergizzanti()
		{
			var tcs = new TaskCompletionSource<List<SostanzaAllergizzante>>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				// The resource name is appended to BribeNorApiRoot to form the request URL.
				var request = new RestRequest("sostanzeallergizzanti", Method.GET);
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
									var result = deserializer.Deserialize<List<SostanzaAllergizzante>>(response);

									// The list is passed on as deserialized. An empty array yields
									// an empty list, which differs from the null returned for 404.
									tcs.SetResult(result);
									break;

								case System.Net.HttpStatusCode.NotFound:
									tcs.SetResult(null);
									break;

								default:
									// For example, a 401 faults the task with an Exception whose
									// message is "Unauthorized".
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
