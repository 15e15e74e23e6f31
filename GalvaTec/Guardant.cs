using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using grdlic;
using static GalvaTec.GalvaTec;
using System.Collections;

namespace GalvaTec 
{
    /// <summary>
    /// Stateless wrapper over the grdlic licensing API. Every dongle call logs in to one feature,
    /// checks it, works, and logs out again, so no session outlives a single method call.
    /// </summary>
    public static class Guardant 
    {
        /// <summary>
        /// JSON search filter passed to every Login and to GrdGetLicenseInfo. Changing it changes
        /// which dongles every method in this class can see.
        /// </summary>
        private const string visibility = "{\"dongleModel\": 0x480, \"remoteMode\": 3}"; // Настройка поиска HL-ключей.

        /// <summary>
        /// The three vendor codes are always passed together, in this order, to every VendorCodes
        /// constructor below.
        /// </summary>
        private const uint vendorPublicCode = 0x00000000;
        private const uint vendorPrivateReadCode = 0x00000000;
        private const uint vendorPrivateWriteCode = 0x00000000;

        // Идентификаторы регистров Guardant
        // ------------------------------------------------------------------------------
        // Регистры защиты Guardant
        /// <summary>  id регистра Master  - уникальный ключ  </summary>
        public const int masterFeatureNum = 12;
        // Регистр конфигурации
        /// <summary>  id регистра Cfg - содержит параметры лицензии (ограничения)  </summary>
        public const int cfgFeatureNum = 11;
        // Регистр полезной нагрузки
        /// <summary>  id регистра BCS - содержит параметры, подключаемого конкретно  к этому ключу HL, программного пакета.</summary>
        /// <remarks>
        ///   Используется для хранения данных. <br />
        ///   Ограничения в объеме нет. Уменьшается лишь объем оставшейся свободной памяти в HL-ключе</remarks>
        public const int bcsFeatureNum = 10;

        // id ячейки памяти, в которой хранятся пользовательские параметры, общие для любого приложения (в том числе и защищенного при помощи Guardant).
        /// <summary>  id ячейки памяти общих пользовательских данных: 1 - для HL-ключей, 2 - для ключей из MHP - памяти</summary>
        public const int memParamCellNum = 2;
        // id ячейки памяти, в которой хранится счетчик количества запусков.
        /// <summary>  id ячейки памяти, хранящей счетчик количества запусков</summary>
        public const int memExecCountCellNum = 3;
        // ------------------------------------------------------------------------------

        private static UInt32 v = 0;
        /// <summary>
        /// Static and shared. GetApiVersion overwrites these on every call.
        /// </summary>
        private static UInt32 major = 0;
        private static UInt32 minor = 0;

        /// <summary>
        /// Builds a new key record from licence parameters. KeyNumber and FilialNumber are cast to
        /// UInt16, so only the low 16 bits survive; for example, 70000 becomes 4464.
        /// </summary>
        public static sentinelKey FromGuardantToSentinal(Key_Params _key)
        {
            sentinelKey _outdata = new sentinelKey();

            _outdata.keyPresent = true;
            _outdata.keyMode = 1;
            _outdata.keyNumber = (UInt16)_key.KeyNumber;
            _outdata.keyFilialNum = (UInt16)_key.FilialNumber;
            _outdata.keyADeviceCount = _key.ADeviceCount;
            _outdata.keyDDeviceCount = _key.DDeviceCount;
            _outdata.keyKDeviceCount = _key.KDeviceCount;
            _outdata.keyMask = GetKeyMask(_key);
            _outdata.keyTvpB1 = GetTvpB1(_key);
            _outdata.keyTvpB2 = GetTvpB2(_key);
            _outdata.keyTvpB3 = GetTvpB3(_key);

            return _outdata;
        }

