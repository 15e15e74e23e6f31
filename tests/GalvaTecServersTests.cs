using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;
using Svc = GalvaTec.GalvaTec;

namespace Tests
{
    // A client of the SS server framed, checked, stuffed and ciphered by the service's own frame functions.
    public class SsClient : IDisposable
    {
        public class Frame { public int Cmd; public byte Answer; public string From, To, Equ; public byte[] Data; }

        public readonly TcpClient Tcp;
        readonly List<byte> pending = new List<byte>();

        public SsClient(int port)
        {
            Tcp = new TcpClient("127.0.0.1", port);
        }

        public static object[] Call(string name, params object[] a)
        {
            typeof(Svc).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, a);
            return a;
        }

        public static byte[] Encode(int cmd, byte answer, string from, string to, string equ, byte[] data)
        {
            byte[] b = new byte[31 + data.Length];
            b[0] = 1; b[1] = 2; b[2] = (byte)cmd; b[3] = (byte)(cmd >> 8); b[4] = answer;
            Encoding.ASCII.GetBytes(from).CopyTo(b, 5);
            Encoding.ASCII.GetBytes(to).CopyTo(b, 9);
            GalvaTec.Global.EquCodeToBytes(equ).CopyTo(b, 19);
            data.CopyTo(b, 27);
            b[b.Length - 2] = 1; b[b.Length - 1] = 3;
            Call("ProcCRC", b, b.Length, true);
            object[] st = Call("Proc_0x01_0x04", b, b.Length, new byte[8192], 0, true);
            object[] cr = Call("CryptPocket", st[2], st[3]);
            return ((byte[])st[2]).Take((int)cr[1]).ToArray();
        }

        public static Frame Decode(byte[] stuffed)
        {
            object[] st = Call("Proc_0x01_0x04", stuffed, stuffed.Length, new byte[8192], 0, false);
            byte[] b = ((byte[])st[2]).Take((int)st[3]).ToArray();
            if ((int)st[3] < 31 || !(bool)typeof(Svc).GetMethod("ProcCRC", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { b, b.Length, false }))
                return null;
            return new Frame { Cmd = b[2] + (b[3] << 8), Answer = b[4], From = Encoding.ASCII.GetString(b, 5, 4), To = Encoding.ASCII.GetString(b, 9, 4),
                               Equ = GalvaTec.Global.BytesToEquCode(b.Skip(19).Take(8).ToArray()), Data = b.Skip(27).Take(b.Length - 31).ToArray() };
        }

        public void Send(int cmd, string from, string to, string equ, params byte[] data)
        {
            byte[] f = Encode(cmd, 0, from, to, equ, data);
            Tcp.GetStream().Write(f, 0, f.Length);
        }

