// Stand-in for the game's online leaderboard server (global namespace): an HTTP server on loopback
// that keeps its tables from a JSON data file and answers "top?table=T" (the table's entries best
// first, time ascending or score descending as the file says, ranked 1..n) and
// "rank?table=T&user=U" (the user's best entry with its rank, or rank -1 when there is none).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;

public class LeaderboardServer
{
    public class Entry { public string name, userid; public int playercount, score, time, rank, starCount; }
    public class Table { public string kind; public List<Entry> entries = new List<Entry>(); }

    private static readonly JsonSerializerOptions JSON = new JsonSerializerOptions { IncludeFields = true };
    private readonly HttpListener _listener = new HttpListener();
    private Dictionary<string, Table> _tables;

    /// <summary>The address to send requests to, with a trailing slash.</summary>
    public string Url { get; private set; }

    /// <summary>Loads the tables and listens on a free loopback port.</summary>
    public static LeaderboardServer Start(string dataFile)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new LeaderboardServer { Url = $"http://localhost:{port}/" };
        server._tables = JsonSerializer.Deserialize<Dictionary<string, Table>>(File.ReadAllText(dataFile), JSON);
        server._listener.Prefixes.Add(server.Url);
        server._listener.Start();
        Task.Run(server.Serve);
        return server;
    }

    public void Stop() => _listener.Close();

    private async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; }
            string name = context.Request.QueryString["table"], user = context.Request.QueryString["user"];
            Table table = _tables.GetValueOrDefault(name) ?? new Table();
            List<Entry> sorted = (table.kind == "time" ? table.entries.OrderBy(e => e.time) : table.entries.OrderByDescending(e => e.score)).ToList();
            for (int i = 0; i < sorted.Count; i++) sorted[i].rank = i + 1;
            if (context.Request.Url.AbsolutePath == "/rank")
                sorted = new List<Entry> { sorted.FirstOrDefault(e => e.name == user) ?? new Entry { name = user, rank = -1 } };
            byte[] body = JsonSerializer.SerializeToUtf8Bytes(new { name, entries = sorted }, JSON);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        }
    }
}