        /// <summary>
        /// Same mapping as the overload above, but fills an existing record in place and also sets
        /// keyMemo. Keep the two overloads in step when a field is added.
        /// </summary>
        public static void FromGuardantToSentinal(Key_Params _key, ref sentinelKey _outdata)
        {
            _outdata.keyPresent = true;
            _outdata.keyMode = 1;
            _outdata.keyNumber = (UInt16)_key.KeyNumber;
            _outdata.keyFilialNum = (UInt16)_key.FilialNumber;
            _outdata.keyADeviceCount = _key.ADeviceCount;
            _outdata.keyDDeviceCount = _key.DDeviceCount;
            _outdata.keyKDeviceCount = _key.KDeviceCount;
            _outdata.keyMask = GetKeyMask(_key);
            _outdata.keyTvpB1 = GetTvpB1(_key);
            _outdata.keyTvpB2 = GetTvpB2(_key);
            _outdata.keyTvpB3 = GetTvpB3(_key);
            _outdata.keyMemo = "Guardant Key";
        }

        /// <summary>
        /// Process-wide list that FillKey appends to. Nothing in this class clears it, so repeated
        /// fills accumulate duplicate entries.
        /// </summary>
        public static List<Key> keys { get; set; } = new List<Key>();

        public class Key_Params {
            public UInt64 KeyNumber { get; set; }
            public int FilialNumber { get; set; } = 1;
            public int DnAValue { get; set; } = 1;
            public int DriverValue { get; set; } = 1;
            public int ArmValue { get; set; } = 1;
            public int EmValue { get; set; } = 1;
            public int reserv { get; set; }
            public int reserv2 { get; set; }
            public int UserRightsValue { get; set; }
            public int RemoteMode { get; set; }

            public UInt16 ADeviceCount { get; set; }
            public UInt16 ExtendedDeviceCount { get; set; }
            public UInt16 KDeviceCount { get; set; }
            public UInt16 DDeviceCount { get; set; }

            // Управлять подсетями (зашифрованный TVP=0=ON, открытый 1=ON) 
            public UInt16 TvpBFlag { get; set; }
            // Активировать тревожную вспышку (активная комбинация TVP)
            public UInt16 TvpAValue { get; set; }
            // Разрещить тревожную вспышку (разрешить комбинацию TVP)
            public UInt16 TvpFlag { get; set; }

            // Запретить передачу ключом программного обеспечения по сети (Без локального подключения)
            public UInt16 SmFlag { get; set; }

            // Тест аппаратных эмуляторов электронных ключей SafeNet (Aladdin) Sentinel HASP 7.x.
            public UInt16 TaFlag { get; set; }

            /// <summary>
            /// Only exactly 1 maps to the connected text. Zero, negatives and 2 all read as not
            /// connected.
            /// </summary>
            public string GetStrValue(int v) {
                if(v == 1) {
                    return "Подключен";
                } else {
                    return "Не подключен";
                }
            }
        }

        public class Key {
            public UInt64 KeyNum { get; set; }
            public bool IsBroken { get; set; }
            public List<Product> Products { get; set; } = new List<Product>();
        }
        public class Product {
            public string Number { get; set; } = "";
            public string Name { get; set; } = "";
            public List<Feature> Features { get; set; } = new List<Feature>();
        }

        public class Feature {
            public uint featureNumber { get; set; }
            public string featureName { get; set; } = "";
            public string restOfLifeTime { get; set; } = "";
        }

        public class ApiResult {
            /// <summary>
            /// Default status before any API call is made. Callers should read Result first,
            /// because status stays at this default when an exception is caught.
            /// </summary>
            public Status status { get; set; } = (Status)34;
            
            public ApiResultEnum Result { get; set; } = ApiResultEnum.NotSuccess;
            public string ErrorMessage { get; set; } = "";
            public int MajorVersion { get; set; } = 0;
            public int MinorVersion { get; set; } = 0;
            public string VersionText { get; set; } = "";
            public byte[] Data { get; set; } = new byte[0];
            public enum ApiResultEnum {
                Success = 0,
                NotSuccess = 1,
                Error = 2
            }
            public ApiResult() { 
            }
        }

