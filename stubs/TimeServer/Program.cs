// Stand-in for the two internet time services that ServerTime asks: the Hong Kong Observatory's
// time5a.pr ("0=<unix milliseconds>") and Taobao's mtop.common.getTimestamp (JSON with data.t).
// Serves both on 127.0.0.1 from the real clock plus --offset-days, computed at each request.
// With TIME_FAIL_FIRST=1 in the environment the first service answers 404, and with TIME_FAIL_FIRST=empty it
// answers "0=" with no time, so the game falls back to the second.
using System.Globalization;
using System.Net;
using System.Text;

int port = 8123;
double offsetDays = 0;
string failFirst = Environment.GetEnvironmentVariable("TIME_FAIL_FIRST");
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--port" && i + 1 < args.Length)
        port = int.Parse(args[++i], CultureInfo.InvariantCulture);
    else if (args[i] == "--offset-days" && i + 1 < args.Length)
        offsetDays = double.Parse(args[++i], CultureInfo.InvariantCulture);
    else
    {
        Console.Error.WriteLine("usage: TimeServer [--port N] [--offset-days D]");
        return 2;
    }
}

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"TimeServer listening on http://127.0.0.1:{port}");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    HttpListenerRequest request = context.Request;
    HttpListenerResponse response = context.Response;
    long now = DateTimeOffset.UtcNow.AddDays(offsetDays).ToUnixTimeMilliseconds();
    string path = request.Url.AbsolutePath;
    string body;
    if (request.HttpMethod == "GET" && path == "/cgi-bin/gts/time5a.pr" && failFirst != "1")
    {
        body = failFirst == "empty" ? "0=" : $"0={now}";
        response.ContentType = "text/plain";
    }
    else if (request.HttpMethod == "GET" && path == "/rest/api3.do")
    {
        body = "{\"api\":\"mtop.common.getTimestamp\",\"v\":\"*\",\"ret\":\"SUCCESS\",\"data\":{\"t\":\"" + now + "\"}}";
        response.ContentType = "application/json";
    }
    else
    {
        response.StatusCode = 404;
        body = "not found";
        response.ContentType = "text/plain";
    }
    byte[] bytes = Encoding.UTF8.GetBytes(body);
    try
    {
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
        response.Close();
    }
    catch (Exception e) when (e is HttpListenerException or IOException)
    {
        // The client went away before the answer was sent; serve the next one.
        response.Abort();
    }
}
