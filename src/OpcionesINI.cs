/*
 * Holds a set of configuration settings as one object. Each public property carries a
 * SeccionConfig section name and an ItemConfig key, so a setting is identified by that pair rather
 * than by its property name. The constructor assigns a default to each setting it touches, so a
 * new instance is usable before anything else sets values. SeccionConfig, declared below, is a
 * sealed attribute limited to properties that only stores the section name given to its
 * constructor. Keys such as Activado, URL, Oculto, Imprimir and Algoritmo repeat across sections,
 * so settings can only be told apart by section and key together.
 */
using System;

namespace com.renterix.security
{
    #region [Clase Opciones_INI]
    /// <summary>
    /// Marked Serializable for .NET serialization. With no access modifier, the class is internal
    /// to its assembly.
    /// </summary>
    [Serializable]
    class OpcionesINI
    {
        [ItemConfig("Comprimir"), SeccionConfig("General")]
        public bool Comprimir { get; set; }
        [ItemConfig("Streams"), SeccionConfig("General")]
        public bool ArchivoPdfUsarStreams { get; set; }
        [ItemConfig("Incluir_Cadena"), SeccionConfig("General")]
        public bool CertificadoIncluirCadena { get; set; }

        /// <summary>
        /// The int settings in this section hold enum values cast to int by the constructor; for
        /// example, XmlTipoFirma starts as (int)EnumXMLTipoFirma.Envelop. Any int can be assigned,
        /// so nothing here keeps them to defined enum members.
        /// </summary>
        [ItemConfig("XmlXadesVer"), SeccionConfig("XML")]
        public int XmlXadesVer { get; set; }
        [ItemConfig("XmlTipoFirma"), SeccionConfig("XML")]
        public int XmlTipoFirma { get; set; }
        [ItemConfig("XmlUsarXades"), SeccionConfig("XML")]
        public bool XmlUsarXades { get; set; }
        /// <summary>
        /// The key text, PInc, differs from the property name Politica; the constructor default is
        /// 0.
        /// </summary>
        [ItemConfig("PInc"), SeccionConfig("XML")]
        public int Politica { get; set; }
        [ItemConfig("XmlMeterCerts"), SeccionConfig("XML")]
        public bool XmlMeterCerts { get; set; }
        [ItemConfig("XmlAlgoritmo"), SeccionConfig("XML")]
        public int XmlAlgoritmoFirma { get; set; }

        /// <summary>
        /// Activado and URL also appear under SelloTSP and OCSP, so only the section name separates
        /// ActivarSelloNTP, ActivarSelloTSP and ActivarOCSP, and likewise the three URL properties.
        /// </summary>
        [ItemConfig("Activado"), SeccionConfig("SelloNTP")]
        public bool ActivarSelloNTP { get; set; }
        [ItemConfig("URL"), SeccionConfig("SelloNTP")]
        public string UrlServidorNTP { get; set; }

        [ItemConfig("Activado"), SeccionConfig("SelloTSP")]
        public bool ActivarSelloTSP { get; set; }
        [ItemConfig("Firmar"), SeccionConfig("SelloTSP")]
        public bool ActivarFirmaTSP { get; set; }
        [ItemConfig("URL"), SeccionConfig("SelloTSP")]
        public string UrlServidorTSP { get; set; }
        /// <summary>
        /// Unlike most choices here, which are stored as int, this one is typed with its own enum,
        /// TipoAlgoritmoTSP, as is ModoOCSP below.
        /// </summary>
        [ItemConfig("Algoritmo"), SeccionConfig("SelloTSP")]
        public TipoAlgoritmoTSP AlgoritmoTSP { get; set; }

