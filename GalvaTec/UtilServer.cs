using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Principal;
using System.Management;
using grdlic;
using static GalvaTec.GalvaTec;
using System.Collections;

namespace GalvaTec 
{
    /// <summary>
    /// Instance variant of the Guardant conversion. Its mask layout puts a fixed 0 in bit 7 and
    /// shifts RemoteMode and UserRightsValue down one place; it has no reserv2.
    /// </summary>
    public class GuardantKey 
    {
        /// <summary>
        /// KeyNumber and FilialNumber keep only their low 16 bits here as well. Unlike the static
        /// overload, this method sets no keyMemo.
        /// </summary>
        public sentinelKey FromGuardantToSentinal(Key_Params _key)
        {
            sentinelKey _outdata = new sentinelKey();

            _outdata.keyPresent = true;
            _outdata.keyMode = 1;
            _outdata.keyNumber = (UInt16)_key.KeyNumber;
            _outdata.keyFilialNum = (UInt16)_key.FilialNumber;
            _outdata.keyADeviceCount = _key.ADeviceCount;
            _outdata.keyDDeviceCount = _key.KDeviceCount;
            _outdata.keyKDeviceCount = _key.DDeviceCount;
            _outdata.keyMask = GetKeyMask(_key);
            _outdata.keyTvpB1 = GetTvpB1(_key);
            _outdata.keyTvpB2 = GetTvpB2(_key);
            _outdata.keyTvpB3 = GetTvpB3(_key);

            return _outdata;
        }

        /// <summary>
        /// Slot 0 is always 0, so bit 7 of the mask is never set. With the defaults the result is
        /// 00010111 = 23.
        /// </summary>
        private ushort GetKeyMask(Key_Params _key)
        {
            byte[] key_mask = new byte[8] {0, (byte)_key.RemoteMode, (byte)_key.UserRightsValue, (byte)_key.EmValue,
                (byte)_key.reserv, (byte)_key.ArmValue, (byte)_key.DriverValue, (byte)_key.DnAValue};

            return ByteArrayToUshort(key_mask);
        }
        /// <summary>
        /// Same packing as in Guardant: the reversed low byte of TvpAValue goes in the high byte,
        /// and TvpBFlag goes in bit 0. TvpAValue=1 with TvpBFlag=1 gives 0x8001.
        /// </summary>
        private ushort GetTvpB1(Key_Params _key)
        {
            BitArray bits = new BitArray(8); //Make an array of 8 bits
            BitArray bits2 = new BitArray(8); //Make an array of 8 bits

            if (_key.TvpBFlag == 1) //Apply your condition
                bits[7] = true;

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
        /// TvpFlag gives 0x8000 and SmFlag gives 0x4000.
        /// </summary>
        private ushort GetTvpB2(Key_Params _key)
        {
            BitArray bits = new BitArray(16);

            if (_key.TvpFlag == 1) bits[0] = true;
            if (_key.SmFlag == 1) bits[1] = true;

            return BitArrayToUshort(bits);
        }
        private ushort GetTvpB3(Key_Params _key)
        {
            BitArray bits = new BitArray(16);

            if (_key.TaFlag == 1) bits[0] = true;

            return BitArrayToUshort(bits);
        }

        private BitArray Combine(BitArray array1, BitArray array2)
        {
            BitArray combined = new BitArray(array1.Length + array2.Length);

            for (int i = 0; i < array1.Length; i++)
                combined[i] = array1[i];

            for (int i = 0; i < array2.Length; i++)
                combined[array1.Length + i] = array2[i];

            return combined;
        }

        private ushort BitArrayToUshort_Old(BitArray array)
        {
            int[] arr = new int[1];
            array.CopyTo(arr, 0);
            return (ushort)arr[0];
        }
        /// <summary>
        /// Index 0 maps to bit 15. The array must hold at least 16 entries.
        /// </summary>
        private ushort BitArrayToUshort(BitArray array)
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


        /// <summary>
        /// Only bytes equal to 1 set a bit, and slot 0 becomes bit 7.
        /// </summary>
        private ushort ByteArrayToUshort(byte[] array)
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

    }

    /// <summary>
    /// Parameter set consumed by GuardantKey. It has no reserv2, so it differs from the nested
    /// Guardant.Key_Params, and the two types are not interchangeable.
    /// </summary>
    public class Key_Params
    {
        public UInt64 KeyNumber { get; set; }

        public int FilialNumber { get; set; } = 1;
        public int DnAValue { get; set; } = 1;
        public int DriverValue { get; set; } = 1;
        public int ArmValue { get; set; } = 1;
        public int EmValue { get; set; } = 1;
        public int reserv { get; set; }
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
}

   
}
