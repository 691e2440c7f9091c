/*
 * Fetches the TipoFarmaco list from the "tipifarmaco" resource under BribeNorApiRoot and returns
 * it as a Task. The shared Instance holds no state, and the client and request are local to
 * RetrieveTipiFarmaco, so concurrent calls do not share a client.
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
	public class TipoFarmacoRemoteProvider 
	{
		private static TipoFarmacoRemoteProvider _instance;

		public TipoFarmacoRemoteProvider()
		{
		}

		public static TipoFarmacoRemoteProvider Instance
		{
			get { return _instance ?? (_instance = new TipoFarmacoRemoteProvider()); }
		}

		public Task<List<TipoFarmaco>> RetrieveTipiFarmaco()
		{
			var tcs = new TaskCompletionSource<List<TipoFarmaco>>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				var request = new RestRequest("tipifarmaco", Method.GET);
				request.AddHeader("Content-Type", "application/json");

				client.ExecuteAsync(request, response =>
					{
						if (response.ErrorException != null)
						{
							// Transport failures, such as an unreachable host, fault the task with
							// RestSharp's own exception before the status code is looked at.
							tcs.SetException(response.ErrorException);
						}
						else
						{
							switch (response.StatusCode)
							{
								case System.Net.HttpStatusCode.OK:

									var deserializer = new JsonDeserializer();
									var result = deserializer.Deserialize<List<TipoFarmaco>>(response);

									tcs.SetResult(result);
									break;

								case System.Net.HttpStatusCode.NotFound:
									tcs.SetResult(null);
									break;

								default:
									// Statuses other than 200 and 404 fault the task. The message
									// is only the enum name, so the response body is not kept.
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
