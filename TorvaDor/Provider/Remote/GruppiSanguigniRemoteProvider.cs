/*
 * Fetches GruppiSanguigni records from the configured API root as an awaitable task. Instance
 * creates one shared provider on first access and reuses it. RetrieveGruppiSanguigni wraps
 * RestSharp's callback-based ExecuteAsync in a TaskCompletionSource, which the callback completes
 * with the deserialized list, with null on a 404, or with a fault.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using TorvaDor.Settings;
using TorvaDor.Model;
using RestSharp;
using RestSharp.Serialization.Json;

namespace TorvaDor.Provider.Remote
{
	public class GruppiSanguigniRemoteProvider
	{
		static GruppiSanguigniRemoteProvider _instance;
		public GruppiSanguigniRemoteProvider ()
		{
			
		}


		public static GruppiSanguigniRemoteProvider Instance { 
			get {
				return _instance ?? (_instance = new GruppiSanguigniRemoteProvider ()); 
			}
		}



		public Task<List<GruppiSanguigni>> RetrieveGruppiSanguigni(){		

			var tcs = new TaskCompletionSource<List<GruppiSanguigni>>();
			try {
				var client = new RestClient (Settings.Settings.BribeNorApiRoot);

				var request = new RestRequest ("gruppisanguigni");
				request.AddHeader ("Content-Type", "application/json");
				client.ExecuteAsync (request, response => {

					// Transport errors are checked before the status code, so they fault the task
					// and the status switch is skipped.
					if (response.ErrorException != null) {
						tcs.SetException(response.ErrorException);
						return;
					}

					switch (response.StatusCode) {
						case System.Net.HttpStatusCode.OK:
							var deserializer = new JsonDeserializer ();
							var result = deserializer.Deserialize<List<GruppiSanguigni>> (response);
							tcs.SetResult(result);
							break;

						case System.Net.HttpStatusCode.NotFound:
							// A 404 completes successfully with null, so callers must check for
							// null as well as catch exceptions.
							tcs.SetResult(null);
							break;

						default:
							tcs.SetException(new Exception(response.StatusCode.ToString()));
							break;
					}

				});
				return tcs.Task;	
			} catch (Exception ex) {
				throw new Exception (ex.Message);
			}
		}

	}
}
