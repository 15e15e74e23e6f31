using System;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Data.Odbc;
using System.Net.Mail;
using Microsoft.Win32.SafeHandles;
using System.Security.Principal;
using FirebirdSql.Data.FirebirdClient;
using System.Net.Sockets;
using System.Globalization;



namespace RPM
{
    public partial class MainForm : Form
    {
        public void El_ThreadExecute(MainForm f, string ProfileName, AutoResetEvent ThreadStopEvent)
        {
            try
            {
                // A missing "Used" parameter makes this conversion throw, and the empty catch then
                // lets the thread run. Only a value that converts to false stops it. This return
                // comes before any connection is created, so the finally block further down never
                // runs for it.
                if (!Convert.ToBoolean(Global.Profiles_getParamValue(ProfileName, "Used")))
                {
                    return; // остановка потока если не Used в параметрах потока в реестре
                }
            }
            catch { }; // если в параметрах потока не указано поле Used(введено только в 7055) - игнорируем его состояние, что позволит работать соответственно с версиями потоков до 7055
            // временные константы 
            FbConnection firebirdConDest;   // DB local
            FbConnection firebirdConSrc;   // DB remote
            stZone[] vstZone;
            stElObject[] vstElObject;

            string filialCode_dest = "";
            string filialCode_src = "";
            string useREPLegost = "";
            int countRow = 0;
            int totalRow = 0;
            bool dbDestConStatus = false;
            bool dbSrcConStatus = false;
            bool iniStatus = false;
            string _rpl_flag = "1";
            bool _rpl_flagb = true;
            int SyncStepTime = 20;         //шаг выполнения синхронизации, мсек, рекомендуется 20-50 (1-1000+)            
            int UpdateLastTimeInt = -30;   //шаг выполнения Update для LastTime
            DateTime _LastTimeUpdateElObject = DateTime.Now.AddSeconds(0);
            DateTime _LastTimeUpdateZone = DateTime.Now.AddSeconds(0);
            DateTime _LastTimeReConnect = DateTime.Now.AddSeconds(0);
            // The worker thread takes the shared culture ci, so number and date conversions here
            // match the rest of the application rather than the thread default.
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            // OnlyPersData=1 limits replication to staff data. Equipment, sectors, zones, devices
            // and event logs are then skipped in the first sync and in every session.
            bool ch_RegOnlyPersData = false; if (Global.ReadFromReg("OnlyPersData", "0", "") == "1") ch_RegOnlyPersData = true;

            // установка временных параметров синхронизации из реестра
		    FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            cs.UserID = Global.ReadFromReg("dbUser", @"SYSDBA", "");
            // The local password is read through ReadPassFromReg, unlike the plain registry reads
            // around it; "masterkey" is used when no value is stored.
            cs.Password = Global.ReadPassFromReg("5", "masterkey");
            // The path falls back to the application path plus the database file name when dbPath
            // is absent from the registry.
            cs.Database = Global.ReadFromReg("dbPath", Global.ReadFromReg("777NA", "AppPath") + @"777NETA.FDB", "");

            // ConnectionTimeout is in seconds. A 2-second limit keeps a dead link from holding up
            // the 30-second reconnect check for long.
            cs.ConnectionTimeout = 2;
            cs.ServerType = FbServerType.Default;
            cs.ConnectionLifeTime = 0;
            cs.Dialect = 3;
            cs.Charset = "WIN1251";
            // Pooling is off, so Close really drops the server connection and the later Open makes
            // a fresh one. That is what the reconnect logic below relies on.
            cs.Pooling = false;
            cs.MinPoolSize = 0;
            cs.MaxPoolSize = 100;
            cs.PacketSize = 8192;
            firebirdConDest = new FbConnection(cs.ToString());

            // The remote side reads user, encrypted password and path from this thread's profile,
            // while the local side reads them from global registry settings. Each profile
            // therefore pulls from its own branch into the same local database.
            FbConnectionStringBuilder csSrc = new FbConnectionStringBuilder();
            csSrc.UserID = Global.Profiles_getParamValue(ProfileName, "dbUser");
            csSrc.Password = Global.Profiles_getCryptParamValue(ProfileName, "dbPass");
            csSrc.Database = Global.Profiles_getParamValue(ProfileName, "dbPath");
            csSrc.ConnectionTimeout = 2;
            csSrc.ServerType = FbServerType.Default;
            csSrc.ConnectionLifeTime = 0;
            csSrc.Dialect = 3;
            csSrc.Charset = "WIN1251";
            csSrc.Pooling = false;
            csSrc.MinPoolSize = 0;
            csSrc.MaxPoolSize = 100;
            csSrc.PacketSize = 8192;
            firebirdConSrc = new FbConnection(csSrc.ToString());

            try
            {
                firebirdConDest.Open();
                if (firebirdConDest.State == System.Data.ConnectionState.Open)
                { ToLog(RPM.Properties.Resources.DBConnected + " (" + firebirdConDest.DataSource + ":" + firebirdConDest.Database + ")", "WI"); dbDestConStatus = true; }
                firebirdConSrc.Open();
                if (firebirdConSrc.State == System.Data.ConnectionState.Open)
                { ToLog(RPM.Properties.Resources.DBConnected + " (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "WI"); dbSrcConStatus = true; }

                // Both flags are plain bools, so the non-short-circuit & gives the same result as
                // &&.
                if ((dbDestConStatus) & (dbSrcConStatus))
                {
                    // The local branch code is required. iniStatus becomes true only here, and the
                    // finally block checks it before marking zones and devices offline.
                    if (syncGetFilialCode(firebirdConDest, ref filialCode_dest))
                    { iniStatus = true; }
                    else { ToLog(RPM.Properties.Resources.FilialCodeError + " (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "E"); iniStatus = false; return; }
                    // Replication must be switched on in the local database ("1"). Any other
                    // value, or a failed read, ends the thread after logging.
                    if (syncGetUseRepl(firebirdConDest, ref useREPLegost)) { if (useREPLegost != "1") { ToLog(RPM.Properties.Resources.UseReplError + " [" + filialCode_dest + "] (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "E"); return; } }
                    else { ToLog(RPM.Properties.Resources.UseReplError + " [" + filialCode_dest + "] (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "E"); return; }
                    // The remote branch code names the change-flag column and is passed to every
                    // batched sync. Without it nothing can be matched, so the thread stops.
                    if (!syncGetFilialCode(firebirdConSrc, ref filialCode_src)) { ToLog(RPM.Properties.Resources.FilialCodeError + " (" + firebirdConSrc.DataSource + "::" + firebirdConSrc.Database + ")", "E"); return; }
                    ToLog(RPM.Properties.Resources.FirstSyncBeginning + " [" + filialCode_src + "] (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "I");
                    // The zone and device caches are loaded from the local database before any
                    // sync. They are later passed by ref to syncUpdatestZone and
                    // syncUpdatestElObject, which compare against and update them.
                    vstZone = new stZone[0]; syncInitstZone(firebirdConDest, filialCode_dest, ref vstZone);
                    vstElObject = new stElObject[0]; syncInitstElObject(firebirdConDest, filialCode_dest, ref vstElObject);
                    // These sync calls run once, only in the first sync, and are not repeated in
                    // the polling loop. Zones and devices are refreshed there through the cached
                    // arrays instead.
                    syncEquipment(firebirdConDest, firebirdConSrc, filialCode_dest);
                    syncObjects(firebirdConDest, firebirdConSrc, filialCode_dest, ch_RegOnlyPersData);
                    syncSector(firebirdConDest, firebirdConSrc, filialCode_dest, ch_RegOnlyPersData);
                    syncVpiu(firebirdConDest, firebirdConSrc, filialCode_dest);
                    syncVpiuInd(firebirdConDest, firebirdConSrc, filialCode_dest);
                    syncVpiuSysInd(firebirdConDest, firebirdConSrc, filialCode_dest);
                    syncVpiuStat(firebirdConDest, firebirdConSrc, filialCode_dest);
                    syncZone(firebirdConDest, firebirdConSrc, filialCode_dest, ch_RegOnlyPersData);
                    syncElObject(firebirdConDest, firebirdConSrc, filialCode_dest, ch_RegOnlyPersData);
                    syncZoneElObject(firebirdConDest, firebirdConSrc, filialCode_dest);
                    // Each batched sync is called until it reports 0 rows. Between batches the
                    // thread waits SyncStepTime (20 ms) on the stop event. For example, three
                    // batches of rows followed by an empty one make four calls and about 80 ms of
                    // waiting. If the stop event is set, the method returns at once and the
                    // finally block runs.
                    countRow = 1; while (countRow > 0) { countRow = syncFirm(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncDivision(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncDept(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncPost(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncPerson(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncKeys(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncPersonKeys(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncShablon(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncAccessLevel(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncAccessLevelZone(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncSchedule(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncVtScheduleIntervals(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncVtScheduleBody(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncVtScheduleCycle(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    countRow = 1; while (countRow > 0) { countRow = syncShablonZone(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; }
                    // Event logs are skipped when only staff data is replicated. totalRow follows
                    // the same run-until-zero rule as countRow.
                    if (!(ch_RegOnlyPersData)) { totalRow = 1; while (totalRow > 0) { totalRow = syncLocalElog(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return; } }
                       
                    ToLog(RPM.Properties.Resources.FirstSyncEnd + " [" + filialCode_src + "] (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "I");

                    // One session every 2 seconds. WaitOne returns true when the stop event is
                    // set, which ends the loop, and the finally block then marks equipment offline
                    // and closes both connections.
                    while (!(ThreadStopEvent.WaitOne(2000, false)))
                    {

                        // сессия синхронизации 
                        Global.DebugOut("==============================session=======================================");

                        // проверим есть ли желание реалиниситься
                        if (_LastTimeReConnect < DateTime.Now.AddSeconds(-30))
                        {

                            // проверим - работоспсобен ли firebirdConDest
                            if (!testDBConection(firebirdConDest))
                            {
                                // The same connection object is reused, so it is closed before
                                // being reopened.
                                firebirdConDest.Close();
                                // The error is logged only when the status changes from connected
                                // to failed. A link that stays down is not logged again every 30
                                // seconds, and the next successful Open logs the recovery.
                                try { firebirdConDest.Open(); if (firebirdConDest.State == System.Data.ConnectionState.Open) { ToLog(RPM.Properties.Resources.DBConnected + " (" + firebirdConDest.DataSource + ":" + firebirdConDest.Database + ")", "WI"); dbDestConStatus = true; } }
                                catch { if (dbDestConStatus) { dbDestConStatus = false; ToLog(RPM.Properties.Resources.DBConnectError + " (" + firebirdConDest.DataSource + ":" + firebirdConDest.Database + ")", "E"); } }
                            }
                            else // все работает 
                            { if (!dbDestConStatus) { ToLog(RPM.Properties.Resources.DBConnected + " (" + firebirdConDest.DataSource + ":" + firebirdConDest.Database + ")", "WI"); dbDestConStatus = true; } }

                            // проверим - работоспсобен ли firebirdConSrc
                            if (!testDBConection(firebirdConSrc))
                            {
                                firebirdConSrc.Close();
                                try { firebirdConSrc.Open(); if (firebirdConSrc.State == System.Data.ConnectionState.Open) { ToLog(RPM.Properties.Resources.DBConnected + " (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "WI"); dbSrcConStatus = true; } }
                                catch { if (dbSrcConStatus) { dbSrcConStatus = false; ToLog(RPM.Properties.Resources.DBConnectError + " (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "E"); } }
                            }
                            else // все работает 
                            { if (!dbSrcConStatus) { ToLog(RPM.Properties.Resources.DBConnected + " (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "WI"); dbSrcConStatus = true; } }

                            // The timestamp is updated whether or not reconnecting worked, so a
                            // failed link is retried 30 seconds later rather than every session.
                            _LastTimeReConnect = DateTime.Now;
                        }

                        // Nothing is synced while either database is marked down; the session only
                        // waits for the next reconnect check.
                        if ((dbDestConStatus) & (dbSrcConStatus))
                        {
                            //проверим есть ли желание синхронизироваться
                            getRplFlag(firebirdConDest, filialCode_src, ref _rpl_flag); //перепроверяем только если не было синхронизации или с прошлого раза были изменения
                            // Sync runs when the flag is "1", and once more on the first "0" that
                            // follows a "1". For example, flags 1, 0, 0 give sync, sync, skip. Any
                            // other value skips the tables.
                            if (_rpl_flag == "1" || (_rpl_flag == "0" & _rpl_flagb))
                            {
                                // Remembers whether this session saw changes. The flag is reset
                                // after the tables are synced, and the extra pass on "0" syncs
                                // once more after that reset.
                                if (_rpl_flag == "1") _rpl_flagb = true; else _rpl_flagb = false;

                                Global.DebugOut("==============================rplFlag=======================================");
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncFirm(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncDivision(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncDept(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncPost(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncPerson(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncKeys(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncPersonKeys(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                // Если в реестре задано OnlyPersData=1 (выставляется ch_RegOnlyPersData), синхронизируются только данные персонала
                                if (!(ch_RegOnlyPersData)) { syncUpdatestZone(firebirdConDest, firebirdConSrc, filialCode_dest, ref vstZone); syncUpdatestElObject(firebirdConDest, firebirdConSrc, filialCode_dest, ref vstElObject); }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncShablon(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncAccessLevel(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncAccessLevelZone(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncSchedule(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncVtScheduleIntervals(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncVtScheduleBody(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncVtScheduleCycle(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                countRow = 1; while (countRow > 0) {
                                    countRow = syncShablonZone(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                                    if (ThreadStopEvent.WaitOne(SyncStepTime, false)) return;
                                    // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                                    if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; }
                                    // выполним update поля time в таблице VTElObject, позволит оптимизировать список прибоов с постоянным обновлением в UI
                                    if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; }
                                }
                                // The flag is reset only after every table finished in this
                                // session. A stop during the batches returns before this point, so
                                // the flag stays set and those tables are synced again on the next
                                // run.
                                setRplFlagOff(firebirdConDest, filialCode_src); //сбрасываем признак изменения
                            }

                            // Outside the flag check, zone and device state, the 30-second
                            // timestamps and one batch of event logs are synced every session.
                            // That keeps live state and logs moving even when no staff data
                            // changed.
                            if (!(ch_RegOnlyPersData)) { syncUpdatestZone(firebirdConDest, firebirdConSrc, filialCode_dest, ref vstZone); syncUpdatestElObject(firebirdConDest, firebirdConSrc, filialCode_dest, ref vstElObject); if (_LastTimeUpdateZone < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateZone = DateTime.Now; } if (_LastTimeUpdateElObject < DateTime.Now.AddSeconds(UpdateLastTimeInt)) { syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 0); _LastTimeUpdateElObject = DateTime.Now; } syncLocalElog(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src); }
                            // syncReplDel runs every session once both links are up, whatever the
                            // change flag says.
                            syncReplDel(firebirdConDest, firebirdConSrc, filialCode_dest, filialCode_src);
                        }      
                    }
                }
            }
            catch (Exception e) { ToLog(RPM.Properties.Resources.ThreadError3 + ": " + e.Message, "E"); }
            finally
            {
                // The offline mark needs a live remote connection and a completed start-up.
                // iniStatus is false when the thread ended before the local branch code was read.
                if (dbSrcConStatus)
                {
                    if (iniStatus)
                    {
                        // Passing 1 instead of the 0 used while running marks the devices and
                        // zones of this branch offline in the remote database.
                        syncUpdateLastTimeElObject(firebirdConSrc, filialCode_dest, 1); // отметим поле time=-+1 состояние контроллера - off-line в таблице vtelobject
                        syncUpdateLastTimeZone(firebirdConSrc, filialCode_dest, 1); // выполним update поля time в таблице Vtzone, позволит оптимизировать список зон с постоянным обновлением в UI
                    }
                }
                // Logged on every exit path after the connections were created, including a stop
                // request or a failed first Open.
                ToLog(RPM.Properties.Resources.SyncThreadStatusStoped + " (" + firebirdConSrc.DataSource + ":" + firebirdConSrc.Database + ")", "i");
                // Only open connections are closed here; a connection that never opened is left as
                // it is.
                if (firebirdConDest.State == System.Data.ConnectionState.Open) firebirdConDest.Close();
                if (firebirdConSrc.State == System.Data.ConnectionState.Open) firebirdConSrc.Close();
            }
        }
        // сбросить флаг изменений в БД. true в случае удачи
        private bool setRplFlagOff(FbConnection fbcon, string filialCode_dest)
        {
            // Clears the change flag for one branch in the rpl_chk row named 'PERSON_KEYS'. The
            // branch code is concatenated into the column name, so it must be the code used for
            // getRplFlag. Returns false and logs a warning if the update fails.
            FbCommand cmd = null;
            try
            {
                cmd = new FbCommand(" update rpl_chk set rpl_chk.rpl_iu_f" + filialCode_dest + " = 0 " +
                                    "  where rpl_chk.rpl_chk_name = 'PERSON_KEYS' "
                                    , fbcon);
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                // A failed reset only leaves the flag at 1, and the next session syncs again, so
                // it is logged as a warning.
                ToLog("setRplFlag error: " + e.Message, "W");
                if (cmd != null) cmd.Dispose();
                return false;
            }
        }

        // проверить флаг изменений в БД. true в случае удачи, _flag = "1" необходимо проверить таблицы синхронизации, "0" нет необходимости в проверке, синхронизации
        private bool getRplFlag(FbConnection fbcon, string filialCode_dest, ref string _flag)
        {
            // Reads the change flag for one branch from the 'PERSON_KEYS' row of rpl_chk.
            FbCommand cmd = null;
            // The default is "1", so a missing row, a read error or a failed conversion all lead
            // to a sync rather than to skipping one.
            _flag = "1";
            try
            {
                cmd = new FbCommand(" select rpl_chk.rpl_iu_f" + filialCode_dest + " from rpl_chk " +
                                    "  where rpl_chk.rpl_chk_name = 'PERSON_KEYS' "
                                    , fbcon);
                FbDataReader r = cmd.ExecuteReader();
                try
                {
                    if (r.Read())
                    {
                        // The value is read as text and compared with "1" and "0" by the caller.
                        _flag = r.GetString(0);
                        return true; //END
                    }
                    else return false;
                }
                finally
                {
                    // The reader and command are released on both the found and not-found paths
                    // before the method returns.
                    r.Close();
                    r.Dispose();
                    if (cmd != null) cmd.Dispose();
                }
            }
            catch (Exception e)
            {
                ToLog("getRplFlag error: " + e.Message, "W");
                if (cmd != null) cmd.Dispose();
                return false;
            }
        }
    }
}
