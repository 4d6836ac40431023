// Stand-in for the game's time server that HttpManager posts to: a small HTTP server on 127.0.0.1 that
// answers any POST with {"currenttime": <seconds since 1970, now>}. Requests reach it through the standard
// http_proxy setting, so it takes proxy-form request lines ("POST http://host/path HTTP/1.1") as well.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class TimeServer
{
	public static TcpListener Start(int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(async () => {
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Serve(client));
			}
		});
		return listener;
	}

	static void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string requestLine = reader.ReadLine();
			int length = 0;
			for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
			{
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
					length = int.Parse(line.Substring(15).Trim());
			}
			reader.ReadBlock(new char[length], 0, length);
			bool post = requestLine != null && requestLine.StartsWith("POST ");
			string body = post ? "{\"currenttime\": " + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}" : "";
			string head = (post ? "HTTP/1.1 200 OK" : "HTTP/1.1 405 Method Not Allowed") +
				"\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] bytes = Encoding.ASCII.GetBytes(head + body);
			stream.Write(bytes, 0, bytes.Length);
		}
	}

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
		Start(port);
		Console.WriteLine("time server on 127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}
}
