/*
 * Declares the record types that the service's threads and database code pass around, and the
 * static state that every part of the partial GalvaTec service class shares. A scClient pairs a
 * TCP socket and its thread with a Firebird connection and a second thread, each side having its
 * own AutoResetEvent and ArrayList. ssMessage, ssBuff and ssdbMessage carry received bytes,
 * decoded fields and SQL text. The other classes and structs hold rows read from the database,
 * license key data and address lists. The static events, flags and timestamps exist once per
 * process and are seen by every thread.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using FirebirdSql.Data.FirebirdClient;
using System.Net.NetworkInformation;
using System.Management;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;


namespace GalvaTec
{
    public partial class GalvaTec : ServiceBase
    {
        private static byte[] KeyData = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// scClient is a struct, so assigning it or reading it out of a collection makes a copy.
        /// Its reference fields (socket, threads, events, lists, connection) still point at the
        /// same objects. Writes to value fields such as tcpInUse, tcpIsRegister or scisdbConnected
        /// on a copy do not reach the stored entry unless the copy is written back.
        /// </summary>
        public struct scClient
        {
            public int scid;
            public string tcpAddr;
            public string tcpPort;
            public bool tcpInUse;
            public DateTime tcpLastMessTime;
            public string tcpClientCode;
            public bool tcpIsRegister;
            public Socket scTcpClient;
            public Thread scThread;
            public AutoResetEvent scThreadStopEvent;
            /// <summary>
            /// ArrayList stores items as object, so each read must be cast back to the message type
            /// that was added.
            /// </summary>
            public ArrayList inscMessList;
            public bool scisdbConnected;
            public DateTime scdbTestLastTime;
            public DateTime scdbTestCatchtLastTime;
            public FbConnection scdbcon;
            public Thread scdbThread;
            public AutoResetEvent scdbThreadStopEvent;
            public ArrayList indbMessList;
        };
        /// <summary>
        /// Each of these events is created unsignaled, so WaitOne blocks until Set is called. An
        /// AutoResetEvent releases one waiter per Set and then resets, so a single Set never
        /// releases two waiting threads.
        /// </summary>
        private static AutoResetEvent httpThreadStopEvent = new AutoResetEvent(false);
        /// <summary>
        /// These fields are static, so one value is shared by every thread and by every GalvaTec
        /// instance in the process.
        /// </summary>
        public static bool ssStarted = false;
        private static AutoResetEvent ssThreadStopEvent = new AutoResetEvent(false);
        public static bool mssStarted = false;
        private static AutoResetEvent mssThreadStopEvent = new AutoResetEvent(false);
        public static bool enabledDebug = false;
        public static bool needDelArcJournalDays = true;
        /// <summary>
        /// These start at DateTime.MinValue, which compares earlier than any real time, so a check
        /// against today treats them as not yet run.
        /// </summary>
        public static DateTime backupTodayExec1 = DateTime.MinValue;
        public static DateTime backupTodayExec2 = DateTime.MinValue;
        public static string lastLogDBErrorMess = "";
        public static DateTime lastLogDBErrorTime = DateTime.MinValue;
        /// <summary>
        /// fbcon is created without a connection string and must be given one before it can be
        /// opened. isdbConnected starts false until code elsewhere sets it.
        /// </summary>
        public static FbConnection fbcon = new FbConnection();
        public static bool isdbConnected = false;
        private static AutoResetEvent dbThreadStopEvent = new AutoResetEvent(false);
        public static string dbBackupInProgressLog1 = "";
        public static string dbBackupInProgressLog2 = "";
        /// <summary>
        /// In a default ssMessage the byte arrays and strings are null and the lengths, command and
        /// answer are zero. recvBuffLen and DataLen are kept separately from the arrays, so the
        /// counted length can be smaller than the array's Length.
        /// </summary>
        public struct ssMessage
        {
            public int scid;
            public string scIPAddr;
            public string scIPPort;
            public byte[] recvBuff;
            public int recvBuffLen;
            public byte[] Data;
            public int DataLen;
            public DateTime recvMessTime;
            public string recvEquCode;
            public byte[] recvEquCodeAr;
            public string recvTcpCode;
            public byte[] recvTcpCodeAr;
            public string senderTcpCode;
            public byte[] senderTcpCodeAr;
            public string recvtcpAddr;
            public string recvtcpPort;
            public int command;
            public byte answer;
        };

        public struct ssBuff
        {
            public byte[] recvBuff;
            public int recvBuffLen;
        };

        public struct ssdbMessage
        {
            public int scid;
            public DateTime sccreateTime;
            public string scSQL;
        }

        private static AutoResetEvent licThreadStopEvent = new AutoResetEvent(false);
        /// <summary>
        /// The UInt16 fields hold 0 to 65535. A default sentinelKey has keyPresent false and every
        /// number zero.
        /// </summary>
        public struct sentinelKey
        {
            public bool keyPresent;
            public int keyMode;
            public UInt16 keyNumber;
            public UInt16 keyFilialNum;
            public UInt16 keyADeviceCount;
            public UInt16 keyDDeviceCount;
            public UInt16 keyKDeviceCount;
            public UInt16 keyMask;
            public UInt16 keyTvpB1;
            public UInt16 keyTvpB2;
            public UInt16 keyTvpB3;
            public string keyMemo;
        }

        public class syncDev
        {
            public string syncDevEquCode;
            public string syncDevTcpCode;
            public int syncDevObjectTypeNumCode;
        }

        /// <summary>
        /// syncdbChannel is a class, so a channel held in a list is shared by reference, and a
        /// change made through any reference is seen by all holders. syncDevList starts as a new
        /// empty list for each instance.
        /// </summary>
        public class syncdbChannel
        {
            public int scid;
            public bool syncisdbConnected;
            public DateTime syncdbTestLastTime;
            public DateTime syncdbTestCatchtLastTime;
            public FbConnection syncdbcon;
            public Thread syncdbThread;
            public AutoResetEvent syncdbThreadStopEvent;
            public List<syncDev> syncDevList = new List<syncDev>();
        };

        public struct tcpfilterAddresses
        {
            public string tcpfilterIP;
            public string tcpfilterComment;
        }

        public class dbElObject
        {
            public int id;
            public string elObjectID;
            public string elObjectName;
            public string elObjectTcpCode;
            public string elObjectEquCode;
            public int elObjectAddr;
            public int elObjectApbFl;
            public string elObjectTypeID;
            public int elObjectTypeNumCode;
            public string elObjectTypeName;
            public string elObjectTypeIsObj;
            public string elObjectSubTypeID;
            public int elObjectSubTypeNumCode;
            public string elObjectSubTypeName;
            public string elObjectStatusTypeID;
            public int elObjectStatusTypeStFlag;
            public string elObjectStatusTypeName;
            public int elObjectBlocked;
            public bool elObjectNeedSync;
            public string elObjectRefType;
            public string elObjectCamServerName;
            public string elObjectCamUrlName;
            public string elObjectCamAddr;
            public string elObjectCamThread;
            public string elObjectCamVideoSource;
            public string elObjectCamIP;
            public string elObjectCamPort;
            public string elObjectCamCh;
            public string elObjectCamUser;
            public string elObjectCamPwd;
        };

        public class dbElogType
        {
            public string elogTypeID;
            public string elogTypeName;
            public int elogTypeNumCode;
            public string elogTypeDo;
            public string elogTypeParentDo;
            public string elogTypeColor;
            public string elogTypeAlarm;
            public string elogTypeAlarmFl;
        }

        public struct LogData
        {
            public long id;
            public string parttype;
            public string messtype;
            public string channel;
            public DateTime messdt;
            public string mess;
        }

        /// <summary>
        /// Copying a velIndex copies the velChildsIndex array reference, so element writes are
        /// shared between copies while tempStatus, tempPriority and tempBlocked are not.
        /// </summary>
        public struct velIndex
        {
            public int vel_Index;
            public string velID;
            public string velEquCode;
            public string velTcpCode;
            public int velElobjChildsCount;
            public int velZoneChildsCount;
            public int tempStatus;
            public int tempPriority;
            public int tempBlocked;
            public int[] velChildsIndex;
        }

        public class dbStatusType
        {
            public string statusTypeID;
            public string statusObjectTypeID;
            public string statusTypeName;
            public int statusTypeStFlag;
        } 

        public struct dbSystemUsers
        {
            public string systemUsersName;
            public string systemUsersPass;
            public string systemUsersType;
        } 
        
        public struct mssAddresses
        {
            public string mssIP;
            public string mssPort;
            public bool mssEnabled;
        }
    }

}
