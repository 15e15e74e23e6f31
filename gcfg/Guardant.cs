using grdlic;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization.Json;
using System.Xml.Linq;
using System.Xml;
using System.Text;

namespace gcfg
{
    public static class Guardant
    {
        private const string visibility = "{\"dongleModel\": 0x480, \"remoteMode\": 3}";

        //
        // Номера фич конкретного заказчика: определяются при программировании ключей, 
        // должны совпадать с настройками лицензионного менеджера в БЦС
        //
        public const int masterFeatureNum = 12; //Мастер-ключ
        public const int cfgFeatureNum = 11;    //Конфигурация оборудования
        public const int bcsFeatureNum = 10;    //Связка с БЦС

        //
        // Номера Защищенных ячеек конкретного заказчика
        // На данный момент определен алгоритм их заполнения: сначала ячейка из начала Защищенной области,
        // потом с конца Защищенной области, после чего последовательно все ячейки с индексом+1,
        // считая с конца Защищенной области
        //
        public const int memParamCellNum = 2;     //CEL_CE_001: параметры конфигурации оборудования
        public const int memExecCountCellNum = 3; //CEL_CE_002: счетчик выполнений задач

        public class Key_Params
        {
            public ulong key { get; set; }
            /// <summary>
            /// A default of 1 shows the item as connected through GetStrValue.
            /// </summary>
            public int fn { get; set; } = 1;     //Функции
            public int dnA { get; set; } = 1;    //DNA (ID уникальности ключа)
            public int reserv { get; set; }      //Не использ.
            public int reserv2 { get; set; }     //Не использ.
            public int urv { get; set; }         //УРВ
            public int drv777 { get; set; } = 1; //ДРВ-777
            public int arm { get; set; } = 1;    //АРМ/ПТ
            public int rm { get; set; }          //Резерв
            public int em { get; set; } = 1;     //ЭМ
            public ushort mec { get; set; }      //Макс. количество выполнений задачи
            public ushort mec7 { get; set; }     //Макс. количество выполнений ДРВ-777
            public ushort mcc { get; set; }      //Макс. количество раундов задачи
            public ushort mcca { get; set; }     //Макс. количество раундов задачи-0
            public ushort bTVP { get; set; }     //Базовый %ТВП
            public ushort aTVPc { get; set; }    //Допустимый % отклонения
            public ushort fTVP { get; set; }     //Критический % отклонения (Откл. No Go)
            public ushort sm { get; set; }       //Макс. количество задач
            public ushort ta { get; set; }       //Таймаут активности в днях

            public string GetStrValue(int v)
            {
                // Only 1 means connected; any other value is shown as not connected.
                if (v == 1)
                    return "Подключен";
                else
                    return "Не подключен";
            }

        }

        //Описание ключа
        public class Key
        {
            public ulong KeyNum { get; set; }     //Номер ключа
            public bool IsBroken { get; set; }    //Не валиден?
            public List<Product> Products { get; set; } = new List<Product>(); //Продукты, программированные в ключе
        }

        //Описание продукта
        public class Product 
        {
            public string Number { get; set; } = "";                       //Номер продукта
            public string Name { get; set; } = "";                         //Название продукта
            public List<Feature> Features { get; set; } = new List<Feature>();  //Фичи в продукте
        }

        //Описание фичи
        public class Feature 
        {
            public uint featureNumber { get; set; }              //Номер фичи
            public string featureName { get; set; } = "";        //Название
            public string restOfLifeTime { get; set; } = "";     //Оставшийся ресурс функционирования
        }

