/*
 * Converts relative object identifiers between dotted text and a stream. Encoding writes each
 * dot-separated arc in order with EncodeValue, and decoding reads arcs with DecodeValue until the
 * stream ends, joining them with dots.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
namespace com.renterix.security.asn1processor {
    public class RelativeOid : Oid {
        public RelativeOid()
        : base() {
        }
        /// <summary>
        /// Every arc is parsed before any is written, so a non-numeric or negative arc makes
        /// Convert.ToUInt64 throw with nothing written; "8.571" writes 8, then 571.
        /// </summary>
        public override void Encode(Stream bt, string oidStr) {
            string[] arcTexts = oidStr.Split('.');
            ulong[] arcs = new ulong[arcTexts.Length];
            for (int i = 0; i < arcTexts.Length; i++) {
                arcs[i] = Convert.ToUInt64(arcTexts[i]);
            }
            for (int j = 0; j < arcs.Length; j++) {
                EncodeValue(bt, arcs[j]);
            }
        }
        public override string Decode(Stream bt) {
            string oidText = "";
            ulong arc = 0uL;
            bool firstArc = true;
            // Reads from the current position to the end, so an empty remainder returns an empty
            // string; any failure is rethrown with its message prefixed.
            while (bt.Position < bt.Length) {
                try {
                    DecodeValue(bt, ref arc);
                    if (firstArc) {
                        oidText = arc.ToString();
                        firstArc = false;
                    } else {
                        oidText = oidText + "." + arc.ToString();
                    }
                } catch (Exception ex) {
                    throw new Exception("Failed to decode OID value: " + ex.Message);
                }
            }
            return oidText;
        }
    }
}