        /// <summary>
        /// Packs eight parameters into the low byte, first array slot first. Slot 0 (RemoteMode)
        /// becomes bit 7 and slot 7 (DnAValue) becomes bit 0. With the defaults, DnA, Driver, Arm
        /// and Em are 1 and the rest 0, giving 00010111 = 23.
        /// </summary>
        private static ushort GetKeyMask(Key_Params _key)
        {
            byte[] key_mask = new byte[8] { (byte)_key.RemoteMode, (byte)_key.UserRightsValue, (byte)_key.reserv2, (byte)_key.EmValue, 
            (byte)_key.reserv, (byte)_key.ArmValue, (byte)_key.DriverValue, (byte)_key.DnAValue };

            return ByteArrayToUshort(key_mask);
        }

        /// <summary>
        /// Builds a 16-bit word from the low byte of TvpAValue and the TvpBFlag. BitArrayToUshort
        /// maps index n to bit 15-n, so the TvpA bits come out reversed in the high byte: TvpA bit
        /// 0 becomes bit 15. TvpBFlag lands in bit 0. For example, TvpAValue=1 with TvpBFlag=1
        /// gives 0x8001, and TvpAValue=3 with TvpBFlag=0 gives 0xC000.
        /// </summary>
        private static ushort GetTvpB1(Key_Params _key)
        {
            BitArray bits = new BitArray(8); //Make an array of 8 bits
            BitArray bits2 = new BitArray(8); //Make an array of 8 bits

            if (_key.TvpBFlag == 1) //Apply your condition
                bits[7] = true;

            // On a little-endian machine, GetBytes puts the low byte first, so the BitArray
            // indexes 0..7 hold bits 0..7 of TvpAValue. The high byte is never copied into bits2.
            BitArray ored = new BitArray(System.BitConverter.GetBytes(_key.TvpAValue));
            int i = 0, j = 0;
            while (i < bits2.Length)
            {
                bits2[i] = ored[j];
                i++;
                j++;
            }

            BitArray combined = Combine(bits2, bits);
            return BitArrayToUshort(combined);
        }

        /// <summary>
        /// Index 0 becomes bit 15, so TvpFlag gives 0x8000 and SmFlag gives 0x4000. Both together
        /// give 0xC000. Any flag value other than 1 leaves its bit clear.
        /// </summary>
        private static ushort GetTvpB2(Key_Params _key)
        {
            BitArray bits = new BitArray(16);

            if (_key.TvpFlag == 1) bits[0] = true;
            if (_key.SmFlag == 1) bits[1] = true;

            return BitArrayToUshort(bits);
        }
        /// <summary>
        /// TaFlag=1 gives 0x8000; anything else gives 0.
        /// </summary>
        private static ushort GetTvpB3(Key_Params _key)
        {
            BitArray bits = new BitArray(16);

            if (_key.TaFlag == 1) bits[0] = true;

            return BitArrayToUshort(bits);
        }

        /// <summary>
        /// array1 fills the lower indexes and array2 follows. After the reversal in
        /// BitArrayToUshort, array1 therefore ends up in the high-order bits.
        /// </summary>
        private static BitArray Combine(BitArray array1, BitArray array2)
        {
            BitArray combined = new BitArray(array1.Length + array2.Length);

            for (int i = 0; i < array1.Length; i++)
                combined[i] = array1[i];

            for (int i = 0; i < array2.Length; i++)
                combined[array1.Length + i] = array2[i];

            return combined;
        }

        /// <summary>
        /// Reads exactly 16 entries, most significant first: index 0 is bit 15 and index 15 is bit
        /// 0. An array shorter than 16 throws ArgumentOutOfRangeException.
        /// </summary>
        private static ushort BitArrayToUshort(BitArray array)
        {
            Int32 retval = 0;
            Int32 len = 16;
            for (int n = 0; n < len; n++)
            {
                if (array[n])
                    retval += 1 << ((len - 1) - n);
            }
            return (ushort)retval;

        }

