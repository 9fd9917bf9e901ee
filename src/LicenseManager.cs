/*
 * Decides whether the program is activated by decrypting a hex license key and comparing the plain
 * text with a network adapter's MAC address. activate takes either a newly entered key or null. A
 * new key is saved through GlyProperties when it matches; null re-checks the key held in the
 * properties. The MAC address and key are fetched lazily on first read and cached in fields.
 * decrypt, toBytes and the two adapter scans are the helpers activate drives.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Jp.Go.Renlemex.Glyfin.Control;

namespace Jp.Go.Renlemex.Glyfin
{
    class LicenseManager
    {
        string szMacAddress;
        string szLicenseKey;
        bool bActivated;
        GlyProperties properties;
        /// <summary>
        /// Its UTF-8 bytes are used as the AES key, and the 128-bit key size set in decrypt
        /// requires exactly 16 of them.
        /// </summary>
        string AESKey = "YOUR-AES-KEY-16B";

        internal LicenseManager(GlyProperties p)
        {
            szMacAddress = null;
            szLicenseKey = null;
            bActivated = false;
            properties = p;
        }

        internal void activate(string key)
        {
            // A null key means re-check the stored key; a non-null key is a new entry. An empty
            // target key leaves Activated as it was.
            string targetKey = key==null ? this.LicenseKey : key;
            if (targetKey.Length > 0)
            {
                string mac = this.decrypt(targetKey);
                // The decrypted text must equal the MAC address in BitConverter form, such as
                // "00-1A-2B-3C-4D-5E". activate only ever sets Activated to true, never back to
                // false.
                if (mac.Equals(this.MacAddress))
                {
                    // Only a newly entered key is persisted: it is copied to properties and
                    // written with whatever ActionType that object last used.
                    if (key != null)
                    {
                        this.LicenseKey = key;
                        properties.LicenseKey = this.LicenseKey;
                        properties.write();
                    }
                    this.Activated = true;
                }

                // If the stored key fails against the preferred adapter, every adapter that is not
                // loopback, tunnel or PPP is tried, whatever its status. The matching address
                // becomes MacAddress. A newly entered key gets no such fallback.
                if (!this.Activated && key == null)
                {
                    ArrayList list = this.getSystemAllMacAddress();
                    foreach (string v in list)
                    {
                        if (mac.Equals(v))
                        {
                            this.Activated = true;
                            this.MacAddress = v;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The key is hex text. Its first 16 bytes are the IV and the rest is AES-128 CBC
        /// ciphertext with PKCS7 padding, so a key must encode at least 16 bytes. Data that fails
        /// to decrypt under AESKey raises a CryptographicException from the read, and activate does
        /// not catch it.
        /// </summary>
        private string decrypt(string key)
        {
            string _result = null;
            using (
            AesCryptoServiceProvider aesCrypto = new AesCryptoServiceProvider())
            {
                // 文字列をbyte型配列に変換
                byte[] readByte = this.toBytes(key);

                aesCrypto.BlockSize = 128;
                aesCrypto.KeySize = 128;
                aesCrypto.Mode = CipherMode.CBC;
                aesCrypto.Padding = PaddingMode.PKCS7;
                aesCrypto.Key = System.Text.Encoding.UTF8.GetBytes(AESKey);

                byte[] iv = new byte[16];
                Array.Copy(readByte, 0, iv, 0, iv.Length);
                aesCrypto.IV = iv;

                byte[] data = new byte[readByte.Length - iv.Length];
                Array.Copy(readByte, iv.Length, data, 0, readByte.Length - iv.Length);

                // 文字列の復号化
                ICryptoTransform encryptor = aesCrypto.CreateDecryptor(aesCrypto.Key, aesCrypto.IV);

                // 復号化ストリーム生成
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader sr = new StreamReader(cs))
                        {
                            // StreamReader decodes the decrypted bytes as UTF-8 by default.
                            _result = sr.ReadToEnd();
                        }
                    }
                }
            }
            return _result;
        }
        /// <summary>
        /// Gets or sets the mac address.
        /// </summary>
        /// <value>The mac address.</value>
        internal string MacAddress
        {
            get
            {
                // The address is cached after the first read. The setter lets activate replace it
                // with the adapter that matched.
                if (this.szMacAddress == null)
                {
                    this.szMacAddress = this.getSystemMacAddress();
                }
                return this.szMacAddress;
            }
            set { this.szMacAddress = value; }
        }

        internal string LicenseKey
        {
            get
            {
                // The key is taken from properties on the first read only. Once it is cached,
                // later changes to properties.LicenseKey are not seen here.
                if (this.szLicenseKey == null)
                {
                    this.szLicenseKey = this.properties.LicenseKey;
                }
                return this.szLicenseKey;
            }
            set
            {
                this.szLicenseKey = value;
            }
        }

        internal bool Activated
        {
            get { return this.bActivated; }
            set {this.bActivated = value;}
        }

        private string getSystemMacAddress()
        {
            //NetworkInterfaceクラスを使用して、ネットワークインターフェイスの情報を取得
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            string rtn = "";
            //nics変数にはネットワークインターフェイスの配列が格納されている
            foreach (NetworkInterface n in nics){
                // Each adapter that is up overwrites rtn. The result is therefore the last
                // qualifying adapter in enumeration order, or an empty string if none is up.
                if (n.NetworkInterfaceType == NetworkInterfaceType.Loopback || n.NetworkInterfaceType == NetworkInterfaceType.Tunnel || n.NetworkInterfaceType == NetworkInterfaceType.Ppp)
                {
                    continue;
                }
                if (n.OperationalStatus == OperationalStatus.Up)
                {
                    //ここではMACアドレスを指定した書式の文字列で取得している
                    PhysicalAddress physicalAddrs = n.GetPhysicalAddress();
                    rtn = BitConverter.ToString(physicalAddrs.GetAddressBytes());
                }
            }
            return rtn;
        }

         private ArrayList getSystemAllMacAddress()
        {
            //NetworkInterfaceクラスを使用して、ネットワークインターフェイスの情報を取得
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            ArrayList list = new ArrayList();
            //nics変数にはネットワークインターフェイスの配列が格納されている
            foreach (NetworkInterface n in nics)
            {
                if (n.NetworkInterfaceType == NetworkInterfaceType.Loopback || n.NetworkInterfaceType == NetworkInterfaceType.Tunnel || n.NetworkInterfaceType == NetworkInterfaceType.Ppp)
                {
                    continue;
                }
                    //ここではMACアドレスを指定した書式の文字列で取得している
                    PhysicalAddress physicalAddrs = n.GetPhysicalAddress();
                    // BitConverter.ToString yields upper-case hex pairs joined by '-'. This is the
                    // same format getSystemMacAddress produces, so the two can be compared.
                    string v = BitConverter.ToString(physicalAddrs.GetAddressBytes());
                    list.Add(v);
            }
            return list;
        }

        /// <summary>
        /// バイトデータを16進文字列に変換するメソッド.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns></returns>
        private string toHex(byte[] bytes)
        {
            StringBuilder _builder = new StringBuilder(bytes.Length * 2);

            foreach (byte _byte in bytes)
            {
                // Bytes below 16 get a leading zero, so each byte becomes two lower-case digits;
                // for example, {0x0A, 0xFF} gives "0aff".
                if (_byte < 16)
                {
                    _builder.Append("0");
                }
                _builder.Append(Convert.ToString(_byte, 16));
            }

            return _builder.ToString();
        }

        /// <summary>
        /// 16進文字列をバイトデータに変換する.
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        private byte[] toBytes(string st)
        {
            // Reads two characters per byte and ignores a trailing odd character, so "0aFf1" gives
            // {0x0A, 0xFF}. Convert.ToByte with base 16 accepts either letter case and throws on
            // non-hex characters.
            int _byteCount = st.Length / 2;
            byte[] _bytes = new byte[_byteCount];
            for (int i = 0, j = 0; i < _byteCount; i++, j += 2)
            {
                _bytes[i] = Convert.ToByte(st.Substring(j, 2), 16);
            }
            return _bytes;
        }
    }
}