        [ItemConfig("Activado"), SeccionConfig("OCSP")]
        public bool ActivarOCSP { get; set; }
        [ItemConfig("Firmar"), SeccionConfig("OCSP")]
        public bool FirmarOCSP { get; set; }
        [ItemConfig("URL_Automatica"), SeccionConfig("OCSP")]
        public bool UrlAutoOCSP { get; set; }
        [ItemConfig("URL"), SeccionConfig("OCSP")]
        public string UrlOCSP { get; set; }
        [ItemConfig("Ruta_ca"), SeccionConfig("OCSP")]
        public string RutaCA { get; set; }
        [ItemConfig("Ruta_firma"), SeccionConfig("OCSP")]
        public string RutaFirmaCA { get; set; }
        [ItemConfig("Modo"), SeccionConfig("OCSP")]
        public ModoCertificadoOCSP ModoOCSP { get; set; }

        [ItemConfig("Tipo_TSP"), SeccionConfig("F_Firma")]
        public int Tipo_TSP { get; set; }

        /// <summary>
        /// ExtraSpace, LTV_ValidationMethod, PAdES and Algoritmo share the Firma section. Algoritmo
        /// also exists under SelloTSP with a different property type.
        /// </summary>
        [ItemConfig("ExtraSpace"), SeccionConfig("Firma")]
        public int ExtraSpace { get; set; }

        [ItemConfig("LTV_ValidationMethod"), SeccionConfig("Firma")]
        public int LTV_ValidationMethod { get; set; }

        [ItemConfig("Oculto"), SeccionConfig("Firma")]
        public bool FirmaOcultar { get; set; }

        [ItemConfig("Imprimir"), SeccionConfig("Firma")]
        public bool FirmaImprimir { get; set; }
        
        [ItemConfig("Visible"), SeccionConfig("Firma")]
        public bool FirmaVisible { get; set; }

        [ItemConfig("PAdES"), SeccionConfig("Firma")]
        public int PAdES { get; set; }

        [ItemConfig("Algoritmo"), SeccionConfig("Firma")]
        public int AlgoritmoFirmaPades { get; set; }

        [ItemConfig("Oculto"), SeccionConfig("Widget")]
        public bool WidgetOcultar { get; set; }
        [ItemConfig("Imprimir"), SeccionConfig("Widget")]
        public bool WidgetImprimir { get; set; }
        /// <summary>
        /// Widget position and size are plain ints. The constructor starts X and Y at 0, width at
        /// 500 and height at 100.
        /// </summary>
        [ItemConfig("Izquierda"), SeccionConfig("Widget")]
        public int WidgetPosicionX { get; set; }
        [ItemConfig("Arriba"), SeccionConfig("Widget")]
        public int WidgetPosicionY { get; set; }
        [ItemConfig("Anchura"), SeccionConfig("Widget")]
        public int WidgetAncho { get; set; }
        [ItemConfig("Altura"), SeccionConfig("Widget")]
        public int WidgetAlto { get; set; }
        [ItemConfig("LocTipo"), SeccionConfig("Widget")]
        public int WidgetPagina { get; set; }
        [ItemConfig("LocV"), SeccionConfig("Widget")]
        public int WidgetNumeroPagina { get; set; }
        [ItemConfig("TimeStamp"), SeccionConfig("Widget")]
        public bool WidgetTimeStamp { get; set; }
        [ItemConfig("NoInteractuar"), SeccionConfig("Widget")]
        public bool WidgetNoInteractuar { get; set; }
        
        [ItemConfig("NoZoom"), SeccionConfig("Widget")]
        public bool WidgetNoZoom { get; set; }
        [ItemConfig("Bloqueado"), SeccionConfig("Widget")]
        public bool WidgetBloqueado { get; set; }
        [ItemConfig("NoRotar"), SeccionConfig("Widget")]
        public bool WidgetNoRotar { get; set; }

        [ItemConfig("AutoTam"), SeccionConfig("Widget")]
        public bool WidgetAutoTam { get; set; }
        [ItemConfig("SoloLectura"), SeccionConfig("Widget")]
        public bool WidgetSoloLectura { get; set; }
        [ItemConfig("AutoPos"), SeccionConfig("Widget")]
        public bool WidgetAutoPos { get; set; }
        [ItemConfig("AutoTamTexto"), SeccionConfig("Widget")]
        public int WidgetAutoTamTexto { get; set; }