        // next frame within the timeout, or null
        public Frame Receive(int ms = 3000)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); ; )
            {
                int start = Find(0, 1, 2), stop = start < 0 ? -1 : Find(start + 2, 1, 3);
                if (stop >= 0)
                {
                    byte[] f = pending.Skip(start).Take(stop + 2 - start).ToArray();
                    pending.RemoveRange(0, stop + 2);
                    return Decode(f);
                }
                if (DateTime.Now > end) return null;
                if (Tcp.Available == 0) { Thread.Sleep(20); continue; }
                byte[] buf = new byte[8192];
                int n = Tcp.GetStream().Read(buf, 0, buf.Length);
                Call("DeCryptPocket", buf, n);
                pending.AddRange(buf.Take(n));
            }
        }

        int Find(int from, byte a, byte b)
        {
            for (int i = from; i < pending.Count - 1; i++) if (pending[i] == a && pending[i + 1] == b) return i;
            return -1;
        }

        // true when the server has closed the connection
        public bool Closed(int ms = 3000)
        {
            return GalvaTecService.Wait(() => Tcp.Client.Poll(1000, SelectMode.SelectRead) && Tcp.Available == 0, ms / 1000);
        }

        public static SsClient Reg(string code, byte kind = 5, int port = 0)
        {
            GalvaTecService.Wait(() => GalvaTecService.Current.findscClientPos(code) < 0, 5);
            SsClient c = new SsClient(port == 0 ? GalvaTecService.Fixture.SsPort : port);
            c.Send(0x03, code, "SRVR", "0000000000000000", kind);
            Assert.Equal(0x10, c.Receive().Answer);
            return c;
        }

        public void Dispose()
        {
            Tcp.Close();
        }
    }

    public class GalvaTecServersTests : IClassFixture<GalvaTecService>
    {
        readonly GalvaTecService f;
        readonly Svc s;

        public GalvaTecServersTests(GalvaTecService fixture)
        {
            f = fixture;
            s = fixture.Service;
        }

        public static string Http(int port, string path, bool crypt = true, string key = "k1", int delay = 0)
        {
            if (crypt)
                path = GalvaTec.classCryptKey.Encrypt(path + (path.Contains("?") ? "&" : "?") + "utc=" + DateTime.UtcNow.ToBinary(), key);
            using (TcpClient c = new TcpClient("127.0.0.1", port))
            {
                Thread.Sleep(delay);
                byte[] req = Encoding.UTF8.GetBytes("GET /" + path + " HTTP/1.1\r\n\r\n");
                c.GetStream().Write(req, 0, req.Length);
                return new StreamReader(c.GetStream(), Encoding.UTF8).ReadToEnd();
            }
        }

        static byte[] Date(DateTime d) { return new byte[] { (byte)d.Day, (byte)d.Month, (byte)(d.Year - 2000), (byte)d.Hour, (byte)d.Minute, (byte)d.Second }; }

        [Fact]
        public void FrameRulesCrcStuffingCipher()
        {
            byte[] data = { 0x01, 0x02, 0x01, 0x03, 0xFF };
            byte[] f1 = SsClient.Encode(0x55, 0, "TST1", "SRVR", GalvaTecService.E1, data);
            f1 = f1.Take((int)SsClient.Call("DeCryptPocket", f1, f1.Length)[1]).ToArray();
            for (int i = 2; i < f1.Length - 2; i++)
                if (f1[i] == 1) Assert.Equal(4, f1[++i]);   // every 0x01 inside the frame is followed by 0x04
            SsClient.Frame fr = SsClient.Decode(f1);
            Assert.Equal(new object[] { 0x55, "TST1", "SRVR", GalvaTecService.E1 }, new object[] { fr.Cmd, fr.From, fr.To, fr.Equ });
            Assert.Equal(data, fr.Data);
            byte[] bad = (byte[])f1.Clone();
            bad[2] ^= 0x40;
            Assert.Null(SsClient.Decode(bad));
            byte[] odd = { 1, 2, 3, 1, 3 }, buf = new byte[8];
            odd.CopyTo(buf, 0);
            object[] c = SsClient.Call("CryptPocket", buf, odd.Length);
            Assert.Equal(6, (int)c[1]);
            object[] d = SsClient.Call("DeCryptPocket", buf, 6);
            Assert.Equal(odd, buf.Take((int)d[1]));
        }

        [Fact]
        public void RegistrationByCodeWithLicenceDuplicateAndStaleRules()
        {
            using (SsClient a = SsClient.Reg("TST1"))
            using (SsClient dup = new SsClient(f.SsPort))
            using (SsClient kind = new SsClient(f.SsPort))
            using (SsClient other = new SsClient(f.SsPort))
            {
                dup.Send(0x03, "TST1", "SRVR", "0000000000000000", 5);
                Assert.Equal(0x25, dup.Receive().Answer);
                Assert.True(dup.Closed());
                kind.Send(0x03, "TST3", "SRVR", "0000000000000000", 4);
                Assert.Equal(0x06, kind.Receive().Answer);
                other.Send(0x03, "TST4", "TST1", "0000000000000000", 5);
                Assert.Equal(0x03, other.Receive().Answer);
                s.scClients[s.findscClientPos("TST1")].tcpLastMessTime = DateTime.Now.AddMinutes(-2);
                using (SsClient b = SsClient.Reg("TST1"))
                    Assert.True(a.Closed());
            }
        }

        [Fact]
        public void VersionEchoPingUnknownAndUnregistered()
        {
            using (SsClient a = SsClient.Reg("TST5"))
            using (SsClient u = new SsClient(f.SsPort))
            {
                a.Send(0x08, "TST5", "SRVR", "0000000000000000");
                a.Send(0x01, "TST5", "SRVR", "0000000000000000");
                SsClient.Frame v = a.Receive();
                Assert.Equal(new object[] { 0x01, (byte)0x10, "SRVR", "TST5" }, new object[] { v.Cmd, v.Answer, v.From, v.To });
                Assert.Equal(new byte[] { 1, 0, 0, 1 }, v.Data);
                a.Send(0x0A, "TST5", "SRVR", GalvaTecService.E1, 9, 8, 7);
                SsClient.Frame e = a.Receive();
                Assert.Equal(new object[] { 0x0A, (byte)0x10, GalvaTecService.E1 }, new object[] { e.Cmd, e.Answer, e.Equ });
                Assert.Equal(new byte[] { 9, 8, 7 }, e.Data);
                a.Send(0x77, "TST5", "SRVR", "0000000000000000");
                Assert.Equal(0x22, a.Receive().Answer);
                u.Send(0x01, "TST6", "SRVR", "0000000000000000");
                Assert.Equal(0x03, u.Receive().Answer);
            }
        }

        [Fact]
        public void DeviceListInPacketsOfHundred()
        {
            // a disabled object is neither sent nor counted
            f.Exec("insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id, el_object_disabled) values (1000000002001, 'Отключён', 'DRV2', '0700000200000001', 1000000000012, 1)");
            using (SsClient a = SsClient.Reg("DRV2"))
            {
                a.Send(0x12, "DRV2", "SRVR", "0000000000000000");
                SsClient.Frame p1 = a.Receive(), p2 = a.Receive();
                Assert.Equal(new byte[] { 1, 0, 0, 150, 0, 0, 0, 100, 0 }, p1.Data.Take(9));
                Assert.Equal(9 + 100 * 19, p1.Data.Length);
                Assert.Equal(new byte[] { 2, 0, 1, 150, 0, 0, 0, 50, 0 }, p2.Data.Take(9));
                Assert.Equal(new byte[] { 100, 0, 12 }, p2.Data.Skip(9).Take(3));   // running index, type numcode
            }
        }

        [Fact]
        public void JournalEventsByAddressAndByKey()
        {
            DateTime t = new DateTime(2026, 3, 4, 5, 6, 7);
            using (SsClient a = SsClient.Reg("DRV1"))
            {
                a.Send(0x02, "DRV1", "SRVR", "0000000000000000", new byte[] { 0 }.Concat(Date(t)).Concat(new byte[] { 0x1D, 0x04 })
                    .Concat(GalvaTec.Global.EquCodeToBytes(GalvaTecService.E1)).Concat(new byte[] { 3, 0 }).ToArray());
                Assert.Equal(0x10, a.Receive().Answer);
                Assert.True(GalvaTecService.Wait(() => f.Count("local_elog where elog_type_id = 1 and el_object_id = 1000000000002 and elog_send_time = '2026-03-04 05:06:07' and elog_note = '3'") == 1, 5));

                byte[] bid = { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66 };
                a.Send(0x0B, "DRV1", "SRVR", GalvaTecService.E1, Date(t).Concat(new byte[] { 0x5D, 0x04 }).Concat(bid).ToArray());
                SsClient.Frame k = a.Receive();
                Assert.Equal(new object[] { 0x13, "DRV1" }, new object[] { k.Cmd, k.To });
                Assert.Equal(new byte[] { 1, 1 }, k.Data);
                a.Send(0x0B, "DRV1", "SRVR", GalvaTecService.E1, Date(t).Concat(new byte[] { 0xF4, 0x03 }).Concat(bid).ToArray());
                SsClient.Frame apb = a.Receive();
                Assert.Equal(new object[] { 0x17, GalvaTecService.E2 }, new object[] { apb.Cmd, apb.Equ });
                Assert.Equal(bid.Concat(new byte[] { 1 }), apb.Data);
                Assert.True(GalvaTecService.Wait(() => f.Count("local_elog where elog_bid = '00112233445566' and keys_id = 1000000000001 and el_object_id = 1000000000002") == 2, 5));
            }
        }

        [Fact]
        public void ModuleParametersFromTheKeyWithoutRegistration()
        {
            using (SsClient a = new SsClient(f.SsPort))
            {
                a.Send(0x4C, "TST7", "SRVR", "0000000000000000");
                SsClient.Frame m = a.Receive();
                Assert.Equal(0x10, m.Answer);
                Assert.Equal(new byte[] { 1, 0x80, 0x01, 0xC0, 0x00, 0x80, 0x00 }, m.Data);
            }
        }

        [Fact]
        public void FramesAreRoutedBetweenClients()
        {
            using (SsClient a = SsClient.Reg("TSTA"))
            using (SsClient b = SsClient.Reg("TSTB"))
            {
                a.Send(0x55, "TSTA", "TSTB", GalvaTecService.E1, 4, 5);
                SsClient.Frame r = b.Receive();
                Assert.Equal(new object[] { 0x55, "TSTA", "TSTB", GalvaTecService.E1 }, new object[] { r.Cmd, r.From, r.To, r.Equ });
                Assert.Equal(new byte[] { 4, 5 }, r.Data);
                a.Send(0x55, "TSTA", "TST9", GalvaTecService.E1, 4, 5);
                SsClient.Frame n = a.Receive();
                Assert.Equal(new object[] { (byte)0x20, "TST9", "TSTA" }, new object[] { n.Answer, n.From, n.To });
            }
        }

        [Fact]
        public void IdleClientDroppedAndItsDriverStatusReset()
        {
            f.Exec("update el_object set obj_status_type_id = 100000000000101 where el_object_tcp_code = 'CAM1'");
            using (SsClient a = SsClient.Reg("CAM1"))
            {
                s.scClients[s.findscClientPos("CAM1")].tcpLastMessTime = DateTime.Now.AddSeconds(-301);
                Assert.True(a.Closed());
                Assert.True(GalvaTecService.Wait(() => f.Count("el_object where el_object_tcp_code = 'CAM1' and obj_status_type_id = 100000000003500") == 1, 5));
            }
        }

        [Theory]
        [InlineData("getdevices", "Датчик 1")]
        [InlineData("xmlgetdevices", "elObjectName=\"Датчик 1\"")]
        [InlineData("xmlgetdevicesshort", "<device id=")]
        [InlineData("getelements?id={C}", "Зона 1")]
        [InlineData("xmlgetelements?id={C}", "Зона 1")]
        [InlineData("xmlgetelementsshort?id={C}", "<e ")]
        [InlineData("xmlgetelementsref", "Камера 1")]
        [InlineData("xmlgetjournaltypesref", "Пожар")]
        [InlineData("xmlgetstatustypesref", "Состояние 8")]
        [InlineData("getjournal?count=5", "<tr><td>{Пожар}</td>")]
        [InlineData("xmlgetjournal?count=5&num=0", "ElogNote=\"Журнал теста\"")]
        [InlineData("getstat", "httpPort = {H}")]
        [InlineData("xmlgetstat", "<statistic")]
        [InlineData("getlog?count=5", "Журнал лога")]
        [InlineData("xmlgetlog?count=5&id=0", "<records")]
        [InlineData("xmlgetlogdesc?count=5", "<records")]
        [InlineData("getothermss", "Список серверов")]
        [InlineData("xmlgetothermss", "<othermss")]
        [InlineData("getlicence", "licSentinelKey.keyNumber</td><td>7")]
        [InlineData("xmlgetlicence", "licSentinelKey.keyFilialNum=\"1\"")]
        [InlineData("xmlgetaccess", "Name=\"pw :)\"")]
        public void HttpCommandsAnswerWithEncryptionOnAndOff(string cmd, string expected)
        {
            if (f.Count("local_elog where elog_note = 'Журнал теста'") == 0)
                f.Exec("insert into local_elog (local_elog_id, local_elog_num, elog_type_id, elog_send_time, elog_note) values (5000, 5000, 1, current_timestamp, 'Журнал теста')");
            string path = cmd.Replace("{C}", s.getElObjectIndex(GalvaTecService.C, "DRV1").ToString()) + (cmd.Contains("?") ? "&" : "?") + "pass=pw";
            expected = expected.Replace("{Пожар}", System.Net.WebUtility.HtmlEncode("Пожар")).Replace("{H}", f.HttpPort.ToString());
            string on = Http(f.HttpPort, path);
            Assert.StartsWith("HTTP/1.1 200 OK\n", on);
            Assert.True(on.Contains(expected), on);
            s.vmParam.httpCryptData = false;
            try
            {
                Assert.Contains(expected, Http(f.HttpPort, path, false));
            }
            finally
            {
                s.vmParam.httpCryptData = true;
            }
        }

        [Fact]
        public void LogCommandsAnswerTheCountAsked()
        {
            Assert.True(GalvaTecTests.Log().Length > 3);
            Assert.Equal(4, Http(f.HttpPort, "xmlgetlogdesc?count=3&pass=pw").Split(new[] { "<rec " }, StringSplitOptions.None).Length);
            Assert.Equal(4, Http(f.HttpPort, "xmlgetlog?count=3&id=0&pass=pw").Split(new[] { "<rec " }, StringSplitOptions.None).Length);
        }

        [Fact]
        public void HttpBadRequestsPasswordAndFilter()
        {
            Assert.StartsWith("HTTP/1.1 400", Http(f.HttpPort, "getstat/..?pass=pw", false));
            Assert.StartsWith("HTTP/1.1 400", Http(f.HttpPort, "AAAAAAAAAAAAAAAAAAAAAA==", false));
            Assert.StartsWith("HTTP/1.1 400", Http(f.HttpPort, GalvaTec.classCryptKey.Encrypt("getstat?pass=pw&utc=" + DateTime.UtcNow.AddMinutes(-6).ToBinary(), "k1"), false));
            Assert.StartsWith("HTTP/1.1 400", Http(f.HttpPort, "getstat?pass=pw", true, "other"));
            for (int i = 0; i < 3; i++)
                Assert.StartsWith("HTTP/1.1 404", Http(f.HttpPort, "getstat?pass=bad"));
            Assert.True(GalvaTecService.Wait(() => GalvaTecTests.Log().Any(l => l.mess.StartsWith("Попытка подбора пароля")), 5));
            s.vmParam.tcpFilter = true;
            try
            {
                Assert.StartsWith("HTTP/1.1 200", Http(f.HttpPort, "getstat?pass=pw"));   // 127.0.0.1 always passes
                // a request sent a moment after connecting is still read
                Assert.StartsWith("HTTP/1.1 200", Http(f.HttpPort, "getstat?pass=pw", delay: 300));
                string other = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()).Select(a => a.ToString()).FirstOrDefault(a => a.Contains('.') && !a.StartsWith("127."));
                if (other != null)
                    using (TcpClient c = new TcpClient())
                    {
                        c.Connect(other, f.HttpPort);
                        c.GetStream().Write(Encoding.ASCII.GetBytes("GET /x HTTP/1.1\r\n\r\n"), 0, 19);
                        Assert.Equal("", new StreamReader(c.GetStream()).ReadToEnd());
                    }
            }
            finally
            {
                s.vmParam.tcpFilter = false;
            }
        }

        [Fact]
        public void ControlCommandsGoToTheDriverOrAnswer503()
        {
            int e1 = s.getElObjectIndex(GalvaTecService.E1, "DRV1");
            GalvaTecService.Wait(() => s.findscClientPos("DRV1") < 0, 5);
            Assert.StartsWith("HTTP/1.1 503", Http(f.HttpPort, "cmdrelay?id=" + e1 + "&cmd=1&pass=pw"));
            using (SsClient drv = SsClient.Reg("DRV1"))
            {
                var cases = new[] {
                    new { q = "cmdguardon?id=" + e1 + "&bid=00112233445566", cmd = new[] { 5 }, d0 = new byte[] { 2 } },
                    new { q = "cmdguardoff?id=" + e1 + "&bid=00112233445566", cmd = new[] { 5 }, d0 = new byte[] { 3 } },
                    new { q = "cmdrelay?id=" + e1 + "&cmd=1", cmd = new[] { 0x04 }, d0 = new byte[] { 1 } },
                    new { q = "cmdalarmoff?id=" + e1, cmd = new[] { 0x32 }, d0 = new byte[] { 0 } },
                    new { q = "cmddirect?id=" + e1 + "&cmd=1", cmd = new[] { 0x15, 0x16 }, d0 = new byte[] { 1, 1 } },
                    new { q = "cmdmask?id=" + e1 + "&cmd=1", cmd = new[] { 0x2D }, d0 = new byte[] { 1 } } };
                foreach (var c in cases)
                {
                    Assert.StartsWith("HTTP/1.1 200", Http(f.HttpPort, c.q + "&pass=pw"));
                    for (int i = 0; i < c.cmd.Length; i++)
                    {
                        SsClient.Frame fr = drv.Receive();
                        Assert.Equal(new object[] { c.cmd[i], "SRVR", "DRV1", GalvaTecService.E1, c.d0[i] }, new object[] { fr.Cmd, fr.From, fr.To, fr.Equ, fr.Data[0] });
                    }
                }
            }
        }

        [Fact]
        public void KillClientSsOffOnAndDebug()
        {
            using (SsClient a = SsClient.Reg("TST8"))
            {
                Assert.StartsWith("HTTP/1.1 200", Http(f.HttpPort, "killclient?id=TST8&pass=pw"));
                Assert.True(a.Closed());
            }
            Assert.StartsWith("HTTP/1.1 500", Http(f.HttpPort, "killclient?id=TST8&pass=pw"));
            Assert.StartsWith("HTTP/1.1 200", Http(f.HttpPort, "ssoff?pass=pw"));
            Assert.True(GalvaTecService.Wait(() => !Svc.ssStarted, 5));
            Assert.StartsWith("HTTP/1.1 200", Http(f.HttpPort, "sson?pass=pw"));
            Assert.True(GalvaTecService.Wait(() => Svc.ssStarted, 5));
            using (SsClient.Reg("TST8")) { }
            Assert.StartsWith("HTTP/1.1 200", Http(f.HttpPort, "debugon?pass=pw"));
            Assert.True(Svc.enabledDebug);
            Assert.StartsWith("HTTP/1.1 200", Http(f.HttpPort, "debugoff?pass=pw"));
            Assert.False(Svc.enabledDebug);
        }

        [Fact]
        public void GetImageRelaysTheCameraSnapshot()
        {
            string img = Path.Combine(Path.GetTempPath(), "gt-cam-" + Guid.NewGuid().ToString("N") + ".jpg");
            byte[] data = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(img, data);
            Process cam = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(TestDb.Root, "stubs/CameraStub/bin/Debug/net48/CameraStub.exe") + "\" " + f.CameraPort + " \"" + img + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                Assert.Equal("listening", cam.StandardOutput.ReadLine());
                int id = s.getElObjectIndex("2300000100000000", "CAM1");
                using (TcpClient c = new TcpClient("127.0.0.1", f.HttpPort))
                {
                    string q = GalvaTec.classCryptKey.Encrypt("getimage?id=" + id + "&pass=pw&utc=" + DateTime.UtcNow.ToBinary(), "k1");
                    byte[] req = Encoding.ASCII.GetBytes("GET /" + q + " HTTP/1.1\r\n\r\n");
                    c.GetStream().Write(req, 0, req.Length);
                    MemoryStream ms = new MemoryStream();
                    c.GetStream().CopyTo(ms);
                    byte[] r = ms.ToArray();
                    string head = Encoding.ASCII.GetString(r, 0, r.Length - data.Length);
                    Assert.StartsWith("HTTP/1.1 200 OK\r\nContent-Type: image/jpeg\r\nContent-Length: 3000\r\n\r\n", head);
                    Assert.Equal(data, r.Skip(r.Length - data.Length));
                }
            }
            finally
            {
                cam.Kill();
                File.Delete(img);
            }
        }
    }

    // Service A (this process, MSS on, peer B) and service B (a second process started through csharp with its own
    // registry and ports, the key supplied by its own call, peer A).
    public class GalvaTecMssService : GalvaTecService
    {
        public Process B;

        protected override void Settings(GalvaTec.vmParam p)
        {
            p.UseMSS = true;
            GalvaTec.Global.profileSet("1", "127.0.0.1", (MssPort + 5).ToString());
        }

        public void StartB()
        {
            string script = Path.Combine(Path.GetTempPath(), "gt-mss-b-" + Guid.NewGuid().ToString("N") + ".cs");
            File.WriteAllText(script, @"using System.Reflection;
var p = new GalvaTec.vmParam(); p.loadParams();
p.dbPath = """ + Db + @"""; p.dbUser = ""SYSDBA""; p.dbPass = ""masterkey""; p.ssPort = " + (SsPort + 5) + "; p.httpPort = " + (HttpPort + 5) + "; p.mssPort = " + (MssPort + 5) + @";
p.UseMSS = true; p.BackupOn1 = false; p.BackupOn2 = false; p.saveParams();
GalvaTec.Global.profileSet(""1"", ""127.0.0.1"", """ + MssPort + @""");
var s = new GalvaTec.GalvaTec();
s.licSentinelKey = new GalvaTec.GalvaTec.sentinelKey { keyPresent = true, keyMode = 1, keyFilialNum = 1, keyADeviceCount = 1000, keyDDeviceCount = 10, keyKDeviceCount = 10, keyMask = 23 };
typeof(GalvaTec.GalvaTec).GetMethod(""OnStart"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(s, new object[] { new string[0] });
var mc = typeof(GalvaTec.GalvaTec).GetField(""myClass"", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
mc.GetType().GetMethod(""ChangeName"").Invoke(mc, new object[] { true });
System.Console.ReadLine();
");
            ProcessStartInfo si = new ProcessStartInfo("csharp", "-r:\"" + typeof(Svc).Assembly.Location + "\" \"" + script + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            si.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Path.GetTempPath(), "gt-mss-b-registry-" + Guid.NewGuid().ToString("N"));
            B = Process.Start(si);
        }

        public override void Dispose()
        {
            if (B != null && !B.HasExited) B.Kill();
            GalvaTec.Global.profileDel("1");
            base.Dispose();
        }
    }

    public class GalvaTecMssTests : IClassFixture<GalvaTecMssService>
    {
        readonly GalvaTecMssService f;

        public GalvaTecMssTests(GalvaTecMssService fixture)
        {
            f = fixture;
        }

        [Fact]
        public void FrameCrossesToTheOtherServerAndBack()
        {
            f.StartB();
            Assert.True(GalvaTecService.Wait(() => { try { return GalvaTecServersTests.Http(f.HttpPort + 5, "getstat", true, "").Contains("dbElObjectList.Count = 156"); } catch { return false; } }, 60));
            // A's own peer ping (every 60 s) may have run before B listened and marked B off
            Assert.True(GalvaTecService.Wait(() => { f.Service.mssPingOtherMSS(); return Svc.mssAddressesList[0].mssEnabled; }, 10));
            using (SsClient x = SsClient.Reg("MSA1"))
            using (SsClient y = SsClient.Reg("MSB1", 5, f.SsPort + 5))
            {
                x.Send(0x55, "MSA1", "MSB1", GalvaTecService.E1, 1, 2, 3);
                SsClient.Frame r = y.Receive(5000);
                Assert.Equal(new object[] { 0x55, "MSA1", "MSB1", GalvaTecService.E1 }, new object[] { r.Cmd, r.From, r.To, r.Equ });
                Assert.Equal(new byte[] { 1, 2, 3 }, r.Data);
                y.Send(0x56, "MSB1", "MSA1", GalvaTecService.E2, 4);
                SsClient.Frame back = x.Receive(5000);
                Assert.Equal(new object[] { 0x56, "MSB1", GalvaTecService.E2 }, new object[] { back.Cmd, back.From, back.Equ });
                x.Send(0x55, "MSA1", "NONE", GalvaTecService.E1, 1);
                Assert.True(GalvaTecService.Wait(() => GalvaTecTests.Log().Any(l => l.mess.Contains("[127.0.0.1:" + (f.MssPort + 5) + "] HTTP/1.1 404")), 5));
            }
        }
    }
}
