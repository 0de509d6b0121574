/*
 * Replacement for the more-games server. It answers plain HTTP on 127.0.0.1, as the proxy that
 * the http_proxy setting names, so the game's own address reaches it: any request is answered
 * with the file of this folder that has the requested file name (moregames_gp.xml, banner.png),
 * or 404.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class MoreGamesServer
{
    static string folder = Path.Combine(AppContext.BaseDirectory, "MoreGames");

    /// <summary>Starts serving on the port (0 for a free one); the listener's port is the one taken.</summary>
    public static TcpListener Start(int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(() => Serve(listener));
        return listener;
    }

    static async Task Serve(TcpListener listener)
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
    }

    static void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string name = request.Length > 1 ? Path.GetFileName(new Uri(new Uri("http://localhost"), request[1]).AbsolutePath) : string.Empty;
            string file = Path.Combine(folder, name);
            bool found = name.Length > 0 && File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not found");
            string head = string.Format("HTTP/1.1 {0}\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", found ? "200 OK" : "404 Not Found", body.Length);
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