        [ItemConfig("TamTitulo"), SeccionConfig("Widget")]
        public int WidgetTamTitulo { get; set; }
        [ItemConfig("TamTimeStamp"), SeccionConfig("Widget")]
        public int WidgetTamTimeStamp { get; set; }
        [ItemConfig("TamTitulos"), SeccionConfig("Widget")]
        public int WidgetTamTitulos { get; set; }
        [ItemConfig("TamTexto"), SeccionConfig("Widget")]
        public int WidgetTamTexto { get; set; }

        [ItemConfig("ImagenTipo"), SeccionConfig("Widget")]
        public int WidgetImagenTipo { get; set; }
        [ItemConfig("ImagenRuta"), SeccionConfig("Widget")]
        public string WidgetImagenRuta { get; set; }
        

        /// <summary>
        /// Defaults are assigned one by one. Any property not assigned here keeps the default for
        /// its type: false, 0 or null.
        /// </summary>
        public OpcionesINI()
        {
            FirmaVisible = false;
            Politica = 0;

            ArchivoPdfUsarStreams = true;
            CertificadoIncluirCadena = true;

            XmlMeterCerts = true;    
            // Enum members are cast to int to fit the int-typed properties, so changing an enum
            // member's value changes the stored default.
            XmlTipoFirma = (int)EnumXMLTipoFirma.Envelop;
            XmlUsarXades = true;
            XmlXadesVer = (int)EnumXadesVersion.v_1_4_2;
            XmlAlgoritmoFirma = (int)EnumAlgoritmoXades.SHA256;

            AlgoritmoFirmaPades = (int)EnumAlgoritmoPades.SHA256;
            PAdES = (int)EnumPAdES.PadesLTV;
            Tipo_TSP = (int)EnumTipoTSP.ES_XL;
            ExtraSpace = 1;
            LTV_ValidationMethod = (int)enumTipoValidacionLTV.OCSP_CRL;

            ActivarSelloNTP = false;
            // NTP stamping defaults to off, while TSP stamping and TSP signing default to on, with
            // SHA256 and the URL set a few lines below.
            UrlServidorNTP = "ntp1.timeservice.example";
            ActivarSelloTSP = true;
            ActivarFirmaTSP = true;
            AlgoritmoTSP = TipoAlgoritmoTSP.SHA256;
            UrlServidorTSP = "https://tsa.signing-authority.example";
            FirmarOCSP = false;
            ModoOCSP = ModoCertificadoOCSP.AlmacenCertificados;
            UrlOCSP = "http://ocsp.signing-authority.example";
            ActivarOCSP = true;
            UrlAutoOCSP = true;
            // RutaCA starts as an empty string rather than null, as WidgetImagenRuta does below.
            RutaCA = "";

            FirmaOcultar = false;
            FirmaImprimir = true;

            WidgetImprimir = false;
            WidgetOcultar = true;
            WidgetAutoTam = false;
            WidgetAutoPos = false;
            WidgetAutoTamTexto = 0;
            WidgetTimeStamp = true;
            WidgetNoInteractuar = true;
            WidgetImagenRuta = "";
            WidgetImagenTipo = 0;
            WidgetPosicionX = 0;
            WidgetPosicionY = 0;
            WidgetAncho = 500;
            WidgetAlto = 100;
            WidgetPagina = 1;
            WidgetNoZoom = false;
            WidgetBloqueado = false;
            WidgetSoloLectura = false;
            WidgetTamTitulo = 0;
            WidgetTamTimeStamp = 0;
            WidgetTamTitulos = 0;
            WidgetTamTexto = 0;
        }
    }
    #endregion

    #region [SeccionConfig] 
    /// <summary>
    /// AttributeUsage limits SeccionConfig to properties. AllowMultiple is left at its default of
    /// false, so a property can carry at most one section.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SeccionConfig : Attribute
    {
        /// <summary>
        /// The private setter means Nombre is fixed by the constructor. A null or empty name is
        /// stored as given, without any check.
        /// </summary>
        public string Nombre { get; private set; }

        public SeccionConfig(string nombre)
        {
            Nombre = nombre;
        }
    }
    #endregion

}
