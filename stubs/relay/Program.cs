// Stand-in: the dialect relay of the Sage 100 (MAS 90/200) MAS database stand-in. It listens on
// 127.0.0.1 and relays the MySQL protocol to MariaDB, rewriting only the SQL text of COM_QUERY and
// COM_STMT_PREPARE client packets with SqlRewriter (SELECT TOP n, + chains holding a string
// literal). Every other byte passes unchanged.
//   usage: mono relay.exe [listenPort=3307] [upstreamHost=127.0.0.1] [upstreamPort=3306]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TcMasRelay
{
    public static class Program
    {
        const byte COM_QUERY = 0x03;
        const byte COM_STMT_PREPARE = 0x16;
        const int MaxPayload = 0xFFFFFF;
        const uint CLIENT_COMPRESS = 0x20;
        const uint CLIENT_SSL = 0x800;

        // Latin-1 maps each byte to one char and back, so untouched bytes survive the round trip.
        static readonly Encoding Bytes = Encoding.GetEncoding(28591);

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 3307;
            string upHost = args.Length > 1 ? args[1] : "127.0.0.1";
            int upPort = args.Length > 2 ? int.Parse(args[2]) : 3306;

            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch (SocketException e)
            {
                Console.Error.WriteLine("relay: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
                return 1;
            }
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var th = new Thread(() => Serve(client, upHost, upPort)) { IsBackground = true };
                th.Start();
            }
        }

        static void Serve(TcpClient client, string upHost, int upPort)
        {
            TcpClient server = new TcpClient();
            try
            {
                client.NoDelay = true;
                server.NoDelay = true;
                server.Connect(upHost, upPort);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("relay: cannot reach " + upHost + ":" + upPort + ": " + e.Message);
                client.Close();
                return;
            }
            NetworkStream c = client.GetStream(), s = server.GetStream();
            var back = new Thread(() => { Copy(s, c); Shut(client, server); }) { IsBackground = true };
            back.Start();
            try { ClientToServer(c, s); }
            catch (Exception) { }
            Shut(client, server);
        }

        static void Shut(TcpClient a, TcpClient b)
        {
            try { a.Close(); } catch (Exception) { }
            try { b.Close(); } catch (Exception) { }
        }

        static void Copy(Stream from, Stream to)
        {
            var buf = new byte[65536];
            try
            {
                int n;
                while ((n = from.Read(buf, 0, buf.Length)) > 0) to.Write(buf, 0, n);
            }
            catch (Exception) { }
        }

        // Reads the client's packets; a packet with sequence id 0 starts a command, and only
        // COM_QUERY / COM_STMT_PREPARE of it are rewritten. After an SSL request or a compressed
        // handshake the framing can't be read, so the rest of the connection is copied as is.
        static void ClientToServer(Stream c, Stream s)
        {
            var head = new byte[4];
            bool first = true;
            bool continuation = false;
            while (true)
            {
                if (!ReadFull(c, head, 4)) return;
                int len = head[0] | (head[1] << 8) | (head[2] << 16);
                byte seq = head[3];
                var payload = new byte[len];
                if (!ReadFull(c, payload, len)) return;

                if (first)
                {
                    first = false;
                    uint caps = len >= 4 ? (uint)(payload[0] | (payload[1] << 8) | (payload[2] << 16) | (payload[3] << 24)) : 0;
                    if ((caps & (CLIENT_SSL | CLIENT_COMPRESS)) != 0)
                    {
                        s.Write(head, 0, 4);
                        s.Write(payload, 0, len);
                        Copy(c, s);
                        return;
                    }
                }

                byte[] outPayload = payload;
                if (!continuation && seq == 0 && len > 1 && len < MaxPayload
                    && (payload[0] == COM_QUERY || payload[0] == COM_STMT_PREPARE))
                {
                    string sql = Bytes.GetString(payload, 1, len - 1);
                    string rewritten = SqlRewriter.Rewrite(sql);
                    if (!ReferenceEquals(rewritten, sql) && rewritten != sql)
                    {
                        byte[] text = Bytes.GetBytes(rewritten);
                        if (text.Length + 1 < MaxPayload)
                        {
                            outPayload = new byte[text.Length + 1];
                            outPayload[0] = payload[0];
                            Buffer.BlockCopy(text, 0, outPayload, 1, text.Length);
                            int n = outPayload.Length;
                            head[0] = (byte)n; head[1] = (byte)(n >> 8); head[2] = (byte)(n >> 16);
                        }
                    }
                }
                continuation = len == MaxPayload;
                s.Write(head, 0, 4);
                s.Write(outPayload, 0, outPayload.Length);
                s.Flush();
            }
        }

        static bool ReadFull(Stream st, byte[] buf, int count)
        {
            int got = 0;
            while (got < count)
            {
                int n = st.Read(buf, got, count - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }
    }
}
