using System;

namespace com.renterix.security
{
    /// <summary>
    /// Public facade for a timestamp authority response. Every member forwards unchanged to one
    /// ASN1TSAResponseImp instance, so the return codes and error values documented on each method
    /// are those of that implementation.
    /// </summary>
    public class ASN1TSAResponse : IASN1TSAResponse
    {
        /// <summary>
        /// One implementation object per facade for its whole lifetime. The Decode methods load the
        /// document into it, and every getter then reads that loaded state, so decode must be
        /// called first.
        /// </summary>
        private ASN1TSAResponseImp tsaResponseImp = new ASN1TSAResponseImp();

        /// <summary>
        /// Decodifica un documento en formato base64
        /// </summary>
        /// <param name="base64">Documento en base64</param>
        /// <returns>-1 si ha ocurrido algún error o 0 si el documento se ha decodificado correctamente</returns>
        public int DecodeBase64(string base64)
        {
            // The base64 text is handed on as is. Any check on empty or malformed input happens in
            // the implementation.
            return tsaResponseImp.DecodeBase64(base64);
        }

        /// <summary>
        /// Decodifica un documento almacenado en el sistema de ficheros
        /// </summary>
        /// <param name="path">Dirección del fichero</param>
        /// <returns>-1 si ha ocurrido algún error o 0 si el documento se ha decodificado correctamente</returns>
        public int DecodeByPath(string path)
        {
            // The file is read by the implementation. A missing or unreadable file shows up only
            // as the -1 result, not as an exception.
            return tsaResponseImp.DecodeByPath(path);
        }

        /// <summary>
        /// Obtiene el status de TSAResponse
        /// </summary>
        /// <returns>El status o -1 si ha ocurrido algún error</returns>
        public int GetStatus()
        {
            // Returns -1 on error, so callers must test for -1 before treating the value as a
            // status code.
            return tsaResponseImp.GetStatus();
        }

        /// <summary>
        /// Obtiene el status string de TSAResponse
        /// </summary>
        /// <returns>El status string o vacío si ha ocurrido algún error</returns>
        public string GetStatusString()
        {
            // An empty string can mean either an error or an empty status text; this call alone
            // cannot tell the two apart.
            return tsaResponseImp.GetStatusString();
        }

        /// <summary>
        /// Obtiene entero que se corresponde con la valoración de un fallo de PKIFailureInfo en TSAResponse
        /// </summary>
        /// <returns>Entero que se corresponde con la valoración de un fallo de PKIFailureInfo en TSAResponse o -1 si ha ocurrido algún error</returns>
        public int GetStatusPKIFailureInfo()
        {
            // Shares -1 as its error marker with the other integer getters.
            return tsaResponseImp.GetStatusPKIFailureInfo();
        }

        /// <summary>
        /// Obtiene si el documento a decodificar es de firma desacoplada
        /// </summary>
        /// <returns>0 si no es de firma desacoplada, >0 si es de firma desacoplada o -1 si ha ocurrido algún error</returns>
        public int GetIsDetached()
        {
            // The result is a count-like integer rather than a bool, so any positive value means
            // detached. Do not test for exactly 1.
            return tsaResponseImp.GetIsDetached();
        }

