/*
 * Keeps small shared helpers: reading and writing profile and filter subkeys in the local-machine
 * registry, text-file search and replace, hex and byte conversions, a reversible 16-bit license
 * cipher, and WMI and network lookups that read hardware identifiers. Every member is static, and
 * no shared state changes at run time; the only fields are a hex digit table, a round count and an
 * 8-entry key table used by the cipher pair. The registry helpers for one list share a key path,
 * so the Set, Del, Count and Fill calls for that list all act on the same subkeys. List-view
 * column widths are stored per user under a key built from the application, its folder, the form
 * and the list.
 */
namespace GalvaTec
{
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Общие процедуры и конфигурация
    /// </summary>
    public class Global
    {

        /// <summary>
        /// Hex digit table indexed by a nibble value 0–15; BytesToHex picks two entries per byte.
        /// </summary>
        static readonly char[] _cs = new char[ ] {
            '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'
        };
        /// <summary>
        /// Number of rounds run by CodeLICENSE and DecodeLICENSE; both must use the same count for
        /// decoding to undo encoding.
        /// </summary>
        const int _hex = 16;
        /// <summary>
        /// Eight-entry table indexed by three bits of the working word in the cipher rounds; each
        /// entry is a byte, so XOR with it only changes the low byte.
        /// </summary>
        static byte[] PassKeyDataLICENSE = new byte[ ] { 0, 0, 0, 0, 0, 0, 0, 0 };

        /// <summary>
        /// Counts profile subkeys whose IP value is non-empty; subkeys with no IP are skipped, so
        /// the result can be lower than the number of subkeys profilesFill shows.
        /// </summary>
        public static int profileCount()
        {
            int _ret = 0;

            // CreateSubKey opens the key, or creates it when missing, so the loop sees an empty
            // key rather than null on a fresh machine; an exception from this call is outside the
            // try and reaches the caller.
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( "Software\\Drametix\\777NETA\\IXTALIA\\Profiles" );
            try
            {
                // A missing subkey or a value that is not a string throws inside the loop; the
                // catch then returns the count reached so far instead of failing.
                foreach( string m in rk.GetSubKeyNames() )
                {
                    RegistryKey rk1 = rk.OpenSubKey( m );
                    string _ip = (string)rk1.GetValue( "IP", "" );
                    string _port = (string)rk1.GetValue( "Port", "" );
                    if( _ip != "" )
                        _ret++;
                }
                return ( _ret );
            }
            catch
            {
                return ( _ret );
            }
        }
        /// <summary>
        /// Creates the numbered subkey if needed and overwrites both values as strings; an existing
        /// profile with the same number is replaced.
        /// </summary>
        public static void profileSet(string _num, string _ip, string _port)
        {
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Drametix\\777NETA\\IXTALIA\\Profiles\\" + _num);
            rk.SetValue("IP", _ip);
            rk.SetValue("Port", _port);

        }
        public static void profileDel(string _num)
        {
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Drametix\\777NETA\\IXTALIA\\Profiles");
            // With throwOnMissingSubKey false, deleting a number that does not exist does nothing;
            // a subkey that has its own subkeys still throws.
            rk.DeleteSubKey(_num, false);
        }

        /// <summary>
        /// Same counting rule as profileCount, applied to the filter list: only subkeys with a
        /// non-empty IP count, and errors return the partial count.
        /// </summary>
        public static int tcpFilterCount()
        {
            int _ret = 0;

            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Drametix\\777NETA\\IXTALIA\\tcpFilters");
            try
            {
                foreach (string m in rk.GetSubKeyNames())
                {
                    RegistryKey rk1 = rk.OpenSubKey(m);
                    string _ip = (string)rk1.GetValue("IP", "");
                    string _comment = (string)rk1.GetValue("Comment", "");
                    if (_ip != "")
                        _ret++;
                }
                return (_ret);
            }
            catch
            {
                return (_ret);
            }
        }
        /// <summary>
        /// Writes IP and Comment for one filter number, creating or replacing its subkey.
        /// </summary>
        public static void tcpFilterSet(string _num, string _ip, string _comment)
        {
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Drametix\\777NETA\\IXTALIA\\tcpFilters\\" + _num);
            rk.SetValue("IP", _ip);
            rk.SetValue("Comment", _comment);

        }
        /// <summary>
        /// Removes one filter subkey; a missing number is ignored.
        /// </summary>
        public static void tcpFilterDel(string _num)
        {
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Drametix\\777NETA\\IXTALIA\\tcpFilters");
            rk.DeleteSubKey(_num, false);
        }

