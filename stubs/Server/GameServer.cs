// Stand-in for the game's server, on this machine only, where the setting GAME_SERVER says
// (default http://127.0.0.1:5080): the ranking from the scores posted to it, the notices from
// gonggao.json beside it, and a redeem-code check that refuses every key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

public class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, int> best = new Dictionary<string, int>();
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static void Main()
    {
        string url = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080";
        Start(url);
        Console.WriteLine("Game server stand-in listening on " + url);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    public static GameServer Start(string url)
    {
        GameServer server = new GameServer();
        server.listener.Prefixes.Add(url.TrimEnd('/') + "/");
        server.listener.Start();
        new System.Threading.Thread(server.Serve) { IsBackground = true }.Start();
        return server;
    }

    public void Stop() => listener.Close();

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body = Answer(context.Request, out int status);
            byte[] data = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }

    string Answer(HttpListenerRequest request, out int status)
    {
        status = 200;
        switch (request.Url.AbsolutePath)
        {
            case "/Get_Rank":
                lock (best)
                {
                    int id = 0;
                    return JsonSerializer.Serialize(best.OrderByDescending(p => p.Value)
                        .Select(p => new { id = ++id, name = p.Key, score = p.Value }), json);
                }
            case "/Update_Mysele_Score":
            case "/Updata_Myself_Rank":
                string form = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                Dictionary<string, string> fields = form.Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(f => f.Split('=', 2)).ToDictionary(f => Uri.UnescapeDataString(f[0]), f => Uri.UnescapeDataString(f.Length > 1 ? f[1] : ""));
                if (!fields.TryGetValue("name", out string name) || !fields.TryGetValue("score", out string text) || !int.TryParse(text, out int score))
                {
                    status = 400;
                    return "";
                }
                lock (best)
                {
                    if (!best.TryGetValue(name, out int old) || score > old) best[name] = score;
                }
                return "ok";
            case "/getgonggao":
                return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gonggao.json"));
            case "/getkamibykey":
            case "/deletekm":
                return "";
            default:
                status = 404;
                return "";
        }
    }
}
