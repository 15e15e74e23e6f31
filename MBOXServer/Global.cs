using System;
using System.Data;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.IO;

using FirebirdSql.Data.FirebirdClient;

namespace MBOXServer
{
    public class Global
    {
        /// <summary>
        /// Uppercase hex digit lookup, indexed by a nibble value from 0 to 15, used by BytesToHex.
        /// </summary>
        static private readonly char[] _cs = new char[]{'0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F' };

        /// <summary>
        /// Number of rounds that Code and Decode each run; both must use the same count or decoding
        /// will not reverse encoding.
        /// </summary>
        private const int _hex = 16;

        /// <summary>
        /// Eight-entry table indexed by bits 8 to 10 of the word being transformed; Code and Decode
        /// must read the same table.
        /// </summary>
        static private byte[] PassKeyData = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Steps forward one day at a time until the month changes, then steps back one day; for
        /// example, the 20th of a 30-day month gives the 30th, and the time of day is kept.
        /// </summary>
        public static DateTime getLastMonthDate(DateTime _date)
        {
            DateTime last_date= _date;

            // Compares against the month of the original argument, which is never modified.
            while (_date.Month == last_date.Month)
                last_date = last_date.AddDays(1);

            return last_date.AddDays(-1.0);
        }


        /// <summary>
        /// Truncates minutes since midnight to ten-minute units; 13:47 is 827 minutes, which gives
        /// 82, so results run from 0 to 143.
        /// </summary>
        public static short TimeToDecMins(DateTime src) // Перевод времени в десятиминутки
        {
            return (short)(src.TimeOfDay.TotalMinutes / 10.0);
        }


        /// <summary>
        /// Packs the tens digit into the high nibble and the units digit into the low nibble, so 47
        /// becomes 0x47; inputs above 99 return 0, the same result as input 0.
        /// </summary>
        public static byte ByteToBCD(byte src) // перевод double byte в Double BCD
        {
            if(src > 99)  return 0;
            byte Units;
            Units = Convert.ToByte(src % 10);
            Units += Convert.ToByte(Convert.ToByte(src / 10) << 4);
            return Units;
        }



        /// <summary>
        /// Opens HKCU\Software for writing and uses CreateSubKey, so even a read creates the key
        /// path. The path includes the product name and the full startup folder, so copies run from
        /// different folders keep separate settings. An empty FormCaption selects the program-level
        /// key; any other value selects a subkey under it. A missing value yields defValue.
        /// </summary>
        public static String ReadFromReg(string paramName, String defValue, string FormCaption)
        {
            RegistryKey SubKey = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey newkey;
            if (FormCaption == "")
            {
                newkey = SubKey.CreateSubKey("Drametix\\777NETA\\" + Application.ProductName + "\\" + Application.StartupPath);
            }
            else
            {
                newkey = SubKey.CreateSubKey("Drametix\\777NETA\\" + Application.ProductName + "\\" + Application.StartupPath + "\\" + FormCaption);
            }
            return (string)newkey.GetValue(paramName, defValue);

        }

        /// <summary>
        /// Uses the same key layout as ReadFromReg; passing a string to SetValue stores it as a
        /// REG_SZ value.
        /// </summary>
        public static void WriteToReg(string paramName, string paramValue, string FormCaption)
        {
            RegistryKey SubKey = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey newkey;
            if (FormCaption == "")
            {
                newkey = SubKey.CreateSubKey("Drametix\\777NETA\\" + Application.ProductName + "\\" + Application.StartupPath);
            }
            else
            {
                newkey = SubKey.CreateSubKey("Drametix\\777NETA\\" + Application.ProductName + "\\" + Application.StartupPath + "\\" + FormCaption);
            }
            newkey.SetValue(paramName, paramValue);
        }