        private static ushort BitArrayToUshort_Old(BitArray array)
        {
            int[] arr = new int[1];
            array.CopyTo(arr, 0);
            return (ushort)arr[0];
        }


        /// <summary>
        /// Reads exactly 8 bytes, so the result is at most 255. A byte counts as set only when it
        /// equals 1; a value such as 2 contributes nothing.
        /// </summary>
        private static ushort ByteArrayToUshort(byte[] array)
        {
            Int32 retval = 0;
            Int32 len = 8;
            for (int n = 0; n < len; n++)
            {
                if (array[n] == 1)
                    retval += 1 << ((len - 1) - n);
            }
            return (ushort)retval;
        }

        public static ApiResult GetApiVersion()
        {
            var ret = new ApiResult();

            try
            {
                ret.status = GrdlicApi.GrdGetApiVersion(out v, out major, out minor);

                if (ret.status == Status.Ok)
                {
                    // Text form is "major.minor"; for example, 3 and 2 give "3.2".
                    ret.VersionText = major.ToString() + "." + minor.ToString();
                    ret.MajorVersion = Convert.ToInt32(major);
                    ret.MinorVersion = Convert.ToInt32(minor);

                    ret.Result = ApiResult.ApiResultEnum.Success;
                }
            }
            catch (Exception e)
            {
                ret.Result = ApiResult.ApiResultEnum.Error;
                ret.ErrorMessage = e.Message;
                ret.VersionText = "?";
            }

            return ret;
        }

        public static ApiResult GetKeyList()
        {
            var ret = new ApiResult();

            try
            {
                // Result becomes Success whenever no exception is thrown. The API outcome is only
                // in status, so callers must check status too.
                ret.status = GrdlicApi.GrdGetLicenseInfo(visibility, null, out var str_licenses);

                ret.Result = ApiResult.ApiResultEnum.Success;
            }
            catch (Exception e)
            {
                ret.Result = ApiResult.ApiResultEnum.Error;
                ret.ErrorMessage = e.Message;
            }

            return ret;
        }

        /// <summary>
        /// Reads a whole memory cell of the feature into Data. On any non-Ok step, the method
        /// returns early with Result still NotSuccess and the failing status set; steps after the
        /// failure are not run.
        /// </summary>
        public static ApiResult ReadMemory(uint featureNumber, uint memoryId)
        {
            var ret = new ApiResult();
            Status status;
            GrdlicApi.Feature feature = new GrdlicApi.Feature(featureNumber);

            try
            {
                var vendorCodes = new VendorCodes(vendorPublicCode, vendorPrivateReadCode, vendorPrivateWriteCode);
                status = feature.Login(vendorCodes, visibility);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                // The order is Login, then Check, then size, then read. Each step depends on the
                // one before it succeeding.
                status = feature.Check(null);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                status = feature.MemoryGetSize(memoryId, out var _length);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                uint start = 0;
                uint len = 0;

                // The buffer is sized to the cell's reported size, so Data always has exactly that
                // length on success.
                var _resultData = new byte[_length];
                status = feature.MemoryRead(memoryId, start, len, _resultData);

                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                ret.Data = _resultData;

                ret.Result = ApiResult.ApiResultEnum.Success;
            }
            catch (Exception e)
            {
                ret.Result = ApiResult.ApiResultEnum.Error;
                ret.ErrorMessage = e.Message;
            }
            finally
            {
                // Runs on every exit path, including early returns and a failed Login. The Logout
                // status is not reported in ret.
                status = feature.Logout();
            }

            return ret;
        }


