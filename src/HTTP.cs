using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

public class HTTP
{
    /// <summary>
    /// The setting GAME_SERVER (e.g. http://127.0.0.1:5080) takes the place of the scheme, host and
    /// port of the game server's address in a URL.
    /// </summary>
    static string Server_Url(string url)
    {
        string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080";
        return server.TrimEnd('/') + new Uri(url).PathAndQuery;
    }

    /// <summary>
    /// GET; returns the body. A failed request throws WebException.
    /// </summary>
    public static string GetHttpResponse(string url)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Server_Url(url));
        request.Method = "GET";
        return Read(request);
    }

    /// <summary>
    /// A form POST; returns the body.
    /// </summary>
    public static string Post(string url, Dictionary<string, string> dic)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Server_Url(url));
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, string> pair in dic)
        {
            pairs.Add(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value));
        }
        byte[] data = Encoding.UTF8.GetBytes(string.Join("&", pairs));
        using (Stream stream = request.GetRequestStream())
        {
            stream.Write(data, 0, data.Length);
        }
        return Read(request);
    }

    static string Read(HttpWebRequest request)
    {
        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }
}