        /// <summary>
        /// Bounds are saved only when Top and Left are non-negative, which skips off-screen
        /// coordinates such as those Windows reports for a minimized window. The window state is
        /// saved in every case.
        /// </summary>
        public static void SaveFormSize(Form currForm)
        {
            if (currForm.Top >= 0 && currForm.Left >= 0)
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


        /// <summary>
        /// Applies the maximized state first and then the bounds, with defaults of 100, 100, 300
        /// high and 420 wide; a stored state other than "Maximized" leaves WindowState as it is.
        /// Convert.ToInt32 throws if a stored value is not numeric.
        /// </summary>
        public static void LoadFormSize(Form currForm)
        {

            string WinState = ReadFromReg("Window_State", "Normal", currForm.Name);

            if (WinState == "Maximized")
            {
                currForm.WindowState = FormWindowState.Maximized;
            }

            currForm.Top = Convert.ToInt32(Global.ReadFromReg("Top", "100", currForm.Name));
            currForm.Left = Convert.ToInt32(Global.ReadFromReg("Left", "100", currForm.Name));
            currForm.Height = Convert.ToInt32(Global.ReadFromReg("Height", "300", currForm.Name));
            currForm.Width = Convert.ToInt32(Global.ReadFromReg("Width", "420", currForm.Name));
        }


        /// <summary>
        /// Values go under a "FormName:ListViewName" subkey. Column widths are keyed by header
        /// text, so two columns with the same text share one value, and widths are written only in
        /// Details view.
        /// </summary>
        public static void SaveListViewSize(Form currForm, ListView currListView)
        {
            if (currListView.View == View.Details)
            {
                for (int i = 0; i < currListView.Columns.Count; i++)
                {
                    Global.WriteToReg(currListView.Columns[i].Text, currListView.Columns[i].Width.ToString(), currForm.Name + ":" + currListView.Name);
                }
            }

            Global.WriteToReg("$$View", currListView.View.ToString(), currForm.Name + ":" + currListView.Name);

        }

        /// <summary>
        /// The default for "$$View" is the current view, so a missing value keeps that view; any
        /// stored name not matched below falls through to LargeIcon.
        /// </summary>
        public static void LoadListViewSize(Form currForm, ListView currListView)
        {
            int colWidth = 0;
            string viewMode = "";

            viewMode = Global.ReadFromReg("$$View", currListView.View.ToString(), currForm.Name + ":" + currListView.Name);

            if (viewMode == "Details") currListView.View = View.Details;
            else if (viewMode == "List") currListView.View = View.List;
            else if (viewMode == "SmallIcon") currListView.View = View.SmallIcon;
            else if (viewMode == "Tile") currListView.View = View.Tile;
            else currListView.View = View.LargeIcon;


            for (int i = 0; i < currListView.Columns.Count; i++)
            {
                // The default is "0", and only positive widths are applied, so a column with no
                // stored value keeps its designer width.
                colWidth = Convert.ToInt32(Global.ReadFromReg(currListView.Columns[i].Text, "0", currForm.Name + ":" + currListView.Name));
                if (colWidth > 0) currListView.Columns[i].Width = colWidth;
            }
        }


        /// <summary>
        /// Encoding.ASCII turns characters outside the ASCII range into '?'.
        /// </summary>
        public static byte[] StringToBytes(string Data)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(Data);
            return bytes;

        }

        public static string BytestoString(byte[] Data)
        {
            string Str = Encoding.ASCII.GetString(Data);
            return Str;
        }


        /// <summary>
        /// A positive Len limits the count; zero or a negative value converts the whole array. Each
        /// byte becomes two digits followed by a space, trailing one included, so {0x1F, 0xA0}
        /// gives "1F A0 ".
        /// </summary>
        public static string BytesToHex(byte[] from, int Len)
        {
            string Hex = "";            
            int RLen=0;

            if (Len > 0) RLen = Len;
            else RLen = from.Length;

            for (int i = 0; i < RLen; i++)
            {
                int b = (int)(from[i]);
                Hex += _cs[b >> 4];
                Hex += _cs[b & 15];
                Hex += " ";
            }

            return Hex;
        }

        /// <summary>
        /// Checks lengths first, then returns false at the first differing byte.
        /// </summary>
        public static bool CompareArrays(byte[]ar1, byte[]ar2)
        {
            if (ar1.Length != ar2.Length) return false;

            for (int i = 0; i < ar1.Length; i++)
            {
                if (ar1[i] != ar2[i])
                    return false;
            }
            return true;
        }

       

