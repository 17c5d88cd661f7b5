// Stand-in for the game's server (a plain stand-in, not the real thing): an HTTP listener on 127.0.0.1 that
// records and prints each POST (path and form fields) and answers it with an empty JSON object, or with
// responsesDir/<last path segment>.json when that file exists (e.g. responses/loadGaccaList.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServerStandIn
{
	public class GameServer
	{
		/// <summary>One received request: its path and its form fields in the order sent.</summary>
		public class Request
		{
			public string path;
			public List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

			/// <summary>The value of the first field of that name (null if absent).</summary>
			public string this[string name]
			{
				get {
					foreach (KeyValuePair<string, string> f in fields) if (f.Key == name) return f.Value;
					return null;
				}
			}

			public override string ToString()
			{
				StringBuilder line = new StringBuilder("[server] " + path);
				foreach (KeyValuePair<string, string> f in fields) line.Append(' ').Append(f.Key).Append('=').Append(f.Value);
				return line.ToString();
			}
		}

		public readonly int port;
		public readonly string responsesDir;
		/// <summary>Each request is printed here as one line (null: not printed).</summary>
		public TextWriter log;

		readonly HttpListener listener = new HttpListener();
		readonly List<Request> requests = new List<Request>();
		Thread thread;

		public GameServer(int port, string responsesDir)
		{
			this.port = port;
			this.responsesDir = responsesDir;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		/// <summary>A copy of the requests received so far, oldest first.</summary>
		public List<Request> Requests
		{
			get { lock (requests) return new List<Request>(requests); }
		}

		public void ClearRequests()
		{
			lock (requests) requests.Clear();
		}

		public void Start()
		{
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
			thread?.Join(2000);
		}

		void Serve()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return;	// stopped
				}
				try {
					Answer(context);
				} catch (Exception e) {
					log?.WriteLine("[server] error: " + e.Message);
				}
			}
		}

		void Answer(HttpListenerContext context)
		{
			Request request = new Request { path = context.Request.Url.AbsolutePath };
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				string name = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
				request.fields.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(name), WebUtility.UrlDecode(value)));
			}
			lock (requests) requests.Add(request);
			log?.WriteLine(request.ToString());

			string file = Path.Combine(responsesDir ?? string.Empty, request.path.Substring(request.path.LastIndexOf('/') + 1) + ".json");
			byte[] answer = Encoding.UTF8.GetBytes(responsesDir != null && File.Exists(file) ? File.ReadAllText(file) : "{}");
			context.Response.StatusCode = 200;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = answer.Length;
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}
}
