// Stand-in for the app's server: a small loopback HTTP server with the calls the scripts make and the
// song files that the shipped menu.json points at. It can send no SMS, so base/getCode refuses, and
// base/Activate, the licence check, always refuses: nothing here makes the app activated.
using System.Net;
using System.Text;

public static class AppServer
{
    /// <summary>Usage: Server [port] (default 5080).</summary>
    public static void Main(string[] args)
    {
        Console.WriteLine("app server stand-in on " + Start(args.Length > 0 ? int.Parse(args[0]) : 5080));
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Serves on localhost:port until the process ends; returns the base URL.</summary>
    public static string Start(int port)
    {
        string url = "http://localhost:" + port + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try { Answer(context); }
                catch (Exception e) { Console.WriteLine("app server: " + e.Message); }
            }
        }) { IsBackground = true }.Start();
        return url;
    }

    static void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url!.AbsolutePath.TrimStart('/');
        string file = Path.Combine(AppContext.BaseDirectory, "files", Path.GetFileName(path));
        string? json = path switch
        {
            "base/getMenu" => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "menu.json"))
                .Replace("{server}", "http://" + context.Request.Url.Authority + "/"),
            "base/getTips" => "{\"success\":\"1\",\"content\":\"激活码随琴附赠，也可向客服购买。填写激活码和手机号，获取短信验证码后点击激活。\"}",
            "base/getCode" => "{\"success\":\"0\",\"msg\":\"短信服务暂不可用，请稍后再试\"}",
            "base/Activate" => "{\"success\":\"3\",\"msg\":\"激活码无效\"}",
            _ => null
        };
        byte[] body = json != null ? Encoding.UTF8.GetBytes(json) : path.StartsWith("files/") && File.Exists(file) ? File.ReadAllBytes(file) : [];
        context.Response.StatusCode = json != null || body.Length > 0 ? 200 : 404;
        context.Response.OutputStream.Write(body);
        context.Response.Close();
    }
}
