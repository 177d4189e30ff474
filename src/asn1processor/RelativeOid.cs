using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
namespace com.renterix.security.asn1processor {
    public class RelativeOid : Oid {
        public RelativeOid()
        : base() {
        }
        /// <summary>
        /// Every arc is encoded on its own, with no merging of the first two arcs. An empty or
        /// non-numeric arc throws FormatException, and an arc above the ulong range throws
        /// OverflowException.
        /// </summary>
        public override void Encode(Stream bt, string oidStr) {
            string[] array = oidStr.Split('.');
            ulong[] array2 = new ulong[array.Length];
            for (int i = 0; i < array.Length; i++) {
                array2[i] = Convert.ToUInt64(array[i]);
            }
            for (int j = 0; j < array2.Length; j++) {
                EncodeValue(bt, array2[j]);
            }
        }
        public override string Decode(Stream bt) {
            string text = "";
            ulong num = 0uL;
            bool flag = true;
            // An empty stream returns an empty string.
            while (bt.Position < bt.Length) {
                try {
                    DecodeValue(bt, ref num);
                    if (flag) {
                        text = num.ToString();
                        flag = false;
                    } else {
                        text = text + "." + num.ToString();
                    }
                } catch (Exception ex) {
                    throw new Exception("Failed to decode OID value: " + ex.Message);
                }
            }
            return text;
        }
    }
}
