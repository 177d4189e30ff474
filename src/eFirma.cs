using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using com.renterix.security.Properties;
using NLog;

namespace com.renterix.security
{
    public class eFirma : IDisposable
    {
        /// <summary>
        /// Diccionario de literales de los códigos de salida
        /// </summary>
        private static Dictionary<int, string> LiteralesEDatalia;

        /// <summary>
        /// Back to use singlenton Static instance
        /// </summary>
        private static eFirma _efirma;

        public static eFirma Instance
        {
            get
            {
                // The shared lock object guards both creation of the single instance and every
                // library call, since the library keeps one global certificate store and one
                // last-error text.
                lock (bloqueo)
                {
                    if (_efirma == null)
                    {
                        _efirma = new eFirma();
                    }

                    return _efirma;
                }
            }
        }

        /// <summary>
        /// Literal Actual
        /// </summary>
        private string _literal;

        /// <summary>
        /// Codigo de salida actual
        /// </summary>
        private int _codigoSalida;

        /// <summary>
        /// Codigo de salida actual, propiedad
        /// </summary>
        public int CodigoSalidaLast
        {
            get
            {
                // Normaliza los códigos
                if (_codigoSalida == 5) 
                    _codigoSalida = -1;

                if (_codigoSalida >= 0)
                    _codigoSalida = 1;

                return _codigoSalida;
            }
            set { _codigoSalida = value; }
        }

        /// <summary>
        /// Literal de salida actual, propiedad.
        /// </summary>
        public string LiteralSalidaLast
        {
            // Library text arrives in fixed buffers padded with zero characters, so both the
            // getter and the setter trim them.
            get { return _literal.TrimEnd('\0'); }
            set { _literal = value.TrimEnd('\0'); }
        }

