/*
 * Holds the process-wide signing configuration in static state, made up of OpcionesINICurrent,
 * FormatoCurrent and AlgoritmoCurrent. That state is filled from an XML string or from option
 * setters, then written by reflection into Config.ini under the application's Configuracion
 * folder, after which the native library is told to reload the file and is activated if needed.
 * InitializeConfig must run first so the folder exists for saving. SetConfiguracion parses the
 * XML, saves the INI, then activates, in that order because activation is given the INI path. A
 * single lock object guards these steps, and because Monitor locks are reentrant, nested calls do
 * not deadlock.
 */
using System;
using System.IO;
using NLog;
using System.Xml;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using com.renterix.security.Properties;
using System.Windows.Forms;


namespace com.renterix.security
{
    internal class eFirmaConfigurador
    {

        /// <summary>
        /// Built once from the application base directory, so the INI location does not depend on
        /// the current working directory.
        /// </summary>
        internal static readonly string PathDirectoryConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuracion");
        internal static readonly string PathFileConfig = Path.Combine(PathDirectoryConfig, "Config.ini");



        /// <summary>
        /// Keeps this default until SetOpcionesEdatalia receives SHA1, SHA256 or SHA512 for PAdES.
        /// </summary>
        internal static string AlgoritmoCurrent = "SHA256";
        internal static enumFormatos FormatoCurrent = enumFormatos.XL; 

        /// <summary>
        /// The single shared options instance; every setter here mutates it in place, and
        /// SaveConfigINI serializes it.
        /// </summary>
        internal static OpcionesINI OpcionesINICurrent = new OpcionesINI();

        /// <summary>
        /// Shared by activation, folder creation, XML parsing and INI saving. SetConfiguracion
        /// calls SaveConfigINI and ActivateLicense while already holding it, which works because
        /// the lock is reentrant.
        /// </summary>
        private static Object bloqueo = new Object();

        /// <summary>
        /// Must run before the first save, or CreateText in SaveConfigINI throws
        /// DirectoryNotFoundException.
        /// </summary>
        public static void InitializeConfig()
        {
            CreateDefaultFolderConfig();
		}

		internal static string GetLicenciaDefecto
        { 
             get{
                   // Returns the same PEM-framed certificate text on each read; it is passed to
                   // the native activation as the license.
                   string licencia ="-----BEGIN CERTIFICATE-----\r\nLICENSE_CERTIFICATE_PLACEHOLDER\r\n-----END CERTIFICATE-----\r\n";
                  return licencia;
               }
        }

        public static void ActivateLicense()
        {


            lock (bloqueo)
            {
                // A negative result triggers activation, while zero or positive skips it entirely.
                short activate = LibESecure.QueryActivate();
                

                if (activate < 0)
                {

                  // Passes Config.ini as rutaIni, so the file must already be written, as
                  // SetConfiguracion ensures.
                  short resultActivate = LibESecure.ActivacionEDatalia(GetLicenciaDefecto, "", PathFileConfig);
                  TSTConfigImp.WriteLineLog(LogLevel.Debug, "Activación componente Edatalia. LibESecure.ActivacionEDatalia - Configuracion Defecto {0}", PathFileConfig);


                  // A failed activation is logged with its code and thrown, so the caller sees the
                  // error after the INI has already been saved.
                  if (resultActivate < 0)
                {
                        Exception ex = new Exception("Error en la activación del componente EDatalia. Metodo: [LibESecure.ActivacionEDatalia]");
                        TSTConfigImp.WriteLineLogError(ex, "Código Salida: {0}", resultActivate);
                        throw ex;


                    }
                }
              

            }

        }



        private static void CreateDefaultFolderConfig()
        {
            lock (bloqueo)
            {
                DirectoryInfo Dir = new DirectoryInfo(PathDirectoryConfig);

                // Only a newly created folder gets the extra access rule; an existing folder keeps
                // its permissions. Failures from Create are not caught.
                if (!Dir.Exists)
                {
                    Dir.Create();
                    try
                    {
                        /* Asignacion de permisos globales de lectura a la carpeta; la escritura queda con los permisos heredados*/
                        var dInfo = System.IO.Directory.GetAccessControl(Dir.FullName);
                        // WorldSid is the Everyone group, and the rule allows only read and
                        // execute. If setting the ACL fails, the error is logged and swallowed,
                        // leaving the folder without the rule.
                        var securityIdentifier = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
                        dInfo.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(securityIdentifier, System.Security.AccessControl.FileSystemRights.ReadAndExecute, System.Security.AccessControl.AccessControlType.Allow));
                        System.IO.Directory.SetAccessControl(Dir.FullName, dInfo);
                    }
                    catch (Exception e)
                    {
                        TSTConfigImp.WriteLineLogError(e, "Error estableciendo directorio por defecto de configuración.");
                    }
                }
            }
        }

