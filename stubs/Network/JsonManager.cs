// Stand-in for the maker's network library (ObveZa.MonoBehaviour.WWW.Json): a plain stand-in, not the real thing.
// JsonManager.Create keeps the URL, the name/value pairs and the callbacks; JsonOperation.Start() POSTs the pairs
// as a form (System.Net.Http, in the background); in a later frame, on the game's thread, success (HTTP 200) or
// failure runs, then finally. Every URL is sent to this machine: see ServerSetting.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace ObveZa.MonoBehaviour.WWW
{
	/// <summary>Where server URLs go: GAME_SERVER_URL (default http://127.0.0.1:8765) replaces scheme, host and port.</summary>
	public static class ServerSetting
	{
		public const string EnvironmentVariable = "GAME_SERVER_URL";
		public const string DefaultUrl = "http://127.0.0.1:8765";

		public static string BaseUrl
		{
			get {
				string url = Environment.GetEnvironmentVariable(EnvironmentVariable);
				return string.IsNullOrEmpty(url) ? DefaultUrl : url;
			}
		}

		/// <summary>The URL with its scheme, host and port replaced by BaseUrl; path and query stay.</summary>
		public static string Redirect(string url)
		{
			return BaseUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
		}
	}
}

namespace ObveZa.MonoBehaviour.WWW.Json
{
	public static class JsonManager
	{
		internal static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });
		internal static readonly ConcurrentQueue<JsonOperation> answered = new ConcurrentQueue<JsonOperation>();
		static readonly List<Task> pending = new List<Task>();

		public static JsonOperation Create(string url, params string[] nameValuePairs)
		{
			return new JsonOperation(url, null, null, null, nameValuePairs);
		}

		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params string[] nameValuePairs)
		{
			return new JsonOperation(url, success, failure, @finally, nameValuePairs);
		}

		internal static void Track(Task task)
		{
			lock (pending) {
				pending.RemoveAll(t => t.IsCompleted);
				pending.Add(task);
			}
		}

		/// <summary>Host/test helper: blocks until every started operation has its HTTP answer
		/// (its callbacks still run in the next frame). False if the time ran out.</summary>
		public static bool WaitAll(int timeoutMs)
		{
			Task[] tasks;
			lock (pending) tasks = pending.ToArray();
			return Task.WaitAll(tasks, timeoutMs);
		}
	}

	public class JsonOperation
	{
		/// <summary>The URL actually posted to (redirected by ServerSetting).</summary>
		public readonly string url;
		public readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		/// <summary>HTTP status (0 when no answer came).</summary>
		public int responseCode;
		/// <summary>The response text.</summary>
		public string text;
		/// <summary>Null on success; else what went wrong.</summary>
		public string error;

		readonly Action<JsonOperation> success, failure, @finally;
		bool started;

		internal JsonOperation(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, string[] pairs)
		{
			this.url = ObveZa.MonoBehaviour.WWW.ServerSetting.Redirect(url);
			this.success = success;
			this.failure = failure;
			this.@finally = @finally;
			for (int i = 0; pairs != null && i + 1 < pairs.Length; i += 2) {
				fields.Add(new KeyValuePair<string, string>(pairs[i], pairs[i + 1]));
			}
		}

		public void Start()
		{
			if (started) return;
			started = true;
			JsonRunner.Ensure();
			JsonManager.Track(Post());
		}

		async Task Post()
		{
			try {
				using (HttpResponseMessage response = await JsonManager.client.PostAsync(url, new FormUrlEncodedContent(fields)).ConfigureAwait(false)) {
					responseCode = (int)response.StatusCode;
					text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					if (responseCode != 200) error = "HTTP " + responseCode;
				}
			} catch (Exception e) {
				error = e.Message;
			}
			JsonManager.answered.Enqueue(this);
		}

		/// <summary>The response text parsed into T's public fields (default when it is not JSON of that shape).</summary>
		public T GetJson<T>()
		{
			try {
				return JsonSerializer.Deserialize<T>(text ?? string.Empty, new JsonSerializerOptions { IncludeFields = true });
			} catch (JsonException e) {
				Debug.LogWarning("JsonOperation.GetJson: " + e.Message);
				return default(T);
			}
		}

		internal void Deliver()
		{
			if (responseCode == 200) {
				if (success != null) success(this);
			} else {
				Debug.LogWarning("[network] " + url + " failed: " + error);
				if (failure != null) failure(this);
			}
			if (@finally != null) @finally(this);
		}
	}

	/// <summary>Hidden object that hands answered operations to their callbacks during a frame.</summary>
	class JsonRunner : global::UnityEngine.MonoBehaviour
	{
		static JsonRunner instance;

		internal static void Ensure()
		{
			if (instance) return;
			GameObject go = new GameObject("JsonManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<JsonRunner>();
		}

		void Update()
		{
			JsonOperation operation;
			while (JsonManager.answered.TryDequeue(out operation)) operation.Deliver();
		}
	}
}
