using System;
using System.Security.Cryptography;
using System.Text;

namespace GalvaTec
{
    /// <summary>
    /// Шифрование HTTP-запросов (AES, ключ и вектор из SHA256 от cryptKey, base64).
    /// Encrypt дополняет текст символами '&amp;' так, чтобы base64 всегда заканчивался на "==".
    /// </summary>
    public static class classCryptKey
    {
        private static Aes getAes(string _key)
        {
            byte[] _hash = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes(_key ?? ""));
            Aes _aes = Aes.Create();
            _aes.Key = _hash;
            _aes.IV = new MD5CryptoServiceProvider().ComputeHash(_hash);
            return _aes;
        }

        public static string Encrypt(string _text, string _key)
        {
            // длина шифра 16*n байт, base64 кончается на "==" при n % 3 == 1
            while ((Encoding.UTF8.GetByteCount(_text) / 16 + 1) % 3 != 1)
                _text += "&";
            using (Aes _aes = getAes(_key))
            {
                byte[] _data = Encoding.UTF8.GetBytes(_text);
                return Convert.ToBase64String(_aes.CreateEncryptor().TransformFinalBlock(_data, 0, _data.Length));
            }
        }

        public static string Decrypt(string _cipher, string _key)
        {
            try
            {
                using (Aes _aes = getAes(_key))
                {
                    byte[] _data = Convert.FromBase64String(_cipher);
                    return Encoding.UTF8.GetString(_aes.CreateDecryptor().TransformFinalBlock(_data, 0, _data.Length));
                }
            }
            catch
            {
                return "";
            }
        }
    }
}
