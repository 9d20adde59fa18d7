// Replacement for the online text-to-speech server, which can't be had here: a small HTTP server on
// 127.0.0.1 that answers translate_tts requests (plain or through http_proxy) with speech of `q` as a
// WAV made by Debian's espeak-ng. Point http_proxy at Url to send WWW's requests to it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class SpeechServer : IDisposable
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	public string Url => "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
	public string LastText { get; private set; }

	public SpeechServer()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
			using (client)
			using (NetworkStream s = client.GetStream())
			{
				var reader = new StreamReader(s, Encoding.ASCII);
				string requestLine = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string target = requestLine.Split(' ').Length > 1 ? requestLine.Split(' ')[1] : "";
				byte[] body; string status = "200 OK";
				int qi = target.IndexOf("?");
				string q = qi < 0 ? null : Array.Find(target.Substring(qi + 1).Split('&'), p => p.StartsWith("q="));
				if (!target.Contains("translate_tts") || q == null) { status = "404 Not Found"; body = new byte[0]; }
				else
				{
					LastText = Uri.UnescapeDataString(q.Substring(2));
					body = Speak(LastText);
				}
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: audio/wav\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				s.Write(head, 0, head.Length);
				s.Write(body, 0, body.Length);
			}
		}
	}

	static byte[] Speak(string text)
	{
		string file = Path.GetTempFileName();
		var p = Process.Start(new ProcessStartInfo("espeak-ng") { ArgumentList = { "-w", file, text }, RedirectStandardOutput = true, RedirectStandardError = true });
		p.WaitForExit();
		byte[] wav = File.ReadAllBytes(file);
		File.Delete(file);
		return wav;
	}

	public void Dispose() => listener.Stop();
}
