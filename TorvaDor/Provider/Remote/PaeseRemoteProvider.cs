/*
 * Fetches the Paese list from the "paesi" endpoint of the configured API root. Instance lazily
 * creates one shared provider. RetrievePaesi turns RestSharp's callback into a Task through a
 * TaskCompletionSource, and each branch of the callback completes it once.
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
	public class PaeseRemoteProvider
	{
		static PaeseRemoteProvider _instance;
		public PaeseRemoteProvider ()
		{
			
		}


		public static PaeseRemoteProvider Instance { 
			get {
				return _instance ?? (_instance = new PaeseRemoteProvider ()); 
			}
		}



		public Task<List<Paese>> RetrievePaesi(){		

			var tcs = new TaskCompletionSource<List<Paese>>();
			try {
				var client = new RestClient (Settings.Settings.BribeNorApiRoot);

				var request = new RestRequest ("paesi");
				request.AddHeader ("Content-Type", "application/json");
				client.ExecuteAsync (request, response => {

					if (response.ErrorException != null) {
						tcs.SetException(response.ErrorException);
						return;
					}

					switch (response.StatusCode) {
						case System.Net.HttpStatusCode.OK:
							var deserializer = new JsonDeserializer ();
							var result = deserializer.Deserialize<List<Paese>> (response);
							tcs.SetResult(result);
							break;

						case System.Net.HttpStatusCode.NotFound:
							tcs.SetResult(null);
							break;

						default:
							// Any status other than 200 or 404 faults the task with the status
							// name as its message, for example 500 gives "InternalServerError".
							tcs.SetException(new Exception(response.StatusCode.ToString()));
							break;
					}

				});
				return tcs.Task;	
			} catch (Exception ex) {
				// Only setup failures before the request is sent reach this handler. They are
				// rethrown as a plain Exception that keeps just the message, while errors inside
				// the callback go to the task instead.
				throw new Exception (ex.Message);
			}
		}

	}
}