        private static List<string> _Secciones = typeof(SECCIONES_CONFIG).GetFields(BindingFlags.Static).Select(p => p.Name).ToList();

        /// <summary>
        /// Only ever set to true here, so a later call without the tag leaves it true.
        /// </summary>
        public static bool ValidacionSoloOCSP {get; set;}

        public static void SetConfiguracion(string xmlconfiguracion)
        {
            lock (bloqueo)
            {
                XmlDocument doc = new XmlDocument();

                try
                {
                    // Malformed XML, a missing required tag or non-numeric text all reach the
                    // catch, which logs and rethrows. Options assigned before the failure stay
                    // changed in OpcionesINICurrent.
                    doc.LoadXml(xmlconfiguracion);
                    // TSA_HOST and LDAP_HOST are required: for a missing tag the node list indexer
                    // yields null, and reading InnerText then throws.
                    OpcionesINICurrent.UrlServidorTSP = doc.GetElementsByTagName("TSA_HOST")[0].InnerText;
                    OpcionesINICurrent.UrlOCSP = doc.GetElementsByTagName("LDAP_HOST")[0].InnerText;

                    // Widget settings are read only when WIDGET_PDF exists, and then OCULTO
                    // through POSICION_Y are all required. Tags are matched anywhere in the
                    // document, not only under WIDGET_PDF.
                    if (doc.GetElementsByTagName("WIDGET_PDF").Count > 0)
                    {
                        // The text is parsed as a 16-bit integer and then converted to bool: "0"
                        // gives false, any other number gives true, and non-numeric text throws.
                        OpcionesINICurrent.WidgetOcultar = Convert.ToBoolean(Convert.ToInt16(doc.GetElementsByTagName("OCULTO")[0].InnerText));
                        OpcionesINICurrent.FirmaVisible = !OpcionesINICurrent.WidgetOcultar;


                        //Establecer el resto de opciones si el Widget es visible, porque en la validación de datos del XML
                        //Si el widget es oculto, no es nceseario validar el resto de opciones
                        if (OpcionesINICurrent.WidgetOcultar)
                        {
                            OpcionesINICurrent.WidgetAutoPos = false;
                            OpcionesINICurrent.WidgetAutoTamTexto = 0;
                        }
                        else
                        {
                            OpcionesINICurrent.WidgetAutoPos = true;
                            OpcionesINICurrent.WidgetAutoTamTexto = 1;
                        }


                        OpcionesINICurrent.WidgetImprimir = Convert.ToBoolean(Convert.ToInt16(doc.GetElementsByTagName("IMPRIMIR")[0].InnerText));


                        // Runs after the OCULTO block and overwrites its WidgetAutoPos and
                        // WidgetAutoTamTexto values. For example, OCULTO=0 with SOLO_IMAGEN=1 ends
                        // with AutoPos false and AutoTamTexto 0.
                        if (Convert.ToInt16(doc.GetElementsByTagName("SOLO_IMAGEN")[0].InnerText) == 1)
                        {
                            OpcionesINICurrent.WidgetAutoTam = false;
                            OpcionesINICurrent.WidgetAutoPos = false;
                            OpcionesINICurrent.WidgetAutoTamTexto = 0;
                            OpcionesINICurrent.WidgetTimeStamp = false;
                        }
                        else
                        {
                            OpcionesINICurrent.WidgetAutoTam = true;
                            OpcionesINICurrent.WidgetAutoPos = true;
                            OpcionesINICurrent.WidgetAutoTamTexto = 1;
                            OpcionesINICurrent.WidgetTimeStamp = true;
                        }


                        OpcionesINICurrent.WidgetAncho = Convert.ToInt16(doc.GetElementsByTagName("ANCHO")[0].InnerText);
                        OpcionesINICurrent.WidgetAlto = Convert.ToInt16(doc.GetElementsByTagName("ALTO")[0].InnerText);

                        //Si se establecen por código deshabilitamos el autoescalado
                        if (OpcionesINICurrent.WidgetAncho != 0 | OpcionesINICurrent.WidgetAlto != 0)
                        {
                            // Because the single | evaluates both sides, any non-zero size turns
                            // autosizing off; for example, ANCHO=120 with ALTO=0 does, even after
                            // SOLO_IMAGEN=0 set it on.
                            OpcionesINICurrent.WidgetAutoTam = false;
                        }

                        OpcionesINICurrent.WidgetPagina = Convert.ToInt16(doc.GetElementsByTagName("PAGINA")[0].InnerText);
                        OpcionesINICurrent.WidgetPosicionX = Convert.ToInt16(doc.GetElementsByTagName("POSICION_X")[0].InnerText);
                        OpcionesINICurrent.WidgetPosicionY = Convert.ToInt16(doc.GetElementsByTagName("POSICION_Y")[0].InnerText);
                    }


                    // Saving comes before activation, because ActivateLicense gives Config.ini's
                    // path to the native activation.
                    SaveConfigINI();

                    ActivateLicense();

                    // Si viene en el XML con valor 1, se valida solo por OCSP
                    if (doc.GetElementsByTagName("VALIDACION_SOLO_OCSP").Count > 0 && Convert.ToInt16(doc.GetElementsByTagName("VALIDACION_SOLO_OCSP")[0].InnerText) == 1)
                        ValidacionSoloOCSP = true;
                }
                catch (Exception Exc)
                {
                    TSTConfigImp.WriteLineLogError(Exc, string.Empty);
                    throw Exc;
                }
            }
        }

