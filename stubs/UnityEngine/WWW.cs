// Stands in for Unity's WWW: a real HTTP request (System.Net.Http) that a coroutine can yield on
// until the response is in. A host named in Engine.HostMap is reached at the address it maps to.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public class WWW : CustomYieldInstruction
	{
		private static readonly HttpClient s_Client = new HttpClient();

		private volatile bool m_Done;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;

		// With postData the request is a POST, else a GET; headers go with it.
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, MapHost(url));
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
						else
						{
							request.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
				m_Done = true;
				return;
			}
			Task.Run(() => Send(request));
		}

		private async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					m_Bytes = body;
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.GetBaseException().Message;
			}
			finally
			{
				request.Dispose();
				m_Done = true;
			}
		}

		// "host" maps to "127.0.0.1" or "127.0.0.1:port".
		private static Uri MapHost(string url)
		{
			UriBuilder b = new UriBuilder(url);
			string target;
			if (Engine.HostMap.TryGetValue(b.Host, out target))
			{
				// Unlike Unity, which sends to the URL's own host, a mapped host is swapped here;
				// "host:port" replaces both, while a target with no colon keeps the URL's port.
				int colon = target.LastIndexOf(':');
				if (colon > 0)
				{
					b.Host = target.Substring(0, colon);
					b.Port = int.Parse(target.Substring(colon + 1));
				}
				else
				{
					b.Host = target;
				}
			}
			return b.Uri;
		}

		public override bool keepWaiting { get { return !m_Done; } }

		public string error { get { return m_Done ? m_Error : null; } }

		public string text
		{
			get
			{
				if (!m_Done) return "";
				string s = Encoding.UTF8.GetString(m_Bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
	}
}
