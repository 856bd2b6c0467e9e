// Stand-in for the game's online highscore server: plain HTTP on 127.0.0.1, scores kept in memory per mode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class HighscoreServer
{
    TcpListener listener;
    Thread thread;
    readonly Dictionary<string, List<KeyValuePair<string, int>>> scores = new Dictionary<string, List<KeyValuePair<string, int>>>();

    public int Port { get; private set; }
    public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

    public HighscoreServer(int port)
    {
        Port = port;
    }

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, Port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        thread = new Thread(Serve);
        thread.IsBackground = true;
        thread.Start();
    }

    public void Stop()
    {
        if (listener == null) return;
        listener.Stop();
        listener = null;
    }

    void Serve()
    {
        TcpListener l = listener;
        while (true)
        {
            TcpClient client;
            try { client = l.AcceptTcpClient(); }
            catch (Exception) { return; } // stopped
            ThreadPool.QueueUserWorkItem(_ => Answer(client));
        }
    }

    void Answer(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine() ?? "";
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine())) { } // headers are not needed

                int status = 200;
                string body;
                string[] parts = requestLine.Split(' ');
                if (parts.Length < 2 || (parts[0] != "GET" && parts[0] != "POST")) { status = 400; body = "bad request"; }
                else body = Handle(parts[1], ref status);

                byte[] content = Encoding.UTF8.GetBytes(body);
                string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Request") + "\r\n"
                    + "Content-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(content, 0, content.Length);
                stream.Flush();
            }
            catch (IOException) { }
        }
    }

    string Handle(string target, ref int status)
    {
        int q = target.IndexOf('?');
        string path = (q < 0 ? target : target.Substring(0, q)).Trim('/');
        Dictionary<string, string> query = new Dictionary<string, string>();
        if (q >= 0)
        {
            foreach (string pair in target.Substring(q + 1).Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = Decode(eq < 0 ? pair : pair.Substring(0, eq));
                query[key] = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
            }
        }
        string mode;
        query.TryGetValue("mode", out mode);
        mode = mode ?? "";

        if (path == "scores")
        {
            StringBuilder sb = new StringBuilder();
            lock (scores)
            {
                List<KeyValuePair<string, int>> list;
                if (scores.TryGetValue(mode, out list))
                {
                    for (int i = 0; i < list.Count && i < 10; i++)
                    {
                        if (sb.Length > 0) sb.Append('~');
                        sb.Append(list[i].Key).Append('~').Append(list[i].Value);
                    }
                }
            }
            return sb.ToString();
        }
        if (path == "post")
        {
            string name, scoreText;
            query.TryGetValue("name", out name);
            query.TryGetValue("score", out scoreText);
            int score;
            if (string.IsNullOrEmpty(name) || name.Contains("~")) { status = 400; return "error: bad name"; }
            if (!int.TryParse(scoreText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out score))
            { status = 400; return "error: score is not a number"; }
            lock (scores)
            {
                List<KeyValuePair<string, int>> list;
                if (!scores.TryGetValue(mode, out list)) scores[mode] = list = new List<KeyValuePair<string, int>>();
                int at = 0;
                while (at < list.Count && list[at].Value >= score) at++; // best first; earlier posts first on ties
                list.Insert(at, new KeyValuePair<string, int>(name, score));
            }
            return "ok";
        }
        status = 404;
        return "not found";
    }

    static string Decode(string s)
    {
        return Uri.UnescapeDataString(s.Replace('+', ' '));
    }
}
