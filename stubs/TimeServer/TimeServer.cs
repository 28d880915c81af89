// Replacement for the public time service that DailyGiftScript asks
// (http://nist.time.gov/actualtime.cgi), written for this project: it answers every HTTP request
// on a loopback port from this machine's clock, in the form the caller parses (a double quote,
// then the time since 1970 whose first 10 digits are the seconds). The game reaches it through the
// standard http_proxy setting: http_proxy=http://127.0.0.1:8123
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TimeServer
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8123;
        Start(port);
        Console.WriteLine("time service on http://127.0.0.1:" + port);
        Task.Delay(-1).Wait();
    }

    /// <summary>Starts answering on the port (0 picks a free one) and returns the listener.</summary>
    public static TcpListener Start(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Answer(client));
            }
        });
        return listener;
    }

    static void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            long micros = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000;
            string body = "<timestamp time=\"" + micros + "\" delay=\"0\"/>";
            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
            stream.Write(reply, 0, reply.Length);
        }
    }
}
