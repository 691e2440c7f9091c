/*
 * Fetches the Molecola list from the "molecole" resource under BribeNorApiRoot. The method returns
 * at once with a pending Task, and the ExecuteAsync callback settles it. That callback checks
 * first for a transport error and then for the HTTP status.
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
	public class MolecolaRemoteProvider 
	{
		private static MolecolaRemoteProvider _instance;

		public MolecolaRemoteProvider()
		{
		}

		public static MolecolaRemoteProvider Instance
		{
			// Created on first access by the null-coalescing assignment. The constructor is
			// public, so separate instances can also be made, and they behave the same.
			get { return _instance ?? (_instance = new MolecolaRemoteProvider()); }
		}

		public Task<List<Molecola>> RetrieveMolecole()
		{
			var tcs = new TaskCompletionSource<List<Molecola>>();
			try
			{
				var client = new RestClient(Settings.Settings.BribeNorApiRoot);
				var request = new RestRequest("molecole", Method.GET);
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
									var result = deserializer.Deserialize<List<Molecola>>(response);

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
