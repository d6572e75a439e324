// Stand-in for the game's web servers (remote config, promo images, feedback, push registration):
// a small HTTP/1.1 server on 127.0.0.1 that serves the files of a folder for any host name (404 when
// there is none) and answers every other request, a POST, with 200, keeping it. While it runs,
// HttpClient.DefaultProxy points at it, so the game's own URLs reach it as they are written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer : IDisposable
{
	public class Post
	{
		public string method;
		public string url;
		public string body;
	}

	public readonly string folder;
	public readonly Uri address;
	// The requests that were not GETs, in the order they came.
	public readonly List<Post> posts = new List<Post>();

	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly Thread thread;
	readonly IWebProxy previousProxy = HttpClient.DefaultProxy;
	bool stopped;

	/// <summary>Serves folder on a free loopback port and routes HttpClient's requests to it.</summary>
	public GameServer(string folder)
	{
		this.folder = folder;
		listener.Start();
		address = new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
		thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
		thread.Start();
		HttpClient.DefaultProxy = new WebProxy(address);
	}

	/// <summary>Stops serving and gives HttpClient back the proxy it had.</summary>
	public void Stop()
	{
		if (stopped) return;
		stopped = true;
		listener.Stop();
		thread.Join();
		HttpClient.DefaultProxy = previousProxy;
	}

	public void Dispose()
	{
		Stop();
	}

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = listener.AcceptTcpClient();
			}
			catch (SocketException)
			{
				return;
			}
			catch (ObjectDisposedException)
			{
				return;
			}
			using (client)
			{
				try
				{
					Answer(client.GetStream());
				}
				catch (IOException)
				{
				}
			}
		}
	}

	// One request per connection: the answer closes it.
	void Answer(NetworkStream stream)
	{
		string[] lines = ReadHead(stream).Split("\r\n");
		string[] requestLine = lines[0].Split(' ');
		string method = requestLine[0];
		string target = requestLine[1];
		string host = "";
		int length = 0;
		for (int i = 1; i < lines.Length; i++)
		{
			int colon = lines[i].IndexOf(':');
			if (colon < 0) continue;
			string name = lines[i].Substring(0, colon).Trim();
			string value = lines[i].Substring(colon + 1).Trim();
			if (name.Equals("Host", StringComparison.OrdinalIgnoreCase)) host = value;
			if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) length = int.Parse(value);
		}
		byte[] body = new byte[length];
		stream.ReadExactly(body, 0, length);

		// A proxy request names the whole URL; a direct one only the path.
		string url = target.StartsWith("/") ? "http://" + host + target : target;
		if (method == "GET")
		{
			string file = Path.Combine(folder, Uri.UnescapeDataString(new Uri(url).AbsolutePath).TrimStart('/'));
			if (File.Exists(file))
			{
				Respond(stream, "200 OK", File.ReadAllBytes(file));
			}
			else
			{
				Respond(stream, "404 Not Found", Encoding.UTF8.GetBytes("Not Found"));
			}
		}
		else
		{
			lock (posts)
			{
				posts.Add(new Post { method = method, url = url, body = Encoding.UTF8.GetString(body) });
			}
			Respond(stream, "200 OK", new byte[0]);
		}
	}

	static string ReadHead(NetworkStream stream)
	{
		List<byte> head = new List<byte>();
		while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
		{
			int b = stream.ReadByte();
			if (b < 0) throw new IOException("connection closed before the request's head ended");
			head.Add((byte)b);
		}
		return Encoding.ASCII.GetString(head.ToArray(), 0, head.Count - 4);
	}

	static void Respond(NetworkStream stream, string status, byte[] content)
	{
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(content, 0, content.Length);
	}
}