        // Результат работы функции
        public class ApiResult 
        {
            public enum ApiResultEnum
            {
                Success = 0,    //Успешно
                NotSuccess = 1, //Не успешно, видимо средства Guardant
                Error = 2       //Ошибка выполнения, исключение в коде
            }
            /// <summary>
            /// Defaults to NotSuccess with ERR_UNKNOWN until a step sets them.
            /// </summary>
            public ApiResultEnum r { get; set; } = ApiResultEnum.NotSuccess;
            public Status status { get; set; } = Status.ERR_UNKNOWN;    //Статус выполнения функций Guardant
            public string e { get; set; } = "";                         //Описание ошибки 
            public string s1 { get; set; } = "";                        //Результат: строка 1
            public int i1 { get; set; }                                 //Результат: целое 1
            public int i2 { get; set; }                                 //Результат: целое 2
            /// <summary>
            /// Starts empty rather than null, so failures still return a usable array.
            /// </summary>
            public byte[] b { get; set; } = new byte[]{};               //Результат: буфер байт
        }

        static uint v = 0;
        static uint major = 0;
        static uint minor = 0;
        public static ApiResult GetApiVersion()
        {
            ApiResult r = new ApiResult();
            try
            {
                r.status = grdlic.GrdlicApi.GrdGetApiVersion(out v, out major, out minor);
                if (r.status == Status.GS_OK)
                {
                    // Major 3 and minor 1 give "3.1".
                    r.s1 = major.ToString() + "." + minor.ToString();
                    // Convert.ToInt32 throws for values above int.MaxValue, which turns the whole
                    // call into Error.
                    r.i1 = Convert.ToInt32(major);
                    r.i2 = Convert.ToInt32(minor);
                    r.r = ApiResult.ApiResultEnum.Success;
                }
            }
            catch (Exception e)
            {
                r.r = ApiResult.ApiResultEnum.Error;
                r.e = e.Message;
                // "?" marks an unknown version for display.
                r.s1 = "?";
            }

            return r;
        }

        /// <summary>
        /// Shared static list, cleared and refilled on every GetKeyList call.
        /// </summary>
        public static List<Key> keys { get; set; } = new List<Key>();
        public static ApiResult GetKeyList()
        {
            ApiResult r = new ApiResult();
            try
            {
                // The same visibility string is passed to Login, so listing and access look at the
                // same keys.
                r.status = grdlic.GrdlicApi.GrdGetLicenseInfo(visibility, null, out string licenses);
                FillKeysList(licenses);
                // Success is set whenever no exception occurs, even if r.status is not GS_OK.
                // Callers must check status as well.
                r.r = ApiResult.ApiResultEnum.Success;
            }
            catch (Exception e)
            {
                r.r = ApiResult.ApiResultEnum.Error;
                r.e = e.Message;
            }

            return r;
        }

        public static ApiResult ReadMemory(uint featureNumber, uint memoryId)
        {
            ApiResult r = new ApiResult();
            Status status;
            GrdlicApi.Feature f = new GrdlicApi.Feature(featureNumber);

            try
            {
                VendorCodes vc = new VendorCodes(0x00000000, 0x00000000, 0x00000000);

                // Login, then Check, then the memory or crypto call. Each failing step returns its
                // own status in r.status with r.r left NotSuccess.
                status = f.Login(vc, visibility);
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                status = f.Check();
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                status = f.MemoryGetSize(memoryId, out long bufLen);
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                uint offset = 0;

                uint mode = 0;
                
                // Reads the whole cell from offset 0, sized by MemoryGetSize.
                byte[] buffer = new byte[bufLen];
                status = f.MemoryRead(memoryId, offset, mode, buffer);
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }
                else
                {
                    r.b = buffer;
                    r.r = ApiResult.ApiResultEnum.Success;
                }
            }
            catch (Exception e)
            {
                r.r = ApiResult.ApiResultEnum.Error;
                r.e = e.Message;
            }
            finally
            {
                // Runs on every exit, including early returns after a failed Login. The Logout
                // status is not reported.
                status = f.Logout();
            }

            

            return r;
        }