        //------------------------------------------
        /// <summary>
        /// проверяет, содержитя ли в текстовом файле строка
        /// </summary>
        public static int findTextInFile(string _fileName, string _searchString, Encoding _encoding)
        {
            // Returns 1 when some line contains the search text, 0 when none does and -1 on any
            // exception such as a missing file or a null search string.
            StreamReader sr = null;
            string _path=_fileName;
            
            try
            {
                sr = new StreamReader( _path, _encoding );
                while( !sr.EndOfStream )
                {
                    string _str = sr.ReadLine();
                    // The match is per line, so text that spans a line break is never found; an
                    // empty search string matches the first line, yet an empty file still returns
                    // 0.
                    if( _str.Contains( _searchString ) )
                        return ( 1 );
                }
                return ( 0 );
            }
            catch
            {
                return ( -1 );
            }
            finally
            {
                // Runs on every return path, including the early return on a match, so the file
                // handle is released either way.
                if( sr != null )
                {
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                }
                
            }
        }

        public static void debugPrint( string _mess )
        {
            try
            {
            }
            catch
            {
            }
        }
        //------------------------------------------
        public static string procString(string _mess)
        {
            string ret="";
            // Builds a copy with each single quote replaced by a double quote, e.g. it's becomes
            // it"s; a null input throws.
            for (int i=0; i<_mess.Length;i++)
            {
                if (Convert.ToString(_mess[i])=="'")
                {
                    ret+="\"";
                }
                else
                {
                    ret+=_mess[i]; 
                }
            }
            return (ret);
        }
        /// <summary>
        /// Преобразует строку в массив байтов
        /// </summary>
        public static byte[] StringToBytes(string Data)
        {
            byte[] bytes;
            // ASCII encoding turns any character above 0x7F into '?', so non-Latin text does not
            // round-trip through BytestoString.
            bytes = Encoding.ASCII.GetBytes(Data);
            return bytes;
        }
        //------------------------------------------
        public static string BytestoString(byte[] Data)
        {
            // Bytes above 0x7F decode to '?'.
            return System.Text.Encoding.ASCII.GetString(Data);
        }
        //------------------------------------------
        public static string BytesToHex(byte[] from, int Len, string _sep)
        {
            string ret = "";
            int _prulen = 0;

            // A Len of zero or less means the whole array; a Len larger than the array throws
            // IndexOutOfRangeException.
            if (Len <= 0) _prulen = from.Length;
            else _prulen = Len;

            for (int i = 0; i < _prulen; i++)
            {
                int v = from[i];
                // High nibble first, then low nibble: 0x1F gives "1" then "F".
                ret += _cs[v >> 4].ToString();
                ret += _cs[v & 0xf].ToString();
                // The separator follows every byte, including the last: {0x1F, 0xA0} with " "
                // gives "1F A0 ".
                ret += _sep;
            }
            return ret;
        }
        //------------------------------------------
        /// <summary>
        /// Compares two byte arrays.
        /// </summary>
		/// <returns>true if arays the same.</returns>
        public static bool CompareArrays(byte[] ar1, byte[] ar2)
		{
			// Arrays of different length are unequal without a byte check; a null argument throws.
			if (ar1.Length != ar2.Length)
			{
				return false;
			}
			for (int i = 0; i < ar1.Length; i++)
				if (ar1[i] != ar2[i])
					return false;
			return true;
		}

