/*
 * Loads the full list of Disturbo records from the "disturbi" resource under BribeNorApiRoot. The
 * returned task is completed only inside the ExecuteAsync callback, so awaiting it waits for the
 * HTTP round trip to finish.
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
	public class DisturboRemoteProvider 
	{
		private static DisturboRemoteProvider _instance;

		public DisturboRemoteProvider()
		{
		}

		public static DisturboRemoteProvider Instance
		{
			get { return _instance ?? (_instance = new DisturboRemoteProvider()); }
		}

		public Task<List<Disturbo>> RetrieveDisturbi()
		{
			var tcs = new TaskCompletionSource<List<Disturbo>>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				var request = new RestRequest("disturbi", Method.GET);
				request.AddHeader("Content-Type", "application/json");

				client.ExecuteAsync(request, response =>
					{
						// Checked before the status code, since a transport failure leaves no
						// usable status; the exception RestSharp reports faults the task.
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
									var result = deserializer.Deserialize<List<Disturbo>>(response);

									tcs.SetResult(result);
									break;

								case System.Net.HttpStatusCode.NotFound:
									// A missing resource resolves to null instead of an empty
									// list, so callers must check for null before iterating.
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