        public static ApiResult WriteMemory(uint featureNumber, uint memoryId, byte[] data)
        {
            ApiResult r = new ApiResult();
            Status status;
            GrdlicApi.Feature f = new GrdlicApi.Feature(featureNumber);

            try
            {
                VendorCodes vc = new VendorCodes(0x00000000, 0x00000000, 0x00000000);

                status = f.Login(vc, visibility);
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                status = f.Check();
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                status = f.MemoryGetSize(memoryId, out long bufLen);
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                // The buffer is the size of the whole cell and starts zeroed. Bytes past
                // data.Length are written as zeros, so the full cell is always overwritten from
                // offset 0.
                byte[] buffer = new byte[bufLen];
                // Data longer than the cell, or null data, throws here and is returned as Error.
                Array.Copy(data, 0, buffer, 0, data.Length);

                uint offset = 0;

                uint mode = 0;

                status = f.MemoryWrite(memoryId, offset, GrdMemoryWriteMode.GRD_WRITE_USE_ECC, mode, buffer);
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }
                else
                {
                    r.r = ApiResult.ApiResultEnum.Success;
                }
            }
            catch (Exception e)
            {
                r.r = ApiResult.ApiResultEnum.Error;
                r.e = e.Message;
            }
            finally
            {
                status = f.Logout();
            }

