// Stand-in for the update server that HttpConnection asks (not that server): it listens on a
// loopback port and answers a GET of /unity/get_berry/version.json, whatever the query and whether
// the request names the host in full as a proxy request does, with the version.json kept beside
// it; anything else gets 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class UpdateServer
{
    public const string VersionPath = "/unity/get_berry/version.json";
    public static readonly string VersionFile = Path.Combine(AppContext.BaseDirectory, "version.json");

    // dotnet run --project stubs/UpdateServer -- PORT
    public static void Main(string[] args)
    {
        TcpListener listener = Start(int.Parse(args[0]));
        Console.WriteLine("update server on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Thread.Sleep(Timeout.Infinite);
    }

    // Listens on the port (0 takes a free one) and answers in the background until stopped.
    public static TcpListener Start(int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(client));
            }
        });
        return listener;
    }

    private static void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            Uri target = new Uri(new Uri("http://localhost"), request.Length > 1 ? request[1] : "/");
            bool found = request[0] == "GET" && target.AbsolutePath == VersionPath;
            byte[] body = found ? File.ReadAllBytes(VersionFile) : Encoding.ASCII.GetBytes("not found");
            string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: "
                + (found ? "application/json" : "text/plain") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
        }
    }
}
