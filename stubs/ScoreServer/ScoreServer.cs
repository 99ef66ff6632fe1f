// A small working replacement for the company's server, which can't be had here. It listens over
// HTTP on 127.0.0.1 at the port on its command line, keeps in memory what it is sent, prints a line
// for each call it takes, and answers the four calls that the program makes from what it holds.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class ScoreServer : IDisposable {
	// The online count of each email, the used quantity of each certification code, and the last
	// score stored for each permit and grade, in getLastScore's field order.
	public readonly Dictionary<string, string> Online = new Dictionary<string, string>();
	public readonly Dictionary<string, string> UsedQty = new Dictionary<string, string>();
	public readonly Dictionary<string, string[]> LastScore = new Dictionary<string, string[]>();
	readonly HttpListener listener = new HttpListener();

	public ScoreServer(int port) {
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve() {
		while (true) {
			HttpListenerContext call;
			try {
				call = listener.GetContext();
			} catch (Exception) {
				return;	// stopped
			}
			string body = new StreamReader(call.Request.InputStream, Encoding.UTF8).ReadToEnd();
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			string path = call.Request.Url.AbsolutePath;
			string answer;
			lock (this) { answer = Take(path, form); }
			Console.WriteLine(path + " " + body + " -> " + (answer ?? "404"));
			call.Response.StatusCode = answer == null ? 404 : 200;
			byte[] reply = Encoding.UTF8.GetBytes(answer ?? "not found");
			call.Response.OutputStream.Write(reply, 0, reply.Length);
			call.Response.Close();
		}
	}

	string Take(string path, NameValueCollection f) {
		switch (path) {
		case "/testing/loginOnline.php":
			Online[f["email"] ?? string.Empty] = f["online"];
			return f["online"];
		case "/testing/saveCertData.php":
			UsedQty[f["xid"] ?? string.Empty] = f["xQty"];
			return f["xQty"];
		case "/VQScore/scoresave10.php":
			if (string.IsNullOrEmpty(f["permit_ID"])) { return "-1 no permit_ID"; }
			LastScore[f["permit_ID"] + "|" + f["xgrade"]] = new string[] { f["permit_ID"], f["xCert"], f["xinvigi"], f["s1"], f["s2"], f["s3"], f["s4"], f["s5"], f["s6"], f["xSpent"] };
			return "saved";
		case "/testing/getLastScore.php":
			string[] s;
			if (!LastScore.TryGetValue(f["permit_ID"] + "|" + f["xgrade"], out s)) { return "[[]]"; }
			return "[['" + s[0] + "','" + s[1] + "','" + s[2] + "'," + string.Join(",", s, 3, 6) + ",'" + s[9] + "']]";
		default:
			return null;
		}
	}

	public void Dispose() {
		listener.Close();
	}

	public static void Main(string[] args) {
		int port;
		if (args.Length < 1 || !int.TryParse(args[0], out port)) {
			Console.WriteLine("usage: ScoreServer PORT");
			return;
		}
		new ScoreServer(port);
		Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
