using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using Xunit;
using Svc = GalvaTec.GalvaTec;

namespace Tests
{
    // A running GalvaTec service on a fresh main database, behind the licence gate: the test supplies the key
    // fields itself and fires the licence event (no dongle is present here).
    public class GalvaTecService : IDisposable
    {
        public const string C = "0500000100000000", E1 = "0600000101000001", E2 = "0600000101000002", V = "2B00000100000000", Z = "050000010C000001";
        public readonly string Db, BackupFolder = "/tmp/suite-tests/gt-backup-" + Guid.NewGuid().ToString("N");
        public readonly Svc Service;
        // a port block of its own (test runs of other worktrees on this machine start the same service), below the
        // ephemeral ports (32768 and up) that outgoing connections take
        public readonly int SsPort, HttpPort, MssPort, CameraPort;
        public static Svc Current;
        public static GalvaTecService Fixture;

        public GalvaTecService()
        {
            SsPort = 20000 + new Random().Next(1200) * 10; HttpPort = SsPort + 1; MssPort = SsPort + 2; CameraPort = SsPort + 3;
            Fixture = this;
            Db = TestDb.Create("galvatec", "db/main.sql");
            Exec(@"insert into object_type values (1000000000001, 5, 'Прибор', 1, null);
                   insert into object_type values (1000000000043, 43, 'Виртуальный элемент', 0, null);
                   insert into object_type values (1000000000012, 12, 'Зона', 0, null);
                   insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id) values (1000000000001, 'Контроллер', 'DRV1', '" + C + @"', 1000000000001);
                   insert into object_type values (1000000000035, 35, 'Камера', 1, null);
                   insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id, el_object_apb_fl) values (1000000000002, 'Датчик 1', 'DRV1', '" + E1 + @"', 1000000000001, 1);
                   insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id, el_object_apb_fl) values (1000000000003, 'Датчик 2', 'DRV1', '" + E2 + @"', 1000000000001, 1);
                   insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id, el_object_cam_ip, el_object_cam_port, el_object_cam_url_name, el_object_cam_video_source) values (1000000000005, 'Камера 1', 'CAM1', '2300000100000000', 1000000000035, '127.0.0.1', '" + CameraPort + @"', 'srv', 'cam1');
                   insert into keys (keys_id, keys_bid) values (1000000000001, '00112233445566');
                   insert into el_object (el_object_id, el_object_name, el_object_tcp_code, equipment_code, object_type_id) values (1000000000004, 'Виртуальный', 'VRT1', '" + V + @"', 1000000000043);
                   insert into zone (zone_id, zone_name, zone_tcp_code, equipment_code, object_type_id) values (1000000000010, 'Зона 1', 'DRV1', '" + Z + @"', 1000000000012);
                   insert into vrt_el_object (el_object_parent_id, el_object_child_id) values (1000000000004, 1000000000002);
                   insert into vrt_el_object (el_object_parent_id, el_object_child_id) values (1000000000004, 1000000000003);
                   insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (1, 'Пожар', 1053);
                   insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (2, 'Блокировка', 1202);
                   insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (3, 'Ошибка службы', 1206);
                   insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (4, 'Проверка ключа', 1117);
                   insert into elog_type (elog_type_id, elog_type_name, elog_type_numcode) values (5, 'Проход', 1012)");
            Exec(string.Join(";", Enumerable.Range(1, 150).Select(i => "insert into zone (zone_id, zone_name, zone_tcp_code, equipment_code, object_type_id) values (" + (1000000001000 + i) + ", 'Зона " + i + "', 'DRV2', '07000001" + i.ToString("X8") + "', 1000000000012)")));
            foreach (long t in new long[] { 1000000000001, 1000000000043, 1000000000012, 1000000000035 })
                for (int f = 0; f < 16; f++)
                    Exec("insert into obj_status_type values (" + (t * 100 + f) + ", " + t + ", 'Состояние " + f + "', " + f + ", null)");
            for (int i = 1; i <= 6; i++)
                Exec("insert into local_elog (local_elog_id, local_elog_num, elog_insert_time, elog_send_time) values (" + (900 + i) + ", " + (900 + i) + ", current_timestamp - 400, current_timestamp - 400)");
            Exec("insert into local_elog (local_elog_id, local_elog_num, elog_insert_time, elog_send_time) values (999, 999, current_timestamp - 10, current_timestamp - 10)");
            // the journal refuses notes with 'refused', as a full or read-only database would (before the service's
            // procedures are compiled); the sequence ends the refusals, should the failure line be sent again
            Exec("create exception journal_refused 'refused';create sequence gen_journal_refused");
            TestDb.Scalar(Db, "create trigger local_elog_refuse for local_elog before insert as begin if (new.elog_note containing 'refused' and gen_id(gen_journal_refused, 1) <= 20) then exception journal_refused; end");

            DateTime now = DateTime.Now, next = now.AddMinutes(1);
            GalvaTec.vmParam p = new GalvaTec.vmParam();
            p.loadParams();
            p.dbPath = Db; p.dbUser = "SYSDBA"; p.dbPass = "masterkey";
            p.ssPort = SsPort; p.httpPort = HttpPort; p.mssPort = MssPort;
            p.gbak = "/usr/bin/gbak"; p.BackupFolder = BackupFolder;
            p.BackupOn1 = true; p.BackupHour1 = now.Hour; p.BackupMin1 = now.Minute;
            p.BackupOn2 = true; p.BackupHour2 = next.Hour; p.BackupMin2 = next.Minute;
            p.DelArcJournalDays = 365; p.EnableDelArcJournalDays = true;
            p.cryptKey = "k1"; p.mtbHTTPPass = "pw"; p.httpCryptData = true; p.tcpFilter = false; p.UseMSS = false;
            Settings(p);
            Assert.True(p.saveParams());

            FreshStopEvents();
            Svc.backupTodayExec1 = Svc.backupTodayExec2 = DateTime.MinValue;   // each slot runs once a day per process
            Service = new Svc();
            Current = Service;
            Service.licSentinelKey = Key(1000, 10, 10, 23);
            Ui.Call(Service, "OnStart", new object[] { new string[0] });
            object myClass = typeof(Svc).GetField("myClass", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Service);
            myClass.GetType().GetMethod("ChangeName").Invoke(myClass, new object[] { true });
            Assert.True(Wait(() => Svc.velIndexList.Length == 1, 20));
        }

        // the static stop events outlive a stop in this process (a stop with no thread leaves its event set, the db thread
        // even clears its own): fresh ones before each start
        public static void FreshStopEvents()
        {
            foreach (FieldInfo fi in typeof(Svc).GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(fi => fi.FieldType == typeof(AutoResetEvent)))
                fi.SetValue(null, new AutoResetEvent(false));
        }

        protected virtual void Settings(GalvaTec.vmParam p)
        {
        }

        public static Svc.sentinelKey Key(int a, int d, int k, int mask)
        {
            return new Svc.sentinelKey { keyPresent = true, keyMode = 1, keyNumber = 7, keyFilialNum = 1, keyADeviceCount = (ushort)a, keyDDeviceCount = (ushort)d, keyKDeviceCount = (ushort)k, keyMask = (ushort)mask, keyTvpB1 = 0x8001, keyTvpB2 = 0xC000, keyTvpB3 = 0x8000, keyMemo = "test" };
        }

        public static bool Wait(Func<bool> cond, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
                if (cond()) return true;
            return cond();
        }

        public void Exec(string sql)
        {
            using (FbConnection con = new FbConnection(TestDb.ConnectionString(Db)))
            {
                con.Open();
                foreach (string s in sql.Split(';'))
                    new FbCommand(s, con).ExecuteNonQuery();
            }
        }

        public long Count(string where)
        {
            return Convert.ToInt64(TestDb.Scalar(Db, "select count(*) from " + where));
        }

        public virtual void Dispose()
        {
            Ui.Call(Service, "OnStop", new object[0]);
        }
    }

    public class GalvaTecTests : IClassFixture<GalvaTecService>
    {
        readonly GalvaTecService f;
        readonly Svc s;

        public GalvaTecTests(GalvaTecService fixture)
        {
            f = fixture;
            s = fixture.Service;
        }

        [Fact]
        public void SettingsReloadAndDatabaseTestEvery20Seconds()
        {
            // saved by another process, as IXTALIAGuard does
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("csharp", "-r:\"" + typeof(Svc).Assembly.Location
                + "\" -e \"var p = new GalvaTec.vmParam(); if (p.loadParams()) { p.tcpTimeOut = 2500; p.saveParams(); }\"") { UseShellExecute = false }).WaitForExit();
            Assert.True(GalvaTecService.Wait(() => s.vmParam.tcpTimeOut == 2500, 25));
            Assert.True(Svc.isdbConnected);
        }

        [Fact]
        public void ReferenceDataAndElementsLoadBehindTheLicence()
        {
            Assert.Equal(f.Count("elog_type"), s.dbElogTypeList.Count);
            Assert.Equal(64, s.dbStatusTypeList.Count);
            Assert.Equal(156, s.dbElObjectList.Count);
            Assert.Equal(2, Svc.velIndexList[0].velChildsIndex.Length);
        }

        [Fact]
        public void VirtualElementTakesStatusAndBlockingOfItsChildren()
        {
            Assert.True(s.setElObjectStatus(GalvaTecService.E1, "DRV1", 8));
            Assert.True(s.setElObjectBlocked(GalvaTecService.E2, "DRV1", 1));
            Assert.True(GalvaTecService.Wait(() => f.Count("local_elog where elog_type_id = 1 and el_object_id = 1000000000004") == 1
                                               && f.Count("local_elog where elog_type_id = 2 and el_object_id = 1000000000004") == 1, 10));
            Assert.True(GalvaTecService.Wait(() => f.Count("el_object where el_object_id = 1000000000004 and obj_status_type_id = 100000000004308 and el_object_bloked = 1") == 1, 10));
        }

        [Fact]
        public void SyncChannelsWriteFlaggedChangesBack()
        {
            Assert.True(GalvaTecService.Wait(() => f.Count("el_object where obj_status_type_id is not null") == 4, 10));
            Assert.True(s.setElObjectStatus(GalvaTecService.E2, "DRV1", 2));
            Assert.True(s.setElObjectStatus(GalvaTecService.Z, "DRV1", 7));
            Assert.True(GalvaTecService.Wait(() => f.Count("el_object where el_object_id = 1000000000003 and obj_status_type_id = 100000000000102") == 1
                                               && f.Count("zone where obj_status_type_id = 100000000001207") == 1, 10));
        }

        [Fact]
        public void OldJournalRowsArePurged()
        {
            Assert.True(GalvaTecService.Wait(() => f.Count("local_elog where local_elog_id between 901 and 906") == 0, 15));
            Assert.Equal(1, f.Count("local_elog where local_elog_id = 999"));
        }

        [Fact]
        public void BackupSlotRunsGbakAndChecksItsLog()
        {
            Assert.True(GalvaTecService.Wait(() => Directory.Exists(f.BackupFolder) && Directory.GetFiles(f.BackupFolder, "777NA_BackUp_*.fbk").Length > 0, 90));
            Assert.True(GalvaTecService.Wait(() => Log().Any(l => l.mess.StartsWith("backup удачен")), 30));
        }

        [Fact]
        public void LogGoesToFileMemoryAndErrorsOnceToTheJournal()
        {
            s.toLog("Проверка ошибки", "e", "db");
            s.toLog("Проверка ошибки", "e", "db");
            Assert.Equal(1, f.Count("local_elog where elog_type_id = 3 and elog_note = 'Проверка ошибки' and local_elog_id > 1000000000000"));
            Assert.Contains(Log(), l => l.mess == "Проверка ошибки" && l.messtype == "e" && l.parttype == "db");
            string file = Path.Combine(Path.GetDirectoryName(typeof(Svc).Assembly.Location), "GalvaTec.log");
            Assert.Contains(File.ReadAllLines(file), l => l.StartsWith("[db][e][-][") && l.EndsWith("] Проверка ошибки"));
        }

        [Fact]
        public void AJournalThatRefusesWritesLeavesOneFailureLine()
        {
            string marker = Guid.NewGuid().ToString("N");
            s.toLog("refused " + marker, "e", "db", "");
            string file = Path.Combine(Path.GetDirectoryName(typeof(Svc).Assembly.Location), "GalvaTec.log");
            Assert.Single(File.ReadAllLines(file).SkipWhile(l => !l.EndsWith(marker)), l => l.StartsWith("[db][e]") && l.Contains("Ошибка записи архивного журнала"));
        }

        internal static Svc.LogData[] Log()
        {
            lock (Svc.LogList) return Svc.LogList.Cast<Svc.LogData>().ToArray();
        }
    }

    public class GalvaTecLicenceTests
    {
        [Theory]
        [InlineData(3, 1, 0, 23, 5, 0)]   // within the limits, kind 5 allowed by bit 4
        [InlineData(2, 1, 0, 23, 5, 2)]   // more devices than A
        [InlineData(3, 0, 0, 23, 5, 3)]   // more drivers than D
        [InlineData(3, 1, 0, 23, 4, 5)]   // kind 4 not in the mask
        public void CheckLicenceCountsAndMask(int a, int d, int k, int mask, int kind, int expected)
        {
            string db = TestDb.Create("galvatec-lic", "db/main.sql");
            using (FbConnection con = new FbConnection(TestDb.ConnectionString(db)))
            {
                con.Open();
                new FbCommand("insert into object_type values (1000000000001, 5, 'Прибор', 1, null)", con).ExecuteNonQuery();
                for (int i = 1; i <= 3; i++)
                    new FbCommand("insert into el_object (el_object_id, el_object_tcp_code, object_type_id) values (100000000000" + i + ", 'DRV1', 1000000000001)", con).ExecuteNonQuery();
                Svc svc = (Svc)FormatterServices.GetUninitializedObject(typeof(Svc));
                svc.vmParam = new GalvaTec.vmParam { dbPath = db, dbUser = "SYSDBA", dbPass = "masterkey" };
                using (con.BeginTransaction())   // the DB thread's work pending on the connection passed in
                    Assert.Equal(expected, svc.checkLicence(con, GalvaTecService.Key(a, d, k, mask), kind));
                con.Close();
                Assert.Equal(1, svc.checkLicence(con, GalvaTecService.Key(a, d, k, mask), kind));
            }
        }

        [Fact]
        public void WithoutAKeyNothingStarts()
        {
            Svc svc = new Svc();
            Ui.Call(svc, "OnStart", new object[] { new string[0] });
            try
            {
                Assert.True(GalvaTecService.Wait(() => GalvaTecTests.Log().Any(l => l.mess.StartsWith("Службой не обнаружен LK-ключ")), 10));
                Thread.Sleep(500);
                Assert.False(svc.licSentinelKey.keyPresent);
                Assert.Null(Svc.dbThread);
                Assert.Null(Svc.ssThread);
                Assert.Null(Svc.httpThread);
            }
            finally
            {
                Ui.Call(svc, "OnStop", new object[0]);
            }
        }
    }
}