        /// <summary>
        /// Overwrites the cell from offset 0. Data shorter than the cell is zero-padded to the full
        /// cell size. Data longer than the cell makes Array.Copy throw, which is reported as Error.
        /// Null data also ends as Error.
        /// </summary>
        public static ApiResult WriteMemory(uint featureNumber, uint memoryId, byte[] data)
        {
            var ret = new ApiResult();
            Status status;
            GrdlicApi.Feature feature = new GrdlicApi.Feature(featureNumber);

            try
            {
                var vendorCodes = new VendorCodes(vendorPublicCode, vendorPrivateReadCode, vendorPrivateWriteCode);
                status = feature.Login(vendorCodes, visibility);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                status = feature.Check(null);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                status = feature.MemoryGetSize(memoryId, out var _length);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                // Size the buffer to the cell size rather than to data.Length, so the whole cell
                // is written.
                var _resultData = new byte[_length];
                Array.Copy(data, 0, _resultData, 0, data.Length);

                uint start = 0;
                uint len = 0;

                status = feature.MemoryWrite(memoryId, start, GrdMemoryWriteMode.Data, len, _resultData);

                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }
          
                ret.Result = ApiResult.ApiResultEnum.Success;
            }
            catch (Exception e)
            {
                ret.Result = ApiResult.ApiResultEnum.Error;
                ret.ErrorMessage = e.Message;
            }
            finally
            {
                status = feature.Logout();
            }

            return ret;
        }

        /// <summary>
        /// Encrypts in 16-byte blocks in place. The output length is the input rounded up to a
        /// multiple of 16; for example, 20 bytes become 32, with the last 12 bytes zero before
        /// encryption. Empty input still logs in and returns empty Data.
        /// </summary>
        public static ApiResult CryptData(uint featureNumber, byte[] _data)
        {
            // Runs outside the try block, so a null _data throws straight to the caller instead of
            // producing an Error result.
            var listData = SliceArray(_data);

            var ret = new ApiResult();
            Status status;
            GrdlicApi.Feature feature = new GrdlicApi.Feature(featureNumber);

            try
            {
                var vendorCodes = new VendorCodes(vendorPublicCode, vendorPrivateReadCode, vendorPrivateWriteCode);
                status = feature.Login(vendorCodes, visibility);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                status = feature.Check(null);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                foreach (var item in listData)
                {
                    // SliceArray always yields 16-byte blocks, so every block passes this test.
                    if (item.Length == 16)
                    {
                        // Encrypt rewrites item in place. GlueArray then collects the changed
                        // blocks.
                        status = feature.Encrypt(item, FeatureEncryptMode.Raw, null);
                        if (status != Status.Ok)
                        {
                            ret.status = status;
                            return ret;
                        }
                    }

                }

                ret.Data = GlueArray(listData);
                        
                ret.Result = ApiResult.ApiResultEnum.Success;
            }
            catch (Exception e)
            {
                ret.Result = ApiResult.ApiResultEnum.Error;
                ret.ErrorMessage = e.Message;
            }
            finally
            {
                status = feature.Logout();
            }

            return ret;
        }

        /// <summary>
        /// Mirror of CryptData, using Decrypt. The zero padding added before encryption is still
        /// present in the output, so callers must keep the original length to trim it.
        /// </summary>
        public static ApiResult DeCryptData(uint featureNumber,byte[] _data)
        {
            var listData = SliceArray(_data);

            var ret = new ApiResult();
            Status status;
            GrdlicApi.Feature feature = new GrdlicApi.Feature(featureNumber);

            try
            {
                var vendorCodes = new VendorCodes(vendorPublicCode, vendorPrivateReadCode, vendorPrivateWriteCode);
                status = feature.Login(vendorCodes, visibility);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                status = feature.Check(null);
                if (status != Status.Ok)
                {
                    ret.status = status;
                    return ret;
                }

                foreach (var item in listData)
                {
                    if (item.Length == 16)
                    {
                        status = feature.Decrypt(item, FeatureEncryptMode.Raw, null);
                        if (status != Status.Ok)
                        {
                            ret.status = status;
                            return ret;
                        }
                    }

                }

                ret.Data = GlueArray(listData);

                ret.Result = ApiResult.ApiResultEnum.Success;
            }
            catch (Exception e)
            {
                ret.Result = ApiResult.ApiResultEnum.Error;
                ret.ErrorMessage = e.Message;
            }
            finally
            {
                status = feature.Logout();
            }

            return ret;
        }