        /// <summary>
        /// Parses up to 16 hex digits into a UInt64, then stores it least significant byte first;
        /// "0102" gives to[0] = 0x02, to[1] = 0x01 and zeros elsewhere. UInt64.Parse throws on
        /// non-hex text or on more than 64 bits.
        /// </summary>
        public static byte[] EquCodeToBytes(string fromStr)
        {
            byte[] to = new byte[8];
            UInt64 tempU64 = 0;

            tempU64 = UInt64.Parse(fromStr, System.Globalization.NumberStyles.AllowHexSpecifier);

            to[0] = (byte)(tempU64 & (0x00000000000000FF));
            to[1] = (byte)((tempU64 & (0x000000000000FF00)) >> 8);
            to[2] = (byte)((tempU64 & (0x0000000000FF0000)) >> 16);
            to[3] = (byte)((tempU64 & (0x00000000FF000000)) >> 24);
            to[4] = (byte)((tempU64 & (0x000000FF00000000)) >> 32);
            to[5] = (byte)((tempU64 & (0x0000FF0000000000)) >> 40);
            to[6] = (byte)((tempU64 & (0x00FF000000000000)) >> 48);
            to[7] = (byte)((tempU64 & (0xFF00000000000000)) >> 56);


            return to;
        }

        /// <summary>
        /// Walks from the last byte to the first, so it inverts EquCodeToBytes; an 8-byte array
        /// always gives 16 digits, and "102" comes back as "0000000000000102".
        /// </summary>
        public static string BytesToEquCode(byte[] fromBytes)
        {
            string equCode="";

            for (int i = fromBytes.Length-1; i >= 0; i--)
            {
                equCode+=fromBytes[i].ToString("X2");
            }

            return equCode;

        }



        /// <summary>
        /// The value is stored under HKCU\Software\ODBC\&lt;AppType&gt;, with the value name equal
        /// to AppType. The boolean result of CryptData is not checked, so whatever it left in temp
        /// is written.
        /// </summary>
        public static void WritePassToReg(string paramValue, string AppType)
        {
            string temp = "";
            RegistryKey SubKey = Registry.CurrentUser.OpenSubKey("Software", true);

            RegistryKey newkey = SubKey.CreateSubKey("ODBC\\" + AppType);

            CryptData(paramValue, ref temp);

            newkey.SetValue(AppType, temp);
        }

        /// <summary>
        /// A missing value gives an empty string. DeCryptData then fails on its trailing-pad check
        /// and returns false, while passwordStr stays empty, so the caller gets "".
        /// </summary>
        public static String ReadPassFromReg(string AppType)
        {
            string tempStr = "";
            string passwordStr = "";

            RegistryKey SubKey = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey newkey = SubKey.CreateSubKey("ODBC\\" + AppType);
            tempStr = (string)newkey.GetValue(AppType, "");
            DeCryptData(tempStr, ref passwordStr);

            return passwordStr;
        }

