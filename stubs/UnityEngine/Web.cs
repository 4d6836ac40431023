// Stands in for the Unity engine: WWW and WWWForm, a real HTTP POST through HttpClient (honours http_proxy).
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW
	{
		readonly Task mTask;
		public string url { get; private set; }
		public string error { get; private set; }	// null on success
		public string text { get; private set; } = "";
		public bool isDone { get { return mTask.IsCompleted; } }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			FormUrlEncodedContent content = new FormUrlEncodedContent(form.fields);
			mTask = Task.Run(() => Post(content));
		}

		async Task Post(HttpContent content)
		{
			try
			{
				using (HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) })
				using (HttpResponseMessage res = await client.PostAsync(url, content))
				{
					text = await res.Content.ReadAsStringAsync();
					if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (System.Exception e) { error = e.Message; }
		}

		// Blocks until the request ends; the client's 10 s timeout ends it with an error.
		public void WaitDone() { mTask.Wait(); }
	}
}
