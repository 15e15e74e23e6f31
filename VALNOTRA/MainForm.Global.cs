/*
 * Declares shared static state on the main form and a static helper class used across the
 * application. The form holds empty record arrays for objects, object subtypes and statuses, each
 * with a flag that starts false, plus reset events for worker threads. Global keeps per-user
 * settings under HKCU\Software: window geometry and list view column widths go through WriteToReg
 * and ReadFromReg, and passwords go through a reversible 16-bit word cipher (WritePassToReg →
 * CryptData → Code, ReadPassFromReg → DeCryptData → Decode). It also converts between bytes, hex
 * and equipment code strings, tests weekday masks, and searches, counts and highlights tree view
 * nodes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using FirebirdSql.Data.FirebirdClient;
using System.Text;
using System.Threading;
using System.Net.Sockets;

namespace VALNOTRA
{
	public partial class MainForm : System.Windows.Forms.Form
	{
        private static byte[] KeyData = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		public struct Data 
		{
			public Byte[] InBuff;
			public int    InBuffLen;
		};

        public static string lastSelRefID = "";
        public static Thread runScriptThread = null;

        /// <summary>
        /// Each event starts unsignaled. A Set releases one waiting thread, and the event then
        /// resets on its own.
        /// </summary>
        private static AutoResetEvent dbThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent runScriptThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent socketThreadStopEvent = new AutoResetEvent(false);
        private static AutoResetEvent updateThreadStopEvent = new AutoResetEvent(false);

        public struct ObjRec
        {
            public int ID;
            public string ObjID;
            public string ParentObjID;
            public string ObjTypeID;
            public string ObjTypeRef;
            public string ObjSubTypeID;
            public int ObjTypeNumCode;
            public int ObjSubTypeNumCode;
            public string ObjTypeName;
            public string ObjSubTypeName;
            public string EquipmentCode;
            public string DriverTcpCode;
            public string ObjName;
            public int isDisabled;
            public byte FamilyCode;
            public string SerialNumber;
            public int CurrStatusTypeCode;
            public int OldCurrStatusTypeCode;
            public int CurrStFlag;
            public int Blocked;
            public int BlockedOld;
            public string BlockedNm;
            public string CurrStatusComment;
            public byte Tamper;
            public byte OldTamper;
            public DateTime ReplLastUpdateTime;
        } //ObjRec;

        /// <summary>
        /// The record arrays start empty rather than null, so Length can be read before any load.
        /// Each paired Filled flag starts false.
        /// </summary>
        public static ObjRec[] ObjRecs = new ObjRec[0];
        public static bool ObjRecsFilled = false;

        public struct ObjectSubTypeRec
        {
            public string ObjectSubTypeID;
            public string ObjectSubTypeName;
        } //ObjectSubTypeRec;

        public static ObjectSubTypeRec[] ObjectSubTypeRecs = new ObjectSubTypeRec[0];
        public static bool ObjectSubTypeRecsFilled = false;

        public struct StatusRec
        {
            public int ID;
            public string StatusID;
            public int ObjTypeNumCode;
            public int StatusTypeNumCode;
            public string StatusName;
            public int StFlag;
        } //StatusRec;

        public static StatusRec[] StatusRecs = new StatusRec[0];
        public static bool StatusRecsFilled = false;
    }

	public class Global
	{
        /// <summary>
        /// Used both as the round count in Code and Decode and as the radix for Convert.ToByte in
        /// KeyBIDToArray.
        /// </summary>
        private const int _hex = 16;
        /// <summary>
        /// Lookup table from a 4-bit nibble value (0 to 15) to its uppercase hex digit.
        /// </summary>
        private static readonly char[] _cs = 
			    { '0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F' };

        /// <summary>
        /// Code and Decode index this table with a 3-bit value (0 to 7), so it must keep exactly
        /// eight entries.
        /// </summary>
        private static Byte[] PassKeyData = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public static string ReadFromReg(string subKey, string paramName)
        {
            // Opens HKCU\Software for writing. CreateSubKey then opens the named subkey, or
            // creates it if it is missing, so a read can leave an empty key behind.
            RegistryKey myKey = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey newKey = myKey.CreateSubKey(subKey);

            string str = (string)newKey.GetValue(paramName, "");

            // The check ignores case and surrounding spaces. An empty or missing "apppath" value
            // falls back to c:\.
            if (paramName.ToLower().Trim() == "apppath")
            {
                if (str == "")
                {
                    str = @"c:\";
                }
            }

            return str;
        }

        public static string ReadFromReg(string paramName, string defValue, string FormCaption)
        {
            RegistryKey myKey = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey newKey;

            // Settings are keyed by product name and startup path, so each install folder keeps
            // its own values. The backslashes in the path become nested subkeys, for example
            // C:\App becomes a "C:" key holding an "App" key.
            if (FormCaption == "")
            {
                newKey = myKey.CreateSubKey("Drametix\\777NETA\\"
                                                + Application.ProductName
                                                + "\\" + Application.StartupPath);
            }
            else
            {
                newKey = myKey.CreateSubKey("Drametix\\777NETA\\"
                                + Application.ProductName
                                + "\\" + Application.StartupPath
                                + "\\" + FormCaption);
            }

            return (string)newKey.GetValue(paramName, defValue);
        }

        public static void WriteToReg(string paramName, string paramValue, string FormCaption)
        {
            RegistryKey myKey = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey newKey;

            if (FormCaption == "")
            {
                newKey = myKey.CreateSubKey("Drametix\\777NETA\\"
                                                + Application.ProductName
                                                + "\\" + Application.StartupPath);
            }
            else
            {
                newKey = myKey.CreateSubKey("Drametix\\777NETA\\"
                                + Application.ProductName
                                + "\\" + Application.StartupPath
                                + "\\" + FormCaption);
            }

            // The value is always stored as a string. Callers store numbers as text and parse them
            // back when they read.
            newKey.SetValue(paramName, paramValue);
        }

        public static void SaveFormSize(Form currForm)
        {
            // A negative Top or Left skips saving the bounds, so the previously stored bounds stay
            // in place. The window state is written either way.
            if ((currForm.Top >= 0) && (currForm.Left >= 0))
            {
                WriteToReg("Top", currForm.Top.ToString(), currForm.Name);
                WriteToReg("Left", currForm.Left.ToString(), currForm.Name);
                WriteToReg("Height", currForm.Height.ToString(), currForm.Name);
                WriteToReg("Width", currForm.Width.ToString(), currForm.Name);
            }

            if (currForm.WindowState == FormWindowState.Maximized)
            {
                WriteToReg("Window_State", "Maximized", currForm.Name);
            }
            else
            {
                WriteToReg("Window_State", "Normal", currForm.Name);
            }
        }

        public static void LoadFormSize(Form currForm)
        {
            string sWin_State = ReadFromReg("Window_State", "Normal", currForm.Name);

            // The maximized state is applied before the bounds are set, and the bounds are set in
            // both cases. Convert.ToInt32 throws if a stored value is not numeric.
            if (sWin_State == "Maximized")
            {
                currForm.WindowState = FormWindowState.Maximized;
            }

            // When nothing is saved yet, the defaults are position 100,100 and size 420 wide by
            // 300 high.
            currForm.Top = System.Convert.ToInt32(ReadFromReg("Top", "100", currForm.Name));
            currForm.Left = System.Convert.ToInt32(ReadFromReg("Left", "100", currForm.Name));
            currForm.Height = System.Convert.ToInt32(ReadFromReg("Height", "300", currForm.Name));
            currForm.Width = System.Convert.ToInt32(ReadFromReg("Width", "420", currForm.Name));
        }

        public static void SaveListViewSize(Form currForm, ListView currListView)
        {
            for (int i = 0; i < currListView.Columns.Count; i++)
            {
                // Each width is stored under the column header text in a "FormName:ListViewName"
                // subkey. Columns with the same header text therefore share one stored width.
                WriteToReg(currListView.Columns[i].Text,
                            currListView.Columns[i].Width.ToString(),
                            currForm.Name + ":" + currListView.Name);
            }
        }

        public static void LoadListViewSize(Form currForm, ListView currListView)
        {
            int tmpColWidth = 0;
            for (int i = 0; i < currListView.Columns.Count; i++)
            {
                // The default "0" marks a column with no saved width, and such a column keeps its
                // current width.
                tmpColWidth = System.Convert.ToInt32(ReadFromReg(currListView.Columns[i].Text, "0",
                    currForm.Name + ":" + currListView.Name));
                if (tmpColWidth > 0)
                    currListView.Columns[i].Width = tmpColWidth;
            }
        }

        public static byte[] StringToBytes(string Data)
        {
            Byte[] ByteBuff = Encoding.ASCII.GetBytes(Data);
            return ByteBuff;
        }

        public static string BytestoString(byte[] Data)
        {
            String StrBuff = Encoding.ASCII.GetString(Data);
            return StrBuff;
        }

        public static string BytesToHex(byte[] from, int Len)
        {
            string Res = "";
            int Count = 0;

            // A Len of zero or less means the whole array. For example, {0x0F, 0xA0} gives "0F A0
            // ", with a trailing space after every byte.
            if (Len > 0) Count = Len;
            else
                Count = from.Length;

            for (int j = 0; j < Count; j++)
            {
                var b = from[j];
                Res += _cs[b >> 4].ToString();
                Res += _cs[b & 0xF].ToString();
                Res += " ";
            }

            return Res;
        }

        public static bool CompareArrays(byte[] ar1, byte[] ar2)
        {
            // Arrays are equal only when they have the same length and the same bytes in the same
            // order. Two empty arrays compare equal.
            if (ar1.Length != ar2.Length) return false;
            else
            {
                for (int i = 0; i < ar1.Length; i++)
                {
                    if (ar1[i] != ar2[i]) return false;
                }
                return true;
            }
        }

        public static byte[] EquCodeToBytes(string fromStr)
        {
            byte[] RT = new byte[8];

            ulong uRT = (ulong)0;
            // Parses the hex text into a 64-bit number. Non-hex input throws, and so does input
            // with more than 16 significant digits.
            uRT = ulong.Parse(fromStr, System.Globalization.NumberStyles.AllowHexSpecifier);

            // Bytes are stored least significant first. For example, "0102030405060708" gives
            // RT[0]=0x08 through RT[7]=0x01.
            RT[0] = (byte)(uRT & 0x00000000000000FF);
            RT[1] = (byte)((uRT & 0x000000000000FF00) >> 8);
            RT[2] = (byte)((uRT & 0x0000000000FF0000) >> 16);
            RT[3] = (byte)((uRT & 0x00000000FF000000) >> 24);
            RT[4] = (byte)((uRT & 0x000000FF00000000) >> 32);
            RT[5] = (byte)((uRT & 0x0000FF0000000000) >> 40);
            RT[6] = (byte)((uRT & 0x00FF000000000000) >> 48);
            RT[7] = (byte)((uRT & 0xFF00000000000000) >> 56);

            return RT;
        }

        public static string BytesToEquCode(byte[] fromBytes)
        {
            string RT = "";

            // Walks the bytes from the last to the first, which undoes EquCodeToBytes's byte
            // order. For example, the bytes from "1A" come back as "000000000000001A", padded to
            // two digits per byte.
            for (int i = fromBytes.Length - 1; i >= 0; i--)
            {
                RT += fromBytes[i].ToString("X2");
            }

            return RT;
        }

        public static void WritePassToReg(string paramValue, string AppType)
        {
            string Pass = "";

            RegistryKey myKey = Registry.CurrentUser.OpenSubKey("Software", true);
            // The encrypted password is stored under Software\ODBC\<AppType>, using AppType as the
            // value name as well.
            RegistryKey newKey = myKey.CreateSubKey("ODBC\\" + AppType);

            CryptData(paramValue, ref Pass);
            newKey.SetValue(AppType, Pass);
        }

        public static string ReadPassFromReg(string AppType, string defValue)
        {
            string sPass = "";
            string Pass = "";

            RegistryKey myKey = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey newKey = myKey.CreateSubKey("ODBC\\" + AppType);

            sPass = (string)newKey.GetValue(AppType, "");

            // If decryption fails or the stored value is missing, Pass ends up empty and defValue
            // is returned. An empty stored string makes DeCryptData throw on Substring(-1) after
            // it has set Pass to "", so it returns false.
            DeCryptData(sPass, ref Pass);

            if (Pass == "") Pass = defValue;

            return Pass;
        }

        public static bool CryptData(string InData, ref string OutData)
        {
            try
            {
                UInt16 w;
                string InStr = InData;
                OutData = "";

                // An odd-length input is padded with character 0x12, so characters can be paired.
                // DeCryptData strips this trailing pad.
                if ((InStr.Length % 2) > 0)
                {
                    InStr += "\x12";
                }

                for (int i = 0; i < InStr.Length / 2; i++)
                {
                    // Two ASCII characters form one big-endian 16-bit word, with the first
                    // character as the high byte. Each encoded word becomes four uppercase hex
                    // digits, so "abc" (padded to four characters) gives eight hex digits.
                    w = Code((UInt16)((Convert.ToUInt16(Encoding.ASCII.GetBytes(InStr.Substring(i * 2, 1))[0]) << 8) +
                        Convert.ToUInt16(Encoding.ASCII.GetBytes(InStr.Substring(i * 2 + 1, 1))[0])));

                    OutData = OutData + (((w & 0xFF00) >> 8).ToString("X2"));
                    OutData = OutData + ((w & 0xFF).ToString("X2"));
                } //i

                return true;
            } //try
            catch
            {
                return false;
            } //catch
        }

        public static bool DeCryptData(string InData, ref string OutData)
        {
            UInt16 w;
            string InStr;

            Byte[] tmpData = new Byte[2048];
            Byte[] bToStr = new byte[1];

            try
            {
                InStr = InData;
                int k = 0;
                OutData = "";

                // First turns every pair of hex digits into a byte, then pairs those bytes into
                // words in the same big-endian order CryptData used.
                for (int i = 0; i < InStr.Length / 2; i++)
                {
                    tmpData[k] = byte.Parse(InData.Substring(i * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    k++;
                } //i-length

                for (int i = 0; i < k / 2; i++)
                {
                    w = Decode((UInt16)((tmpData[i * 2] << 8) + tmpData[i * 2 + 1]));

                    bToStr[0] = (Byte)((w & 0xFF00) >> 8);
                    OutData = OutData + Encoding.ASCII.GetString(bToStr);
                    bToStr[0] = (Byte)(w & 0xFF);
                    OutData = OutData + Encoding.ASCII.GetString(bToStr);
                } //i-space

                // Only one trailing 0x12 is removed, which matches the single pad character
                // CryptData can add.
                if (OutData.Substring(OutData.Length - 1, 1) == "\x12")
                {
                    OutData = OutData.Substring(0, OutData.Length - 1);
                }

                return true;
            } //try
            catch
            {
                return false;
            } //catch
        }

        private static UInt16 Code(UInt16 AData)
        {
            UInt16 c;
            UInt16 w = AData;

            // Each of the 16 rounds XORs the low byte with a key byte chosen by bits 8 to 10 of
            // the word, then rotates the whole word right by one bit.
            for (int i = 0; i < _hex; i++)
            {
                // The key byte only changes bits 0 to 7, so bits 8 to 10 are the same before and
                // after the XOR. This lets Decode pick the same key byte.
                w ^= (UInt16)(PassKeyData[(UInt16)((w & 0x0700) >> 8)]);
                c = (UInt16)((w << 15) & 0x8000);
                w >>= 1;
                w |= c;
            }

            return w;
        }

        private static UInt16 Decode(UInt16 AData)
        {
            UInt16 c;
            UInt16 w = AData;

            // Runs Code's rounds in reverse: it rotates left by one bit, then XORs with the key
            // byte chosen by the restored bits 8 to 10. This returns the word Code started from.
            for (int i = 0; i < _hex; i++)
            {
                c = (UInt16)((w >> 15) & 0x1);
                w <<= 1;
                w |= c;
                w ^= (UInt16)(PassKeyData[(UInt16)((w & 0x0700) >> 8)]);
            }

            return w;
        }

        public static bool KeyBIDToArray(string _BID, ref byte[] _BIDArray)
        {
            try
            {
                // Only the first seven entries are cleared. The caller's array must have at least
                // seven elements.
                _BIDArray[0] = 0;
                _BIDArray[1] = 0;
                _BIDArray[2] = 0;
                _BIDArray[3] = 0;
                _BIDArray[4] = 0;
                _BIDArray[5] = 0;
                _BIDArray[6] = 0;

                if (_BID.Length == 0) return true;

                // When the second character is '0', the string is read as up to seven hex byte
                // pairs, for example "10FF" gives 0x10, 0xFF. Otherwise the caller's array
                // reference is replaced with the ASCII bytes of the whole string.
                if (_BID.Substring(1, 1) == "0")
                {
                    if (_BID.Length >= 2) _BIDArray[0] = Convert.ToByte(_BID.Substring(0, 2), _hex);
                    if (_BID.Length >= 4) _BIDArray[1] = Convert.ToByte(_BID.Substring(2, 2), _hex);
                    if (_BID.Length >= 6) _BIDArray[2] = Convert.ToByte(_BID.Substring(4, 2), _hex);
                    if (_BID.Length >= 8) _BIDArray[3] = Convert.ToByte(_BID.Substring(6, 2), _hex);
                    if (_BID.Length >= 10) _BIDArray[4] = Convert.ToByte(_BID.Substring(8, 2), _hex);
                    if (_BID.Length >= 12) _BIDArray[5] = Convert.ToByte(_BID.Substring(10, 2), _hex);
                    if (_BID.Length >= 14) _BIDArray[6] = Convert.ToByte(_BID.Substring(12, 2), _hex);
                }
                else
                {
                    _BIDArray = Encoding.ASCII.GetBytes(_BID);
                }

                return true;
            } //try
            catch
            {
                // A parse failure returns false. Any bytes parsed before the failure stay in the
                // array.
                return false;
            } //catch
        }

        public static bool isDayOfWeek(byte _Mask, byte _DayOfWeek)
        {
            byte bWeekDay = 0;

            // Day 0 to 6 selects bit 0 to 6 of the mask. Any other day leaves the bit at zero and
            // returns false. For example, mask 0x41 and day 6 give 0x40, so the result is true.
            if (_DayOfWeek == 0) bWeekDay = 0x01;
            else if (_DayOfWeek == 1) bWeekDay = 0x02;
            else if (_DayOfWeek == 2) bWeekDay = 0x04;
            else if (_DayOfWeek == 3) bWeekDay = 0x08;
            else if (_DayOfWeek == 4) bWeekDay = 0x10;
            else if (_DayOfWeek == 5) bWeekDay = 0x20;
            else if (_DayOfWeek == 6) bWeekDay = 0x40;

            if ((_Mask & bWeekDay) > 0) return true;
            else return false;
        }

        public static string getFilialNumFromID(string _id)
        {
            // Drops the last 12 characters, so a 15-character id returns its first 3. An id of 12
            // characters or fewer returns "".
            if (_id.Length > 12) 
                return _id.Substring(0, _id.Length - 12); else return "";
        }

        public static TreeNode SearchNode(string SearchText, TreeNode StartNode)
        {
            TreeNode Node = null;

            // Walks StartNode and its following siblings in order. A node that doesn't match has
            // its subtree searched, starting from its first child, before moving to the next
            // sibling. The first match in this pre-order is returned, or null if none matches. The
            // text match ignores case.
            while (StartNode != null)
            {
                if (StartNode.Text.ToLower().Contains(SearchText.ToLower()))
                {
                    Node = StartNode;
                    break;
                }
                else if (StartNode.Nodes.Count != 0)
                {
                    Node = SearchNode(SearchText, StartNode.Nodes[0]);

                    if (Node != null)
                    {
                        break;
                    }
                }

                StartNode = StartNode.NextNode;
            }

            return Node;
        }

        public static TreeNode SearchNode2(string SearchText, TreeNode StartNode)
        {
            TreeNode Node = null;

            while (StartNode != null)
            {
                // Same traversal as SearchNode, but it needs an exact match with the node's Tag
                // text instead of a substring of its Text.
                if (StartNode.Tag.ToString() == SearchText)
                {
                    Node = StartNode;
                    break;
                }
                else if (StartNode.Nodes.Count != 0)
                {
                    Node = SearchNode2(SearchText, StartNode.Nodes[0]);

                    if (Node != null)
                    {
                        break;
                    }
                }

                StartNode = StartNode.NextNode;
            }

            return Node;
        }

        public static int countSearchNodes(string SearchText, TreeNode StartNode)
        {
            int i = 0;

            while (StartNode != null)
            {
                // Every node visited is reset to white, and each match is highlighted yellow.
                // Matching nodes still have their children searched, so the count covers every
                // match from StartNode onward.
                StartNode.BackColor = Color.White;

                if (StartNode.Text.ToLower().Contains(SearchText.ToLower()))
                {
                    StartNode.BackColor = Color.Yellow;
                    i += 1;
                }

                if (StartNode.Nodes.Count != 0)
                {
                    i += countSearchNodes(SearchText, StartNode.Nodes[0]);
                }

                StartNode = StartNode.NextNode;
            }

            return i;
        }

        public static void fillSearchNodes(string SearchText, TreeNode StartNode, ref TreeNode[] _findedNodes, ref int _findedNodesPos)
        {
            // Uses the same traversal and highlighting as countSearchNodes. The array must have
            // room for every match from _findedNodesPos onward, for example sized by
            // countSearchNodes with the same text and start node. _findedNodesPos ends one past
            // the last match stored.
            while (StartNode != null)
            {
                StartNode.BackColor = Color.White;

                if (StartNode.Text.ToLower().Contains(SearchText.ToLower()))
                {
                    StartNode.BackColor = Color.Yellow;
                    _findedNodes[_findedNodesPos] = StartNode;
                    _findedNodesPos++;
                }

                if (StartNode.Nodes.Count != 0)
                {
                    fillSearchNodes(SearchText, StartNode.Nodes[0], ref _findedNodes, ref _findedNodesPos);
                }

                StartNode = StartNode.NextNode;
            }
        }

        public static void clearSearchNodes(TreeNode StartNode)
        {
            // Resets the background of StartNode, its following siblings and all their descendants
            // to white. This removes the highlighting set by the search methods.
            while (StartNode != null)
            {
                StartNode.BackColor = Color.White;

                if (StartNode.Nodes.Count != 0)
                {
                    clearSearchNodes(StartNode.Nodes[0]);
                }

                StartNode = StartNode.NextNode;
            }
        }
    }
}
