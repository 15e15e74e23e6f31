using System;
using System.Collections.Generic;

namespace gcfg
{
    // Пример вызова библиотеки: версия API, список ключей, чтение ячейки конфигурации, разбивка на блоки
    static class Program
    {
        static void Main()
        {
            Guardant.ApiResult r = Guardant.GetApiVersion();
            Console.WriteLine("Версия API: " + r.s1 + " [" + r.r + ", " + r.status + "]");

            r = Guardant.GetKeyList();
            Console.WriteLine("Ключей: " + Guardant.keys.Count + " [" + r.r + ", " + r.status + "]");
            foreach (Guardant.Key k in Guardant.keys)
                Console.WriteLine("  ключ " + k.KeyNum + ", продуктов: " + k.Products.Count);

            r = Guardant.ReadMemory(Guardant.cfgFeatureNum, Guardant.memParamCellNum);
            Console.WriteLine("Ячейка " + Guardant.memParamCellNum + " фичи " + Guardant.cfgFeatureNum + ": " + r.b.Length + " байт [" + r.r + ", " + r.status + "]");

            byte[] data = new byte[20];
            for (int i = 0; i < data.Length; i++)
                data[i] = (byte)(i + 1);
            List<byte[]> blocks = Guardant.SliceArray(data);
            Console.WriteLine("SliceArray: " + data.Length + " байт -> блоков по 16: " + blocks.Count);
            Console.WriteLine("GlueArray: " + BitConverter.ToString(Guardant.GlueArray(blocks)));
        }
    }
}