            return r;
        }

        /// <summary>
        /// Output length is the input length rounded up to a multiple of 16, so 20 bytes come back
        /// as 32. Empty input logs in and returns an empty array.
        /// </summary>
        public static ApiResult CryptData(uint featureNumber, byte[] _data)
        {
            List<byte[]> list = SliceArray(_data);
            ApiResult r = new ApiResult();
            Status status;
            GrdlicApi.Feature f = new GrdlicApi.Feature(featureNumber);

            try
            {
                VendorCodes vc = new VendorCodes(0x00000000, 0x00000000, 0x00000000);

                status = f.Login(vc, visibility);
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                status = f.Check();
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                // The block arrays handed to Encrypt are the same ones glued into r.b. The result
                // therefore relies on the key changing each block in place.
                foreach(var v in list)
                {
                    // SliceArray always yields 16-byte blocks, so every block reaches Encrypt.
                    if (v.Length == 16)
                    {
                        status = f.Encrypt(v, FeatureEncryptMode.GRD_FEATURE_ENC_MODE, null);
                        // A failing block returns with r.b still empty and r.r still NotSuccess.
                        // Earlier blocks are not handed back.
                        if (status != Status.GS_OK)
                        {
                            r.status = status;
                            return r;
                        }
                    }
                }

                r.b = GlueArray(list);
                r.r = ApiResult.ApiResultEnum.Success;
            }
            catch (Exception e)
            {
                r.r = ApiResult.ApiResultEnum.Error;
                r.e = e.Message;
            }
            finally
            {
                status = f.Logout();
            }

            return r;
        }

        /// <summary>
        /// Decrypted output keeps the zero padding added by SliceArray. The caller must know the
        /// original length to trim it.
        /// </summary>
        public static ApiResult DeCryptData(uint featureNumber, byte[] _data)
        {
            List<byte[]> list = SliceArray(_data);
            ApiResult r = new ApiResult();
            Status status;
            GrdlicApi.Feature f = new GrdlicApi.Feature(featureNumber);

            try
            {
                VendorCodes vc = new VendorCodes(0x00000000, 0x00000000, 0x00000000);

                status = f.Login(vc, visibility);
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                status = f.Check();
                if (status != Status.GS_OK)
                {
                    r.status = status;
                    return r;
                }

                foreach (var v in list)
                {
                    if (v.Length == 16)
                    {
                        status = f.Decrypt(v, FeatureEncryptMode.GRD_FEATURE_ENC_MODE, null);
                        if (status != Status.GS_OK)
                        {
                            r.status = status;
                            return r;
                        }
                    }
                }

                r.b = GlueArray(list);
                r.r = ApiResult.ApiResultEnum.Success;
            }
            catch (Exception e)
            {
                r.r = ApiResult.ApiResultEnum.Error;
                r.e = e.Message;
            }
            finally
            {
                status = f.Logout();
            }

            return r;
        }

        /// <summary>
        /// Splits data into 16-byte blocks. The last partial block is padded with zeros, so 20
        /// bytes give two blocks: 16 data bytes, then 4 data bytes and 12 zeros. Empty input gives
        /// an empty list.
        /// </summary>
        public static List<byte[]> SliceArray(byte[] _data)
        {
            List<byte[]> list = new List<byte[]>();
            byte[] tmp = new byte[16];

            int i_main = 0;
            int i = 0;
            while (i_main < _data.Length)
            {
                if (i<16)
                {
                    Array.Copy(_data, i_main, tmp, i, 1);
                    i++;
                    i_main++;
                }
                else
                {
                    list.Add(tmp);
                    i = 0;
                    tmp = new byte[16];
                }
            }
            if (i>0)
            {
                list.Add(tmp);
            }
            return list;
        }

        public static byte[] GlueArray(List<byte[]> list)
        {
            var arrayLength = 0;
            foreach (var arr in list) { arrayLength += arr.Length; }
            var bytes = new byte[arrayLength];
            var index = 0;
            foreach (var arr in list)
            {
                Array.Copy(arr, 0, bytes, index, arr.Length);
                index += arr.Length;
            }
            return bytes;
        }

        //Внутренний метод: выделяет информацию о ключах из ответа Guardant
        private static void FillKeysList(string? licenses)
        {
            // Cleared first, so a null response leaves the list empty rather than stale.
            keys.Clear();
            if (licenses == null)
                return;

            var quotas = new XmlDictionaryReaderQuotas();
            // Converts the JSON answer to XML so it can be walked with LINQ to XML.
            var jsonXml = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(licenses), quotas);
            var xml = XElement.Load(jsonXml);

            var licensesNode = xml.Elements("licenses");
            if (licensesNode == null)
                return;

            // Each child of licenses becomes one Key, in response order.
            foreach (var license in licensesNode.Elements())
                FillKey(license);
        }

        //Внутренний метод: выделяет информацию о продуктах и фичах в ключе
        private static void FillKey(XElement license)
        {
            Key k = new Key();

            // A missing element throws here or below. The exception reaches GetKeyList and is
            // returned as Error.
            int IsBroken = Convert.ToInt32(license.Element("isBroken").Value);
            // A broken key is recorded with only its number, taken from its licenseId element.
            if (IsBroken == 1)
            {
                k = new Key()
                {
                    KeyNum = Convert.ToUInt64(license.Element("licenseId").Value),
                    IsBroken = true
                };
                keys.Add(k);
                return;
            }

            XElement? licenseInfo = license.Element("licenseInfo");
            // A key without license data is recorded by its dongleId with no products.
            if (licenseInfo == null || licenseInfo.IsEmpty)
            {
                XElement? dongleInfo = license.Element("dongleInfo");

                k = new Key()
                {
                    KeyNum = Convert.ToUInt64(dongleInfo.Element("dongleId").Value),
                    IsBroken = false
                };
                keys.Add(k);

                return;
            }

            k = new Key()
            {
                KeyNum = Convert.ToUInt64(licenseInfo.Element("licenseId").Value),
                IsBroken = false
            };
            // The key is added before its products, so it stays in the list even when it has none.
            keys.Add(k);

            foreach (XElement product in licenseInfo.Elements("products").Elements())
            {
                Product p = new Product()
                {
                    Number = product.Element("number").Value,
                    Name = product.Element("name").Value
                };
                k.Products.Add(p);

                foreach (XElement feature in product.Elements("features").Elements())
                {
                    Feature f = new Feature()
                    {
                        featureNumber = Convert.ToUInt32(feature.Element("number").Value),
                        featureName = feature.Element("name").Value,
                        restOfLifeTime = feature.Element("restOfLifeTime").Value
                    };
                    p.Features.Add(f);
                }
            }
        }
    }
}
