// Stand-in for the video server whose snapshot GalvaTec's getimage relays
// (GET /<cam_url_name>/live/media/snapshot/<cam_video_source>), which cannot be had here.
// Usage: CameraStub.exe PORT IMAGEFILE  - answers every such path on 127.0.0.1:PORT with the file as image/jpeg.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace CameraStub
{
    static class Program
    {
        static void Main(string[] args)
        {
            byte[] image = File.ReadAllBytes(args[1]);
            TcpListener listener = new TcpListener(IPAddress.Loopback, Convert.ToInt32(args[0]));
            listener.Start();
            Console.WriteLine("listening");
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    string request = "";
                    byte[] buff = new byte[4096];
                    int n;
                    while (request.IndexOf("\r\n\r\n") < 0 && (n = stream.Read(buff, 0, buff.Length)) > 0)
                        request += Encoding.ASCII.GetString(buff, 0, n);
                    bool found = request.StartsWith("GET /") && request.Contains("/live/media/snapshot/");
                    byte[] head = Encoding.ASCII.GetBytes(found ? "HTTP/1.1 200 OK\r\nContent-Type: image/jpeg\r\nContent-Length: " + image.Length + "\r\n\r\n"
                                                                : "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    if (found)
                        stream.Write(image, 0, image.Length);
                }
            }
        }
    }
}
