/*
 * Keeps the application settings in one private Prm instance and exposes each setting as a
 * bindable property that raises PropertyChanged when set. loadParams fills the settings. The
 * version strings come from a per-user registry subkey, the app path comes from the executable's
 * parent folder, and the Firebird path comes from HKLM. The rest come from an IXTALIA subkey under
 * HKLM\Software, and any value missing there is written back with its default. saveParams writes
 * the settings back to that same subkey. Three secrets are scrambled two ASCII characters at a
 * time by Code and stored as hex, and Decode reverses this on load. Setting a property changes
 * only memory until saveParams runs, and id, httpIP and the global values are never saved.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GalvaTec
{
    public class vmParam : INotifyPropertyChanged
    {
        /// <summary>
        /// Each property below reads and writes the matching field of Items and passes its own name
        /// to OnPropertyChanged. If a property is renamed, the string must be renamed with it or
        /// bindings stop refreshing.
        /// </summary>
        public int id
        {
            get => this.Items.id;
            set
            {
                this.Items.id = value;
                this.OnPropertyChanged("id");
            }
        }

        public string globalVersion
        {
            get => this.Items.globalVersion;
            set
            {
                this.Items.globalVersion = value;
                this.OnPropertyChanged("globalVersion");
            }
        }

        public string globalVersionDate
        {
            get => this.Items.globalVersionDate;
            set
            {
                this.Items.globalVersionDate = value;
                this.OnPropertyChanged("globalVersionDate");
            }
        }

        public string globalAppPath
        {
            get => this.Items.globalAppPath;
            set
            {
                this.Items.globalAppPath = value;
                this.OnPropertyChanged("globalAppPath");
            }
        }

        public string globalFireBirdPath
        {
            get => this.Items.globalFireBirdPath;
            set
            {
                this.Items.globalFireBirdPath = value;
                this.OnPropertyChanged("globalFireBirdPath");
            }
        }

        /// <summary>
        /// The registry value for this setting is named "tcpTimeout", with a lowercase o, in both
        /// saveParams and loadParams.
        /// </summary>
        public int tcpTimeOut
        {
            get => this.Items.tcpTimeOut;
            set
            {
                this.Items.tcpTimeOut = value;
                this.OnPropertyChanged("tcpTimeOut");
            }
        }

        /// <summary>
        /// Neither loadParams nor saveParams touches this value, so it lives only in memory.
        /// </summary>
        public string httpIP
        {
            get => this.Items.httpIP;
            set
            {
                this.Items.httpIP = value;
                this.OnPropertyChanged("httpIP");
            }
        }

        public int httpPort
        {
            get => this.Items.httpPort;
            set
            {
                this.Items.httpPort = value;
                this.OnPropertyChanged("httpPort");
            }
        }

        /// <summary>
        /// Holds plain text in memory, while the registry holds the hex string that CryptData
        /// produces from it.
        /// </summary>
        public string cryptKey
        {
            get => this.Items.cryptKey;
            set
            {
                this.Items.cryptKey = value;
                this.OnPropertyChanged("cryptKey");
            }
        }

        public string dbPass
        {
            get => this.Items.dbPass;
            set
            {
                this.Items.dbPass = value;
                this.OnPropertyChanged("dbPass");
            }
        }

        public string mtbHTTPPass
        {
            get => this.Items.mtbHTTPPass;
            set
            {
                this.Items.mtbHTTPPass = value;
                this.OnPropertyChanged("mtbHTTPPass");
            }
        }

        /// <summary>
        /// Persisted as "1" or "0" and defaults to on when the registry has no value for it.
        /// </summary>
        public bool httpCryptData
        {
            get => this.Items.httpCryptData;
            set
            {
                this.Items.httpCryptData = value;
                this.OnPropertyChanged("httpCryptData");
            }
        }

        public int devsinSyncChannel
        {
            get => this.Items.devsinSyncChannel;
            set
            {
                this.Items.devsinSyncChannel = value;
                this.OnPropertyChanged("devsinSyncChannel");
            }
        }

        public string dbUser
        {
            get => this.Items.dbUser;
            set
            {
                this.Items.dbUser = value;
                this.OnPropertyChanged("dbUser");
            }
        }

        public string dbPath
        {
            get => this.Items.dbPath;
            set
            {
                this.Items.dbPath = value;
                this.OnPropertyChanged("dbPath");
            }
        }

        public string Lang
        {
            get => this.Items.Lang;
            set
            {
                this.Items.Lang = value;
                this.OnPropertyChanged("Lang");
            }
        }

        public bool tcpFilter
        {
            get => this.Items.tcpFilter;
            set
            {
                this.Items.tcpFilter = value;
                this.OnPropertyChanged("tcpFilter");
            }
        }

        public int ssPort
        {
            get => this.Items.ssPort;
            set
            {
                this.Items.ssPort = value;
                this.OnPropertyChanged("ssPort");
            }
        }

        public bool UseMSS
        {
            get => this.Items.UseMSS;
            set
            {
                this.Items.UseMSS = value;
                this.OnPropertyChanged("UseMSS");
            }
        }

        public int mssPort
        {
            get => this.Items.mssPort;
            set
            {
                this.Items.mssPort = value;
                this.OnPropertyChanged("mssPort");
            }
        }

        /// <summary>
        /// Defaults to 365 on first load, and no range check is applied on set or load.
        /// </summary>
        public int DelArcJournalDays
        {
            get => this.Items.DelArcJournalDays;
            set
            {
                this.Items.DelArcJournalDays = value;
                this.OnPropertyChanged("DelArcJournalDays");
            }
        }

        public bool EnableDelArcJournalDays
        {
            get => this.Items.EnableDelArcJournalDays;
            set
            {
                this.Items.EnableDelArcJournalDays = value;
                this.OnPropertyChanged("EnableDelArcJournalDays");
            }
        }

        public string gbak
        {
            get => this.Items.gbak;
            set
            {
                this.Items.gbak = value;
                this.OnPropertyChanged("gbak");
            }
        }

        public string BackupFolder
        {
            get => this.Items.BackupFolder;
            set
            {
                this.Items.BackupFolder = value;
                this.OnPropertyChanged("BackupFolder");
            }
        }

        /// <summary>
        /// On first load BackupOn1 defaults to on and BackupOn2 defaults to off.
        /// </summary>
        public bool BackupOn1
        {
            get => this.Items.BackupOn1;
            set
            {
                this.Items.BackupOn1 = value;
                this.OnPropertyChanged("BackupOn1");
            }
        }

        public bool BackupOn2
        {
            get => this.Items.BackupOn2;
            set
            {
                this.Items.BackupOn2 = value;
                this.OnPropertyChanged("BackupOn2");
            }
        }

        /// <summary>
        /// Stored as given, with no check that it is a valid hour.
        /// </summary>
        public int BackupHour1
        {
            get => this.Items.BackupHour1;
            set
            {
                this.Items.BackupHour1 = value;
                this.OnPropertyChanged("BackupHour1");
            }
        }

        public int BackupHour2
        {
            get => this.Items.BackupHour2;
            set
            {
                this.Items.BackupHour2 = value;
                this.OnPropertyChanged("BackupHour2");
            }
        }

        public int BackupMin1
        {
            get => this.Items.BackupMin1;
            set
            {
                this.Items.BackupMin1 = value;
                this.OnPropertyChanged("BackupMin1");
            }
        }

        public int BackupMin2
        {
            get => this.Items.BackupMin2;
            set
            {
                this.Items.BackupMin2 = value;
                this.OnPropertyChanged("BackupMin2");
            }
        }

        /// <summary>
        /// Defaults to true when the registry value does not exist yet.
        /// </summary>
        public bool isFirstRunGuard
        {
            get => this.Items.isFirstRunGuard;
            set
            {
                this.Items.isFirstRunGuard = value;
                this.OnPropertyChanged("isFirstRunGuard");
            }
        }

        /// <summary>
        /// The single backing store shared by every property and by loadParams and saveParams.
        /// </summary>
        private Prm Items = new Prm();

        public bool saveParams()
        {
            // Shared by the three CryptData calls, and each call resets it to an empty string
            // before filling it. A null secret makes CryptData return false, so that registry
            // value is left as it was.
            string _InData = "";
            try
            {
                if (CryptData(Items.cryptKey, ref _InData))
                {
                    ixtaliaWriteToReg("cryptKey", _InData);
                }
                if (CryptData(Items.mtbHTTPPass, ref _InData))
                {
                    ixtaliaWriteToReg("mtbHTTPPass", _InData);
                }
                if (CryptData(Items.dbPass, ref _InData))
                {
                    ixtaliaWriteToReg("dbPass", _InData);
                }
                // Value names here must match the ones loadParams reads, or each load sees the
                // value as missing and rewrites its default.
                ixtaliaWriteToReg("tcpTimeout", Items.tcpTimeOut.ToString());
                ixtaliaWriteToReg("httpPort", Items.httpPort.ToString());
                ixtaliaWriteToReg("devsinSyncChannel", Items.devsinSyncChannel.ToString());
                ixtaliaWriteToReg("dbUser", Items.dbUser);
                ixtaliaWriteToReg("dbPath", Items.dbPath);
                ixtaliaWriteToReg("Lang", Items.Lang);
                ixtaliaWriteToReg("ssPort", Items.ssPort.ToString());
                ixtaliaWriteToReg("mssPort", Items.mssPort.ToString());
                ixtaliaWriteToReg("DelArcJournalDays", Items.DelArcJournalDays.ToString());
                ixtaliaWriteToReg("gbak", Items.gbak);
                ixtaliaWriteToReg("BackupHour1", Items.BackupHour1.ToString());
                ixtaliaWriteToReg("BackupHour2", Items.BackupHour2.ToString());
                ixtaliaWriteToReg("BackupMin1", Items.BackupMin1.ToString());
                ixtaliaWriteToReg("BackupMin2", Items.BackupMin2.ToString());
                ixtaliaWriteToReg("BackupFolder", Items.BackupFolder);
                // Booleans are written as "1" or "0". loadParams reverses this with ToByte and
                // then ToBoolean, so any nonzero byte string reads back as true.
                ixtaliaWriteToReg("httpCryptData", Convert.ToByte(Items.httpCryptData).ToString());
                ixtaliaWriteToReg("UseMSS", Convert.ToByte(Items.UseMSS).ToString());
                ixtaliaWriteToReg("EnableDelArcJournalDays", Convert.ToByte(Items.EnableDelArcJournalDays).ToString());
                ixtaliaWriteToReg("tcpFilter", Convert.ToByte(Items.tcpFilter).ToString());
                ixtaliaWriteToReg("BackupOn1", Convert.ToByte(Items.BackupOn1).ToString());
                ixtaliaWriteToReg("BackupOn2", Convert.ToByte(Items.BackupOn2).ToString());
                ixtaliaWriteToReg("isFirstRunGuard", Convert.ToByte(Items.isFirstRunGuard).ToString());
                return true;
            }
            catch
            {
                // Any exception, such as missing write access to HKLM, lands here. Values written
                // before the failure stay in the registry.
                return false;
            }
        }

        public bool loadParams()
        {
            try
            {
                // These two values come from a subkey of HKCU\Software that is opened for writing
                // and created if absent.
                Items.globalVersion = readGlobalParams("777NA", "Version");
                Items.globalVersionDate = readGlobalParams("777NA", "VersionDate");
                // Computed from the executable location rather than read from the registry.
                Items.globalAppPath = vmParam.ReadFromRegAppPath();
                Items.globalFireBirdPath = readFireBirdPathFromReg();
                // An empty result means the value is missing, and the property then keeps its
                // current value. _OutData is reset by DeCryptData on every call.
                string InData = ixtaliaReadFromReg("cryptKey", "");
                string _OutData = "";
                if (InData != "")
                {
                    DeCryptData(InData, ref _OutData);
                    Items.cryptKey = _OutData;
                }
                InData = ixtaliaReadFromReg("mtbHTTPPass", "");
                if (InData != "")
                {
                    DeCryptData(InData, ref _OutData);
                    Items.mtbHTTPPass = _OutData;
                }
                InData = ixtaliaReadFromReg("dbPass", "");
                if (InData != "")
                {
                    DeCryptData(InData, ref _OutData);
                    Items.dbPass = _OutData;
                }
                // The order matters because a non-numeric registry string throws here. loadParams
                // then returns false, and every setting after the failing one keeps its old value.
                Items.tcpTimeOut = Convert.ToInt32(ixtaliaReadFromReg("tcpTimeout", "2000"));
                Items.httpPort = Convert.ToInt32(ixtaliaReadFromReg("httpPort", "7777"));
                Items.devsinSyncChannel = Convert.ToInt32(ixtaliaReadFromReg("devsinSyncChannel", "0"));
                Items.dbUser = ixtaliaReadFromReg("dbUser", "SYSDBA");
                // Relies on globalAppPath already being set above and ending with a separator. For
                // example, "C:\App\" gives "C:\App\777NETA.FDB".
                Items.dbPath = ixtaliaReadFromReg("dbPath", Items.globalAppPath + "777NETA.FDB");
                Items.Lang = ixtaliaReadFromReg("Lang", "ru-RU");
                Items.ssPort = Convert.ToInt32(ixtaliaReadFromReg("ssPort", "1050"));
                Items.mssPort = Convert.ToInt32(ixtaliaReadFromReg("mssPort", "7780"));
                Items.DelArcJournalDays = Convert.ToInt32(ixtaliaReadFromReg("DelArcJournalDays", "365"));
                // The default is built by appending to globalFireBirdPath, so
                // readFireBirdPathFromReg must run first.
                Items.gbak = ixtaliaReadFromReg("gbak", Items.globalFireBirdPath + "bin\\gbak.exe");
                Items.BackupFolder = ixtaliaReadFromReg("BackupFolder", Items.globalAppPath + "\\Backup");
                Items.BackupHour1 = Convert.ToInt32(ixtaliaReadFromReg("BackupHour1", "0"));
                Items.BackupHour2 = Convert.ToInt32(ixtaliaReadFromReg("BackupHour2", "0"));
                Items.BackupMin1 = Convert.ToInt32(ixtaliaReadFromReg("BackupMin1", "0"));
                Items.BackupMin2 = Convert.ToInt32(ixtaliaReadFromReg("BackupMin2", "0"));
                // Convert.ToByte throws on anything that is not a number from 0 to 255, which
                // aborts the rest of the load.
                Items.httpCryptData = Convert.ToBoolean(Convert.ToByte(ixtaliaReadFromReg("httpCryptData", "1")));
                Items.EnableDelArcJournalDays = Convert.ToBoolean(Convert.ToByte(ixtaliaReadFromReg("EnableDelArcJournalDays", "1")));
                Items.tcpFilter = Convert.ToBoolean(Convert.ToByte(ixtaliaReadFromReg("tcpFilter", "0")));
                Items.UseMSS = Convert.ToBoolean(Convert.ToByte(ixtaliaReadFromReg("UseMSS", "0")));
                Items.BackupOn1 = Convert.ToBoolean(Convert.ToByte(ixtaliaReadFromReg("BackupOn1", "1")));
                Items.BackupOn2 = Convert.ToBoolean(Convert.ToByte(ixtaliaReadFromReg("BackupOn2", "0")));
                Items.isFirstRunGuard = Convert.ToBoolean(Convert.ToByte(ixtaliaReadFromReg("isFirstRunGuard", "1")));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string when the value is missing. When paramName is "AppPath" in any
        /// letter case, an empty result becomes "c:\" instead. The cast throws if the stored value
        /// is not a string.
        /// </summary>
        private static string readGlobalParams(string subKey, string paramName)
        {
            string _result = (string)Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey(subKey).GetValue(paramName, "");
            if (paramName.ToLower().Trim() == "apppath" && _result == "")
            {
                _result = "c:\\";
            }
            return _result;
        }

        /// <summary>
        /// Tries the WOW6432Node location first and falls back to the native location, returning an
        /// empty string if neither has a DefaultInstance value.
        /// </summary>
        private static string readFireBirdPathFromReg()
        {
            string _result = "";
            _result = readFromRegHKLM("DefaultInstance", "SOFTWARE\\Wow6432Node\\Firebird Project\\Firebird Server\\Instances");
            if (_result == "")
            {
                _result = readFromRegHKLM("DefaultInstance", "SOFTWARE\\Firebird Project\\Firebird Server\\Instances");
                return _result;
            }
            return _result;
        }

        /// <summary>
        /// CreateSubKey opens the key for writing and creates it if missing, so even a read needs
        /// write access to HKLM. A missing value yields an empty string.
        /// </summary>
        private static string readFromRegHKLM(string _paramName, string _paramPath)
        {
            RegistryKey regKey = Registry.LocalMachine;
            return (string)regKey.CreateSubKey(_paramPath).GetValue(_paramName, "");
        }

        /// <summary>
        /// Goes one folder up from the base directory and keeps the trailing separator. For
        /// example, "C:\App\bin\" becomes "C:\App\".
        /// </summary>
        private static string ReadFromRegAppPath()
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".." + Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Creates the nested subkey on first use and stores every value as a string, even numbers
        /// and flags.
        /// </summary>
        private static void ixtaliaWriteToReg(string paramName, string paramValue)
        {
            RegistryKey regKey = Registry.LocalMachine;
            using (RegistryKey software = regKey.OpenSubKey("Software", true))
            using (RegistryKey ixtalia = software.CreateSubKey("Drametix\\777NETA\\IXTALIA"))
                ixtalia.SetValue(paramName, paramValue);
        }

        /// <summary>
        /// Uses "param_not_found" as a sentinel, so a missing value is written with its default and
        /// that default is returned. The first load therefore fills the registry, and a stored
        /// string that equals the sentinel is treated as missing.
        /// </summary>
        private static string ixtaliaReadFromReg(string _paramName, string _defValue)
        {
            string _result = "";
            RegistryKey regKey = Registry.LocalMachine.CreateSubKey("Software\\Drametix\\777NETA\\IXTALIA");
            _result = (string)regKey.GetValue(_paramName, "param_not_found");
            if (_result == "param_not_found")
            {
                regKey.SetValue(_paramName, _defValue);
                regKey.Close();
                return _defValue;
            }
            regKey.Close();
            return _result;
        }

        /// <summary>
        /// Pads odd-length text with char 0x12 and packs each pair of characters into a 16-bit
        /// word, with the first character in the high byte. Each word is passed through Code and
        /// emitted as four uppercase hex digits. For example, "AB" becomes word 0x4142 before Code,
        /// and a 5-character secret yields 12 hex digits. Non-ASCII characters become '?' through
        /// Encoding.ASCII.
        /// </summary>
        private static bool CryptData(string InData, ref string OutData)
        {
            try
            {
                ushort _SourceData;
                ushort _CodeData;
                string _clrData = InData;
                OutData = "";
                if (_clrData.Length % 2 > 0)
                {
                    _clrData += "\x12";
                }
                for (int i = 0; i < _clrData.Length / 2; i++)
                {
                    _SourceData = Code((ushort)((Convert.ToUInt16(Encoding.ASCII.GetBytes(_clrData.Substring(i * 2, 1))[0]) << 8) + Convert.ToUInt16(Encoding.ASCII.GetBytes(_clrData.Substring(i * 2 + 1, 1))[0])));
                    _CodeData = _SourceData;
                    // High byte first, so DeCryptData can rebuild each word from consecutive byte
                    // pairs in the same order.
                    OutData += (((_CodeData & (ushort)65280) >> 8) & 255).ToString("X2");
                    OutData += (_CodeData & 255).ToString("X2");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parses hex pairs into bytes, rebuilds words from byte pairs, runs Decode and splits each
        /// word back into two characters. It then drops one trailing 0x12 pad character. An odd
        /// trailing hex digit or byte is ignored.
        /// </summary>
        private static bool DeCryptData(string InData, ref string OutData)
        {
            ushort _SourceData;
            string _sData;
            // Holds at most 2048 bytes. Longer input throws an index error, which the catch turns
            // into a false result.
            byte[] _ByteData = new byte[2048];
            byte[] _ByteDataNull = new byte[1];
            try
            {
                _sData = InData;
                int j = 0;
                OutData = "";
                for (int i = 0; i < _sData.Length / 2; i++)
                {
                    _ByteData[j] = byte.Parse(InData.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier);
                    j++;
                }
                for (int i = 0; i < j / 2; i++)
                {
                    _SourceData = Decode((ushort)((_ByteData[i * 2] << 8) + _ByteData[i * 2 + 1]));
                    _ByteDataNull[0] = (byte)((_SourceData & (ushort)65280) >> 8);
                    OutData += Encoding.ASCII.GetString(_ByteDataNull);
                    _ByteDataNull[0] = (byte)(_SourceData & 255);
                    OutData += Encoding.ASCII.GetString(_ByteDataNull);
                }
                // Empty input leaves OutData empty, so Substring(-1) throws and the method returns
                // false.
                if (OutData.Substring(OutData.Length - 1, 1) == '\x12'.ToString())
                {
                    OutData = OutData.Substring(0, OutData.Length - 1);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs 16 rounds. Each round XORs the value with the PassKeyData entry picked by bits 8 to
        /// 10, which gives index 0 to 7, and then rotates the value right by one bit.
        /// </summary>
        private static ushort Code(ushort AData)
        {
            ushort _i;
            ushort _Value = AData;
            for (int i = 0; i < 16; i++)
            {
                _Value ^= PassKeyData[_Value >> 8 & 7];
                // Moves bit 0 up to bit 15, so together with the shift below the value is rotated
                // rather than losing a bit.
                _i = (ushort)((_Value << 15) & 32768);
                _Value = (ushort)(_Value >> 1);
                _Value |= _i;
            }
            return _Value;
        }

        /// <summary>
        /// Undoes Code round by round: rotate left, then XOR with the same entry. The entries are
        /// bytes and change only the low 8 bits, so bits 8 to 10 still select the entry that Code
        /// used.
        /// </summary>
        private static ushort Decode(ushort AData)
        {
            ushort _i;
            ushort _Value = AData;
            for (int i = 0; i < 16; i++)
            {
                // Saves bit 15 so the left shift below wraps it into bit 0, the inverse of the
                // rotation in Code.
                _i = (ushort)(_Value >> 15 & 1);
                _Value <<= 1;
                _Value |= _i;
                _Value ^= PassKeyData[_Value >> 8 & 7];
            }
            return _Value;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the handler to a local first so that a subscriber removed between the null check
        /// and the call cannot cause a null invocation. The setters pass their names explicitly
        /// instead of relying on CallerMemberName.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// Eight entries, matching the three-bit index used in Code and Decode. Changing any entry
        /// makes previously saved secrets decode to different text.
        /// </summary>
        private static byte[] PassKeyData = new byte[]
        {
            0,
            0,
            0,
            0,
            0,
            0,
            0,
            0
        };
    }
}