        /// <summary>
        /// Metodo Estatico para configurar los parametros de funcionamientos iniciales que deberian mantenerse fijos.
        /// </summary>
        public eFirma()
        {
            try
            {
                // The code table and the configuration are set up together, so GetLiteralEdatalia
                // has a table once construction completes.
                lock (bloqueo)
                {
                    // Ejecuta metodo Construye la lista de códigos devueltos por E-Datalia.
                    InicializaDiccionarioCodigos();
                    
                    this.CodigoSalidaLast = 0;
                    this.LiteralSalidaLast = String.Empty;

                    // Configuration is loaded after the exit state is reset, so that
                    // initialization starts from code 0 and an empty literal.
                    eFirmaConfigurador.InitializeConfig();
                }
            }
            catch (Exception ex)
            {
                // The error is logged before it is rethrown, so a failed construction is recorded
                // even if the caller swallows it.
                TSTConfigImp.WriteLineLogError(ex, ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Metodo obsoleto, no implementado en la version actual.
        /// </summary>
        /// <returns></returns>
        [Obsolete]
        public int DefaultConfig()
        { 
            throw new NotImplementedException("Metodo DefaultConfig() No se ha implementado en la version actual."); 

        }

        /// <summary>
        /// Metodo para añadir validar contra el almacen del sistema operativo.
        /// </summary>
        /// <returns></returns>
        public int CryptoAPI()
        {
            lock (bloqueo)
            {
                // The literal arguments are passed to the library as they stand.
                CodigoSalidaLast = LibESecure.Almacen_Anadir_CryptoAPI("t", "d", true, 1, 1);
                // The literal is looked up from the normalized code, so any success shows the text for
                // 1 rather than the raw value, and a raw 5 shows the text for -1.
                LiteralSalidaLast = GetLiteralEdatalia(this.CodigoSalidaLast);

                if (CodigoSalidaLast < 0)
                {
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999995, "LibESecure.Almacen_Anadir_CryptoAPI", CodigoSalidaLast, LiteralSalidaLast);
                }

                return CodigoSalidaLast;
            }
        }

        /// <summary>
        /// Metodo para añadir proccesar fragmento de xml configurador
        /// </summary>
        /// <param name="xmlconfig"></param>
        public void SetConfiguracion(string xmlconfig)
        {
            // Configuration changes take the shared lock so they cannot interleave with a signing
            // that reads the options.
            lock (bloqueo)
            {
                eFirmaConfigurador.SetConfiguracion(xmlconfig);
            }
        }

        /// <summary>
        /// Widget desarrollado para ser visualizable.
        /// </summary>
        /// <param name="rutaimagen"></param>
        public void SetConfiguracionWidgetImagen(string rutaimagen)
        {
            lock (bloqueo)
            {
                eFirmaConfigurador.SetWidgetImagen(rutaimagen);
            }
        }

        /// <summary>
        /// VerifyXML Permite validar integridad firma.
        /// </summary>
        /// <param name="rutafich"></param>
        /// <returns></returns>
        public bool VerifyXML(string rutafich)
        {
            // Prepara Crtl de Hilos.
            lock (bloqueo)
            {
                const int _maxSize = 65535;
                byte[] sreturn = new byte[_maxSize];

                CodigoSalidaLast = LibESecure.A_Verificar_XML_Simple(rutafich,"",sreturn, _maxSize,"");

                // The whole buffer is decoded, trailing zeros included. The property setter then
                // trims those zeros, so a buffer the library left untouched becomes an empty
                // string and the fallback below applies.
                LiteralSalidaLast = Encoding.GetEncoding("iso-8859-1").GetString(sreturn, 0, sreturn.Length);

                // When the library wrote no message, the text comes from the code table instead.
                if (string.IsNullOrEmpty(LiteralSalidaLast))
                {
                    LiteralSalidaLast = GetLiteralEdatalia(CodigoSalidaLast);
                }

                if (CodigoSalidaLast < 0)
                {
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999995, "VerifyXML [LibESecure.A_Verificar_XML_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                    return false;
                }

                // Success is reported at Debug level, so only failures reach the error log.
                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "VerifyXML [LibESecure.A_Verificar_XML_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                return true;
            }
        }

        /// <summary>
        /// Firma XML en formato XAdES-T con las opciones incluidas en la configuración <br/>
        /// Params:<br/>
        ///        rutaxml: Fichero en XML a firmar.<br/>
        ///        rutaxmlfirmado: Fichero XML destino firmado.
        ///        pathcert = ruta de certificado<br/>
        /// </summary>
        /// <param name="certificadosha1">Certificado (formato SHA1) de la lista que será utilizado para firmar. 
        ///     empezando desde 0. Si es cero sin especificar no se firmara con ninguno. 
        ///     Otro posible valor para el índice es -1 para utilizar siempre el primero definido.</param>
        /// <param name="rutaxml">origen</param>
        /// <param name="rutaxmlfirmado">destino</param>
        /// <param name="pathcert">ruta del certificado</param>
        /// <param name="pwdcert">password del certificado</param>
        /// <param name="algoritmofirma">SHA1, SHA256,SHA512</param>
        /// <param name="nodooperacion">Indica el nodo que se utilizará para la firma. Se asigna el Id a la firma.</param>
        /// <param name="nodoatributo">Define el Id del nodo ds:Signature</param>
        /// <param name="versionXades">Defaults v 1.4.2</param>
        /// <param name="TipoFirmaXML">Enveloped / Enveloping</param>
        /// <returns></returns>
        public bool SignXadesT(string certificadosha1, string rutaxml, string rutaxmlfirmado, string pathcert, string pwdcert, string algoritmofirma, string nodooperacion = "", string nodoatributo = "", EnumXadesVersion versionXades = EnumXadesVersion.v_1_4_2, EnumXMLTipoFirma TipoFirmaXML = EnumXMLTipoFirma.Envelop)
        {
            // Hilos
            lock (bloqueo)
            {
                // Options must be written before the certificate is loaded and the file is signed,
                // because the library reads its configuration at signing time. The format T here
                // is what makes this a XAdES-T signature.
                SetConfigurator(algoritmofirma, enumFormatos.T, versionXades, TipoFirmaXML);
                if (!ValidarCertificado(certificadosha1, pathcert, pwdcert)) return false;
                CodigoSalidaLast = LibESecure.A_Firmar_XML_Simple(rutaxml, rutaxmlfirmado, nodooperacion, nodoatributo);
                LiteralSalidaLast = GetLiteralEdatalia(CodigoSalidaLast);

                if (CodigoSalidaLast < 0)
                {
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999995, "SignXadesT [LibESecure.A_Firmar_XML_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                    return false;
                }

                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "SignXadesT [LibESecure.A_Firmar_XML_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                return true;
            }
        }

        /// <summary>
        /// Firma XML en formato XAdES-XL (LTV) con las opciones incluidas en la configuración.<br/>
        /// Params:<br/>
        ///        rutaxml: Fichero en XML a firmar.<br/>
        ///        rutaxmlfirmado: Fichero XML destino firmado.
        ///        pathcert = ruta de certificado<br/>
        /// </summary>
        /// <param name="certificadosha1">Certificado (formato SHA1) de la lista que será utilizado para firmar. 
        ///     empezando desde 0. Si es cero sin especificar no se firmara con ninguno. 
        ///     Otro posible valor para el índice es -1 para utilizar siempre el primero definido.</param>
        /// <param name="rutaxml">origen</param>
        /// <param name="rutaxmlfirmado">destino</param>
        /// <param name="pathcert">ruta del certificado</param>
        /// <param name="pwdcert">password del certificado</param>
        /// <param name="algoritmofirma">SHA1, SHA256,SHA512</param>
        /// <param name="nodooperacion">Indica el nodo que se utilizará para la firma. Se asigna el Id a la firma.</param>
        /// <param name="nodoatributo">Define el Id del nodo ds:Signature</param>
        /// <param name="versionXades">Defaults v 1.4.2</param>
        /// <param name="TipoFirmaXML">Enveloped / Enveloping</param>
        /// <returns></returns>
        public bool SignXadesXL(string certificadosha1, string rutaxml, string rutaxmlfirmado, string pathcert, string pwdcert, string algoritmofirma, string nodooperacion = "", string nodoatributo = "", EnumXadesVersion versionXades = EnumXadesVersion.v_1_4_2, EnumXMLTipoFirma TipoFirmaXML = EnumXMLTipoFirma.Envelop)
        {
            // Hilos
            lock (bloqueo)
            {
                // The same signing call as SignXadesT; only the XL format written into the options
                // here changes the signature produced.
                SetConfigurator(algoritmofirma, enumFormatos.XL, versionXades, TipoFirmaXML);
                if (!ValidarCertificado(certificadosha1, pathcert, pwdcert)) return false;
                CodigoSalidaLast = LibESecure.A_Firmar_XML_Simple(rutaxml, rutaxmlfirmado, nodooperacion, nodoatributo);
                LiteralSalidaLast = GetLiteralEdatalia(CodigoSalidaLast);

                if (CodigoSalidaLast < 0)
                {
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999995, "SignXadesXL [LibESecure.A_Firmar_XML_Simple]", CodigoSalidaLast,LiteralSalidaLast);
                    return false;
                }

                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "SignXadesXL [LibESecure.A_Firmar_XML_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                return true;
            }
        }

        /// <summary>
        /// VerifyPDF Permite validar las firmas de un PDF.
        /// </summary>
        /// <param name="rutafich">PDF a verificar</param>
        /// <returns></returns>
        public bool VerifyPDF(string rutafich)
        {
            // Prepara Crtl de Hilos.
            lock (bloqueo)
            {
                const int _maxSize = 65535;
                byte[] sreturn = new byte[_maxSize];

                CodigoSalidaLast = LibESecure.Verificar_Simple(rutafich, "", sreturn, _maxSize);

                LiteralSalidaLast = Encoding.GetEncoding("iso-8859-1").GetString(sreturn, 0, sreturn.Length);

                if (string.IsNullOrEmpty(LiteralSalidaLast))
                {
                    LiteralSalidaLast = GetLiteralEdatalia(CodigoSalidaLast);
                }

                if (CodigoSalidaLast < 0)
                {
                    // Failures are logged with the _999990 resource, while success uses _999995
                    // like the other operations.
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999990, "VerifyPDF [LibESecure.Verificar_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                    return false;
                }

                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "VerifyPDF [LibESecure.Verificar_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                return true;
            }
        }

        /// <summary>
        /// Firma PAdES-T Ligera para firmar simpre en el ultimo objeto de firma mediante aproximación
        /// </summary>
        /// <param name="certificadosha1">Id del certificado a firmar.</param>
        /// <param name="rutapdf">PDF Origen</param>
        /// <param name="rutapdffirmado">PDF Destino</param>
        /// <param name="pathcert">Fichero Certificado</param>
        /// <param name="pwdcert">Contrase;a certificado</param>
        /// <param name="algoritmofirma">Algoritmo SHA1,SHA256,SHA512</param>
        /// <returns></returns>
        public bool SignPadesT(string certificadosha1, string rutapdf, string rutapdffirmado, string pathcert, string pwdcert,string algoritmofirma,
            string autor, string razon, string location, string contact)
        {
            // Prepara Crtl de Hilos.
            lock (bloqueo)
            {
                // PDF signing keeps the default XAdES version and envelope type, so only a change
                // of algorithm or format causes the configuration file to be saved.
                SetConfigurator(algoritmofirma, enumFormatos.T);
                if (!ValidarCertificado(certificadosha1, pathcert, pwdcert)) return false;

                // Final -T //
                File.Copy(rutapdf, rutapdffirmado, true);

                // Antes de firnar.
                CodigoSalidaLast = LibESecure.Firmar_Cert_Simple(rutapdffirmado, autor, razon, contact, location, 0, "", false);

                LiteralSalidaLast = GetLiteralEdatalia(CodigoSalidaLast);

                if (CodigoSalidaLast < 0)
                {
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999995, "SignPadesT [LibESecure.Firmar_Cert_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                    return false;
                }

                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "SignPadesT [LibESecure.Firmar_Cert_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                return true;
            }
        }

        /// <summary>
        /// Firma PAdES-T y PAdES LTV Para firmar el PDF y asignarle time stamps y embeber OCSP y las CRLs y certificados para reducir la cantidad de conexiones futuras.
        /// Genera información suficiente para poder verificar en futuras ocasiones incluso si la autoridad de certificados está caída o no existen conexiones en dond verificar.
        /// Genera como salida dos documentos, uno de tipo PAdES-XL y otro de tipo PAdES-XL Archive,
        /// esté último usado para realizar Re-Signs de albitro y futuras firmas sucesivas.
        /// </summary>
        /// <param name="certificadosha1">Id del certificado a firmar.</param>
        /// <param name="rutapdf">PDF Origen</param>
        /// <param name="rutapdffirmado">PDF Destino</param>
        /// <param name="pathcert">Fichero Certificado</param>
        /// <param name="pwdcert">Contrase;a certificado</param>
        /// <param name="algoritmofirma">Algoritmo SHA1,SHA256,SHA512</param>
        /// <returns></returns>
        public bool SignPadesXL(string certificadosha1, string rutapdf, string rutapdffirmado, string pathcert, string pwdcert, string algoritmofirma,
            string autor, string razon, string location, string contact)
        {
            // Prepara Crtl de Hilos.
            lock (bloqueo)
            {
                // XL format makes the in-place signature carry the long-term validation data. The
                // rest of the flow matches SignPadesT.
                SetConfigurator(algoritmofirma, enumFormatos.XL);
                if (!ValidarCertificado(certificadosha1, pathcert, pwdcert)) return false;

                File.Copy(rutapdf, rutapdffirmado, true);
                CodigoSalidaLast = LibESecure.Firmar_Cert_Simple(rutapdffirmado, autor, razon, contact, location, 0, "", false);

                LiteralSalidaLast = GetLiteralEdatalia(CodigoSalidaLast);

                if (CodigoSalidaLast < 0)
                {
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999995, "SignPadesXL [LibESecure.Firmar_Cert_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                    return false;
                }

                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "SignPadesXL [LibESecure.Firmar_Cert_Simple]", CodigoSalidaLast, LiteralSalidaLast);
                return true;
            }
        }

