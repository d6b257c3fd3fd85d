// Stand-in for the game's chat server share.cgi (http://game-share.example/share.cgi): a plain HTTP server on
// 127.0.0.1 at a free port, keeping everything in memory. Point the game's host at it with the setting
// WWW_HOST_MAP="game-share.example=127.0.0.1:<Port>". The acts the game sends (query act, no = room, val):
// add (a chat line "name<>text" to the room), chat (the room's lines, one a line), pos (a player's position
// "name<>x,y,z,..." in the room), users (the room's positions, one a line), set (a command "from<>to<>text"),
// unset (removes that command). Any other act answers 400.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

public class ChatServer : IDisposable
{
	public readonly int Port;
	public readonly Dictionary<string, List<string>> Lines = new Dictionary<string, List<string>>();
	public readonly Dictionary<string, Dictionary<string, string>> Positions = new Dictionary<string, Dictionary<string, string>>();
	public readonly List<string> Commands = new List<string>();
	readonly HttpListener listener = new HttpListener();

	public ChatServer()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		listener.Start();
		listener.BeginGetContext(Serve, null);
	}

	void Serve(IAsyncResult ar)
	{
		HttpListenerContext c;
		try { c = listener.EndGetContext(ar); listener.BeginGetContext(Serve, null); } catch (Exception) { return; }
		var q = HttpUtility.ParseQueryString(c.Request.Url.Query);
		string room = q["no"] ?? "", val = q["val"] ?? "", reply = "ok";
		lock (this) {
			if (!Lines.ContainsKey(room)) { Lines[room] = new List<string>(); Positions[room] = new Dictionary<string, string>(); }
			string[] parts = val.Split(new[] { "<>" }, 2, StringSplitOptions.None);
			switch (q["act"]) {
			case "add": Lines[room].Add(val); break;
			case "chat": reply = string.Join("\n", Lines[room]); break;
			case "pos": Positions[room][parts[0]] = parts.Length > 1 ? parts[1] : ""; break;
			case "users": reply = string.Join("\n", Positions[room].Select(p => p.Key + "<>" + p.Value)); break;
			case "set": Commands.Add(val); break;
			case "unset": Commands.Remove(val); break;
			default: c.Response.StatusCode = 400; reply = "unknown act"; break;
			}
		}
		byte[] body = Encoding.UTF8.GetBytes(reply);
		c.Response.ContentType = "text/plain; charset=utf-8";
		c.Response.OutputStream.Write(body, 0, body.Length);
		c.Response.Close();
	}

	public void Dispose() { listener.Close(); }
}
