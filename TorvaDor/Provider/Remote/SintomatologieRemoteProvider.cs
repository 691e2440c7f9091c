/*
 * Loads the Sintomatologia list from the "sintomatologie" resource and delivers it through a Task.
 * A TaskCompletionSource adapts RestSharp's callback-based ExecuteAsync. The callback sets the
 * list on 200 and null on 404, and sets an exception for transport errors or any other status.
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
	public class SintomatologieRemoteProvider 
	{
		private static SintomatologieRemoteProvider _instance;

		public SintomatologieRemoteProvider()
		{
		}

		public static SintomatologieRemoteProvider Instance
		{
			get { return _instance ?? (_instance = new SintomatologieRemoteProvider()); }
		}

		public Task<List<Sintomatologia>> RetrieveSintomatologie()
		{
			var tcs = new TaskCompletionSource<List<Sintomatologia>>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				// Appended to BribeNorApiRoot; a new client is built per call, so a settings
				// change takes effect on the next request.
				var request = new RestRequest("sintomatologie", Method.GET);
				request.AddHeader("Content-Type", "application/json");

				client.ExecuteAsync(request, response =>
					{
						if (response.ErrorException != null)
						{
							// This error is stored in the task, not thrown, so callers see it only
							// by awaiting or inspecting the task and never through the catch block
							// below.
							tcs.SetException(response.ErrorException);
						}
						else
						{
							switch (response.StatusCode)
							{
								case System.Net.HttpStatusCode.OK:

									var deserializer = new JsonDeserializer();
									var result = deserializer.Deserialize<List<Sintomatologia>>(response);

									tcs.SetResult(result);
									break;

								case System.Net.HttpStatusCode.NotFound:
									// Null, not an empty list, marks a missing resource, so
									// callers must check for it before using the result.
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
