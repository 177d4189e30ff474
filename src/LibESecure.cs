/*
 * Exposes a native signing library (ESS.dll) to managed code through thin static pass-through
 * methods. The nested SafeNativeMethods class declares the P/Invoke entry points. Each public
 * method forwards its arguments to one of them, sometimes reordered or with one value fixed, and
 * returns the native short status unchanged. No status is checked or translated here, so callers
 * must read the codes themselves; eFirmaConfigurador treats a negative value as failure. Methods
 * that return data take a byte array the caller has already allocated plus a length, and the
 * native side writes into that array.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace com.renterix.security
{
    /// <summary>
    /// Clase para acceder a la libería nativa de Edatalia.
    /// </summary>
    static class LibESecure
    {

        // Este espacio de nombres es para usar el atributo adecuado y se llame a LoadLibrary 1 vez por ensamblado.
        [SuppressUnmanagedCodeSecurity]
        internal static class SafeNativeMethods
        {


            /// <summary>
            /// Every import marshals strings as ANSI with best-fit mapping off and
            /// ThrowOnUnmappableChar on. A path or text holding a character the current ANSI code
            /// page cannot represent therefore raises an exception at the call instead of being
            /// silently swapped for a look-alike character. The enclosing class's
            /// SuppressUnmanagedCodeSecurity attribute skips the runtime's unmanaged-code
            /// permission stack walk on each call, and every return is marshaled as a 16-bit
            /// integer.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short ActivateSimple(string licencia, string rutaIni);

            /// <summary>
            /// Takes the path of the INI file that SaveConfigINI has just rewritten, reached
            /// through ReLoadConfig.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short LoadConf(string ruta);


            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
             public static extern short guarda_opciones_predefinidas(string ruta);

            /// <summary>
            /// Called first in ActivateLicense; only a negative result leads on to ActivateSimple.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short QueryActivate();

            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short CertCount();
            /// <summary>
            /// The bool parameter uses default P/Invoke bool marshaling, a 4-byte Win32 BOOL, and
            /// the same holds for every bool parameter in these imports.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short AddCertCAPI(string titulo, string subtitulo, bool anadir, int tipo, int ventana);
            /// <summary>
            /// The byte array is blittable, so it is pinned and passed as a raw pointer for the
            /// duration of the call, and native writes land directly in the managed array. The
            /// length argument is the only bound the native side receives, so it should not exceed
            /// the array's Length. ValidateV, PDFValidateV, XMLValidateV, XMLSIgnVM and EGET follow
            /// the same pattern.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short CAPIList(int tipoOperacion, bool mostrarPersonal, bool mostrarOtros, byte[] valorSalida, int longitudSalida);
            /// <summary>
            /// The trailing handle is always 0 when called through Almacen_Anadir_CryptoAPI_SHA1.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short AddCertCAPIHash(string in_sha1, bool anadir, int tipo, int handle);

            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short AddCert(string pathcert, string contrasena, int tipo);
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short AddCertV(string pathcert, string contrasena, int tipo);


            /// <summary>
            /// Takes a position, not a certificate identifier, so the positions can shift after a
            /// delete.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short CertDelete(int indice);


            /// <summary>
            /// Writes its result into salida; tamSalida bounds it.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short ValidateV(int indice, byte[] salida, int tamSalida);


            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short PrivateKeyExistsIndex();


            //Funcion para firmar un PDF, con una firma visible o no
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short PDFSignV(string ruta, string autor, string razon, string contact, string location, int cifrar, string cifrarpw, bool certificar);


            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short PDFValidateV(string ruta, string pwdPDF, byte[] salida, int tamsalida);


            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short PDFResignV(string ruta, string pwdPDF);


            //Firma de un XML
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short XMLSignV(string ruta, string rutasalida, string nodoOperacion, string nodoAtributos);

            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short XMLValidateV(string ruta, string nodooperacion, string nodoatributos, byte[] salida, int tamsalida);

            //Firma una cadena con un XML

            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short XMLSIgnVM(string cadena, string nodoOperacion, string nodoAtributos, byte[] salida, int tamsalida);

            /// <summary>
            /// limpiar is marshaled as a 4-byte BOOL, and the output goes into the caller's buffer.
            /// </summary>
            [DllImport("ESS.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            [return: MarshalAs(UnmanagedType.I2)]
            public static extern short EGET(bool limpiar, byte[] salida, int tamsalida);

        }
        


        /// <summary>
        /// Función EGET.
        /// </summary>
        public static short EGET(bool limpiar, byte[] salida, int tamsalida )
        {
            // Arguments pass through unchanged; salida must already hold at least tamsalida bytes.
            return SafeNativeMethods.EGET(limpiar, salida, tamsalida);
        }
        public static short QueryActivate()
        {
            return SafeNativeMethods.QueryActivate();
        }

        /// <summary>
        /// eFirmaConfigurador.ActivateLicense calls this with the fixed certificate text and the
        /// full path of Config.ini as rutaIni.
        /// </summary>
        public static short ActivacionEDatalia(string licencia, string licenciaMaq, string rutaIni)
        {
            // Only licencia and rutaIni are passed to ActivateSimple.
            return SafeNativeMethods.ActivateSimple(licencia, rutaIni);
        }


        /// <summary>
        /// Método LoadConf de la Libreria
        /// </summary>
        /// <param name="ruta">Ruta al fichero de configuración</param>
        public static short ReLoadConfig(string ruta)
        {
            // SaveConfigINI calls this right after rewriting Config.ini so the native library
            // picks up the new values; the status is only logged there.
            return SafeNativeMethods.LoadConf(ruta);
        }
        public static short Guardar_Opciones_Predefinidas(string ruta)
        {
            return SafeNativeMethods.guarda_opciones_predefinidas(ruta);
        }

        /// <summary>
        /// Función CertCount de la Libreria
        /// </summary>
        public static short Almacen_Cuenta_Cert()
        {
            return SafeNativeMethods.CertCount();
        }


        /// <summary>
        /// Función AddCertCAPI de la Libreria
        /// </summary>
        public static short Almacen_Anadir_CryptoAPI(string titulo, string subtitulo ,bool anadir, int tipo, int ventana)
        {
            // All five arguments go through in the same order; anadir becomes a 4-byte BOOL.
            return SafeNativeMethods.AddCertCAPI(titulo,subtitulo,anadir,tipo,ventana);
        }
        /// <summary>
        /// Función CAPIList de la Libreria
        /// </summary>
        public static short Informacion_Certificados(int tipoOperacion, bool mostrarPersonal, bool mostrarOtros, byte[] valorSalida, int longitudSalida)
        {
            // Returns the status, while the listing data itself arrives in valorSalida.
            return SafeNativeMethods.CAPIList(tipoOperacion, mostrarPersonal, mostrarOtros, valorSalida, longitudSalida);
        }

        /// <summary>
        /// Función AddCertCAPIHash de Libreria
        /// </summary>
        public static short Almacen_Anadir_CryptoAPI_SHA1(string in_sha1, bool anadir, int tipo)
        {

            // Starts at 0 but is always overwritten when the native call returns.
            short errorCert = 0;
            try
            {
                // The native handle argument is fixed at 0, so this wrapper takes only three
                // parameters.
                errorCert = SafeNativeMethods.AddCertCAPIHash(in_sha1, anadir, tipo, 0);

            }
            catch (Exception ex)
            {

                // Rethrows the same exception object caught from the native call, so callers see
                // that failure and receive no status.
                throw ex;
            }
            return errorCert;
        }


        /// <summary>
        /// Función AddCert de la Libreria
        /// </summary>
        public static short Almacen_Anadir_Cert(string pathcert, string contrasena, int tipo)
        {
            // contrasena is sent as an ANSI string, so a password with characters outside the code
            // page throws before the native call.
            return SafeNativeMethods.AddCert(pathcert,contrasena,tipo);
        }

        /// <summary>
        /// Función CertDelete de la Libreria
        /// </summary>
        public static short Almacen_Quitar_Cert(int indice)
        {
           return SafeNativeMethods.CertDelete(indice);
        }


        /// <summary>
        /// Función ValidateV de Libreria
        /// </summary>
        public static short Validar_Almacen(int indice, byte[] salida, int tamSalida)
        {
            
           // indice and the buffer go through unchanged; the caller sizes salida.
           return SafeNativeMethods.ValidateV(indice,salida, tamSalida);
        }


        /// <summary>
        /// Función PrivateKeyExistsIndex de la Libreria
        /// </summary>
        public static short PrivateKeyExistsIndex()
        {
            return SafeNativeMethods.PrivateKeyExistsIndex();
        }


        /// <summary>
        /// Función PDFSignV de la Libreria
        /// </summary>
        public static short Firmar_Cert_Simple(string ruta, string autor, string razon, string contact, string location, int cifrar, string cifrarpw, bool certificar)
        {
            // Forwards all eight arguments in the same order; certificar becomes a 4-byte BOOL and
            // cifrarpw an ANSI string.
            return SafeNativeMethods.PDFSignV(ruta, autor, razon, contact, location, cifrar, cifrarpw, certificar);
        }


        public static short Verificar_Simple(string ruta, string pwdPDF, byte[] salida, int tamsalida)
        {
            // The validation output lands in salida, and the status in the return value.
            return SafeNativeMethods.PDFValidateV(ruta, pwdPDF, salida, tamsalida);
        }

        public static short ReSign_PDF(string ruta, string pwdPDF)
        {
           return SafeNativeMethods.PDFResignV(ruta, pwdPDF);
        }
        /// <summary>
        /// nodoAtributos defaults to an empty string, which the native call receives as an empty
        /// ANSI string, not a null pointer.
        /// </summary>
        public static short A_Firmar_XML_Simple(string ruta, string rutasalida, string nodoOperacion, string nodoAtributos = "")
        {
            return SafeNativeMethods.XMLSignV(ruta, rutasalida, nodoOperacion, nodoAtributos);
        }
        /// <summary>
        /// The wrapper puts nodoatributos last so it can default to an empty string, then moves it
        /// to third position for XMLValidateV. Callers passing arguments by position must follow
        /// the wrapper's order, not the native one.
        /// </summary>
        public static short A_Verificar_XML_Simple(string ruta, string nodooperacion, byte[] salida, int tamsalida, string nodoatributos = "")
        {
            return SafeNativeMethods.XMLValidateV(ruta, nodooperacion, nodoatributos, salida, tamsalida);
        }

        /// <summary>
        /// Firma un XML recibido como cadena y nos lo devuelve como cadena.
        /// </summary>
        public static short A_Firmar_XML_Simple_Str(string cadena,string nodoOperacion, byte[] salida, int tamsalida, string nodoatributos = "")
        {
            // Uses the same reordering as the validate wrapper. The output goes into salida as
            // bytes, and only the short status is returned, so the caller must turn the buffer
            // into a string itself.
            return SafeNativeMethods.XMLSIgnVM(cadena, nodoOperacion, nodoatributos, salida, tamsalida);
            
        }
    }
}
