/*
 * Requests the "appsync" resource under BribeNorApiRoot and returns a Task that the RestSharp
 * callback completes. A transport error faults the task, and a 200 resolves it with the first
 * deserialized element. A 404 resolves it with null, and any other status faults it with the
 * status name as the message.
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
	public class AppSyncRemoteProvider 
	{
		private static AppSyncRemoteProvider _instance;

		public AppSyncRemoteProvider()
		{
		}

		public static AppSyncRemoteProvider Instance
		{
			get { return _instance ?? (_instance = new AppSyncRemoteProvider()); }
		}

		public Task<AppSync> RetrieveAppSync()
		{
			var tcs = new TaskCompletionSource<AppSync>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				var request = new RestRequest("appsync", Method.GET);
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
									var result = deserializer.Deserialize<List<AppSync>>(response);

									// A body of "[]" gives null here, the same value a 404
									// produces, so callers cannot tell the two apart from the
									// result alone.
									tcs.SetResult(result != null && result.Count > 0 ? result[0] : null);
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