        /// <summary>
        /// Splits the input into 16-byte blocks in order, and zero-fills the last block. For
        /// example, 33 bytes give 3 blocks, the last holding 1 data byte and 15 zeros. A length
        /// that is a multiple of 16 gives no extra block, and empty input gives an empty list.
        /// </summary>
        public static List<byte[]> SliceArray(byte[] _data)
        {
            var ret_array = new List<byte[]>();

            var proc_array = new byte[16];
            int i = 0;
            int j = 0;

            while (i < _data.Length) 
            {
                if (j < 16)
                {
                    Array.Copy(_data, i, proc_array, j, 1);
                    j++;
                    i++;
                }
                else
                {
                    // This branch does not advance i, so the byte that triggered the flush is
                    // copied on the next pass into slot 0 of the new block.
                    ret_array.Add(proc_array);
                    j = 0;
                    proc_array = new byte[16];
                }
            }

            // j is above 0 only when a partial or full block has not been added yet. That is never
            // the case for empty input.
            if (j > 0) 
            {
                ret_array.Add(proc_array);
            }

            return ret_array;
        }
        /// <summary>
        /// Concatenates the blocks in list order. An empty list gives an empty array.
        /// </summary>
        public static byte[] GlueArray(List<byte[]> list)
        {
            int totalLength = 0;

            foreach (byte[] array in list)
            {
                totalLength += array.Length;
            }

            byte[] glued = new byte[totalLength];
            int offset = 0;

            foreach (byte[] array in list)
            {
                Array.Copy(array, 0, glued, offset, array.Length);
                offset += array.Length;
            }

            return glued;
        }

        /// <summary>
        /// Adds one Key per license element to the shared list. A missing isBroken element, or a
        /// missing id element, throws NullReferenceException.
        /// </summary>
        private static void FillKey(XElement license)
        {
            Key key = new Key();

            int brokenLicense = Convert.ToInt32(license.Element("isBroken").Value);

            // A broken licence takes its number from the licenseId attribute and gets no products.
            if (brokenLicense == 1)
            {
                key = new Key
                {
                    KeyNum = Convert.ToUInt64(license.Attribute("licenseId").Value),
                    IsBroken = true
                };

                keys.Add(key);

                return;
            }

            var licenseInfo = license.Element("licenseInfo");

            XElement dongleInfo = null;
            // Without licenseInfo, the number comes from dongleInfo/dongleId and the key is stored
            // with no products.
            if (licenseInfo == null || licenseInfo.IsEmpty)
            {
                dongleInfo = license.Element("dongleInfo");

                key = new Key
                {
                    KeyNum = Convert.ToUInt64(dongleInfo.Element("dongleId").Value),
                    IsBroken = false,
                };

                keys.Add(key);

                return;
            }
            else
            {
                key = new Key
                {
                    KeyNum = Convert.ToUInt64(licenseInfo.Element("licenseId").Value),
                    IsBroken = false,
                };

                keys.Add(key);
            }

            var products = licenseInfo.Elements("products");
            // Walks the children of every products element, so each child is treated as one
            // product.
            foreach (var product in products.Elements())
            {
                var p = new Product
                {
                    Number = product.Element("number").Value,
                    Name = product.Element("name").Value
                };

                key.Products.Add(p);

                var features = product.Elements("features");
                // Each child of the features element becomes one Feature. number must parse as
                // UInt32, or Convert throws.
                foreach (var feature in features.Elements())
                {
                    var f = new Feature
                    {
                        featureNumber = Convert.ToUInt32(feature.Element("number").Value),
                        featureName = feature.Element("name").Value,
                        restOfLifeTime = feature.Element("restOfLifeTime").Value,
                    };

                    p.Features.Add(f);
                }
            }
        }
    }
}