        internal static void SaveConfigINI()
        {
            lock (bloqueo)
            {
                FileInfo fichero = new FileInfo(PathFileConfig);


                // CreateText truncates or creates the file, so it is fully rewritten on every
                // save.
                using (StreamWriter writer = fichero.CreateText())
                {
                    // Sections are written in this fixed order; a property tagged with a section
                    // name missing from this list is never written.
                    GuardarSeccion(writer, "General");
                    GuardarSeccion(writer, "SelloTSP");
                    GuardarSeccion(writer, "OCSP");
                    GuardarSeccion(writer, "Firma");
                    GuardarSeccion(writer, "F_Firma");
                    GuardarSeccion(writer, "Widget");
                    GuardarSeccion(writer, "XML");
                }

                short resultLoad = LibESecure.ReLoadConfig(PathFileConfig);

                TSTConfigImp.WriteLineEventLog(LogLevel.Debug, Resources._999995, "SaveConfiINI()", resultLoad, "LibESecure.ReLoadConfig");
            }
        }

        private static void GuardarSeccion(StreamWriter writer, string nombreSeccion)
        {
            EscribirSeccion(writer, nombreSeccion);

            // Every OpcionesINI property is scanned for each section, and only those whose
            // SeccionConfig name matches are written.
            foreach (var p in typeof(OpcionesINI).GetProperties())
            {


                // A property without SeccionConfig keeps "" and is skipped. One without ItemConfig
                // writes an empty key, giving a line such as "=1".
                string seccion = "";
                string item = "";


                foreach (var a in p.GetCustomAttributes(true))
                {

                    // Compares exact types, so attribute subclasses are ignored.
                    if (a.GetType() == typeof(SeccionConfig))
                    {
                        seccion = ((SeccionConfig)a).Nombre;
                    }

                    if (a.GetType() == typeof(ItemConfig))
                    {
                        item = ((ItemConfig)a).Nombre;
                    }

                }

                if (seccion != nombreSeccion)
                    continue;


                if (p.PropertyType == typeof(string))
                {
                    // A null string is written as an empty value, for example "Key=".
                    EscribirItem(writer, item, p.GetValue(OpcionesINICurrent, null) != null ? p.GetValue(OpcionesINICurrent, null).ToString() : string.Empty);
                }
                else if (p.PropertyType == typeof(bool))
                {
                    EscribirItem(writer, item, (bool)p.GetValue(OpcionesINICurrent, null) ? "1" : "0");
                }
                else if (p.PropertyType.IsEnum || p.PropertyType == typeof(int))
                {
                    // An enum is unboxed straight to int, which works when its underlying type is
                    // int; a value of 2 is written as "2".
                    EscribirItem(writer, item, ((int)p.GetValue(OpcionesINICurrent, null)).ToString());
                }
                else
                {
                    // Aborts the save partway through the file. The using block still closes the
                    // writer, leaving a partial INI, and ReLoadConfig is never reached.
                    throw new NotImplementedException(string.Format("Tipo no soportado al guardar configuración,{0}.{1}", p.Name, p.PropertyType));
                }
            }
        }

        

