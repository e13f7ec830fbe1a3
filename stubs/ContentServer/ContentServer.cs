// Stand-in for the game's content server: serves the files under ContentServer/files (the A/B test
// manifest, the welcome-back manifests and their banner image) over http on this machine, at the
// address the build settings name.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;

public static class ContentServer
{
	static HttpListener s_listener;

	/// <summary>Serves the files at prefix, such as "http://localhost:8080/"; once a process.</summary>
	public static void Start(string prefix)
	{
		if (s_listener != null)
			return;
		string root = Path.Combine(AppContext.BaseDirectory, "ContentServer", "files");
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		try {
			listener.Start();
		}
		catch (HttpListenerException e) {
			Debug.LogWarning("Content server not started on " + prefix + ": " + e.Message);
			return;
		}
		s_listener = listener;
		Task.Run(() => {
			while (listener.IsListening) {
				HttpListenerContext context = listener.GetContext();
				string file = Path.GetFullPath(Path.Combine(root, context.Request.Url.AbsolutePath.TrimStart('/')));
				if (file.StartsWith(root) && File.Exists(file)) {
					byte[] body = File.ReadAllBytes(file);
					context.Response.OutputStream.Write(body, 0, body.Length);
				}
				else
					context.Response.StatusCode = 404;
				context.Response.Close();
			}
		});
	}
}