        /// <summary>
        /// Treats the text as pairs of ASCII characters, with the first character as the high byte
        /// of a 16-bit word. It runs each word through Code and appends it as four uppercase hex
        /// digits, so "abc" is padded to four characters and yields eight hex digits. Any exception
        /// returns false.
        /// </summary>
        public static bool CryptData(string InData, ref string OutData)
        {
            UInt16 codeTemp = 0;
            string inData;
            try
            {
                inData = InData;
                OutData = "";

                // Odd-length input gets a 0x12 character appended so that it splits into whole
                // pairs; DeCryptData removes it again.
                if (((inData.Length)) % 2 != 0)
                {
                    inData = inData + Convert.ToChar(0x12);
                }

                for (int i = 0; i < ((inData.Length)) / 2; i++)
                {
                    codeTemp = Code((UInt16)((Convert.ToUInt16(Encoding.ASCII.GetBytes(inData.Substring((i * 2), 1))[0]) << 8) + Convert.ToUInt16(Encoding.ASCII.GetBytes(inData.Substring((i * 2) + 1, 1))[0])));
                    OutData += ((codeTemp&0xFF00)>>8).ToString("X2");
                    OutData += (codeTemp & 0x00FF).ToString("X2");
                }
                return true;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// Parses the hex text into bytes in btemp, which holds 2048 entries. Every two bytes form
        /// one word for Decode, and the word's high and low bytes are appended as characters. A
        /// trailing unpaired hex digit or byte is ignored. Any exception, including an empty result
        /// reaching the padding check, returns false.
        /// </summary>
        public static bool DeCryptData(string InData, ref string OutData)
        {
            UInt16 codeTemp = 0;
            string inData;
            byte[] btemp = new byte[2048];
            byte[] __OutData = new byte[1];

            try
            {
                inData = InData;

                int m = 0;
                OutData = "";

                for (int i = 0; i < ((inData.Length)) / 2; i++)
                {
                    btemp[m] = Byte.Parse(InData.Substring((i * 2), 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    m++;
                }

                for (int i = 0; i < ((m)) / 2; i++)
                {
                    codeTemp = Decode((UInt16)((btemp[i * 2] << 8) + btemp[i * 2 + 1]));
                    __OutData[0]=(byte)((codeTemp & 0xFF00) >> 8);
                    OutData += System.Text.Encoding.ASCII.GetString(__OutData);
                    __OutData[0]=(byte)(codeTemp & 0x00FF);
                    OutData += System.Text.Encoding.ASCII.GetString(__OutData);
                }

                // Removes the 0x12 pad character that CryptData appends to odd-length input.
                if (OutData.Substring(OutData.Length - 1, 1) == Convert.ToChar(0x12).ToString())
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
        /// Each of the 16 rounds XORs the word with the table byte selected by bits 8 to 10 and
        /// then rotates the word right by one bit. Table entries are bytes, so the XOR changes only
        /// bits 0 to 7. The selector bits therefore read the same after the XOR, which is what lets
        /// Decode recompute the same index.
        /// </summary>
        private static UInt16 Code(UInt16 AData)
        {
            UInt16 temp = 0;
            UInt16 r = AData;
            int i;


            for (i = 0; i < _hex; i++)
            {
                r ^= PassKeyData[(r >> 8) & 7];
                // Moves bit 0 to bit 15 so that the shift and the OR below form a right rotation
                // rather than a plain shift.
                temp = (UInt16)((r << 15) & 0x8000);
                r >>= 1;
                r |= temp;
            }

            return r;

        }

        /// <summary>
        /// Runs Code's rounds in reverse: it first rotates left, which restores the word as it
        /// stood just after Code's XOR, and then XORs with the table byte chosen by the same bits 8
        /// to 10, which undoes that XOR.
        /// </summary>
        private static UInt16 Decode(UInt16 AData)
        {
            UInt16 temp = 0;
            UInt16 r = AData;

            int i;


            for (i = 0; i < _hex; i++)
            {
                // Saves bit 15 so the following shift and OR rotate the word left by one bit.
                temp = (UInt16)((r >> 15) & 1);
                r <<= 1;
                r |= temp;
                r ^= PassKeyData[(r >> 8) & 7];
            }

            return r;
        }



        // Конвертация строки с цифрами в байт-ный массив
        public static bool KeyBIDToArray(string _BID, ref byte[] _BIDArray)
        {
            // The caller's array needs at least 7 elements; the first 7 are cleared. If the second
            // character is '0', the text is read as up to 7 hex byte pairs, so "A0FF01" gives A0,
            // FF, 01 and then zeros, and an odd final digit is ignored. Otherwise the ref array is
            // replaced by the ASCII bytes of the whole string. A one-character string throws at
            // Substring after the clearing and returns false.
            try
            {
                _BIDArray[0] = 0;
                _BIDArray[1] = 0;
                _BIDArray[2] = 0;
                _BIDArray[3] = 0;
                _BIDArray[4] = 0;
                _BIDArray[5] = 0;
                _BIDArray[6] = 0;

                if (_BID.Length > 0)
                {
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
                        _BIDArray = Encoding.ASCII.GetBytes(_BID);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Конвертация строки с цифрами в байт-ный массив
        public static bool KeyBIDToArray2(string _BID, ref byte[] _BIDArray)
        {
            // Always reads the text as hex byte pairs, keeps the caller's array and ignores
            // characters beyond the fourteenth; a non-hex pair throws and returns false, leaving
            // earlier bytes already set.
            try
            {


                _BIDArray[0] = 0;
                _BIDArray[1] = 0;
                _BIDArray[2] = 0;
                _BIDArray[3] = 0;
                _BIDArray[4] = 0;
                _BIDArray[5] = 0;
                _BIDArray[6] = 0;

                if (_BID.Length > 0)
                {
                    if (_BID.Length >= 2) _BIDArray[0] = Convert.ToByte(_BID.Substring(0, 2), 16);
                    if (_BID.Length >= 4) _BIDArray[1] = Convert.ToByte(_BID.Substring(2, 2), 16);
                    if (_BID.Length >= 6) _BIDArray[2] = Convert.ToByte(_BID.Substring(4, 2), 16);
                    if (_BID.Length >= 8) _BIDArray[3] = Convert.ToByte(_BID.Substring(6, 2), 16);
                    if (_BID.Length >= 10) _BIDArray[4] = Convert.ToByte(_BID.Substring(8, 2), 16);
                    if (_BID.Length >= 12) _BIDArray[5] = Convert.ToByte(_BID.Substring(10, 2), 16);
                    if (_BID.Length >= 14) _BIDArray[6] = Convert.ToByte(_BID.Substring(12, 2), 16);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Day 0 maps to bit 0 through day 6 to bit 6; any other day leaves weekDay at 0, so the
        /// result is false. A mask of 0x41 gives true for days 0 and 6 and false for day 1.
        /// </summary>
        public static bool isDayOfWeek(byte _Mask, byte _DayOfWeek)
        {
            byte weekDay = 0x00;

            if (_DayOfWeek == 0) weekDay = 0x01;
            else if (_DayOfWeek == 1) weekDay = 0x02;
            else if (_DayOfWeek == 2) weekDay = 0x04;
            else if (_DayOfWeek == 3) weekDay = 0x08;
            else if (_DayOfWeek == 4) weekDay = 0x10;
            else if (_DayOfWeek == 5) weekDay = 0x20;
            else if (_DayOfWeek == 6) weekDay = 0x40;


            if ((_Mask & weekDay) > 0) return true;
            else return false;
        }




        /// <summary>
        /// Advances the Firebird generator NEW_PKEY by one and reads the new value from the
        /// single-row RDB$DATABASE table. Each successful call uses up a value whether or not the
        /// caller stores it. On any failure the method returns false and leaves _id unchanged.
        /// </summary>
        public static bool getNewPKey(FbConnection fbcon, ref Int64 _id)
        {
            FbCommand fbCom = null;

            try
            {

                fbCom = new FbCommand("select GEN_ID (NEW_PKEY, 1) from RDB$DATABASE", fbcon);

                FbDataReader rd = fbCom.ExecuteReader();

                try
                {
                    if (rd.Read())
                    {
                        _id = rd.GetInt64(0);
                        return true;
                    }
                    else return false;
                }
                finally
                {
                    // Releases the reader and the command on both the success and the no-row
                    // paths.
                    rd.Close();
                    rd.Dispose();
                    if (fbCom != null) fbCom.Dispose();
                }

            }
            catch
            {
                if (fbCom != null) fbCom.Dispose();
                return false;
            }

        }


        /// <summary>
        /// Reads the file's full length in one call; exceptions from opening or reading reach the
        /// caller.
        /// </summary>
        public static byte[] getFile(string _filePath)
        {
            FileStream fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);

            byte[] bytes = br.ReadBytes((int)fs.Length);

            br.Close();
            fs.Close();

            return bytes;
        }

        /// <summary>
        /// Moves the selected rows one step up when updown is true and down otherwise. It swaps
        /// only ImageIndex, Text and Tag with the neighbouring item instead of moving ListViewItem
        /// objects, so other item properties stay in place. Checked marks each item's new position
        /// and is cleared afterwards, so existing check marks are lost. Moving up walks the
        /// selection forward and moving down walks it backward, so a contiguous block shifts as
        /// one: rows 2 and 3 moved up end at 1 and 2, and the old row 1 ends at 3.
        /// </summary>
        public static void ListUpDown(ListView List, bool updown=true)
        {
            int direction, eo, i;
            string itemText;
            int picIndex;

            object itemTag;

            if (updown == true)
            {
                direction = -1;
                eo = 0;
                for (i = 0; i < List.SelectedItems.Count; i++)
                {
                    // An item already at the top edge (eo) is left where it is.
                    if (List.SelectedItems[i].Index != eo)
                    {
                        picIndex = List.SelectedItems[i].ImageIndex;
                        itemText = List.SelectedItems[i].Text;
                        itemTag = List.SelectedItems[i].Tag;

                        List.SelectedItems[i].ImageIndex    = List.Items[List.SelectedItems[i].Index + direction].ImageIndex;
                        List.SelectedItems[i].Text          = List.Items[List.SelectedItems[i].Index + direction].Text;
                        List.SelectedItems[i].Tag           = List.Items[List.SelectedItems[i].Index + direction].Tag;


                        List.Items[List.SelectedItems[i].Index + direction].ImageIndex = picIndex;
                        List.Items[List.SelectedItems[i].Index + direction].Text = itemText;
                        List.Items[List.SelectedItems[i].Index + direction].Tag = itemTag;
                        List.Items[List.SelectedItems[i].Index + direction].Checked = true;

                    }
                }
            }
            else
            {
                direction = 1;
                eo = List.Items.Count - 1;
                for (i = List.SelectedItems.Count - 1; i >= 0; i--)
                {
                    // An item already at the bottom edge (eo) is left where it is.
                    if (List.SelectedItems[i].Index != eo)
                    {
                        picIndex = List.SelectedItems[i].ImageIndex;
                        itemText = List.SelectedItems[i].Text;
                        itemTag = List.SelectedItems[i].Tag;

                        List.SelectedItems[i].ImageIndex    = List.Items[List.SelectedItems[i].Index + direction].ImageIndex;
                        List.SelectedItems[i].Text          = List.Items[List.SelectedItems[i].Index + direction].Text;
                        List.SelectedItems[i].Tag           = List.Items[List.SelectedItems[i].Index + direction].Tag;

                        List.Items[List.SelectedItems[i].Index + direction].ImageIndex = picIndex;
                        List.Items[List.SelectedItems[i].Index + direction].Text = itemText;
                        List.Items[List.SelectedItems[i].Index + direction].Tag = itemTag;
                        List.Items[List.SelectedItems[i].Index + direction].Checked = true;

                    }
                }
            }

            // Rebuilds the selection from the check marks set during the swaps, so the moved
            // content stays selected.
            for (i = 0; i < List.Items.Count; i++)
            {
                List.Items[i].Selected = false;
                if (List.Items[i].Checked)
                {
                    List.Items[i].Checked = false;
                    List.Items[i].Selected = true;
                }
            }
            List.Focus();
        }


        // Чтение/запись параметра программы (без подраздела формы)
        public static String ReadFromReg(string paramName, String defValue)
        {
            // Reads from the program-level key, the same as passing an empty FormCaption.
            return ReadFromReg(paramName, defValue, "");
        }

        public static void WriteToReg(string paramName, string paramValue)
        {
            WriteToReg(paramName, paramValue, "");
        }

        // Политика запуска только разрешённых программ: флаг RestrictRun (1 - вкл, 0 - выкл) и список в подразделе RestrictRun
        private const string RestrictKey = "Microsoft\\Windows\\CurrentVersion\\Policies\\Explorer";

        /// <summary>
        /// Writes RestrictRun as a DWORD under
        /// HKCU\Software\Microsoft\Windows\CurrentVersion\Policies\Explorer; text that
        /// Convert.ToInt32 cannot parse makes the method return false.
        /// </summary>
        public static bool regWriteRestrictRun(string paramValue)
        {
            try
            {
                RegistryKey SubKey = Registry.CurrentUser.OpenSubKey("Software", true);
                RegistryKey newkey = SubKey.CreateSubKey(RestrictKey);
                newkey.SetValue("RestrictRun", Convert.ToInt32(paramValue), RegistryValueKind.DWord);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the key read-only. A missing key or value gives 0 and any failure gives -1, so
        /// callers can tell an unset flag from an error.
        /// </summary>
        public static int regReadRestrictRun()
        {
            try
            {
                RegistryKey newkey = Registry.CurrentUser.OpenSubKey("Software\\" + RestrictKey);
                if (newkey == null) return 0;
                return Convert.ToInt32(newkey.GetValue("RestrictRun", 0));
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Deletes the RestrictRun list subkey and everything under it while leaving the flag
        /// value; passing false means a missing subkey is not an error.
        /// </summary>
        public static bool regDeleteRestricts()
        {
            try
            {
                RegistryKey SubKey = Registry.CurrentUser.OpenSubKey("Software", true);
                SubKey.DeleteSubKeyTree(RestrictKey + "\\RestrictRun", false);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds or overwrites one entry in the RestrictRun list subkey, creating the subkey if
        /// needed; each entry is stored as a string.
        /// </summary>
        public static bool regWriteRestricts(string paramName, string paramValue)
        {
            try
            {
                RegistryKey SubKey = Registry.CurrentUser.OpenSubKey("Software", true);
                RegistryKey newkey = SubKey.CreateSubKey(RestrictKey + "\\RestrictRun");
                newkey.SetValue(paramName, paramValue);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