        /// <summary>
        /// Obtiene el OID TimeStampTokenContentType dentro de PKCS7 en un TSAResponse
        /// </summary>
        /// <returns>TimeStampTokenContentType o vacío si ha ocurrido algún error</returns>
        public string GetOIDContentType()
        {
            // Reads the content type of the token carried inside the response. It only has meaning
            // after a successful decode.
            return tsaResponseImp.GetOIDContentType();
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del OID TimeStampTokenContentType dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Nombre descriptivo de TimeStampTokenContentType o vacío si ha ocurrido algún error</returns>
        public string GetNameContentType()
        {
            // Returns the descriptive name that goes with the OID returned by GetOIDContentType.
            return tsaResponseImp.GetNameContentType();
        }

        /// <summary>
        /// Obtiene el número de firmantes de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Obtiene el número de firmantes o -1 si ha ocurrido algún error</returns>
        public int GetNumSignersInfo()
        {
            // Gives the upper bound for every per-signer index below. Valid indices run from 0 to
            // count - 1.
            return tsaResponseImp.GetNumSignersInfo();
        }

        /// <summary>
        /// Obtiene la versión del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice correspondiente al firmante</param>
        /// <returns>Versión o -1 si ha ocurrido algún error</returns>
        public int GetSignerVersion(int index)
        {
            // The index selects the signer and must be lower than GetNumSignersInfo.
            return tsaResponseImp.GetSignerVersion(index);
        }

        /// <summary>
        /// Obtiene si un firmante pertenece a un certificado HSM (Hardware Secure Module)
        /// </summary>
        /// <returns>0 si el firmante pertenece a un certificado HSM, >0 si ha ocurrido algún error</returns>
        public int IsRecognizedHardwareCertificate(int index)
        {
            // The convention here is reversed: 0 means recognized, and a positive value means
            // error or not recognized.
            return tsaResponseImp.IsRecognizedHardwareCertificate(index);
        }

        /// <summary>
        /// Obtiene el OID del Algoritmo de digiest del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice del Algoritmo de digiest</param>
        /// <returns>Algoritmo de digest o vacío si ha ocurrido algún error</returns>
        public string GetOIDDigestAlgorithm(int index)
        {
            // The index selects a signer, as in the other per-signer getters.
            return tsaResponseImp.GetOIDDigestAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del Algoritmo de digiest del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice del Algoritmo de digiest</param>
        /// <returns>Algoritmo de digest  o vacío si ha ocurrido algún error</returns>
        public string GetNameDigestAlgorithm(int index)
        {
            // Returns the descriptive name for the same signer's digest algorithm OID.
            return tsaResponseImp.GetNameDigestAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el OID del Algoritmo de cifrado del digest del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice del Algoritmo de cifrado del digest</param>
        /// <returns>Algoritmo de cifrado o vacío si ha ocurrido algún error</returns>
        public string GetOIDDigestEncryptionAlgorithm(int index)
        {
            // Returns the algorithm used to sign this signer's digest, selected by the same signer
            // index.
            return tsaResponseImp.GetOIDDigestEncryptionAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del Algoritmo de cifrado del digest del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice del Algoritmo de cifrado del digest</param>
        /// <returns>Algoritmo de cifrado o vacío si ha ocurrido algún error</returns>
        public string GetNameDigestEncryptionAlgorithm(int index)
        {
            // Returns the descriptive name that goes with GetOIDDigestEncryptionAlgorithm.
            return tsaResponseImp.GetNameDigestEncryptionAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el digest cifrado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice del digest cifrado</param>
        /// <returns>Digest cifrado digest o vacío si ha ocurrido algún error</returns>
        public string GetEncryptedDigest(int index)
        {
            // An empty string marks an error or an index out of range.
            return tsaResponseImp.GetEncryptedDigest(index);
        }

        /// <summary>
        /// Verifica la firma global de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>0 si es correcta, -1 si ha ocurrido algún error o >0 el número de firmante que ha dado error</returns>
        public int GetVerifyGlobalSignature()
        {
            // Three-way result: 0 means all signers verified, -1 means a general error, and a
            // positive value identifies the signer that failed.
            return tsaResponseImp.GetVerifyGlobalSignature();
        }

        /// <summary>
        /// Verifica la firma global a partir de un documento almacenado en el sistema de ficheros de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="path">Dirección del documento de detach</param>
        /// <returns>0 si ha ido bien, -1 si ha ocurrido algún error o >0 el número de firmante que ha dado error</returns>
        public int GetVerifyGlobalSignatureWithContent(String path)
        {
            // For detached signatures the signed content is read from path. It uses the same
            // three-way result as GetVerifyGlobalSignature.
            return tsaResponseImp.GetVerifyGlobalSignatureWithContent(path);
        }

        /// <summary>
        /// Obtiene el tipo de identificador de clave del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso al SubjectIdentifierType</param>
        /// <returns>0(SubjectIdentifierOrKeyIdentifierCertIssuer),1 (KeyIdentifierKeyIdentifier) o -1 si ha ocurrido algún error</returns>
        public int GetSubjectIdentifierType(int index)
        {
            // Only 0 and 1 are documented as valid results; -1 signals an error.
            return tsaResponseImp.GetSubjectIdentifierType(index);
        }

        /// <summary>
        /// Obtiene el número de atributos de firma del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del firmante</param>
        /// <returns>Número de atributos de firma o -1 si ha ocurrido algún error</returns>
        public int GetNumSignedAttributes(int index)
        {
            // The count bounds index2 in the signed-attribute getters that follow.
            return tsaResponseImp.GetNumSignedAttributes(index);
        }

        /// <summary>
        /// Obtiene el OID de un atributo de firma del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del firmante</param>
        /// <param name="index2">Índice de acceso a la información del atributo de firma del firmante</param>
        /// <returns>OID del atributo de firma o vacío si ha ocurrido algún error</returns>
        public string GetOIDSignedAttribute(int index, int index2)
        {
            // Two-level index: index picks the signer and index2 picks an attribute within that
            // signer. Both are zero-based.
            return tsaResponseImp.GetOIDSignedAttribute(index, index2);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de un atributo de firma del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del firmante</param>
        /// <param name="index2">Índice de acceso a la información del atributo de firma del firmante</param>
        /// <returns>Nombre descriptivo del atributo de firma o vacío si ha ocurrido algún error</returns>
        public string GetNameSignedAttribute(int index, int index2)
        {
            // Uses the same two-level index as GetOIDSignedAttribute.
            return tsaResponseImp.GetNameSignedAttribute(index, index2);
        }

        /// <summary>
        /// Obtiene el valor en Base64 de un atributo de firma de un firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del firmante</param>
        /// <param name="index2">Índice de acceso a la información del atributo de firma del firmante</param>
        /// <returns>Valor en Base64 del atributo de firma o vacío si ha ocurrido algún error</returns>
        public string GetValueSignedAttribute(int index, int index2)
        {
            // The value is returned as base64, not as decoded text.
            return tsaResponseImp.GetValueSignedAttribute(index, index2);
        }

        /// <summary>
        /// Obtiene el número de atributos sin firmar de un firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del firmante</param>
        /// <returns>Número de atributos sin firmar o -1 si ha ocurrido algún error</returns>
        public int GetNumUnSignedAttributes(int index)
        {
            // The count bounds index2 in the unsigned-attribute getters that follow.
            return tsaResponseImp.GetNumUnSignedAttributes(index);
        }

        /// <summary>
        /// Obtiene el OID de un atributo sin firma de un firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del firmante</param>
        /// <param name="index2">Índice de acceso a la información del atributo sin firma de un firmante de TimeStampToken</param>
        /// <returns>OID del atributo sin firma o vacío si ha ocurrido algún error</returns>
        public string GetOIDUnSignedAttribute(int index, int index2)
        {
            // Two-level index: signer first, then the unsigned attribute within it.
            return tsaResponseImp.GetOIDUnSignedAttribute(index, index2);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de un atributo sin firma de un firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del firmante</param>
        /// <param name="index2">Índice de acceso a la información del atributo sin firma de un firmante de TimeStampToken</param>
        /// <returns>Nombreo descriptivo del atributo sin firma o vacío si ha ocurrido algún error</returns>
        public string GetNameUnSignedAttribute(int index, int index2)
        {
            // Returns the descriptive name for the same unsigned attribute.
            return tsaResponseImp.GetNameUnSignedAttribute(index, index2);
        }

        /// <summary>
        /// Obtiene el valor en Base64 de un atributo sin firma de un firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del firmante</param>
        /// <param name="index2">Índice de acceso a la información del atributo sin firma de un firmante de TimeStampToken</param>
        /// <returns>Valor en babe 64 del atributo sin firma o vacío si ha ocurrido algún error</returns>
        public string GetValueUnSignedAttribute(int index, int index2)
        {
            // The value is returned as base64.
            return tsaResponseImp.GetValueUnSignedAttribute(index, index2);
        }

        /// <summary>
        /// Obtiene la versión del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Versión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertVersion(int index)
        {
            // Returned as a string, so an error shows up as an empty string rather than -1.
            return tsaResponseImp.GetSignerCertVersion(index);
        }

        /// <summary>
        /// Obtiene el número de serie del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Número de serie del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertSerialNumber(int index)
        {
            // Reads the serial number of the selected signer's certificate.
            return tsaResponseImp.GetSignerCertSerialNumber(index);
        }

        /// <summary>
        /// Obtiene el algoritmo de firma del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Nombre descriptivo del algoritmo del firmante del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertSignatureAlgorithm(int index)
        {
            // Returns the descriptive name of the signature algorithm, not its OID.
            return tsaResponseImp.GetSignerCertSignatureAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el emisor del certificado del firmante de firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Emisor del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertIssuer(int index)
        {
            // Reads the issuer of the selected signer's certificate.
            return  tsaResponseImp.GetSignerCertIssuer(index);
        }

        /// <summary>
        /// Obtiene el el inicio de validez del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Inicio de validiez del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertNotBefore(int index)
        {
            // The date is returned as a string in whatever format the implementation produces.
            return tsaResponseImp.GetSignerCertNotBefore(index);
        }

        /// <summary>
        /// Obtiene el fin de validez del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Fin de validez del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertNotAfter(int index)
        {
            // Returns the end of validity, in the same string form as GetSignerCertNotBefore.
            return tsaResponseImp.GetSignerCertNotAfter(index);
        }

        /// <summary>
        /// Obtiene el subject del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Subject del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertCN(int index)
        {
            // Despite the name, this returns the subject of the certificate.
            return tsaResponseImp.GetSignerCertCN(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del algoritmo de la clave pública del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Nombre descriptivo del algoritmo de la clave pública del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertPublicKeyAlgorithm(int index)
        {
            // Returns the descriptive name of the public key algorithm.
            return tsaResponseImp.GetSignerCertPublicKeyAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el valor en hexadecimal de la clave pública del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Valor en hexadecimal de la clave pública del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertRSAPublicKey(int index)
        {
            // Returns the public key as a hexadecimal string.
            return tsaResponseImp.GetSignerCertRSAPublicKey(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de la función resumen del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Nombre descriptivo de la función resumen del certificado o vacío si ha ocurrido algún error </returns>
        public string GetSignerCertHashAlgorithm(int index)
        {
            // Returns the name of the hash function applied to the certificate.
            return tsaResponseImp.GetSignerCertHashAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el valor en hexadecimal del resumen del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Valor en hexadecimal del resumen del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertHash(int index)
        {
            // Returns the certificate's hash value as hex.
            return tsaResponseImp.GetSignerCertHash(index);
        }

        /// <summary>
        /// Obtiene el valor en hexadecimal de la firma del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Valor en hexadecimal de la firma del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertSignature(int index)
        {
            // Returns the certificate's signature value as hex.
            return tsaResponseImp.GetSignerCertSignature(index);
        }

        /// <summary>
        /// Obtiene los valores en hexadecimal de las propósitos del uso de claves del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse separados por ','
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Los valores en hexadecimal de las propósitos del uso de claves del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertPurposes(int index)
        {
            // Multiple key purposes come back joined by ','.
            return tsaResponseImp.GetSignerCertPurposes(index);
        }

        /// <summary>
        /// Obtiene la ruta del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Ruta del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertRoute(int index)
        {
            // Returns the route for the selected signer's certificate.
            return tsaResponseImp.GetSignerCertRoute(index);
        }

        /// <summary>
        /// Obtiene los puntos de distribución de CRLs del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Los puntos de distribución de CRLs del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertCRLDistritution(int index)
        {
            // Returns the CRL distribution points for the selected signer's certificate.
            return tsaResponseImp.GetSignerCertCRLDistritution(index);
        }

        /// <summary>
        /// Obtiene las direcciones base de búsqueda de CRLs del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Las direcciones base de búsqueda de CRLs del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertBases(int index)
        {
            // Returns the base CRL search addresses for the selected signer's certificate.
            return tsaResponseImp.GetSignerCertBases(index);
        }

        /// <summary>
        /// Obtiene el número de extensiones del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <returns>Número de extensiones o -1 si ha ocurrido algún error</returns>
        public int GetSignerCertNumExts(int index)
        {
            // The count bounds index2 in the GetSignerCertExt* getters.
            return tsaResponseImp.GetSignerCertNumExts(index);
        }

        /// <summary>
        /// Obtiene el OID de una extensión del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <param name="index2">Índice de acceso a la información de las extensiones del certificado del firmante</param>
        /// <returns>OID de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertExtOID(int index, int index2)
        {
            // index selects the signer certificate and index2 selects the extension within it.
            return tsaResponseImp.GetSignerCertExtOID(index, index2);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de una extensión del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <param name="index2">Índice de acceso a la información de las extensiones del certificado del firmante</param>
        /// <returns>Nombre descriptivo de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertExtName(int index, int index2)
        {
            // Returns the descriptive name of the selected extension.
            return tsaResponseImp.GetSignerCertExtName(index, index2);
        }

        /// <summary>
        /// Obtiene si el certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse es crítico o no
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <param name="index2">Índice de acceso a la información de las extensiones del certificado del firmante</param>
        /// <returns>0 si no es crítico, >0 si es crítico o -1 si ha ocurrido algún error</returns>
        public int GetSignerCertExtCritical(int index, int index2)
        {
            // Any positive value means critical; -1 means error.
            return tsaResponseImp.GetSignerCertExtCritical(index, index2);
        }

        /// <summary>
        /// Obtiene el valor de una extensión del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <param name="index2">Índice de acceso a la información de las extensiones del certificado del firmante</param>
        /// <returns>Valor de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetSignerCertExtValue(int index, int index2)
        {
            // Returns the value of the selected extension as a string.
            return tsaResponseImp.GetSignerCertExtValue(index, index2);
        }

        /// <summary>
        /// Exporta un certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse al sistema de ficheros pudiedo añadirle la clave privada en caso de que estuviera
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado del firmante</param>
        /// <param name="contentType">Formato de salida del certificado</param>
        /// <param name="password">Contraseña que proteje el certificado</param>
        /// <param name="path">Dirección del fichero resultante</param>
        /// <returns>0 si ha ido bien o -1 si ha ocurrido algún error</returns>
        public int ExportSignerCert(int index, int contentType, string password, string path)
        {
            // Writes to path in the format given by contentType. The password protects the output
            // when a private key is included.
            return tsaResponseImp.ExportSignerCert(index, contentType, password, path);
        }

        /// <summary>
        /// Obtiene el número de certificados de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Número de certificados o -1 si ha ocurrido algún error</returns>
        public int GetNumCertificates()
        {
            // Gives the upper bound for the GetCert* index. This is a separate collection from the
            // signers.
            return tsaResponseImp.GetNumCertificates();
        }

        /// <summary>
        /// Obtiene la versión de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Versión del certidicado o vacío si ha ocurrido algún error</returns>
        public string GetCertVersion(int index)
        {
            // index is zero-based and must be lower than GetNumCertificates.
            return tsaResponseImp.GetCertVersion(index);
        }

        /// <summary>
        /// Obtiene la  fecha de revocación de un certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="indexCertificate">Índice de acceso a la información del certificado del firmante</param>
        /// <param name="xmlConexLDAP">XML con la configuración de acceso al servidor LDAP</param>
        /// <returns>La fecha de revocación, vacía si aún no ha sido revocado o # si ha ocurrido algún error</returns>
        public string RevocationTimeSignerCertificate(int indexCertificate, string xmlConexLDAP)
        {
            // Three outcomes: a date when revoked, an empty string when not revoked, and "#" on
            // error. An empty result therefore does not mean failure.
            return tsaResponseImp.RevocationTimeSignerCertificate(indexCertificate, xmlConexLDAP);
        }

        /// <summary>
        /// Obtiene el número de serie de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Número de serie del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertSerialNumber(int index)
        {
            // Unlike the GetSignerCert* getters, this index addresses the certificate collection
            // rather than the signers.
            return tsaResponseImp.GetCertSerialNumber(index);
        }

        /// <summary>
        /// Obtiene el algoritmo de firma de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Nombre descriptivo del algoritmo del firmante del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertSignatureAlgorithm(int index)
        {
            // Returns the descriptive name of the certificate's signature algorithm.
            return tsaResponseImp.GetCertSignatureAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el emisor de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Emisor del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertIssuer(int index)
        {
            // Reads the issuer of the selected certificate.
            return tsaResponseImp.GetCertIssuer(index);
        }

        /// <summary>
        /// Obtiene el el inicio de validez del certificado del firmante de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Inicio de validiez del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertNotBefore(int index)
        {
            // The index addresses the certificate collection, even though the summary above
            // mentions the signer.
            return tsaResponseImp.GetCertNotBefore(index);
        }

        /// <summary>
        /// Obtiene el fin de validez de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Fin de validez del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertNotAfter(int index)
        {
            // Returns the end of validity as a string.
            return tsaResponseImp.GetCertNotAfter(index);
        }

        /// <summary>
        /// Obtiene el subject de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Subject del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertCN(int index)
        {
            // Returns the subject, not only the CN, of the selected certificate.
            return tsaResponseImp.GetCertCN(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del algoritmo de la clave pública de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Nombre descriptivo del algoritmo de la clave pública del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertPublicKeyAlgorithm(int index)
        {
            // Returns the descriptive name of the public key algorithm.
            return tsaResponseImp.GetCertPublicKeyAlgorithm(index);
        }

        /// <summary>
        /// Obtiene la clave pública de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Valor en hexadecimal de la clave pública del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertRSAPublicKey(int index)
        {
            // Returns the public key as hex.
            return tsaResponseImp.GetCertRSAPublicKey(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de la función resumen de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Nombre descriptivo de la función resumen del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertHashAlgorithm(int index)
        {
            // Returns the name of the hash function applied to the certificate.
            return tsaResponseImp.GetCertHashAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el valor en hexadecimal de la función resumen de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Valor en hexadecimal del resumen del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertHash(int index)
        {
            // Returns the certificate's hash as hex.
            return tsaResponseImp.GetCertHash(index);
        }

        /// <summary>
        /// Obtiene el valor en hexadecimal de la firma de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Valor en hexadecimal de la firma del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertSignature(int index)
        {
            // Returns the certificate's signature as hex.
            return tsaResponseImp.GetCertSignature(index);
        }

        /// <summary>
        /// Obtiene los valores en hexadecimal de las propósitos del uso de claves de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse separados por ','
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Los valores en hexadecimal de las propósitos del uso de claves del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertPurposes(int index)
        {
            // Multiple purposes come back separated by ','.
            return tsaResponseImp.GetCertPurposes(index);
        }

        /// <summary>
        /// Obtiene la ruta de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Ruta del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertRoute(int index)
        {
            // Returns the route for the selected certificate.
            return tsaResponseImp.GetCertRoute(index);
        }

        /// <summary>
        /// Obtiene los puntos de distribución de CRLs de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Los puntos de distribución de CRLs del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertCRLDistritution(int index)
        {
            // Returns the CRL distribution points for the selected certificate.
            return tsaResponseImp.GetCertCRLDistritution(index);
        }

        /// <summary>
        /// Obtiene las direcciones base de búsqueda de CRLs de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Las direcciones base de búsqueda de CRLs del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertBases(int index)
        {
            // Returns the base CRL search addresses for the selected certificate.
            return tsaResponseImp.GetCertBases(index);
        }

        /// <summary>
        /// Obtiene el número de extensiones de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <returns>Número de extensiones del certificado o -1 si ha ocurrido algún error</returns>
        public int GetCertNumExts(int index)
        {
            // The count bounds index2 for the GetCertExt* getters.
            return tsaResponseImp.GetCertNumExts(index);
        }

        /// <summary>
        /// Obtiene el OID de una extensión de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <param name="index2">Índice de acceso a la información de las extensiones del certificado</param>
        /// <returns>OID de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertExtOID(int index, int index2)
        {
            // index selects the certificate and index2 selects the extension within it.
            return tsaResponseImp.GetCertExtOID(index, index2);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de una extensión de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <param name="index2">Índice de acceso a la información de las extensiones del certificado</param>
        /// <returns>Nombre descriptivo de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertExtName(int index, int index2)
        {
            // Returns the descriptive name of the selected extension.
            return tsaResponseImp.GetCertExtName(index, index2);
        }

        /// <summary>
        /// Obtiene si un certificado de TimeStampToken dentro de PKCS7 en TSAResponse en crítico o no
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <param name="index2">Índice de acceso a la información de las extensiones del certificado</param>
        /// <returns>0 si no es crítico, >0 si es crítico o -1 si ha ocurrido algún error</returns>
        public int GetCertExtCritical(int index, int index2)
        {
            // Any positive value means critical; -1 means error.
            return tsaResponseImp.GetCertExtCritical(index, index2);
        }

        /// <summary>
        /// Obtiene el valor de una extensión de un certificado de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <param name="index2">Índice de acceso a la información de las extensiones del certificado</param>
        /// <returns>Valor de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertExtValue(int index, int index2)
        {
            // Returns the extension value as a string.
            return tsaResponseImp.GetCertExtValue(index, index2);
        }

        /// <summary>
        /// Exporta un certificado de TimeStampToken dentro de PKCS7 en TSAResponse al sistema de ficheros pudiedo añadirle la clave privada en caso de que estuviera
        /// </summary>
        /// <param name="index">Índice de acceso a la información del certificado</param>
        /// <param name="contentType">Formato de salida del certificado</param>
        /// <param name="password">Contraseña que proteje el certificado</param>
        /// <param name="path">Dirección del fichero resultante</param>
        /// <returns>0 si ha ido bien o -1 si ha ocurrido algún error</returns>
        public int Export(int index, int contentType, string password, string path)
        {
            // Same contract as ExportSignerCert, but indexed over the certificate collection.
            return tsaResponseImp.Export(index, contentType, password, path);

        }

        /// <summary>
        /// Indica si el certificado es correcto y si no ha sido revocado
        /// </summary>
        /// <param name="indexCertificate">Índice de acceso a la información del certificado</param>
        /// <param name="xmlConexLDAP">XML con la configuración de acceso al servidor LDAP</param>
        /// <param name="pathOCSPResponse">En caso de que el certificado haya sido revocado</param>
        /// <returns>0 si es correcto, -1 si ha ocurrido algún error, 1 Ha sido verificado con éxito el certificado, pero ha sido revocado, 2 no se ha encontrado el servicio OCSP, pero el certificado no ha sido revocado,, 3 Verificación con información OCSP pero el certificado no consta como revocado,</returns>
        public int isValidNorevoquedSignerCertificate(int indexCertificate, String trustedTime, String xmlConexLDAP, String pathOCSPResponse)
        {
            // trustedTime is passed through without any check here. Results 1 to 3 are distinct
            // verification outcomes, not errors, so callers cannot treat every non-zero value as
            // failure.
            return tsaResponseImp.isValidNorevoquedSignerCertificate(indexCertificate, trustedTime, xmlConexLDAP, pathOCSPResponse);
        }

        /// <summary>
        /// Obtiene el OID de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>OID de TimeStampToken o vacío si ha ocurrido algún error</returns>
        public string GetOIDIdentifier()
        {
            // Reads the OID of the token inside the response.
            return tsaResponseImp.GetOIDIdentifier();
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del OID de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Nombre descriptivo del OID o vacío si ha ocurrido algún error</returns>
        public string GetOIDNameIdentifier()
        {
            // Returns the descriptive name for that OID.
            return tsaResponseImp.GetOIDNameIdentifier();
        }

        /// <summary>
        /// Obtiene la versión de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Versión de TimeStampToken o -1 si ha ocurrido algún error</returns>
        public int GetVersion()
        {
            // Returns the token version, or -1 on error.
            return tsaResponseImp.GetVersion();
        }

        /// <summary>
        /// Obtiene la política de seguridad TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Política de seguridad de TimeStampToken o vacío si ha ocurrido algún error</returns>
        public string GetPolicy()
        {
            // Returns the token's policy.
            return tsaResponseImp.GetPolicy();
        }

        /// <summary>
        /// Obtiene algoritmo de la función resumen de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Nombre descriptivo de la función resumen o vacío si ha ocurrido algún error </returns>
        public string GethashAlgorithm()
        {
            // Returns the hash algorithm of the token's message imprint.
            return tsaResponseImp.GethashAlgorithm();
        }

        /// <summary>
        /// Obtiene el valor en hexadecimal de la función resumen de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Valor en hexadecimal del mensaje cifrado o vacío si ha ocurrido algún error</returns>
        public string GethashedMessage()
        {
            // Returns the hashed message as hex.
            return tsaResponseImp.GethashedMessage();
        }

        /// <summary>
        /// Obtiene el número de serie de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Número de serie o vacío si ha ocurrido algún error</returns>
        public string GetSerialNumber()
        {
            // Returns the token's serial number.
            return tsaResponseImp.GetSerialNumber();
        }

        /// <summary>
        /// Obtiene la fecha de generación de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Fecha de generación o vacío si ha ocurrido algún error</returns>
        public string GetGenTime()
        {
            // Returns the generation time as a string.
            return tsaResponseImp.GetGenTime();
        }

        /// <summary>
        /// Obtiene la precisión de la marca de tiempo de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Precisión de la marca de tiempo o vacío si ha ocurrido algún error</returns>
        public string GetAccuracy()
        {
            // The implementation formats this as seconds.millis.micros.
            return tsaResponseImp.GetAccuracy();
        }

        /// <summary>
        /// Obtiene el orden de la marca de tiempo de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Indicador de la marca de tiempo, -1 si ha ocurrido algún error</returns>
        public int GetOrdering()
        {
            // Only 0 or 1 on success, mapped from a boolean.
            return tsaResponseImp.GetOrdering();
        }

        /// <summary>
        /// Obtiene un valor aleatorio del TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Número en formato string o vacío si ha ocurrido algún error</returns>
        public string GetNonce()
        {
            // The nonce is returned in text form.
            return tsaResponseImp.GetNonce();
        }

        /// <summary>
        /// Obtiene el emisor de la marca de tiempo de TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>Emisor de la marca o vacío si ha ocurrido algún error</returns>
        public string GetGeneralName()
        {
            // Built by joining the token's extensions as "name=value" pairs.
            return tsaResponseImp.GetGeneralName();
        }

        /// <summary>
        /// Obtiene el número de extensiones en TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <returns>El número de extensiones o -1 si ha ocurrido algún error</returns>
        public int GetNumExts()
        {
            // Returns -1, not 0, when the token has no extensions.
            return tsaResponseImp.GetNumExts();
        }

        /// <summary>
        /// Obtiene el OID de una extensión del TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>OID de una accensión o vacío si ha ocurrido algún error</returns>
        public string GetExtOID(int index)
        {
            // index must be lower than GetNumExts.
            return tsaResponseImp.GetExtOID(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de una extensión del TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>Nombre descriptivo de una accensión o vacío si ha ocurrido algún error</returns>
        public string GetExtName(int index)
        {
            // Returns the descriptive name of the selected token extension.
            return tsaResponseImp.GetExtName(index);
        }

        /// <summary>
        /// Obtiene si una extensión del TimeStampToken dentro de PKCS7 en TSAResponse es crítica o no
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>0 si no es crítico, >0 si es crítico o -1 si ha ocurrido algún error</returns>
        public int GetExtCritical(int index)
        {
            // Returns 0 or 1 on success, or -1 on error.
            return tsaResponseImp.GetExtCritical(index);
        }

        /// <summary>
        /// Obtiene el valor de una extensión del TimeStampToken dentro de PKCS7 en TSAResponse
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>Valor en formato string de la extensión o vacío si ha ocurrido algún error</returns>
        public string GetExtValue(int index)
        {
            // Returns the extension value as a string.
            return tsaResponseImp.GetExtValue(index);
        }
    }
}
