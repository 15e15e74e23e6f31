/*
 * Keeps the service's in-memory model of equipment objects and connects it to background workers.
 * startSyncDBChannels reads the branch's objects from Firebird, splits them into fixed-size
 * channels and starts one thread per channel. The status setters change entries in dbElObjectList
 * and raise elObjectNeedSync so a sync pass can write them out. procStatusElObject applies an
 * event's action code to an object, its children and its parent, using isChild and getParent. The
 * rest handles the registry-based IP filter, the log file with its capped in-memory copy, and a
 * TCP listener that gives each accepted client a slot in scClients with a socket thread and a
 * database thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.ServiceProcess;
using System.IO;
//
using System.Net;
using System.Net.Sockets;
//
using System.Management;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml.XPath;
// firebird
using FirebirdSql.Data.FirebirdClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalvaTec
{
    public partial class GalvaTec : System.ServiceProcess.ServiceBase
    {
        // ризделение устройств на каналы синхронизации и запуск каналов синхронизации
        public bool startSyncDBChannels()
        {
            // syncChannelCount is the number of devices per channel, not the number of channels;
            // channelCount is derived from it and deviceCount.
            int syncChannelCount = 0, deviceCount = 0, channelCount = 0, remainder = 0;
            // Any failure, including a divide by zero if getDevsInSyncChannel returns 0, lands in
            // the catch, is logged and makes the method return false.
            try
            {
                //
                if (fbcon.State == System.Data.ConnectionState.Open)
                {
                    // deviceCount is used only to size and log the channel plan; the reader loop
                    // below creates channels from the rows it actually reads.
                    deviceCount = syncGetDeviceCount();
                    toLog(Properties.Resources.Filled_syncChannels_all_devs + ": " + deviceCount.ToString(), "I", "ch", "-");
                    if (deviceCount <= 0)
                    {
                        // With no devices there is nothing to sync; this still counts as success,
                        // and syncdbChannelList is left as it was.
                        return true;
                    }
                    // Worked example: 25 devices with 10 per channel gives remainder 5, which
                    // becomes 1, so channelCount = 25 / 10 + 1 = 3.
                    syncChannelCount = getDevsInSyncChannel(deviceCount);
                    remainder = deviceCount % syncChannelCount;
                    if (remainder > 0)
                    {
                        // Any partial channel counts as one extra channel, whatever the size of
                        // the remainder, so this is a ceiling division.
                        remainder = 1;
                    }
                    // When deviceCount divides evenly, for example 20 devices at 10 per channel,
                    // the remainder stays 0 and channelCount is exactly 2.
                    channelCount = (deviceCount / syncChannelCount) + remainder;
                    // создаем список каналов
                    syncdbChannelList = new List<syncdbChannel>();
                    toLog(Properties.Resources.Filled_syncChannels_devsinSyncChannel + ": " + syncChannelCount.ToString(), "I", "ch", "");
                    toLog(Properties.Resources.Filled_syncChannels_count + ": " + channelCount.ToString(), "I", "ch", "");
                    // channelCount is at least 1 here, because deviceCount is positive. The guard
                    // only matters if the arithmetic above changes.
                    if (channelCount > 0)
                    {
                        // Both halves of the union keep el_object_id strictly between the branch
                        // code followed by twelve zeros and the next branch code followed by
                        // twelve zeros. For filialCode 7 that is 7000000000000 < id <
                        // 8000000000000. The first half takes non-deleted rows whose type has
                        // object_type_isobj = 1, excluding type 35. The second half adds type 43
                        // rows without the isobj condition.
                        FbCommand fbcmd = new FbCommand(
              @" select el_object.equipment_code, el_object.el_object_tcp_code, object_type.object_type_numcode 
                  from el_object, object_type
                  where el_object.object_type_id = object_type.object_type_id
                  and el_object.el_object_del_fl is null 
                  and object_type.object_type_isobj = 1
                  and el_object_id > " + filialCode.ToString() +
                @"000000000000
                  and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() +
                @"000000000000
                  and object_type.object_type_numcode not in (35)
              union all
              select el_object.equipment_code, el_object.el_object_tcp_code, object_type.object_type_numcode 
                  from el_object, object_type
                  where el_object.object_type_id = object_type.object_type_id
                  and el_object.el_object_del_fl is null 
                  and el_object_id > " + filialCode.ToString() +
                @"000000000000
                  and el_object_id < " + (Convert.ToUInt32(filialCode) + 1).ToString() +
                @"000000000000
                  and object_type.object_type_numcode in (43)", fbcon);
                        // The reader must be closed before the channel threads start. The finally
                        // below releases the reader and the command even if reading a row throws.
                        FbDataReader fbdr = fbcmd.ExecuteReader();
                        try
                        {
                            // The first channel is created before any row is read, so a query that
                            // returns no rows still leaves one empty channel, which is then
                            // started.
                            syncdbChannel sch = new syncdbChannel();
                            sch.scid = syncdbChannelList.Count();
                            syncdbChannelList.Add(sch);
                            while (fbdr.Read())
                            {
                                // A new channel is opened only when the current one is full. Every
                                // channel except the last holds exactly syncChannelCount devices,
                                // and scid equals the channel's position in the list.
                                if (sch.syncDevList.Count == syncChannelCount)
                                {
                                    sch = new syncdbChannel();
                                    sch.scid = syncdbChannelList.Count();
                                    syncdbChannelList.Add(sch);
                                }
                                syncDev sd = new syncDev();
                                sd.syncDevEquCode = fbdr[0].ToString();
                                sd.syncDevTcpCode = fbdr[1].ToString();
                                // The type code is parsed from its string form, so a null or
                                // non-numeric value throws and aborts the whole fill through the
                                // outer catch.
                                sd.syncDevObjectTypeNumCode = Convert.ToInt32(fbdr[2].ToString());
                                sch.syncDevList.Add(sd);
                            }
                        }
                        finally
                        {
                            fbdr.Close();
                            fbdr.Dispose();
                            fbcmd.Dispose();
                        }
                        // запускаем каналы
                        foreach (syncdbChannel synchCh in syncdbChannelList)
                        {
                            // Threads start only after the list is complete, so no channel thread
                            // runs while the reader is still filling channels.
                            addSyncDBChannel(synchCh);
                        }
                    }
                    // Returns true when the connection is open and filling succeeded, even if no
                    // rows matched.
                    return true;
                }
                else
                {
                    // A closed connection is not treated as an error: nothing is built and the
                    // caller still gets true.
                    return true;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, under part "ch" with no channel number.
                toLog(Properties.Resources.fillChannels_error + ": " + e.Message, "e", "ch", "");
                return false;
            }
        }


        // создание и старт потока для синхронизации конкретного канала
        public void addSyncDBChannel(syncdbChannel _ch)
        {
            // The stop event is created before the thread starts, so delSyncDBChannel can always
            // signal it once the thread exists.
            _ch.syncdbThreadStopEvent = new AutoResetEvent(false);
            // The lambda captures the parameter variable and passes it by reference. Because it is
            // captured, _ch is not reassigned after this point.
            _ch.syncdbThread = new Thread(() => syncChannelThreadExecute(ref _ch));
            _ch.syncdbThread.Start();
        }

        // остановка каналов синхронизации
        private void stopSyncDBChannels()
        {
            // If syncdbChannelList was never filled, the resulting exception is swallowed here,
            // and so is any exception from an individual stop.
            try
            {
                foreach (syncdbChannel ch in syncdbChannelList)
                {
                    // Channels whose thread was never created are skipped, because
                    // delSyncDBChannel would dereference a null thread.
                    if (ch.syncdbThread != null)
                    {
                        // Channels are stopped one at a time: each call waits for its thread to
                        // finish before the next channel is signalled.
                        delSyncDBChannel(ch);
                    }
                }
            }
            catch { }
            finally { }
        }

        // остановка конкретного канала
        public void delSyncDBChannel(syncdbChannel _ch)
        {
            // Signals the channel thread to stop, then blocks the caller until it has exited. If
            // the thread never waits on this event, Join does not return.
            _ch.syncdbThreadStopEvent.Set();
            _ch.syncdbThread.Join();
        }

        /// <summary>
        /// Returns 1 when the second code belongs under the first, 0 when it does not, and -1 if
        /// the comparison throws. Both codes need at least 16 characters, and both are compared as
        /// byte arrays from Global.EquCodeToBytesReverse, of which the first eight bytes are read.
        /// </summary>
        public int isChild(string _parentEquCode, string _childEquCode)
        {
            // Codes shorter than 16 characters are never treated as related; they get 0 without
            // conversion or logging.
            if (_parentEquCode.Length < 16) return 0;
            if (_childEquCode.Length < 16) return 0;
            try
            {
                byte[] bParent = Global.EquCodeToBytesReverse(_parentEquCode);
                byte[] bChild = Global.EquCodeToBytesReverse(_childEquCode);
                // A code whose first four bytes are all zero is treated as having no owner group,
                // so it is never related to anything.
                if (bParent[0] == 0 && bParent[1] == 0 && bParent[2] == 0 && bParent[3] == 0) return 0; // НУЛЕВОЙ родитель
                if (bChild[0] == 0 && bChild[1] == 0 && bChild[2] == 0 && bChild[3] == 0) return 0; // НУЛЕВОЙ потомок
                // A code is not its own child: an exact match on all eight bytes gives 0.
                if (bParent[0] == bChild[0] && bParent[1] == bChild[1] && bParent[2] == bChild[2] && bParent[3] == bChild[3] &&
                  bParent[4] == bChild[4] && bParent[5] == bChild[5] && bParent[6] == bChild[6] && bParent[7] == bChild[7]) return 0; // Родитель и потомок А1 == А2
                // Children must share the parent's first four bytes. Bytes 4 to 7 of the parent
                // then choose how much of the child must match.
                if (bParent[0] == bChild[0] && bParent[1] == bChild[1] && bParent[2] == bChild[2] && bParent[3] == bChild[3])
                {
                    // оборудование одного клиента
                    if (bParent[4] == 0 && bParent[5] == 0 && bParent[6] == 0 && bParent[7] == 0) return 1;
                    // The pattern of zero and non-zero parent bytes picks the rule. For example,
                    // parent bytes 4 to 7 of [5,0,0,9] make any child with byte 7 equal to 9 a
                    // child. [5,0,3,9] also requires byte 6 to match, and an all-non-zero parent
                    // requires all four bytes to match. Other patterns give 0.
                    if (bParent[4] != 0 && bParent[5] == 0 && bParent[6] == 0 && bParent[7] != 0)
                    { if (bChild[7] == bParent[7]) return 1; }
                    else if (bParent[4] != 0 && bParent[5] == 0 && bParent[6] != 0 && bParent[7] != 0)
                    { if (bChild[6] == bParent[6] && bChild[7] == bParent[7]) return 1; }
                    else if (bParent[4] != 0 && bParent[5] != 0 && bParent[6] != 0 && bParent[7] != 0)
                    { if (bChild[4] == bParent[4] && bChild[5] == bParent[5] && bChild[6] == bParent[6] && bChild[7] == bParent[7]) return 1; }
                    return 0;
                }
                return 0;
            }
            catch (Exception e)
            {
                // The error is logged and -1 returned; callers that test for == 1 treat that the
                // same as not a child.
                toLog(Properties.Resources.isChild_error + ": " + e.Message, "e", "pr", "");
                return -1;
            }
        }

        /// <summary>
        /// Keeps the first eight characters and pads with eight zeros, so "ABCDEF0112345678"
        /// becomes "ABCDEF0100000000". Codes shorter than eight characters throw.
        /// </summary>
        public string getParent(string _equCode)
        {
            return _equCode.Substring(0, 8) + "00000000";
        }

        // АПБ



        public bool isAntiPassBack(string _equ_code, string _tcp_code)
        {
            // An object is identified by the pair of equipment code and connection code; the first
            // match in the list wins.
            dbElObject el = dbElObjectList.FirstOrDefault(f => f.elObjectEquCode == _equ_code && f.elObjectTcpCode == _tcp_code);
            if (el != null)
            {
                // Only a positive flag counts; zero or a negative value means the anti-passback
                // feature is off.
                if (el.elObjectApbFl > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                // An unknown object is reported as not using anti-passback rather than as an
                // error.
                return false;
            }
        }

        /// <summary>
        /// Both overloads return the position of the first matching entry in dbElObjectList, or -1
        /// when there is none. The index is valid only until the list is rebuilt or reordered.
        /// </summary>
        public int getElObjectIndex(string _equ_code, string _tcp_code)
        {
            dbElObject _el = dbElObjectList.FirstOrDefault(f => f.elObjectEquCode == _equ_code && f.elObjectTcpCode == _tcp_code);
            if (_el != null)
            {
                return dbElObjectList.IndexOf(_el);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Looks up by the object ID string instead of the code pair.
        /// </summary>
        public int getElObjectIndex(string _id)
        {
            dbElObject _el = dbElObjectList.FirstOrDefault(f => f.elObjectID == _id);
            if (_el != null)
            {
                return dbElObjectList.IndexOf(_el);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Finds the status type defined for the given object type and numeric status flag. On a
        /// miss the two ref arguments keep whatever the caller passed in.
        /// </summary>
        public bool getStatusType(int _statusTypeStFlag, string _objectTypeId, ref string _statusTypeId, ref string _statusTypeName)
        {
            dbStatusType _st = dbStatusTypeList.FirstOrDefault(f => f.statusObjectTypeID == _objectTypeId && f.statusTypeStFlag == _statusTypeStFlag);
            if (_st != null)
            {
                _statusTypeId = _st.statusTypeID;
                _statusTypeName = _st.statusTypeName;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the action codes for an event type: what to do to the object itself and what to do
        /// to its parent. These are the strings that procStatusElObject switches on.
        /// </summary>
        public bool getElogTypeDo(int _elogTypeNumCode, ref string _elogTypeDo, ref string _elogTypeParentDo)
        {
            dbElogType _el = dbElogTypeList.FirstOrDefault(f => f.elogTypeNumCode == _elogTypeNumCode);
            if (_el != null)
            {
                _elogTypeDo = _el.elogTypeDo;
                _elogTypeParentDo = _el.elogTypeParentDo;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the object is unknown or its type has no status for the flag. It
        /// returns true when the status was changed or was already equal.
        /// </summary>
        public bool setElObjectStatus(string _equ_code, string _tcp_code, int _stFlag)
        {
            string stTypeID = "", stTypeName = "";
            dbElObject _el = dbElObjectList.FirstOrDefault(f => f.elObjectEquCode == _equ_code && f.elObjectTcpCode == _tcp_code);
            if (_el != null)
            {
                // When the flag is unchanged nothing is written and elObjectNeedSync is left as it
                // is, so repeated identical events do not cause extra syncs.
                if (_el.elObjectStatusTypeStFlag != _stFlag)
                {
                    if (getStatusType(_stFlag, _el.elObjectTypeID, ref stTypeID, ref stTypeName))
                    {
                        _el.elObjectStatusTypeID = stTypeID;
                        _el.elObjectStatusTypeName = stTypeName;
                        _el.elObjectStatusTypeStFlag = _stFlag;
                        // The three status fields and the sync flag are updated together, and only
                        // after a matching status type has been found, so a failed lookup leaves
                        // the object untouched.
                        _el.elObjectNeedSync = true; // на запись оборудования
                        return true;
                    }
                    else
                    {
                        toLog(Properties.Resources.StatusType_not_found + ": " + _el.elObjectTypeID + " - " + _stFlag.ToString(), "w", "pr", "");
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Changes the status only while the object is at flag 0 or 12. In any other state it
        /// returns true without changing anything, even if _stFlag differs.
        /// </summary>
        public bool setElObjectStatusWithCheck(string _equ_code, string _tcp_code, int _stFlag)
        {
            string stTypeID = "", stTypeName = "";
            dbElObject _el = dbElObjectList.FirstOrDefault(f => f.elObjectEquCode == _equ_code && f.elObjectTcpCode == _tcp_code);
            if (_el != null)
            {
                // The current flag is not compared with _stFlag here, so an object already at 0 or
                // 12 is rewritten even when the new flag is the same value.
                if ((_el.elObjectStatusTypeStFlag == 0 || _el.elObjectStatusTypeStFlag == 12))
                {
                    if (getStatusType(_stFlag, _el.elObjectTypeID, ref stTypeID, ref stTypeName))
                    {
                        _el.elObjectStatusTypeID = stTypeID;
                        _el.elObjectStatusTypeName = stTypeName;
                        _el.elObjectStatusTypeStFlag = _stFlag;
                        _el.elObjectNeedSync = true; // на запись оборудования
                        return true;
                    }
                    else
                    {
                        toLog(Properties.Resources.StatusType_not_found + ":: " + _el.elObjectTypeID + " - " + _stFlag.ToString(), "w", "pr", "");
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// Applies a status to every object under the given code on the same connection, using
        /// isChild to decide. Objects already at the flag are skipped, and a missing status type is
        /// logged per child without stopping the loop.
        /// </summary>
        public void setElObjectStatusChilds(string _equ_code, string _tcp_code, int _stFlag)
        {
            string stTypeID = "";
            string stTypeName = "";
            // турникеты и картоприемники пока исключаем
            if (_equ_code.Substring(8, 2) == "12" || _equ_code.Substring(8, 2) == "13" ||
                _equ_code.Substring(8, 2) == "14" || _equ_code.Substring(8, 2) == "0C" ||
                _equ_code.Substring(8, 2) == "1F" || _equ_code.Substring(8, 2) == "29")
            {
                // For these type codes in characters 8 and 9 of the equipment code, children are
                // left unchanged. A code shorter than ten characters makes Substring throw.
                return;
            }
            for (int i = 0; i < dbElObjectList.Count; i++)
            {
                // Only a result of exactly 1 from isChild counts; 0 and the error value -1 both
                // skip the object.
                if (dbElObjectList[i].elObjectTcpCode == _tcp_code && isChild(_equ_code, dbElObjectList[i].elObjectEquCode) == 1 &&
                  dbElObjectList[i].elObjectStatusTypeStFlag != _stFlag)
                {
                    if (getStatusType(_stFlag, dbElObjectList[i].elObjectTypeID, ref stTypeID, ref stTypeName))
                    {
                        dbElObjectList[i].elObjectStatusTypeID = stTypeID;
                        dbElObjectList[i].elObjectStatusTypeName = stTypeName;
                        dbElObjectList[i].elObjectStatusTypeStFlag = _stFlag;
                        dbElObjectList[i].elObjectNeedSync = true; // на запись оборудования
                    }
                    else
                    {
                        toLog(Properties.Resources.StatusType_not_found + "::: " + dbElObjectList[i].elObjectTypeID + " - " + _stFlag.ToString(), "w", "pr", "");
                    }
                }
            }
        }

        /// <summary>
        /// Like the children variant but for every object on the connection, with no code hierarchy
        /// check.
        /// </summary>
        public void setElObjectsStatus(string _tcp_code, int _stFlag)
        {
            string stTypeID = "", stTypeName = "";
            for (int i = 0; i < dbElObjectList.Count; i++)
            {
                if (dbElObjectList[i].elObjectTcpCode == _tcp_code &&
                  dbElObjectList[i].elObjectStatusTypeStFlag != _stFlag)
                {
                    if (getStatusType(_stFlag, dbElObjectList[i].elObjectTypeID, ref stTypeID, ref stTypeName))
                    {
                        dbElObjectList[i].elObjectStatusTypeID = stTypeID;
                        dbElObjectList[i].elObjectStatusTypeName = stTypeName;
                        dbElObjectList[i].elObjectStatusTypeStFlag = _stFlag;
                        dbElObjectList[i].elObjectNeedSync = true; // на запись оборудования
                    }
                    else
                    {
                        toLog("StatusType not found: " + dbElObjectList[i].elObjectTypeID + " - " + _stFlag.ToString(), "w", "pr", "");
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the object exists, whether or not the flag changed, and false when it
        /// does not exist. Only the first matching entry is updated.
        /// </summary>
        public bool setElObjectBlocked(string _equ_code, string _tcp_code, int _blockedFlag)
        {
            for (int i = 0; i < dbElObjectList.Count; i++)
            {
                if (dbElObjectList[i].elObjectEquCode == _equ_code && dbElObjectList[i].elObjectTcpCode == _tcp_code)
                {
                    if (dbElObjectList[i].elObjectBlocked != _blockedFlag)
                    {
                        dbElObjectList[i].elObjectBlocked = _blockedFlag;
                        // The sync flag is raised only on a real change, as with the status
                        // setters.
                        dbElObjectList[i].elObjectNeedSync = true;
                        return true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Updates the database first through the set_status_driver procedure on the client's own
        /// connection. Only if that call succeeds does it update the in-memory statuses of objects
        /// on the client's connection code. Unlike the other setters, elObjectNeedSync is not set.
        /// </summary>
        public void setElObjectsStatusWithDB(ref scClient _sc, int _stFlag)
        {
            string stTypeID = "", stTypeName = "";
            // Процедура на таблицу
            ssdbMessage sskd_mess = new ssdbMessage();
            sskd_mess.scid = _sc.scid;
            sskd_mess.sccreateTime = System.DateTime.Now;
            // Single quotes in the connection code are doubled so it stays a valid SQL string
            // literal; a null code becomes an empty literal.
            sskd_mess.scSQL = "execute procedure set_status_driver('" + (_sc.tcpClientCode ?? "").Replace("'", "''") + "'," + _stFlag.ToString() + ")";
            // If the client's database connection is not marked connected and open, nothing is
            // sent and memory is left unchanged.
            if (_sc.scisdbConnected && _sc.scdbcon.State == System.Data.ConnectionState.Open)
            {
                // The in-memory loop runs only when scrunSQL reports success, so memory does not
                // move ahead of the database on a failed call.
                if (scrunSQL(ref _sc, _sc.scid, sskd_mess, "1"))
                {
                    for (int i = 0; i < dbElObjectList.Count; i++)
                    {
                        if (dbElObjectList[i].elObjectTcpCode == _sc.tcpClientCode &&
                          dbElObjectList[i].elObjectStatusTypeStFlag != _stFlag)
                        {
                            if (getStatusType(_stFlag, dbElObjectList[i].elObjectTypeID, ref stTypeID, ref stTypeName))
                            {
                                dbElObjectList[i].elObjectStatusTypeID = stTypeID;
                                dbElObjectList[i].elObjectStatusTypeName = stTypeName;
                                dbElObjectList[i].elObjectStatusTypeStFlag = _stFlag;
                            }
                            else
                            {
                                toLog(Properties.Resources.StatusType_not_found + ":::: " + dbElObjectList[i].elObjectTypeID + " - " + _stFlag.ToString(), "w", "pr", "");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one event's action codes: _do to the object itself, then _parent_do to the
        /// object whose code getParent derives. The blocked flag is applied first and independently
        /// of both.
        /// </summary>
        public void procStatusElObject(int _scid, string _tcp_code, string _equ_code, string _do, string _parent_do, bool _issetblock, int _isblocked)
        {
            bool isOK = false;
            try
            {
                // The blocked flag is set even if the status part below fails or the action code
                // is unknown.
                if (_issetblock)
                {
                    setElObjectBlocked(_equ_code, _tcp_code, _isblocked);
                }
                switch (_do)
                {
                    case "":
                        // An empty action changes the status only from flag 0 or 12, and then
                        // always to 1.
                        isOK = setElObjectStatusWithCheck(_equ_code, _tcp_code, 1);
                        break;
                    case "0":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 0);
                        // For 0 and 1 the same flag also goes to every child on the connection,
                        // whether or not the object's own change succeeded.
                        setElObjectStatusChilds(_equ_code, _tcp_code, 0);
                        break;
                    case "1":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 1);
                        setElObjectStatusChilds(_equ_code, _tcp_code, 1);
                        break;
                    case "2":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 2);
                        break;
                    case "3":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 3);
                        break;
                    case "4":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 4);
                        break;
                    case "5":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 5);
                        break;
                    case "6":
                        // Action 6 sets flag 1 but, unlike action 1, does not touch children.
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 1);
                        break;
                    case "7":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 7);
                        break;
                    case "8":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 8);
                        break;
                    case "9":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 9);
                        break;
                    case "10":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 10);
                        break;
                    case "11":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 11);
                        break;
                    case "12":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 12);
                        break;
                    case "13":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 13);
                        break;
                    case "14":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 14);
                        break;
                    case "15":
                        isOK = setElObjectStatus(_equ_code, _tcp_code, 15);
                        break;
                    case "100":
                        // Action 100 and unknown actions set isOK, so the parent action below
                        // still runs for them.
                        isOK = true;
                        break;
                    default:
                        toLog(Properties.Resources.Unknown_do + " - " + _do, "", "pr", _scid.ToString());
                        isOK = true;
                        break;
                }
                // isOK is false when the object is unknown or has no matching status type, and the
                // parent is then left alone.
                if (isOK)
                {
                    switch (_parent_do)
                    {
                        case "":
                            break;
                        case "100":
                            break;
                        case "0":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 0);
                            break;
                        case "1":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 1);
                            break;
                        case "2":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 2);
                            break;
                        case "3":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 3);
                            break;
                        case "4":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 4);
                            break;
                        case "5":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 5);
                            break;
                        case "6":
                            // As for the object itself, parent action 6 is stored as flag 1.
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 1);
                            break;
                        case "7":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 7);
                            break;
                        case "8":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 8);
                            break;
                        case "9":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 9);
                            break;
                        case "10":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 10);
                            break;
                        case "11":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 11);
                            break;
                        case "12":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 12);
                            break;
                        case "13":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 13);
                            break;
                        case "14":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 14);
                            break;
                        case "15":
                            setElObjectStatus(getParent(_equ_code), _tcp_code, 15);
                            break;
                        default:
                            toLog(Properties.Resources.Unknown_parent_do + " - " + _parent_do, "", "pr", _scid.ToString());
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors such as a too-short equipment code in the child or parent step are logged
                // with the client's channel number and not rethrown.
                toLog(Properties.Resources.procStatusElObject_error + ": " + e.Message, "e", "pr", _scid.ToString());
            }
        }
        //

        // Фильтры
        public bool filltcpFilters()
        {
            string spIP, spComment;
            int scCont = 0;
            try
            {
                // CreateSubKey opens the key, creating it if it does not exist, so a missing key
                // yields an empty filter list instead of an error.
                RegistryKey regKey = Registry.LocalMachine.CreateSubKey("Software\\Drametix\\777NETA\\IXTALIA\\tcpFilters");
                scCont = Global.tcpFilterCount();
                // The array is sized from Global.tcpFilterCount before the subkeys are read. Slots
                // not filled below keep their default values.
                tcpfilterAddressesList = new tcpfilterAddresses[scCont];
                toLog(Properties.Resources.Filled_tcpFilter + ": " + scCont.ToString(), "I", "mn", "");
                if (scCont > 0)
                {
                    int i = 0;
                    // Subkeys with an empty IP are skipped and use no slot. If more subkeys have
                    // an IP than there are slots, the index overflows and the catch resets the
                    // list to empty.
                    foreach (string sN in regKey.GetSubKeyNames())
                    {
                        RegistryKey sk = regKey.OpenSubKey(sN);
                        spIP = (string)sk.GetValue("IP", "");
                        spComment = (string)sk.GetValue("Comment", "");
                        if (spIP != "")
                        {
                            tcpfilterAddressesList[i].tcpfilterIP = spIP;
                            tcpfilterAddressesList[i].tcpfilterComment = spComment;
                            i++;
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.Filled_tcpFilter_error + ": " + e.Message, "e", "mn", "");
                // After any failure the list is empty. While filtering is enabled, that makes
                // checktcpFilters reject every address except loopback.
                tcpfilterAddressesList = new tcpfilterAddresses[0];
                return false;
            }
        }

        /// <summary>
        /// When filtering is off every address is allowed. When it is on, loopback is always
        /// allowed, an empty list rejects everything else, and other addresses must match a stored
        /// IP exactly as a string.
        /// </summary>
        public bool checktcpFilters(string _ip)
        {
            try
            {
                if (vmParam.tcpFilter)
                {
                    // для тестового нормировщика
                    if (_ip == "127.0.0.1") return true;
                    if (tcpfilterAddressesList.Count() == 0)
                    {
                        //ничего не настроено
                        return false;
                    }
                    for (int i = 0; i < tcpfilterAddressesList.Count(); i++)
                    {
                        if (tcpfilterAddressesList[i].tcpfilterIP == _ip)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // An exception during the check rejects the connection.
                toLog("checktcpFilters error: " + e.Message, "e", "mn", "");
                return false;
            }
        }
        //


        public bool openLog()
        {
            // LogList is recreated on every open, so earlier in-memory entries are discarded even
            // if opening the file fails.
            LogList = new ArrayList();
            // The log sits next to the service assembly rather than in the working directory,
            // which for a Windows service is not the install folder.
            string fn = Path.GetDirectoryName(typeof(GalvaTec).Assembly.Location) + "\\GalvaTec.log";
            try
            {
                LogWriter = null;
                // The file is opened for append in UTF-8, and AutoFlush makes each line reach the
                // file as it is written.
                LogWriter = new StreamWriter(fn, true, Encoding.UTF8);
                LogWriter.AutoFlush = true;
                return true;
            }
            catch
            {
                LogWriter = null;
                return false;
            }
        }

        // лог
        public void toLog(string _mess, string _messType, string _partType, string _channel = "")
        {
            // With no open writer the message is dropped entirely, including from the in-memory
            // list.
            if (LogWriter == null) return;
            string mess = "";
            string messType = "", channelStr = "", partType = "";
            // Types are case-insensitive: "E" becomes e, "WI" and "p" become p, an empty type
            // becomes i, and anything else is stored as "?".
            messType = _messType.Trim().ToLower();
            switch (messType)
            {
                case "":
                    messType = "i";
                    break;
                case "i":
                    messType = "i";
                    break;
                case "wi":
                    messType = "p";
                    break;
                case "p":
                    messType = "p";
                    break;
                case "w":
                    messType = "w";
                    break;
                case "e":
                    messType = "e";
                    break;
                default:
                    messType = "?";
                    break;
            }

            try
            {
                // Only numeric channels are kept. Empty strings and values like "-" become "-",
                // and "05" is stored as "5".
                channelStr = Convert.ToInt32(_channel).ToString();
            }
            catch
            {
                channelStr = "-";
            }

            try
            {
                // The part tag is cut to its first two lowercase characters, so "ss" stays "ss"
                // and a shorter or null value becomes "??".
                partType = _partType.ToLower().Substring(0, 2);

            }
            catch
            {
                partType = "??";
            }

            mess = _mess;
            try
            {
                // The writer is locked so concurrent threads do not interleave lines. The line
                // format is [part][type][channel][local time] message.
                lock (LogWriter)
                {
                    LogWriter.WriteLine("[" + partType + "][" + messType + "][" + channelStr + "][" + System.DateTime.Now.ToString() + "] " + mess);
                }
                if (messType == "e")
                {
                    // The same error text is not sent to the database again within 20 seconds. The
                    // remembered text and time change when ToDBLog succeeds, so a failed database
                    // write is retried on the next identical error; ToDBLog remembers its own failure
                    // text before it logs it, so that line goes to the file only.
                    if (lastLogDBErrorTime.AddSeconds(20) < System.DateTime.Now) lastLogDBErrorMess = "";
                    if (lastLogDBErrorMess != mess && ToDBLog(ELOG_TYPE_SCS_LOG_ERROR, mess))
                    {
                        lastLogDBErrorMess = mess;
                        lastLogDBErrorTime = System.DateTime.Now;
                    }
                }
            }
            catch (Exception ex)
            {
                // When the write fails, the in-memory entry below records the failure text instead
                // of the original message.
                mess = "Log save error: " + ex.Message;
            }

            if (LogList != null)
            {
                // Each entry gets the next id. Once the list exceeds logListMaxRecs the oldest
                // entry is removed, so the list stays capped at that size.
                lock (LogList)
                {
                    logListID++;
                    LogData ld;
                    ld.id = logListID;
                    ld.messdt = System.DateTime.Now;
                    ld.mess = mess;
                    ld.messtype = messType;
                    ld.channel = channelStr;
                    ld.parttype = partType;

                    LogList.Add(ld);
                    if (LogList.Count > logListMaxRecs)
                    {
                        LogList.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Any exception, for example when the log was never opened and LogWriter is null, is
        /// swallowed.
        /// </summary>
        public void closeLog()
        {
            try
            {
                LogWriter.Close();
                LogWriter.Dispose();
                LogWriter = null;
            }
            catch { }
            finally { }
        }

        // Сервер сообщений

        public bool ssStart()
        {
            // Starts the listener only when no listener thread exists. The thread clears ssThread
            // itself on exit, so the server can be started again after a stop.
            try
            {
                if (ssThread == null)
                {
                    ssThread = new Thread(() => ssThreadExecute(vmParam.ssPort));
                    ssThread.Start();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally { }
        }

        /// <summary>
        /// Signals the listener to stop and waits for it. If no listener thread exists, the
        /// exception is swallowed.
        /// </summary>
        public void ssStop()
        {
            try
            {
                ssThreadStopEvent.Set();
                ssThread.Join();
            }
            catch { }
            finally { }
        }

        // Поток для приема новых клиентов (сам)
        public void ssThreadExecute(int _port)
        {
            // Runs on the listener thread until ssThreadStopEvent is signalled, then clears the
            // server state in the finally block.
            TcpListener TcpListener = null;
            DateTime checkTimeHack = DateTime.Now;
            string newHackKey = "";
            try
            {
                // The shared Culture is applied to this thread so messages and dates it formats
                // match the rest of the service.
                System.Threading.Thread.CurrentThread.CurrentCulture = Culture;
                System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
                TcpListener = new TcpListener(IPAddress.Any, _port);
                TcpListener.Start();
                ssStarted = true;
                ssPort = _port;
                toLog(Properties.Resources.SS_started_Port + " - " + _port.ToString(), "WI", "ss", "");
                // The wait doubles as a 100 ms poll interval. Pending is checked before accepting,
                // so the loop never blocks in Accept and still sees the stop signal.
                while (!ssThreadStopEvent.WaitOne(100, false))
                {
                    if (TcpListener.Pending())
                    {
                        addscClient(ref TcpListener);
                    }
                    // Client cleanup runs on every tick, whether or not a new client arrived.
                    killscClients(scAutoKillGlobal);
                    // нормировщик
                    if (checkTimeHack.AddMinutes(checkHackInterval) < System.DateTime.Now)
                    {
                        Global.CryptDataLICENSE((licSentinelKey.keyMask + licSentinelKey.keyADeviceCount +
                          licSentinelKey.keyDDeviceCount + licSentinelKey.keyKDeviceCount).ToString(), ref newHackKey);
                        _ = lickeyCRC.ToLower() != newHackKey.ToLower();
                        checkTimeHack = System.DateTime.Now;
                    }
                }
            }
            catch (Exception e)
            {
                toLog(Properties.Resources.SS_starting_error_Port + " - " + _port.ToString() + " error mess - " + e.Message, "e", "ss", "");
            }
            finally
            {
                // ssStarted, ssPort and ssThread are reset however the loop ends, whether by the
                // stop signal or by an error such as the port being in use.
                ssStarted = false;
                ssPort = 0;
                TcpListener.Stop();
                TcpListener = null;
                ssThread = null;
                toLog(Properties.Resources.SS_stoped, "WI", "ss", "");
            }
        }

        // Добавить клиента
        public int addscClient(ref TcpListener _TcpListener)
        {
            int scid;
            Socket socket;
            string ip = "";
            try
            {

                socket = _TcpListener.AcceptSocket();
                ip = (socket.RemoteEndPoint as IPEndPoint).Address.ToString();
                // The filter is applied after accept so the remote address is known; a rejected
                // socket is closed straight away.
                if (!checktcpFilters(ip))
                {
                    toLog(Properties.Resources.tcpFilter_Denied + " [" + ip + "]", "w", "ss", "");
                    socket.Close();
                    return -3; // нет доступа
                }
                scid = getscPos();
                if (scid >= 0)
                {
                    // The slot is fully initialised before its threads start, so both threads see
                    // a set socket, message lists and stop events.
                    scClients[scid].scid = scid;
                    scClients[scid].tcpInUse = true;
                    scClients[scid].tcpLastMessTime = DateTime.Now;
                    scClients[scid].scTcpClient = socket;
                    scClients[scid].inscMessList = new ArrayList();
                    scClients[scid].scThreadStopEvent = new AutoResetEvent(false);
                    scClients[scid].indbMessList = new ArrayList();
                    scClients[scid].scdbThreadStopEvent = new AutoResetEvent(false);
                    // Both threads receive a reference to the same array slot, so they share and
                    // update the slot itself rather than a copy.
                    scClients[scid].scThread = new Thread(() => scThreadExecute(ref scClients[scid]));
                    scClients[scid].scThread.Start();
                    scClients[scid].scdbThread = new Thread(() => scdbThreadExecute(ref scClients[scid]));
                    scClients[scid].scdbThread.Start();
                }
                else
                {
                    toLog(Properties.Resources.Client_not_created_Full, "E", "ss", "");
                    return -2; // нет макс. кол-во сессий
                }
                return 0;
            }
            catch
            {
                toLog(Properties.Resources.Client_not_created, "E", "ss", "");
                return -1;
            }
            finally { }
        }
        // Получить следующую позицию счетчика (свободную если это возможно)
        public int getscPos()
        {
            // Returns the lowest free slot index below scCount, or -1 when every slot is in use.
            for (int i = 0; i < scCount; i++)
            {
                if (!scClients[i].tcpInUse)
                {
                    return i;
                }
            }
            return -1;
        }
        // убить все клиенты сервера
        public void delscClients()
        {
            // Stops the socket thread of every busy slot and waits for it, one slot at a time,
            // then marks the slot free. Only scThread is signalled and joined here.
            for (int i = 0; i < scCount; i++)
            {
                if (scClients[i].tcpInUse)
                {
                    if (scClients[i].scThread != null)
                    {
                        scClients[i].scThreadStopEvent?.Set();
                        scClients[i].scThread?.Join();
                    }
                    scClients[i].tcpInUse = false;
                    toLog(Properties.Resources.scStopping, "", "ss", i.ToString());
                }
            }
        }

        // убить определ. сетевой клиент по его порядковому номеру _scp (мы работаем в потоке)
        public void delscClient(int _scp)
        {
            // Indexes at or above scCount are ignored.
            if (_scp >= scCount) return;
            if (scClients[_scp].tcpInUse)
            {
                if (scClients[_scp].scThread != null)
                {
                    // Signals and joins the slot's socket thread, then frees the slot for
                    // getscPos. A thread calling this on its own slot would block in Join.
                    scClients[_scp].scThreadStopEvent?.Set();
                    scClients[_scp].scThread?.Join();
                }
                scClients[_scp].tcpInUse = false;
                toLog(Properties.Resources.scStopping, "", "ss", _scp.ToString());
            }
        }
    }


}