        /// <summary>
        /// Firma PAdES-T Ligera para firmar simpre en el ultimo objeto de firma mediante aproximación
        /// </summary>
        /// <param name="certificadosha1">Id del certificado a firmar.</param>
        /// <param name="rutapdf">PDF Origen</param>
        /// <param name="rutapdffirmado">PDF Destino</param>
        /// <param name="pathcert">Fichero Certificado</param>
        /// <param name="pwdcert">Contrase;a certificado</param>
        /// <param name="algoritmofirma">Algoritmo SHA1,SHA256,SHA512</param>
        /// <returns></returns>
        public bool ReSignPades(string certificadosha1, string rutapdf, string rutapdffirmado, string pathcert, string pwdcert, string algoritmofirma)
        {
            // Prepara Crtl de Hilos.
            lock (bloqueo)
            {
                SetConfigurator(algoritmofirma, enumFormatos.XL);

                if (!ValidarCertificado(certificadosha1, pathcert, pwdcert)) return false;

                // Final -T //
                File.Copy(rutapdf, rutapdffirmado, true);

                // ReSign
                CodigoSalidaLast = LibESecure.ReSign_PDF(rutapdffirmado, "");
                if (CodigoSalidaLast < 0)
                {
                    // On success LiteralSalidaLast keeps the message written during certificate
                    // validation.
                    LiteralSalidaLast = GetLiteralEdatalia(CodigoSalidaLast);
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999995, "LibESecure.ReSign_PDF", CodigoSalidaLast, LiteralSalidaLast);
                    return false;
                }

                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "ReSignPades [LibESecure.ReSign_PDF]", CodigoSalidaLast, LiteralSalidaLast);
                return true;
            }
        }

        /// <summary>
        /// Funcion que valida el certificado pasa por parametros 
        /// </summary>
        /// <returns></returns>
        public bool ValidarCertificado(string certifsha1, string pathcert, string pwdcert)
        {
            lock (bloqueo)
            {
                TSTConfigImp.WriteLineEventLog(LogLevel.Info, Resources._999988, certifsha1, pathcert);

                // Output [Validar Certificado]
                int _maxSizeValidacion = 65535;
                byte[] sprintC = new byte[_maxSizeValidacion];

                // Both an empty thumbprint and an empty path leave nothing to load, so validation
                // stops before the store is cleared. A null in either argument does not match
                // String.Empty and passes this check.
                if (certifsha1 == String.Empty && pathcert == String.Empty)
                {
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999992);
                    return false;
                }

                // A negative value means either the store add failed (the library code) or no
                // certificate with a private key was found (-1). Otherwise the value is the store
                // index passed to Validar_Almacen.
                int cert = AgregarCertificadoAlmacen(certifsha1, pathcert, pwdcert);

                if (cert < 0)
                {
                    TSTConfigImp.WriteLineLog(LogLevel.Error, "Error agregando certificado en el almacen del sistema, revise logs de RenterixEfirma. Codigo Salida: {0}", cert);
                    // The code is kept so callers can read why the certificate could not be loaded.
                    CodigoSalidaLast = cert;
                    return false;
                }

                do
                {
                    // The library reports -55 when the output buffer is too small. The buffer size
                    // doubles and the call repeats until another code comes back, so 65535 grows to
                    // 131070, then 262140, and so on.
                    CodigoSalidaLast = LibESecure.Validar_Almacen(cert, sprintC, _maxSizeValidacion);

                    if (CodigoSalidaLast == -55)
                    {
                        // Output duplicado para aumentar capacidad.
                        _maxSizeValidacion = _maxSizeValidacion * 2;
                        sprintC = new byte[_maxSizeValidacion];
                    }
                } while (CodigoSalidaLast == -55);

                // The whole buffer is decoded, including trailing zero bytes. The LiteralSalidaLast
                // setter only trims zeros from the end of the finished message, and here the message
                // ends with the decoded buffer.
                String sprintValidacion = Encoding.Default.GetString(sprintC, 0, sprintC.Length);

                LiteralSalidaLast = string.Format("Resultado Validación Código Salida: {0} Mensaje {1}", CodigoSalidaLast, sprintValidacion);

                if (CodigoSalidaLast < 0)
                {
                    TSTConfigImp.WriteLineLog(LogLevel.Debug, LiteralSalidaLast);
                    return false;
                }

                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "ValidarCertificado [LibESecure.Validar_Almacen]", CodigoSalidaLast, LiteralSalidaLast);
                return true;
            }
        }

        public bool InformacionCertificados()
        {
            lock (bloqueo)
            {
                const int _maxSize = 4096;
                byte[] sprint = new byte[_maxSize];

                // The output is read as entries separated by '|' with fields separated by '#'. The
                // split results are not kept, and the method returns true whatever code the library
                // gives.
                int codigo = LibESecure.Informacion_Certificados(0, true, true, sprint, _maxSize);
                String sprintC = GetLiteralEdatalia(codigo);

                TSTConfigImp.WriteLineEventLog(LogLevel.Info, Resources._999995, "LibESecure.Informacion_Certificados", codigo, sprintC);

                if (sprint.Length != 0)
                {
                    // Devuelve la salida en un array separado.
                    String salida = Encoding.Default.GetString(sprint, 0, sprint.Length);
                    String[] items = salida.Split('|');
                    foreach (String it in items)
                    {
                        String[] cert = it.Split('#');
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Metodo que genera el Codigo Seguro de Verificacion,
        /// tentativamente similar a los asignados por los organismos de la administracion del estado español
        /// </summary>
        /// <param name="codRegistro"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GenerarCSV(int codRegistro, string path)
        {
            // Algoritmo para generar en codigo seguro de verificacion
            FileInfo oFileInfo = new FileInfo(path);
            string sTipoDocumento;
            string sAutoridad = String.Empty;

            Crc32 crc32 = new Crc32();

            // Document part is "9", the register code left-padded to five digits, a dash and the
            // current year. Register code 42 gives "900042-" followed by the year. A code above
            // 99999 is not cut, so the part grows longer.
            sTipoDocumento = "9" + codRegistro.ToString().PadLeft(5, '0') + "-" + DateTime.Now.Year;

            if (File.Exists(path))
            {
                // A new Guid is mixed into the text, so the same file gives a different code on
                // every call.
                sAutoridad = oFileInfo.CreationTime.ToShortDateString() + " " + oFileInfo.CreationTime.ToShortTimeString() + Guid.NewGuid().ToString();
                String hash = crc32.ComputeChecksum(Encoding.Default.GetBytes(sAutoridad)).ToString().PadLeft(8, '0');
                // The checksum text is split into groups of 4, 4 and the remainder. A checksum
                // text of 1234567890 gives "1234-5678-90"; a shorter one is padded to eight
                // digits with leading zeros.
                String codigogenerado = sTipoDocumento + "-" + hash.Substring(0, 4) + "-" + hash.Substring(4, 4) + "-" + hash.Substring(8, hash.Length - 8);

                return codigogenerado;
            }

            // A path that does not exist yields an empty string rather than an exception.
            return String.Empty;
        }

        public string GenerarCSV()
        {
            string sTipoDocumento = string.Empty;
            string sCSV = "ARCE:";

            sTipoDocumento = System.Guid.NewGuid().ToString();

            // The result is "ARCE:" followed by a new Guid in its default dashed form, so it is
            // unique per call and unrelated to any file.
            return sCSV + sTipoDocumento;
        }

        /// <summary>
        /// Metodo privado que añade un certificado e ignora errores, con fin de añadir
        /// </summary>
        /// <param name="certificadosha1"></param>
        /// <param name="pathcert"></param>
        /// <param name="pwdcert"></param>
        /// <returns></returns>
        private int AgregarCertificadoAlmacen(string certificadosha1, string pathcert, string pwdcert)
        {
            lock (bloqueo)
            {
                // 1. Eliminar todos los certificados del almacen.
                for (int i = LibESecure.Almacen_Cuenta_Cert() - 1; i >= 0; i--)
                {
                    CodigoSalidaLast = LibESecure.Almacen_Quitar_Cert(i);
                }

                // 2. Agregamos certificado para firmar.
                // Añadiremos solo el primero
                try
                {
                    // An empty path selects the certificate from the system store by its SHA1
                    // thumbprint. Any other path loads the certificate file with its password.
                    if (pathcert == "")
                    {
                        CodigoSalidaLast = LibESecure.Almacen_Anadir_CryptoAPI_SHA1(certificadosha1, true, 1);
                        TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999997, certificadosha1);
                    }
                    else
                    {
                        CodigoSalidaLast = LibESecure.Almacen_Anadir_Cert(pathcert, pwdcert, 1);
                        TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999996, pathcert);
                    }
                }
                catch (Exception ex)
                {
                    string salida = GetLiteralEdatalia(CodigoSalidaLast);
                    LiteralSalidaLast = salida;
                    TSTConfigImp.WriteLineLogError(ex, salida);
                    throw ex;
                }

                if (CodigoSalidaLast < 0)
                {
                    string salida = GetLiteralEdatalia(CodigoSalidaLast);
                    TSTConfigImp.WriteLineEventLog(LogLevel.Error, Resources._999995, "AgregarCertificadoAlmacen(Edatalia)", CodigoSalidaLast, salida);
                    LiteralSalidaLast = salida;

                    return CodigoSalidaLast;
                }

                // The index returned is the store entry that holds a private key, which is the one
                // used for signing. Any negative result is collapsed to -1.
                int newcertindex = LibESecure.PrivateKeyExistsIndex();

                if (newcertindex < 0)
                {
                    return -1;
                }

                return newcertindex;
            }
        }

        /// <summary>
        /// Método que inicializa diccionario de Códigos.
        /// </summary>
        private static void InicializaDiccionarioCodigos()
        {
            // The table is static, built by every constructor and again by GetLiteralEdatalia
            // after Dispose has cleared it. Each key may appear only once, because Add throws on
            // a duplicate.
            LiteralesEDatalia = new Dictionary<int, string>();
            LiteralesEDatalia.Add(-55, "buffer de entrada demasiado pequeño");  //  Buffer de Entrada demasiado pequeño
            LiteralesEDatalia.Add(0, "Proceso realizado correctamente.");
            LiteralesEDatalia.Add(1, "Proceso realizado correctamente.");
            LiteralesEDatalia.Add(2, "Documento cifrado con certificados");
            LiteralesEDatalia.Add(4, "Documento firmado");
            LiteralesEDatalia.Add(5, "Documento ni firmado ni encriptado");
            LiteralesEDatalia.Add(6, "Documento cifrado y firmado");
            LiteralesEDatalia.Add(-820, "Intento de cifrar un documento ya cifrado");
            LiteralesEDatalia.Add(-821, "Intento de firmar un documento cifrado con contraseña sin especificar contraseña para descifrar o errónea");
            LiteralesEDatalia.Add(-822, "Intento de firmar un documento cifrado con certficados sin especificar certificado para descrifrar o erróneo");
            LiteralesEDatalia.Add(-825, "Intento de firmar un documento cifrado mediante método desconocido");
            LiteralesEDatalia.Add(-1, "Error Interno en el proceso de firma o verificación.");  //1	Error Interno
            LiteralesEDatalia.Add(-8203, "No hay datos firmados");
            LiteralesEDatalia.Add(-8204, "Firma inválida. Posible corrupción del fichero");
            LiteralesEDatalia.Add(-8205, "Hash de firma inválida. Posible falsificación del fichero");
            LiteralesEDatalia.Add(-8206, "Error interno al firmar");
            LiteralesEDatalia.Add(-8208, "MAC de firma inválida. Posible falsificación del fichero");
            LiteralesEDatalia.Add(-8209, "Firma no soportada");
            LiteralesEDatalia.Add(-8210, "Contrafirma no válida");
            LiteralesEDatalia.Add(-8211, "No se puede obtener el Hash de la firma");
            LiteralesEDatalia.Add(-8212, "El hash de la firma se ha obtenido con un algoritmo no soportado");
            LiteralesEDatalia.Add(-8214, "Verificación general fallada");
            LiteralesEDatalia.Add(-5, "Error al cargar opciones");
            LiteralesEDatalia.Add(-6, "No se puede descifrar el archivo PDF");
            LiteralesEDatalia.Add(-550, "Error de plataforma. Libreria no diseñada para esta plataforma");
            LiteralesEDatalia.Add(-555, "Error de licencia");
            LiteralesEDatalia.Add(-556, "Error de licencia");
            LiteralesEDatalia.Add(-557, "Error de licencia");
            LiteralesEDatalia.Add(-558, "Error de licencia");
            LiteralesEDatalia.Add(-559, "Error de licencia");
            LiteralesEDatalia.Add(-560, "Error de licencia");
            LiteralesEDatalia.Add(-561, "Error de licencia");
            LiteralesEDatalia.Add(-562, "Error de licencia");
            LiteralesEDatalia.Add(-563, "Error de licencia");
            LiteralesEDatalia.Add(-564, "Error de licencia");
            LiteralesEDatalia.Add(-565, "Error de licencia");
            LiteralesEDatalia.Add(-566, "Error de licencia");
            LiteralesEDatalia.Add(-567, "Error de licencia");
            LiteralesEDatalia.Add(-568, "Error de licencia");
            LiteralesEDatalia.Add(-569, "Error de licencia");
            LiteralesEDatalia.Add(-570, "Imposible obtener identificador único de máquina o licencia no diseñada para este ordenadir");
            LiteralesEDatalia.Add(-571, "Reloj local movido");
            LiteralesEDatalia.Add(-572, "Ejecutable modificado");
            LiteralesEDatalia.Add(-573, "Error de licencia");
            LiteralesEDatalia.Add(-574, "Licencia exportada a otro equipo");
            LiteralesEDatalia.Add(-575, "Licencia expirada");
            LiteralesEDatalia.Add(-576, "Licencia inválida");
            LiteralesEDatalia.Add(-577, "Licencia transferida");
            LiteralesEDatalia.Add(-578, "Sin licencia o errónea");
            LiteralesEDatalia.Add(-579, "Periodo de prueba finalizado");
            LiteralesEDatalia.Add(-580, "Error al cargar licencia/licencia errónea");
            LiteralesEDatalia.Add(-581, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-582, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-583, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-584, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-585, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-586, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-587, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-588, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-589, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-590, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-591, "Error al procesar la licencia");
            LiteralesEDatalia.Add(-592, "Error de licencia");
            LiteralesEDatalia.Add(-593, "Error de licencia");
            LiteralesEDatalia.Add(-594, "Error de licencia");
            LiteralesEDatalia.Add(-595, "Error de licencia");
            LiteralesEDatalia.Add(-596, "Error de licencia");
            LiteralesEDatalia.Add(-597, "Error de licencia");
            LiteralesEDatalia.Add(-598, "Error de licencia");
            LiteralesEDatalia.Add(-599, "Error de licencia");
            LiteralesEDatalia.Add(-600, "Error de licencia");
            LiteralesEDatalia.Add(-4, "Error desconocido al guardar certificado");
            LiteralesEDatalia.Add(-10, "No existe el certificado");
            LiteralesEDatalia.Add(-11, "El certificado posee un uso de llave no diseñado para lo que se quiere realizar");
            LiteralesEDatalia.Add(-21, "PKCS#12 erróneo:");
            LiteralesEDatalia.Add(-22, "Cadena correcta pero incompleta:");
            LiteralesEDatalia.Add(-23, "Validez de cadea incorrecta (inválida):");
            LiteralesEDatalia.Add(-24, "Validez de cadea incorrecta (error de almacén):");
            LiteralesEDatalia.Add(-25, "Validez de cadea incorrecta (error desconocido):");
            LiteralesEDatalia.Add(-26, "Comprobación de validez CA errónea:");
            LiteralesEDatalia.Add(-27, "No existe autoridad de autenticación disponible:");
            LiteralesEDatalia.Add(-28, "Certificado no válido:");
            LiteralesEDatalia.Add(-29, "Error en almacén de certificado:");
            LiteralesEDatalia.Add(-100, "Error al validar certificado con OCSP:");
            LiteralesEDatalia.Add(-101, "Certificado revocado (OCSP)");
            LiteralesEDatalia.Add(-102, "Certificado desconocido (OCSP)");
            LiteralesEDatalia.Add(-103, "Error de servidor (OCSP)");
            LiteralesEDatalia.Add(-125, "Certificado desconocido");
            LiteralesEDatalia.Add(-130, "Certificado desconocido");
            LiteralesEDatalia.Add(-250, "El certificado ha sido marcado crítico para no ser usado en la operación especificada");
            LiteralesEDatalia.Add(-7425, "Error: No contiene una secuencia PEM válida");
            LiteralesEDatalia.Add(-7426, "Error: El password de la llave privada no es correcto");
            LiteralesEDatalia.Add(-7427, "Error: Sin espacio para realizar la operación");
            LiteralesEDatalia.Add(-7428, "Error: Cifrador desconocido");
            LiteralesEDatalia.Add(-7925, "Error: No contiene una secuencia PEM válida");
            LiteralesEDatalia.Add(-7926, "Error: El password de la llave privada no es correcto");
            LiteralesEDatalia.Add(-7927, "Error: Sin espacio para realizar la operación");
            LiteralesEDatalia.Add(-7928, "Error: Cifrador desconocido");
            LiteralesEDatalia.Add(-7937, "El fichero no es PFX");
            LiteralesEDatalia.Add(-7938, "El fichero PFX no contiene certificados");
            LiteralesEDatalia.Add(-7939, "Algunos parámetros del PFX no son válidos");
            LiteralesEDatalia.Add(-7940, "La versión del PFX no es válida");
            LiteralesEDatalia.Add(-7941, "El contenido del PFX no es válido");
            LiteralesEDatalia.Add(-7942, "La parte AuthenticadedShafe del PFX no es válida");
            LiteralesEDatalia.Add(-7943, "La parte MAC de PFX no es válida");
            LiteralesEDatalia.Add(-7944, "La entidad del PFX es de tipo no válida");
            LiteralesEDatalia.Add(-7945, "La entidad del PFX tiene un formato no válido");
            LiteralesEDatalia.Add(-7946, "La llave privada del PFX tiene un formato no válido");
            LiteralesEDatalia.Add(-7947, "Algoritmo PBE inválido");
            LiteralesEDatalia.Add(-7948, "Error interno");
            LiteralesEDatalia.Add(-7949, "Parámetro del PBE inválido");
            LiteralesEDatalia.Add(-7950, "El certificado del PFX tiene un formato no válido");
            LiteralesEDatalia.Add(-7951, "El certificado del PFX tiene un tipo no válido");
            LiteralesEDatalia.Add(-7952, "La llave privada del PFX tiene un formato no válido");
            LiteralesEDatalia.Add(-7953, "Verificación MAC fallada");
            LiteralesEDatalia.Add(-7955, "Error: El password de la llave privada no es correcto");
            LiteralesEDatalia.Add(-2, "Firma válida pero referencias inválidas (cambiado el contenido del XML original)");
            LiteralesEDatalia.Add(-3, "Error al guardar XML, es posible que alguna opción XAdES no sea correcta");
            LiteralesEDatalia.Add(-222, "Error al guardar en modo Detached");
            LiteralesEDatalia.Add(-223, "Firma no soportada actualmente");
            LiteralesEDatalia.Add(-232, "Verificación no correcta");
            LiteralesEDatalia.Add(-225, "Consulta OCSP Certificado revocado");
            LiteralesEDatalia.Add(-226, "Consulta OCSP Certificado desconocido");
            LiteralesEDatalia.Add(-237, "Sello de tiempo incorrecto");
            LiteralesEDatalia.Add(-1111, "Error al cargar xml");
            LiteralesEDatalia.Add(-1112, "El XML a verificar no contiene firmas");
            LiteralesEDatalia.Add(-1113, "Imposible cargar la primera firma del xml (firma inválidao corrupta)");
            LiteralesEDatalia.Add(-8193, "El fichero no contiene datos cifrados");
            LiteralesEDatalia.Add(-8194, "No se han especificado certificados con clave privada");
            LiteralesEDatalia.Add(-8195, "Fichero corrompido");
            LiteralesEDatalia.Add(-8196, "Posible falta de espacio en disco para generar la salida");
            LiteralesEDatalia.Add(-8197, "Fichero corrompido");
            LiteralesEDatalia.Add(-8198, "El fichero de entrada no aparenta ser valido");
            LiteralesEDatalia.Add(-8199, "No hay certificados o son inválidos");
            LiteralesEDatalia.Add(-8200, "Algoritmo no válido");
            LiteralesEDatalia.Add(-8201, "Error interno al cifrar");
            LiteralesEDatalia.Add(-8202, "Tamaño de llave no válido");
            LiteralesEDatalia.Add(-8207, "Error interno general");
            LiteralesEDatalia.Add(-8213, "Realizada cancelación prematura");           
        }

        /// <summary>
        /// Metodo que devuelve en cultura actual el valor de salida de edatalia
        /// </summary>
        /// <param name="salida"></param>
        /// <returns></returns>
        public static string GetLiteralEdatalia(int salida)
        {
            lock (bloqueo)
            {
                string retval;
                // This lookup reads the static table. Dispose sets it to null, so it is built again
                // here for whoever still holds the disposed instance. The shared lock keeps the
                // table and the library's last error from changing under a direct caller.
                if (LiteralesEDatalia == null)
                    InicializaDiccionarioCodigos();
                LiteralesEDatalia.TryGetValue(salida, out retval);

                // Codes missing from the table still yield a message that carries the number.
                if (retval == null)
                    retval = String.Format("No se pudo resolver el código de salida: {0}. Contacte con soporte RenterixEFirma.", salida);

                // The library's own detail of the last error is appended whenever it is not empty, so
                // the message can carry detail beyond the table text.
                string detalle = EGET();
                if (!string.IsNullOrEmpty(detalle))
                {
                    retval = String.Format("{0} - {1}", retval, detalle);
                }

                return retval;
            }
        }

        /// <summary>
        /// Metodo para obtener detalles del Error guardado en ultima operacion.
        /// </summary>
        private static string EGET()
        {
            const int _maxSize = 65535;
            byte[] _errorstr = new byte[_maxSize];
            // The buffer is decoded with the system default code page and the zero padding is
            // trimmed.
            LibESecure.EGET(false, _errorstr, _maxSize);
            return System.Text.Encoding.Default.GetString(_errorstr, 0, _errorstr.Length).TrimEnd('\0');
        }

        /// <summary>
        /// Method that update algorithm hash sign.
        /// </summary>
        /// <param name="algoritmofirma"></param>
        private void SetConfigurator(string algoritmofirma, enumFormatos Formato, EnumXadesVersion versionXades = EnumXadesVersion.v_1_4_2, EnumXMLTipoFirma TipoFirmaXML = EnumXMLTipoFirma.Envelop)
        {
            lock (this)
            {
                // Save config and x.
                bool fileconfigchanged = false;
                // The configuration file is saved only when algorithm, format, XAdES version or
                // envelope type differs from the current values. Repeated calls with the same
                // values skip the disk write.
                if (eFirmaConfigurador.AlgoritmoCurrent != algoritmofirma 
                    || eFirmaConfigurador.FormatoCurrent != Formato 
                    || eFirmaConfigurador.OpcionesINICurrent.XmlXadesVer != (int)versionXades 
                    || eFirmaConfigurador.OpcionesINICurrent.XmlTipoFirma != (int)TipoFirmaXML)
                {
                    fileconfigchanged = true;
                }

                // An algorithm name other than these three leaves the library options unchanged,
                // while still counting as a change for the save decision above.
                switch (algoritmofirma)
                {
                    case "SHA1":
                        eFirmaConfigurador.SetOpcionesEdatalia(Formato, EnumAlgoritmoPades.SHA1, EnumAlgoritmoXades.SHA1, versionXades, TipoFirmaXML);
                        break;
                    case "SHA256":
                        eFirmaConfigurador.SetOpcionesEdatalia(Formato, EnumAlgoritmoPades.SHA256, EnumAlgoritmoXades.SHA256, versionXades, TipoFirmaXML);
                        break;
                    case "SHA512":
                        eFirmaConfigurador.SetOpcionesEdatalia(Formato, EnumAlgoritmoPades.SHA512, EnumAlgoritmoXades.SHA512, versionXades, TipoFirmaXML);
                        break;
                    default:
                        break;
                }
                
                // Saving happens after the options are set, so the file holds the new values.
                if (fileconfigchanged)
                {
                    eFirmaConfigurador.SaveConfigINI();
                }
            }
        }

        #region IDisposable Implementation
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Clearing the static instance makes the next Instance call build a new object.
                // The table is cleared under the shared lock, so a call in progress on another
                // thread ends first; GetLiteralEdatalia builds it again when next asked.
                if (disposing)
                {
                    lock (bloqueo)
                    {
                        _efirma = null;
                        LiteralesEDatalia = null;
                    }
                }
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// This is the single lock shared by Instance, the public operations and the store
        /// handling. Calls from different threads into the library are serialized through it.
        /// </summary>
        private static Object bloqueo = new Object();
      
    }
}
