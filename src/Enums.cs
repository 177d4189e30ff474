using System;

namespace com.renterix.security
{
     /// <summary>
    /// Versiones de XAdES
    /// </summary>
    public enum EnumXadesVersion
    {
        v_1_1_1, v_1_2_2, v_1_3_2, v_1_4_1, v_1_4_2
    }
    /// <summary>
    /// Tipos de Algoritmo permitido por p.Net Framework
    /// </summary>
    public enum TipoAlgoritmoTSP
    {
        /// <summary>
        /// Values follow declaration order, with MD5 as 0. Inserting a member shifts every later
        /// value.
        /// </summary>
        MD5, SHA1, SHA224, SHA256, SHA384, SHA512, MD4, MD2
    }

    /// <summary>
    /// Tipos de formato: T un solo certificado XL o ambos
    /// </summary>
    public enum enumFormatos
    {
        T, XL
    }
    /// <summary>
    /// Tipo de formato firma
    /// </summary>
    public enum TipoFirmaPagina
    {
        PaginaEspecifica, TodasLasPaginas, UltimaPagina
    }

    /// <summary>
    /// Algoritmo XADES
    /// </summary>
    enum EnumAlgoritmoXades
    {
        /// <summary>
        /// The values are explicit and not consecutive. Renumbering changes the meaning of any
        /// integer stored or passed for these members.
        /// </summary>
        SHA1 = 1,
        SHA256 = 3,
        SHA512 = 5
    }
    /// <summary>
    /// Algoritmo PADES
    /// </summary>
    enum EnumAlgoritmoPades
    {
        SHA1, SHA256, SHA512
    }
    /// <summary>
    /// Formato del documento firmado
    /// </summary>
    public enum EnumTipoTSP
    {
        /// <summary>
        /// ES_XL is 2 and ES_X is 3, so the numeric order differs from the declaration order. Code
        /// that stores or compares these integers depends on the explicit values.
        /// </summary>
        ES_T = 0, ES_A = 1, ES_X = 3, ES_XL = 2
    }
    /// <summary>
    /// Coleccion de opciones permitidas
    /// </summary>
    public enum enumTipoValidacionLTV
    {
        OCSP, CRL, OCSP_CRL, NADA
    }
    /// <summary>
    /// Coleccion de opciones permitidas para PAdES
    /// </summary>
    enum EnumPAdES
    {
        BasicaSinPades, PadesPKCS7, PadesCMS, PadesLTV
    }
    public enum ModoCertificadoOCSP
    {
        RutaCA,
        AlmacenCertificados,
    }
    public enum EnumXMLTipoFirma
    {
        /// <summary>
        /// La firma está envuelta en el documento. La firma se inserta en el documento o se agrega a ella.
        /// </summary>
        Envelop,
        /// <summary>
        /// El documento XML está incluido en la firma. El documento que se va a firmar se incrusta en la firma.
        /// </summary>
        Enveloping,
        /// <summary>
        /// El documento eXtend Markup Language (XML) es independiente del elemento y se firma utilizando el elemento <see cref="T:System.Security.Cryptography.Xml.SignedXml" /><SignedXML>. El documento XML se publica como un elemento "hermano" de la firma o, posiblemente, el elemento firmado se encuentra en un almacén de datos (por ejemplo, un localizador uniforme de recursos (URL)).
        /// </summary>
        Detached,
        /// <summary>
        /// El documento eXtend Markup Language (XML) es independiente del elemento y se firma utilizando el elemento <see cref="T:System.Security.Cryptography.Xml.SignedXml" /><SignedXML>. Debe ser especificado mediante XMLLIB el documento.
        /// </summary>
        DetachedInternal
    }
    /// <summary>
    /// Secciones disponibles en el App.Config para la obtención de datos
    /// </summary>
    public static class SECCIONES_CONFIG
    {
        /// <summary>
        /// Constants are copied into calling assemblies at compile time, so renaming a section
        /// means rebuilding the callers. Each value must match a section name in App.Config.
        /// </summary>
        public const String GENERAL = "General";
        public const String SELLO_NTP = "SelloNTP";
        public const String SELLO_TSP = "SelloTSP";
        public const String OCSP = "OCSP";
        public const String CIFRADO = "Cifrado";
        public const String FIRMA = "Firma";
        public const String WIDGET = "Widget";
        public const String XML = "XML";
        public const String FFIRMA = "F_Firma";
    }
}
