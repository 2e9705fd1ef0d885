// Stand-in for the activity server that ActivityOnlineCtl posts to (app.activity.example:9448):
// it takes the complaint form (POST /complain/index.php), keeps a complete one and answers
// {"SaveSuccessful":true}, or false when a field is missing. A test starts it on a free port; a
// person runs it with
//   dotnet run --project stubs/ActivityServer [port]        (9448 when no port is given)
// The game reaches it once Engine.HostMap maps "app.activity.example" to "127.0.0.1:<port>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class ActivityServer
{
	public const string HOST = "app.activity.example";
	private const string COMPLAINT_PATH = "/complain/index.php";
	// what ActivityOnlineCtl.TouShuActionStart sends; the last three are the player's own
	private static readonly string[] FIELDS = { "imei", "channelId", "phone", "name", "content" };

	private HttpListener mListener;
	private Thread mThread;
	private List<string> mComplaints = new List<string>();
	private int mPort;

	public int pPort
	{
		get { return mPort; }
	}

	// The bodies of the complaints kept so far, oldest first.
	public List<string> pComplaints
	{
		get
		{
			lock (mComplaints)
			{
				return new List<string>(mComplaints);
			}
		}
	}

	// Listens on 127.0.0.1:port; port 0 takes a free one.
	public void Start(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		mPort = port;
		mListener = new HttpListener();
		mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		mListener.Start();
		mThread = new Thread(Serve);
		mThread.IsBackground = true;
		mThread.Start();
	}

	public void Stop()
	{
		mListener.Close();
	}

	private void Serve()
	{
		while (mListener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = mListener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			if (request.HttpMethod == "POST" && request.Url.AbsolutePath == COMPLAINT_PATH)
			{
				string body;
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
				bool kept = Complete(body);
				if (kept)
				{
					lock (mComplaints)
					{
						mComplaints.Add(body);
					}
				}
				Console.WriteLine((kept ? "complaint kept: " : "complaint refused: ") + body);
				byte[] answer = Encoding.UTF8.GetBytes("{\"SaveSuccessful\":" + (kept ? "true" : "false") + "}");
				response.ContentType = "application/json";
				response.OutputStream.Write(answer, 0, answer.Length);
			}
			else
			{
				response.StatusCode = 404;
			}
			response.Close();
		}
	}

	// Every field is there, and the player's own are filled in.
	private static bool Complete(string body)
	{
		JsonElement form = JsonDocument.Parse(body).RootElement;
		for (int i = 0; i < FIELDS.Length; i++)
		{
			JsonElement value;
			if (!form.TryGetProperty(FIELDS[i], out value) || (i >= 2 && value.GetString() == string.Empty)) return false;
		}
		return true;
	}

	public static void Main(string[] args)
	{
		ActivityServer server = new ActivityServer();
		server.Start(args.Length > 0 ? int.Parse(args[0]) : 9448);
		Console.WriteLine("activity server on 127.0.0.1:" + server.pPort + ", Enter stops it");
		Console.ReadLine();
		server.Stop();
	}
}
