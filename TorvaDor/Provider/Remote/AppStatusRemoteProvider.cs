/*
 * Fetches the app status from the "appstatus" resource under BribeNorApiRoot and returns it as a
 * Task. RetrieveAppStatus adapts RestSharp's callback-style ExecuteAsync to a Task through a
 * TaskCompletionSource. The response callback later completes that source with a result or a
 * fault.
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
	public class AppStatusRemoteProvider 
	{
		private static AppStatusRemoteProvider _instance;

		public AppStatusRemoteProvider()
		{
		}

		public static AppStatusRemoteProvider Instance
		{
			// Created on first read. The class keeps no per-call state, so one shared instance can
			// serve every caller.
			get { return _instance ?? (_instance = new AppStatusRemoteProvider()); }
		}

		public Task<AppStatus> RetrieveAppStatus()
		{
			var tcs = new TaskCompletionSource<AppStatus>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				var request = new RestRequest("appstatus", Method.GET);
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
									var result = deserializer.Deserialize<List<AppStatus>>(response);

									// The endpoint answers with a JSON array and only its first
									// element is kept. So "[]" or a null deserialization yields
									// null rather than an error.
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
