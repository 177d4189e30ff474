using com.renterix.security;

namespace com.renterix.security
{
    /// <summary>
    /// Esta clase nos proporciona acceso a la información de un objeto de tipo OCSPResponse
    /// </summary>
    public class ASN1OCSPResponse : IASN1OCSPResponse
    {
        /// <summary>
        /// Single implementation object that holds the decoded OCSP response for this facade's
        /// whole lifetime. The getters only work after one of the Decode calls succeeds.
        /// </summary>
        private ASN1OCSPResponseImp imp = new ASN1OCSPResponseImp();

        /// <summary>
        /// Decodifica un documento en formato base64
        /// </summary>
        /// <param name="base64">Documento en base64</param>
        /// <returns>-1 si ha ocurrido algún error o 0 si el documento se ha decodificado correctamente</returns>
        public int DecodeBase64(string base64)
        {
            // Decode failures are reported as -1, not thrown.
            return imp.DecodeBase64(base64);
        }

        /// <summary>
        /// Decodifica un documento almacenado en el sistema de ficheros
        /// </summary>
        /// <param name="path">Dirección del fichero</param>
        /// <returns>-1 si ha ocurrido algún error o 0 si el documento se ha decodificado correctamente</returns>
        public int DecodeByPath(string path)
        {
            // A read or parse failure is reported as -1.
            return imp.DecodeByPath(path);
        }

        /// <summary>
        /// Obtiene el status de la repuesta OCSP
        /// </summary>
        /// <returns>Status de la respueta OCSP o -1 si ha ocurrido algún error</returns>
        public int GetStatus()
        {
            // -1 marks an error; any other value is the response status.
            return imp.GetStatus();
        }

