/*
 * Classifies a file's contents by trying one parser after another and returning a numeric type
 * code. GetFileType reads the file into the shared binaryData, runs IsBase64Encoding, then calls
 * the private probes in a fixed order. Each probe parses binaryData, logs a success or failure
 * message, and turns any exception into false. The first probe that succeeds picks a pair of
 * codes: the even code when the data was base64-encoded, the odd one otherwise.
 */
using com.renterix.security.Properties;
using com.renterix.security.asn1processor;
using System;


namespace com.renterix.security
{
    /// <summary>
    /// Esta clase se utiliza para saber si un objeto tiene los mismos OIDs que pertenecen a TimeStampToken además identifica si es un objeto de timestamp y/o es x509 o pkcs7
    /// </summary>
    public class ASN1UtilImp : ASN1BaseImp
    {
        /// <summary>
        /// Returns 1/2 for a TSA response, 5/6 for an OCSP response, 3/4 for a timestamp token, 7/8
        /// for other PKCS7, and 9/10 for an X509 certificate. It returns -1 for an empty path, an
        /// unreadable file or no match. For example, base64 data that fails as a TSA response but
        /// parses as an OCSP response yields 6.
        /// </summary>
        public int GetFileType(string path)
        {
            // Only the empty string is rejected here; any other path goes on to ReadFile.
            if (path == String.Empty)
            {
                WriteEventLog(BaseImp.GetResult(Properties.Resources._120007), System.Reflection.MethodBase.GetCurrentMethod());
                return -1;
            }
            // ReadFile fills binaryData, which every probe below parses, so it must succeed before
            // any of them run.
            if (!ReadFile(path))
            {
                return -1;
            }

            // Must run before the branches, since each branch reads isBase64Encoding to choose
            // between its two codes.
            IsBase64Encoding();
            // The first probe that succeeds decides the result, so data accepted here is never
            // tried against the later formats.
            if (IsTSAResponse()) //Es TSAResponse
            {
                if (isBase64Encoding)
                {
                    return 2;
                }

                return 1;
            }
            else if (IsOCSPResponse()) //Es OCSPResponse
            {
                if (isBase64Encoding)
                {
                    return 6;
                }

                return 5;
            }
            else if (IsTimeStampToken()) //TS
            {
                if (isBase64Encoding)
                {
                    return 4;
                }

                return 3;
            }
            else if (IsPKCS7()) //PKCS7
            {
                if (isBase64Encoding)
                {
                    return 8;
                }

                return 7;
            }
            else if (IsX509Certificate()) //X509
            {
                if (isBase64Encoding)
                {
                    return 10;
                }

                return 9;
            }

            return -1;
        }

        private bool IsTimeStampToken()
        {
            bool state = false;

            try
            {
                // SignedCms.Decode throws on data that is not CMS signed data; the catch below
                // turns that into false.
                System.Security.Cryptography.Pkcs.SignedCms scms = new System.Security.Cryptography.Pkcs.SignedCms();
                scms.Decode(binaryData);

                
                // Only a CMS whose content type equals the timestamp-token OID counts. IsPKCS7
                // accepts exactly the other content types, so these two probes never both succeed
                // on the same data.
                if (scms.ContentInfo.ContentType.Value == OidTimeStampToken)
                {
                    WriteEventLog(BaseImp.GetResult(Resources._120015), System.Reflection.MethodBase.GetCurrentMethod());
                    state = true;
                }
            }
            catch
            {
               WriteEventLog(BaseImp.GetResult(Resources._120016), System.Reflection.MethodBase.GetCurrentMethod());
            }

            return state;
        }
        private bool IsX509Certificate()
        {
            bool state = false;

            try
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cer = new System.Security.Cryptography.X509Certificates.X509Certificate2();

                // Any data that Import accepts without throwing is classed as a certificate.
                x509Cer.Import(binaryData);

                WriteEventLog(BaseImp.GetResult(Resources._120019), System.Reflection.MethodBase.GetCurrentMethod());
                state = true;
            }
            catch
            {
                WriteEventLog(BaseImp.GetResult(Resources._120020), System.Reflection.MethodBase.GetCurrentMethod());
            }

            return state;
        }
        private bool IsPKCS7()
        {
            bool state = false;

            try
            {
                System.Security.Cryptography.Pkcs.SignedCms scms = new System.Security.Cryptography.Pkcs.SignedCms();
                scms.Decode(binaryData);

                if (scms.ContentInfo.ContentType.Value != OidTimeStampToken)
                {
                    WriteEventLog(BaseImp.GetResult(Resources._120012), System.Reflection.MethodBase.GetCurrentMethod());
                    state = true;
                }              
                
            }
            catch
            {
                 WriteEventLog(BaseImp.GetResult(Resources._120013), System.Reflection.MethodBase.GetCurrentMethod());
            }

            return state;
        }
        private bool IsTSAResponse()
        {
            bool state = false;

            try
            {
                Asn1Node asnNode = new Asn1Node();
                asnNode.LoadData(binaryData);
                // The parsed object is discarded; only whether the constructor throws matters.
                new TSAResponse(asnNode);
              
                WriteEventLog(BaseImp.GetResult(Resources._120017), System.Reflection.MethodBase.GetCurrentMethod());
                state = true;
            }
            catch
            {
                WriteEventLog(BaseImp.GetResult(Resources._120018), System.Reflection.MethodBase.GetCurrentMethod());
            }

            return state;
        }

        private bool IsOCSPResponse()
        {
            bool state = false;

            try
            {
                Asn1Node asnNode = new Asn1Node();
                asnNode.LoadData(binaryData);
                // As with the TSA probe, only a constructor that completes without throwing makes
                // the data an OCSP response.
                new OCSPResponse(asnNode);

                WriteEventLog(BaseImp.GetResult(Resources._120010), System.Reflection.MethodBase.GetCurrentMethod());
                state = true;
            }
            catch
            {
                WriteEventLog(BaseImp.GetResult(Resources._120011), System.Reflection.MethodBase.GetCurrentMethod());
            }

            return state;
        }

    }
}
