// Stand-in for the engine's WWW and WWWForm (UnityEngine): a real HTTP POST of the form. The environment
// variable WWW_BASE_URL, when set, replaces the scheme, host and port of every request.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			this.m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>
	/// The request is made when the object is made, so it is done by the next frame.
	/// </summary>
	public class WWW : YieldInstruction
	{
		private static HttpClient s_client = new HttpClient();
		public string error;
		public string text;

		public WWW(string url, WWWForm form)
		{
			string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
			if (baseUrl != null)
			{
				url = baseUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
			}
			try
			{
				HttpResponseMessage response = WWW.s_client.PostAsync(url, new FormUrlEncodedContent(form.m_fields)).Result;
				this.text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
				{
					this.error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (AggregateException exception)
			{
				this.error = exception.InnerException.Message;
			}
		}
	}
}
