// Replacement for the promo-code redemption service that RedeemCodePanel posts to: it serves
// POST /code_redemption_api.php with the form fields rw_app_id, code and device_id, and takes its codes
// from codes.txt beside it, one "app-id code unlock-code" a line. Unknown app id or code: 400 Bad
// Request; a code already redeemed: 403 Forbidden; else 200 with {"unlock_code": "..."}.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public static class RedeemServer
{
	/// <summary>
	/// Serves on 127.0.0.1 at the port given (5080 when none) until stopped.
	/// </summary>
	public static void Main(string[] args)
	{
		string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "5080") + "/";
		RedeemServer.Start(prefix);
		Console.WriteLine("Redeem service on " + prefix);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>
	/// Starts answering on the prefix, such as "http://127.0.0.1:5080/", on a thread of its own.
	/// </summary>
	public static void Start(string prefix)
	{
		Dictionary<string, string> unlockCodes = new Dictionary<string, string>();
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "codes.txt")))
		{
			string[] parts = line.Split(' ');
			unlockCodes[parts[0] + " " + parts[1]] = parts[2];
		}
		HashSet<string> redeemed = new HashSet<string>();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		Thread thread = new Thread(delegate ()
		{
			while (true)
			{
				RedeemServer.Answer(listener.GetContext(), unlockCodes, redeemed);
			}
		});
		thread.IsBackground = true;
		thread.Start();
	}

	private static void Answer(HttpListenerContext context, Dictionary<string, string> unlockCodes, HashSet<string> redeemed)
	{
		NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
		string key = form["rw_app_id"] + " " + form["code"];
		string unlockCode;
		string body = string.Empty;
		if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != "/code_redemption_api.php")
		{
			context.Response.StatusCode = 404;
		}
		else if (!unlockCodes.TryGetValue(key, out unlockCode))
		{
			context.Response.StatusCode = 400;
		}
		else if (!redeemed.Add(key))
		{
			context.Response.StatusCode = 403;
		}
		else
		{
			body = JsonSerializer.Serialize(new Dictionary<string, string> { { "unlock_code", unlockCode } });
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