        private static void EscribirSeccion(StreamWriter writer, string seccion)
        {
            writer.WriteLine(string.Format("[{0}]", seccion));
        }

        private static void EscribirItem(StreamWriter writer, string nombre, string valor)
        {
            writer.WriteLine(string.Format("{0}={1}", nombre, valor));

        }

        private static void EscribirItem(StreamWriter writer, string nombre, bool valor)
        {
            writer.WriteLine(string.Format("{0}={1}", nombre, valor ? "1" : "0"));

        }

        /// <summary>
        /// Makes the widget visible with an image and saves at once, which also reloads the native
        /// configuration.
        /// </summary>
        public static void SetWidgetImagen(string ruta)
        {
            OpcionesINICurrent.WidgetOcultar = false;
            OpcionesINICurrent.WidgetImagenRuta = ruta;
            OpcionesINICurrent.WidgetImagenTipo = 1;

            SaveConfigINI();


        }

        /// <summary>
        /// Changes only the in-memory options; nothing reaches Config.ini or the native library
        /// until SaveConfigINI runs.
        /// </summary>
        public static void SetOpcionesEdatalia(enumFormatos value, EnumAlgoritmoPades PadesAlg, EnumAlgoritmoXades XadesAlg, EnumXadesVersion Version, EnumXMLTipoFirma TipoFirmaXML)
        {
            // Only T and XL are handled. Any other value leaves the format options and
            // FormatoCurrent unchanged, while the algorithm settings below still apply.
            switch (value)
            {
                case enumFormatos.T: //Implicitas para PAdES
                    // T uses timestamp type ES_T and CMS PAdES, with OCSP off and no certificate
                    // chain or certificates embedded.
                    OpcionesINICurrent.Tipo_TSP = (int)EnumTipoTSP.ES_T;
                    OpcionesINICurrent.ActivarOCSP = false;

                    OpcionesINICurrent.PAdES = (int)EnumPAdES.PadesCMS;
                    
                    OpcionesINICurrent.XmlXadesVer = (int)Version;
                    OpcionesINICurrent.CertificadoIncluirCadena = false;

                    OpcionesINICurrent.XmlMeterCerts = false;
                    OpcionesINICurrent.XmlTipoFirma = (int)TipoFirmaXML;

                    FormatoCurrent = enumFormatos.T;

                    break;

                case enumFormatos.XL:  //Implicitas para CAdES y XAdES
                    // XL turns on OCSP and LTV PAdES and embeds the chain and certificates in
                    // signed XML.
                    OpcionesINICurrent.Tipo_TSP = (int)EnumTipoTSP.ES_XL;
                    OpcionesINICurrent.ActivarOCSP = true;
                                     
                 
                   
                    OpcionesINICurrent.XmlXadesVer = (int)Version;
                    OpcionesINICurrent.PAdES = (int)EnumPAdES.PadesLTV;
                    OpcionesINICurrent.CertificadoIncluirCadena = true;

                    OpcionesINICurrent.XmlMeterCerts = true;
                    OpcionesINICurrent.XmlTipoFirma = (int)TipoFirmaXML;

                    
                    FormatoCurrent = enumFormatos.XL;
                    break;
            }

            // Stored as numeric enum values, which GuardarSeccion later writes as integers.
            OpcionesINICurrent.AlgoritmoFirmaPades = (int)PadesAlg;
            OpcionesINICurrent.XmlAlgoritmoFirma = (int)XadesAlg;

            // AlgoritmoCurrent follows the PAdES choice only; any unmatched value keeps the
            // previous string.
            switch (PadesAlg)
            {
                case EnumAlgoritmoPades.SHA256:
                    AlgoritmoCurrent = "SHA256";

                    break;

                case EnumAlgoritmoPades.SHA1:
                    AlgoritmoCurrent = "SHA1";

                    break;

                case EnumAlgoritmoPades.SHA512:
                    AlgoritmoCurrent = "SHA512";


                    break;

            }




        }
    }

        /// <summary>
        /// Indica el nombre con el que debe ser guardado el item.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public sealed class ItemConfig : Attribute
        {

            /// <summary>
            /// Becomes the key on the left of "key=value" when GuardarSeccion writes the property.
            /// </summary>
            public string Nombre { get; private set; }


            public ItemConfig(string nombre)
            {
                Nombre = nombre;
            }


        }
}