        /// <summary>
        /// Obtiene el OID de ocsp-response
        /// </summary>
        /// <returns>OID de ocsp-response o vacío si ha ocurrido algún error</returns>
        public string GetOIDIdentifier()
        {
            // Reads the OID of the OCSP response.
            return imp.GetOIDIdentifier();
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del OID de ocsp-response
        /// </summary>
        /// <returns>Nombre descriptivo del OID de ocsp-response o vacío si ha ocurrido algún error</returns>
        public string GetOIDNameIdentifier()
        {
            // Returns the descriptive name for that OID.
            return imp.GetOIDNameIdentifier();
        }
        
        /// <summary>
        /// Obtiene la versión de ResponseData en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <returns>Versión de ResponseData o -1 si ha ocurrido algún error</returns>
        public int GetVersion()
        {
            // Returns -1 on error.
            return imp.GetVersion();
        }

        /// <summary>
        /// Obtiene el número de extensiones del campo ResponderID de ResponseData en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <returns>Número de extensiones o -1 si ha ocurrido algún error</returns>
        public int GetNumExtsResponderID()
        {
            // The count bounds the index for the ResponderID extension getters.
            return imp.GetNumExtsResponderID();
        }

        /// <summary>
        /// Obtiene el OID de una extensión del campo ResponderID de ResponseData en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso al OID de la extensión</param>
        /// <returns>OID de una extensión o vacío si ha ocurrido algún error</returns>
        public string GetExtOIDResponderID(int index)
        {
            // index is zero-based within the ResponderID extensions.
            return imp.GetExtOIDResponderID(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de una extensión del campo ResponderID de ResponseData en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso al nombre descriptivo de la extensión</param>
        /// <returns>Nombre descriptivo de una extensión o vacío si ha ocurrido algún error</returns>
        public string GetExtNameResponderID(int index)
        {
            // Returns the descriptive name of the selected ResponderID extension.
            return imp.GetExtNameResponderID(index);
        }

        /// <summary>
        /// Obtiene si una extensión del campo ResponderID de ResponseData en BasicOCSPResponse dentro de ocsp-response es crítica o no
        /// </summary>
        /// <param name="index">Índice de acceso para conocer si la extensión es crítica</param>
        /// <returns>0 si no es crítico, >0 si es crítico o -1 si ha ocurrido algún error</returns>
        public int GetExtCriticalResponderID(int index)
        {
            // Any positive value means critical; -1 means error.
            return imp.GetExtCriticalResponderID(index);
        }

        /// <summary>
        /// Obtiene el valor de una extensión del campo ResponderID de ResponseData en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso al valor de la extensión del campo ResponderID</param>
        /// <returns>Valor en formato string de una extensión o vacío si ha ocurrido algún error </returns>
        public string GetExtValueResponderID(int index)
        {
            // Returns the value as a string.
            return imp.GetExtValueResponderID(index);
        }

        /// <summary>
        /// Obtiene la fecha de creación de la respuesta en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <returns>Fecha de creación de la respuesta en BasicOCSPResponse o vacío si ha ocurrido algún error </returns>
        public string GetProducedAt()
        {
            // Returns the production time as a string.
            return imp.GetProducedAt();
        }
        
        /// <summary>
        /// Obtiene el número de SingleResponse dentro de BasicOCSPResponse en ocsp-response
        /// </summary>
        /// <returns>Nñumero de SingleResponse dentro de BasicOCSPResponse o -1 si ha ocurrido algún error</returns>
        public int GetNumResponses()
        {
            // The count bounds the index for every GetRespCert* getter.
            return imp.GetNumResponses();
        }

        /// <summary>
        /// Obtiene el algoritmo resumen de CertID en SingleResponse, en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso del algoritmo resumen de CertID en SingleResponse</param>
        /// <returns>Nombre descriptivo del algoritmo o vacío si ha ocurrido algún error</returns>
        public string GetRespCertIDHashAlgorithm(int index)
        {
            // index selects a SingleResponse, not a certificate.
            return imp.GetRespCertIDHashAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el resumen del nombre del emisor desde CertID en SingleResponse, en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso del resumen del nombre del emisor desde CertID en SingleResponse</param>
        /// <returns>El resumen del nombre del emisor o vacío si ha ocurrido algún error</returns>
        public string GetRespCertIDIssuerNameHash(int index)
        {
            // Returns the issuer name hash from the selected SingleResponse's CertID.
            return imp.GetRespCertIDIssuerNameHash(index);
        }

        /// <summary>
        /// Obtiene el número de serie de CertID en SingleResponse, en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso del número de serie de CertID en SingleResponse</param>
        /// <returns>Número de serie de CertID en SingleResponse o vacío si ha ocurrido algún error</returns>
        public string GetRespCertIDSerialNumber(int index)
        {
            // Returns the serial number from the selected SingleResponse's CertID.
            return imp.GetRespCertIDSerialNumber(index);
        }

        /// <summary>
        /// Obtiene el status de CertStatus en SingleResponse, en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso al status de CertStatus en SingleResponse</param>
        /// <returns>Status de CertStatus en SingleResponse</returns>
        public int GetRespCertStatus(int index)
        {
            // No error value is documented for this getter, so check the index against
            // GetNumResponses first.
            return imp.GetRespCertStatus(index);
        }

        /// <summary>
        /// Obtiene la fecha de revocación del valor revoked, en CertStatus en SingleResponse, en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a la fecha de revocación del valor revoked</param>
        /// <returns>Fecha de revocación del valor revoked o vacío si ha ocurrido algún error</returns>
        public string GetRespCertStatusRevTime(int index)
        {
            // Only meaningful when the selected response's status is revoked.
            return imp.GetRespCertStatusRevTime(index);
        }

        /// <summary>
        /// Obtiene la razón de revocación de valor revoked, en CertStatus en SingleResponse, en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a la razón de revocación del valor revoked</param>
        /// <returns>Razón de revocación del valor revoked o -1 si ha ocurrido algún error</returns>
        public int GetRespCertStatusRevReason(int index)
        {
            // Returns -1 on error.
            return imp.GetRespCertStatusRevReason(index);
        }

        /// <summary>
        /// Obtiene la fecha de creación de SingleResponse, en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a la fecha de creación</param>
        /// <returns>Fecha de creación de la SingleResponse o vacío si ha ocurrido algún error</returns>
        public string GetRespCertThisUpdate(int index)
        {
            // Returns the thisUpdate time of the selected SingleResponse.
            return imp.GetRespCertThisUpdate(index);
        }

        /// <summary>
        /// Obtiene la fecha de próxima actualización de SingleResponse, en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a la fecha de próxima actualización</param>
        /// <returns>Fecha de próxima actualización de SingleResponse o vacío si ha ocurrido algún error</returns>
        public string GetRespCertNextUpdate(int index)
        {
            // Returns the nextUpdate time of the selected SingleResponse.
            return imp.GetRespCertNextUpdate(index);
        }

        /// <summary>
        /// Obtiene el número de extensiones en BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <returns>Número de extensiones o -1 si ha ocurrido algún error</returns>
        public int GetNumExts()
        {
            // These are extensions of the response itself, distinct from the ResponderID
            // extensions.
            return imp.GetNumExts();
        }

        /// <summary>
        /// Obtiene el OID de una extensión del BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>OID de una accensión o vacío si ha ocurrido algún error</returns>
        public string GetExtOID(int index)
        {
            // index is zero-based and must be lower than GetNumExts.
            return imp.GetExtOID(index);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de una extensión del BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>Nombre descriptivo de una accensión o vacío si ha ocurrido algún error</returns>
        public string GetExtName(int index)
        {
            // Returns the descriptive name of the selected response extension.
            return imp.GetExtName(index);
        }

        /// <summary>
        /// Obtiene si una extensión del BasicOCSPResponse dentro de ocsp-response es crítica o no
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>0 si no es crítico, >0 si es crítico o -1 si ha ocurrido algún error</returns>
        public int GetExtCritical(int index)
        {
            // Any positive value means critical; -1 means error.
            return imp.GetExtCritical(index);
        }

        /// <summary>
        /// Obtiene el valor de una extensión del BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a la información de las extensiones</param>
        /// <returns>Valor en formato string de la extensión o vacío si ha ocurrido algún error</returns>
        public string GetExtValue(int index)
        {
            // Returns the extension value as a string.
            return imp.GetExtValue(index);
        }

        /// <summary>
        /// Obtiene el OID de la firma de la respuesta de BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <returns>OID en formato string de la firma de la respuesta o vacío si ha ocurrido algún error</returns>
        public string GetSignRespHashOID()
        {
            // Returns the OID of the response's signature algorithm.
            return imp.GetSignRespHashOID();
        }

        /// <summary>
        /// Obtiene el nombre descriptivo del OID de la firma de la respuesta (signatureAlgorihtm) de BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <returns>OID en formato string de la firma de la respuesta o vacío si ha ocurrido algún error</returns>
        public string GetSignRespHashName()
        {
            // Returns the descriptive name for that OID.
            return imp.GetSignRespHashName();
        }

        /// <summary>
        /// Obtiene el valor de la firma de la respuesta de BasicOCSPResponse dentro de ocsp-response
        /// </summary>
        /// <returns>Valor en hexadecimal de la firma de la respuesta o vacío si ha ocurrido algún error</returns>
        public string GetSignatureResponse()
        {
            // Returns the response signature as hex.
            return imp.GetSignatureResponse();
        }

        /// <summary>
        /// Obtiene el número de certificados que contiene una repuesta de ocsp-response
        /// </summary>
        /// <returns>Número de certificados o -1 si ha ocurrido algún error</returns>
        public int GetNumCertificates()
        {
            // The count bounds the index for the GetCert* getters below.
            return imp.GetNumCertificates();
        }

        /// <summary>
        /// Obtiene la versión de un certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Versión del certificado</returns>
        public string GetCertVersion(int index)
        {
            // index is zero-based.
            return imp.GetCertVersion(index);
        }

        /// <summary>
        /// Obtiene el número de serie de un certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Número de serie del certificado</returns>
        public string GetCertSerialNumber(int index)
        {
            // Reads the serial number of the selected certificate.
            return imp.GetCertSerialNumber(index);
        }

        /// <summary>
        /// Obtiene si un certificado de ocsp pertenece a un certificado HSM (Hardware Secure Module)
        /// </summary>
        /// <param name="index">Índice de acceso al certificado</param>
        /// <returns>0 si el certificado pertenece a un certificado HSM, >0 si ha ocurrido algún error</returns>
        public int IsRecognizedHardwareCertificate(int index)
        {
            // 0 means recognized, and a positive value means not recognized or error: the reverse
            // of a boolean.
            return imp.IsRecognizedHardwareCertificate(index);
        }

        /// <summary>
        /// Obtiene el algoritmo de firma de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Algoritmo de firma del certificado</returns>
        public string GetCertSignatureAlgorithm(int index)
        {
            // Returns the certificate's signature algorithm.
            return imp.GetCertSignatureAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el emisor de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Emisor del certificado</returns>
        public string GetCertIssuer(int index)
        {
            // Reads the issuer of the selected certificate.
            return imp.GetCertIssuer(index);
        }

        /// <summary>
        /// Obtiene la fecha de inicio de validez de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Fecha de inicio de validez del certificado</returns>
        public string GetCertNotBefore(int index)
        {
            // Returns the start of validity as a string.
            return imp.GetCertNotBefore(index);
        }

        /// <summary>
        /// Obtiene la fecha de fin de validez de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Fecha de fin de validez del certificado</returns>
        public string GetCertNotAfter(int index)
        {
            // Returns the end of validity as a string.
            return imp.GetCertNotAfter(index);
        }

        /// <summary>
        /// Obtiene el subject de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Subject del certificado</returns>
        public string GetCertCN(int index)
        {
            // Returns the full subject of the selected certificate.
            return imp.GetCertCN(index);
        }

        /// <summary>
        /// Obtiene el nombre del algoritmo de la clave pública de un certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Nombre del algoritmo de la clave pública del certificado</returns>
        public string GetCertPublicKeyAlgorithm(int index)
        {
            // Returns the name of the public key algorithm.
            return imp.GetCertPublicKeyAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el valor de la clave pública de un certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Valor en hexadecimal de la clave pública del certificado</returns>
        public string GetCertRSAPublicKey(int index)
        {
            // Returns the public key as hex.
            return imp.GetCertRSAPublicKey(index);
        }

        /// <summary>
        /// Obtiene el nombre de la función resumen de un certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Nombre de la función resumen del certificado</returns>
        public string GetCertHashAlgorithm(int index)
        {
            // Returns the name of the hash function applied to the certificate.
            return imp.GetCertHashAlgorithm(index);
        }

        /// <summary>
        /// Obtiene el valor en hexadecimal de la función resumen de un certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Valor en hexadecimal de la función resumen del certificado</returns>
        public string GetCertHash(int index)
        {
            // Returns the certificate's hash as hex.
            return imp.GetCertHash(index);
        }

        /// <summary>
        /// Obtiene el valor de la firma de un certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Valor en hexadecimal de la firma del certificado</returns>
        public string GetCertSignature(int index)
        {
            // Returns the certificate's signature as hex.
            return imp.GetCertSignature(index);
        }

        /// <summary>
        /// Obtiene los usos de un certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Propósitos de uso del certificado</returns>
        public string GetCertPurposes(int index)
        {
            // Returns the key purposes of the selected certificate.
            return imp.GetCertPurposes(index);
        }

        /// <summary>
        /// Obtiene la ruta de acceso del certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Ruta de acceso del certificado</returns>
        public string GetCertRoute(int index)
        {
            // Returns the route for the selected certificate.
            return imp.GetCertRoute(index);
        }

        /// <summary>
        /// Obtiene los puntos de distribución de CRLs del certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Puntos de distribución del certificado</returns>
        public string GetCertCRLDistritution(int index)
        {
            // Returns the CRL distribution points for the selected certificate.
            return imp.GetCertCRLDistritution(index);
        }

        /// <summary>
        /// Obtiene las direcciones base de búsqueda CRLs del certificado que contiene la repuesta de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Direcciones base de búsqueda CRLs del certificado</returns>
        public string GetCertBases(int index)
        {
            // Returns the base CRL search addresses for the selected certificate.
            return imp.GetCertBases(index);
        }

        /// <summary>
        /// Obtiene el número de extensiones de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <returns>Número de extensiones del certificado o -1 si ha ocurrido algún error</returns>
        public int GetCertNumExts(int index)
        {
            // The count bounds index2 for the GetCertExt* getters.
            return imp.GetCertNumExts(index);
        }

        /// <summary>
        /// Obtiene el OID de una extensión de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <param name="index2">Índice de acceso a las extensiones</param>
        /// <returns>OID de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertExtOID(int index, int index2)
        {
            // index selects the certificate and index2 selects the extension within it.
            return imp.GetCertExtOID(index, index2);
        }

        /// <summary>
        /// Obtiene el nombre descriptivo de una extensión de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <param name="index2">Índice de acceso a las extensiones</param>
        /// <returns>Nombre descriptivo de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertExtName(int index, int index2)
        {
            // Returns the descriptive name of the selected extension.
            return imp.GetCertExtName(index, index2);
        }

        /// <summary>
        /// Obtiene si una extensión de un certificado de ocsp-response es crítica o no
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <param name="index2">Índice de acceso a las extensiones</param>
        /// <returns>0 si no es crítico, >0 si es crítico o -1 si ha ocurrido algún error</returns>
        public int GetCertExtCritical(int index, int index2)
        {
            // Any positive value means critical; -1 means error.
            return imp.GetCertExtCritical(index, index2);
        }

        /// <summary>
        /// Obtiene el valor de una extensión de un certificado de ocsp-response
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <param name="index2">Índice de acceso a las extensiones</param>
        /// <returns>Valor de una extensión del certificado o vacío si ha ocurrido algún error</returns>
        public string GetCertExtValue(int index, int index2)
        {
            // Returns the extension value as a string.
            return imp.GetCertExtValue(index, index2);
        }

        /// <summary>
        /// Exporta un certificado del ocsp-response al sistema de ficheros pudiendo añadirle la clave privada en caso de que estuviera
        /// </summary>
        /// <param name="index">Índice de acceso a los certificados</param>
        /// <param name="contentType">Formato de salida del certificado</param>
        /// <param name="password">Contraseña que proteje el certificado</param>
        /// <param name="path">Dirección del fichero resultante</param>
        /// <returns>0 si ha ido bien o -1 si ha ocurrido algún error</returns>
        public int Export(int index, int contentType, string password, string path)
        {
            // Writes the selected certificate to path in the format given by contentType.
            return imp.Export(index, contentType, password, path);
        }
    }
}