        //------------------------------------------
        public static byte[] EquCodeToBytes(string fromStr)
        {
            byte[] ret = new byte[8];

            UInt64 hexValue = 0;
            // Parses the text as one hex number, without a 0x prefix; more than 16 digits or a
            // non-hex character throws, and nothing here catches it.
            hexValue = UInt64.Parse(fromStr, System.Globalization.NumberStyles.AllowHexSpecifier);
            // Least significant byte goes first: "0102" gives ret[0]=0x02, ret[1]=0x01 and zeros
            // after, the layout BytesToEquCode reads back.
            ret[0] = (byte)(hexValue & 0x00000000000000FF);
            ret[1] = (byte)((hexValue & 0x000000000000FF00) >> 8);
            ret[2] = (byte)((hexValue & 0x0000000000FF0000) >> 16);
            ret[3] = (byte)((hexValue & 0x00000000FF000000) >> 24);
            ret[4] = (byte)((hexValue & 0x000000FF00000000) >> 32);
            ret[5] = (byte)((hexValue & 0x0000FF0000000000) >> 40);
            ret[6] = (byte)((hexValue & 0x00FF000000000000) >> 48);
            ret[7] = (byte)((hexValue & 0xFF00000000000000) >> 56);

            return (ret);
        }
        //------------------------------------------
        public static string BytesToEquCode(byte[] fromBytes)
        {
            string ret = "";
            // Walks from the last byte down to the first, two uppercase digits each, so an 8-byte
            // array from EquCodeToBytes("0102") gives "0000000000000102".
            for (int i = fromBytes.Length - 1; i >= 0; i--)
                ret += fromBytes[i].ToString("X2");
            return (ret);
        }
        //------------------------------------------
        public static byte[] EquCodeToBytesReverse(string fromStr)
        {
            byte[] ret = new byte[8];

            UInt64 hexValue = 0;
            hexValue = UInt64.Parse(fromStr, System.Globalization.NumberStyles.AllowHexSpecifier);
            // Most significant byte goes first: "0102" gives ret[6]=0x01, ret[7]=0x02 with indices
            // 0–5 zero; short codes are right-aligned.
            ret[7] = (byte)(hexValue & 0x00000000000000FF);
            ret[6] = (byte)((hexValue & 0x000000000000FF00) >> 8);
            ret[5] = (byte)((hexValue & 0x0000000000FF0000) >> 16);
            ret[4] = (byte)((hexValue & 0x00000000FF000000) >> 24);
            ret[3] = (byte)((hexValue & 0x000000FF00000000) >> 32);
            ret[2] = (byte)((hexValue & 0x0000FF0000000000) >> 40);
            ret[1] = (byte)((hexValue & 0x00FF000000000000) >> 48);
            ret[0] = (byte)((hexValue & 0xFF00000000000000) >> 56);

            return (ret);
        }
        //------------------------------------------
        public static bool CryptDataLICENSE(string InData, ref string OutData)
        {
            // Any exception, such as a null input, makes the method return false with OutData
            // possibly partly built.
            try
            {
                string __str;
                UInt16 __byte;

                string InDataStr = InData;

                // An odd-length input gets one 0x12 character appended so the characters pair up
                // into 16-bit words; DeCryptDataLICENSE strips it back off.
                OutData = "";

                // добить до четного
                if (InDataStr.Length % 2 > 0)
                    InDataStr += (char)0x12;

                for (int i = 0; i < InDataStr.Length / 2; i++)
                {
                    // Each pair becomes one word with the first character as the high byte: "AB"
                    // gives 0x4142 before encoding; non-ASCII characters enter as '?'.
                    __byte = CodeLICENSE((UInt16)((Convert.ToUInt16(Encoding.ASCII.GetBytes(InDataStr.Substring(i * 2, 1))[0]) << 8) + Convert.ToUInt16(Encoding.ASCII.GetBytes(InDataStr.Substring(i * 2 + 1, 1))[0])));

                    // Every word is written as four uppercase hex digits, high byte first, so
                    // "ABC" (padded to four characters) yields eight hex digits.
                    __str = ((__byte & 0xFF00) >> 8).ToString("X2");
                    OutData += __str;

                    __str = ((__byte & 0x00FF)).ToString("X2");
                    OutData += __str;
                }
                return (true);
            }
            catch
            {
                return (false);
            }

        }
        //------------------------------------------
        public static bool DeCryptDataLICENSE(string InData, ref string OutData)
        {
            try
            {
                UInt16 __byte;
                string InDataStr = InData;
                // Room for 2048 parsed bytes; longer input overruns the buffer, the exception is
                // caught and the method returns false.
                byte[] databyte = new byte[2048];
                byte[] __inbyte = new byte[1];
                int j = 0;
                OutData = "";

                // Reads the hex text two digits at a time; a trailing odd digit is ignored.
                for (int i = 0; i < InDataStr.Length / 2; i++)
                {
                    databyte[j] = byte.Parse(InData.Substring(i * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    j++;
                }

                // Bytes are paired back into words high byte first, matching the encoder; a
                // leftover single byte is ignored.
                for (int i = 0; i < j / 2; i++)
                {
                    __byte = DecodeLICENSE((UInt16)((databyte[i * 2] << 8) + databyte[i * 2 + 1]));
                    __inbyte[0] = (byte)((__byte & 0xFF00) >> 8);

                    OutData += Encoding.ASCII.GetString(__inbyte); //  кодируем в строку

                    __inbyte[0] = (byte)(__byte & 0x00FF);

                    OutData += Encoding.ASCII.GetString(__inbyte); //  кодируем в строку
                }

                // Removes one trailing 0x12 added as padding; an input giving an empty result
                // makes Substring throw here, so empty input returns false.
                if (OutData.Substring(OutData.Length - 1, 1) == ((char)0x12).ToString())
                {
                    OutData = OutData.Substring(0, OutData.Length - 1);
                }

                return (true);
            }
            catch
            {
                return (false);
            }
        }
        //------------------------------------------
        static UInt16 CodeLICENSE(UInt16 AData)
        {
            UInt16 Byt;
            UInt16 Dat = AData;
            int i = 0;

            // Each round XORs the word with a key entry chosen by bits 8–10, then rotates the
            // 16-bit word right by one.
            while (i < _hex)
            {
                // The key entries are bytes, so the XOR leaves bits 8–10 unchanged; the decoder
                // relies on this to recompute the same index after undoing the rotation.
                Dat = (UInt16)(Dat ^ PassKeyDataLICENSE[(Dat >> 8) & 7]);
                // Captures bit 0 and moves it to bit 15, so the shift below becomes a rotation
                // rather than losing the bit.
                Byt = (UInt16)((Dat << 15) & 32768);
                Dat >>= 1;
                Dat |= Byt;
                i++;
            }

            return (Dat);
        }
        static UInt16 DecodeLICENSE(UInt16 AData)
        {
            UInt16 Byt;
            UInt16 Dat = AData;
            int i = 0;

            while (i < _hex)
            {
                // Undoes one encoder round in reverse order: rotate left by one first, restoring
                // the word as it was after the XOR.
                Byt = (UInt16)(((Dat >> 15) & 1));
                Dat <<= 1;
                Dat |= Byt;
                // Bits 8–10 now equal those the encoder used to choose the entry, so XOR with the
                // same entry restores the word from before that round.
                Dat = (UInt16)(Dat ^ PassKeyDataLICENSE[(Dat >> 8) & 7]);
                i++;
            }

            return (Dat);
        }

        public static bool equCodeToArray(string _equcode, ref byte[] _equcodeArray)
        {
            try
            {
                // Clears the first eight slots so shorter codes leave zeros; an array shorter than
                // eight throws and the method returns false.
                _equcodeArray[0] = 0; _equcodeArray[2] = 0; _equcodeArray[1] = 0;
                _equcodeArray[3] = 0; _equcodeArray[4] = 0; _equcodeArray[6] = 0;
                _equcodeArray[5] = 0; _equcodeArray[7] = 0;
                if (_equcode.Length == 0)
                    return (true);
                // Reads the text left to right in digit pairs, filling from index 7 downward:
                // "0102" gives [7]=0x01, [6]=0x02; unlike EquCodeToBytesReverse, short codes are
                // not right-aligned, and an odd trailing digit is ignored.
                if (_equcode.Length >= 2) _equcodeArray[7] = Convert.ToByte(_equcode.Substring(0, 2), 16);
                if (_equcode.Length >= 4) _equcodeArray[6] = Convert.ToByte(_equcode.Substring(2, 2), 16);
                if (_equcode.Length >= 6) _equcodeArray[5] = Convert.ToByte(_equcode.Substring(4, 2), 16);
                if (_equcode.Length >= 8) _equcodeArray[4] = Convert.ToByte(_equcode.Substring(6, 2), 16);
                if (_equcode.Length >= 10) _equcodeArray[3] = Convert.ToByte(_equcode.Substring(8, 2), 16);
                if (_equcode.Length >= 12) _equcodeArray[2] = Convert.ToByte(_equcode.Substring(10, 2), 16);
                if (_equcode.Length >= 14) _equcodeArray[1] = Convert.ToByte(_equcode.Substring(12, 2), 16);
                if (_equcode.Length >= 16) _equcodeArray[0] = Convert.ToByte(_equcode.Substring(14, 2), 16);

                return (true);
            }
            catch
            {
                return (false);
            }
        }

        public static bool KeyBIDToArray(string _BID, ref byte[] _BIDArray)
        {
            try
            {
                // Clears seven slots of the caller's array before filling it.
                _BIDArray[0] = 0; _BIDArray[1] = 0; _BIDArray[2] = 0;
                _BIDArray[3] = 0; _BIDArray[4] = 0; _BIDArray[5] = 0;
                _BIDArray[6] = 0;
                if (_BID.Length == 0)
                    return (true);
                // A second character of "0" selects hex parsing of up to seven digit pairs into
                // indices 0–6; a one-character BID throws here and returns false.
                if (_BID.Substring(1, 1) == "0")
                {
                    if (_BID.Length >= 2) _BIDArray[0] = Convert.ToByte(_BID.Substring(0, 2), 16);
                    if (_BID.Length >= 4) _BIDArray[1] = Convert.ToByte(_BID.Substring(2, 2), 16);
                    if (_BID.Length >= 6) _BIDArray[2] = Convert.ToByte(_BID.Substring(4, 2), 16);
                    if (_BID.Length >= 8) _BIDArray[3] = Convert.ToByte(_BID.Substring(6, 2), 16);
                    if (_BID.Length >= 10) _BIDArray[4] = Convert.ToByte(_BID.Substring(8, 2), 16);
                    if (_BID.Length >= 12) _BIDArray[5] = Convert.ToByte(_BID.Substring(10, 2), 16);
                    if (_BID.Length >= 14) _BIDArray[6] = Convert.ToByte(_BID.Substring(12, 2), 16);
                }
                else
                {
                    string _tmpKeyAccount = _BID.Trim();
                    string _pureBID = "";
                    if (_tmpKeyAccount.Length > 7)
                        _pureBID = _tmpKeyAccount.Trim().Substring(1, 7);
                    else _pureBID = _tmpKeyAccount;

                    // Here the caller's variable is replaced by a new array of the ASCII bytes of
                    // the whole BID as passed, so its length follows the string rather than seven.
                    _BIDArray = Encoding.ASCII.GetBytes(_BID);
                }

                return (true);
            }
            catch
            {
                return (false);
            }
        }
        public static bool isDayOfWeek(byte _Mask, byte _DayOfWeek)
        {
            byte _powDayOfWeek = 0;
            // Maps day 0–6 to bit 0–6 of the mask; any other value leaves the bit at 0, so the
            // result is false.
            if (_DayOfWeek == 0)
                _powDayOfWeek = 0x1;
            else if (_DayOfWeek == 1)
                _powDayOfWeek = 0x2;
            else if (_DayOfWeek == 2)
                _powDayOfWeek = 0x4;
            else if (_DayOfWeek == 3)
                _powDayOfWeek = 0x8;
            else if (_DayOfWeek == 4)
                _powDayOfWeek = 0x10;
            else if (_DayOfWeek == 5)
                _powDayOfWeek = 0x20;
            else if (_DayOfWeek == 6)
                _powDayOfWeek = 0x40;

            // E.g. mask 0x05 with day 2 tests 0x04 and returns true; with day 1 it tests 0x02 and
            // returns false.
            if ((_Mask & _powDayOfWeek) > 0)
                return (true);
            return (false);
        }

        /// <summary>
        /// Возвращает номер филиала из идентификатора клиента
        /// </summary>
        public static string getFilialNumFromID(string _id)
        {
            // The last 12 characters are dropped and the rest is returned: a 16-character id
            // yields its first four; 12 or fewer yield an empty string, and null throws.
            if (_id.Length <= 12) return "";
            return (_id.Substring(0, _id.Length - 12));
        }


        //================================================================================
        /// <summary>
        /// Получить MAC адрес компьютера
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddress()
        {
            // получение списка всех сетевых интерфейсов
            NetworkInterface[] netInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            string _retMac = "";
            // Takes the address of the first interface reported as Up and stops; when none is up
            // the result is empty.
            foreach (NetworkInterface netInterface in netInterfaces)
            {
                if (netInterface.OperationalStatus == OperationalStatus.Up)
                {
                    // PhysicalAddress text is hex digits with no separators.
                    _retMac = _retMac + netInterface.GetPhysicalAddress();
                    break;
                }
            }
            return (_retMac);
        }

        public static string getMotherBoardSerial()
        {
            string _ret = "";
            // Appends each board's serial number and product, each followed by "-"; exceptions
            // from the query or a null property value reach the caller.
            ManagementObjectSearcher _moSearcher = new ManagementObjectSearcher("SELECT Product, SerialNumber FROM Win32_BaseBoard");
            foreach (ManagementObject _moManagObj in _moSearcher.Get())
            {
                foreach (PropertyData _propdata in _moManagObj.Properties)
                {
                    if (_propdata.Name == "SerialNumber")
                        _ret += _propdata.Value.ToString().Trim() + "-";
                    if (_propdata.Name == "Product")
                        _ret += _propdata.Value.ToString().Trim() + "-";
                }
            }
            return (_ret);
        }
        public static string getmainHDDSerial()
        {
            try
            {
                // Looks only at the drive whose tag ends in PHYSICALDRIVE0 and returns its first
                // serial number; any failure or no match gives an empty string.
                ManagementObjectSearcher _moSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia WHERE Tag LIKE '%PHYSICALDRIVE0'");
                foreach (ManagementObject _moManagObj in _moSearcher.Get())
                {
                    foreach (PropertyData _propdata in _moManagObj.Properties)
                    {
                        if (_propdata.Name == "SerialNumber")
                            return (_propdata.Value.ToString().Trim());
                    }
                }
                return ("");
            }
            catch
            {
                return ("");
            }
        }
        public static string getmainCPUSerial()
        {
            string _ret = "";
            // Joins ProcessorId, ProcessorType and Revision for every processor, each followed by
            // "-"; unlike getmainHDDSerial, errors are not caught.
            ManagementObjectSearcher _moSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (ManagementObject _moManagObj in _moSearcher.Get())
            {
                foreach (PropertyData _propdata in _moManagObj.Properties)
                {
                    if (_propdata.Name == "ProcessorId")
                        _ret += _propdata.Value.ToString().Trim() + "-";
                    if (_propdata.Name == "ProcessorType")
                        _ret += _propdata.Value.ToString().Trim() + "-";
                    if (_propdata.Name == "Revision")
                        _ret += _propdata.Value.ToString().Trim() + "-";
                }
            }
            return (_ret);
        }

        //------------------------------------------
        /// <summary>
        /// заполняет список профилями других серверов: номер, IP, порт
        /// </summary>
        public static void profilesFill(System.Windows.Forms.ListView _lv)
        {
            // Rebuilds the list from scratch: one row per profile subkey, with IP and Port as
            // sub-items.
            _lv.Items.Clear();
            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Drametix\\777NETA\\IXTALIA\\Profiles");
            // Unlike profileCount, subkeys with an empty IP are still listed.
            foreach (string m in rk.GetSubKeyNames())
            {
                RegistryKey rk1 = rk.OpenSubKey(m);
                System.Windows.Forms.ListViewItem _item = _lv.Items.Add(m);
                _item.SubItems.Add((string)rk1.GetValue("IP", ""));
                _item.SubItems.Add((string)rk1.GetValue("Port", ""));
            }
        }

        //------------------------------------------
        /// <summary>
        /// ищет в firebird.conf строку параметра CpuAffinityMask (в том числе закомментированную)
        /// </summary>
        public static bool getFireBird_CpuAffinityMask(ref string _line, string _fbDir)
        {
            StreamReader sr = null;
            try
            {
                // Reads the .conf file under the given directory with the system default code
                // page; a missing file returns false through the catch.
                sr = new StreamReader(_fbDir + "\\firebird.conf", Encoding.Default);
                while (!sr.EndOfStream)
                {
                    string _str = sr.ReadLine();
                    // Leading '#', spaces and tabs are ignored only for the test, so a
                    // commented-out setting also matches; the returned line keeps its original
                    // text, so it can be passed as the old text to replaceTextInFile.
                    if (_str.TrimStart('#', ' ', '\t').StartsWith("CpuAffinityMask"))
                    {
                        _line = _str;
                        return (true);
                    }
                }
                return (false);
            }
            catch
            {
                return (false);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }

        //------------------------------------------
        /// <summary>
        /// заменяет текст в текстовом файле
        /// </summary>
        public static void replaceTextInFile(string _fileName, string _oldText, string _newText)
        {
            // Rewrites the whole file in the default code page and replaces every occurrence; an
            // empty old text throws ArgumentException, and errors are not caught.
            string _text = File.ReadAllText(_fileName, Encoding.Default);
            File.WriteAllText(_fileName, _text.Replace(_oldText, _newText), Encoding.Default);
        }

        //------------------------------------------
        /// <summary>
        /// сохраняет и загружает ширину колонок списка (HKCU, ключ формы и списка)
        /// </summary>
        public static void SaveListViewSize(System.Windows.Forms.Form currForm, System.Windows.Forms.ListView currListView)
        {
            RegistryKey rk = listViewSizeKey(currForm, currListView);
            // One value per column, named by its header text and stored as a string; columns with
            // the same header share one value, and the last written wins.
            for (int i = 0; i < currListView.Columns.Count; i++)
                rk.SetValue(currListView.Columns[i].Text, currListView.Columns[i].Width.ToString());
        }

        public static void LoadListViewSize(System.Windows.Forms.Form currForm, System.Windows.Forms.ListView currListView)
        {
            RegistryKey rk = listViewSizeKey(currForm, currListView);
            int tmpColWidth = 0;
            for (int i = 0; i < currListView.Columns.Count; i++)
            {
                // A missing value reads as "0" and is skipped, so the column keeps its current
                // width; a non-numeric stored value throws FormatException.
                tmpColWidth = Convert.ToInt32((string)rk.GetValue(currListView.Columns[i].Text, "0"));
                if (tmpColWidth > 0)
                    currListView.Columns[i].Width = tmpColWidth;
            }
        }

        static RegistryKey listViewSizeKey(System.Windows.Forms.Form currForm, System.Windows.Forms.ListView currListView)
        {
            // The startup path contains backslashes, so it becomes nested subkeys; copies of the
            // program in different folders therefore keep separate widths for the same form and
            // list.
            return Registry.CurrentUser.CreateSubKey("Software\\Drametix\\777NETA\\" + System.Windows.Forms.Application.ProductName + "\\" + System.Windows.Forms.Application.StartupPath + "\\" + currForm.Name + ":" + currListView.Name);
        }
    }

}
