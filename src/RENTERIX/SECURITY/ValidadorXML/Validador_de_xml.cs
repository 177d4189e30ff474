#pragma warning disable 1591

namespace RENTERIX.SECURITY.ValidadorXML
{
    using System.Xml.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class Datos_ADMINISTRACIONEnvio_TramiteIdentificacion_Ordenante : Identificacion_OrdenanteType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute("RENTERIX-eDoc", Namespace="", IsNullable=false)]
    public partial class CORPMEeDoc {
        
        private object itemField;
        
        private CORPMEeDocDocumentos documentosField;
        
        private Firma_Datos_MensajeType firma_Datos_MensajeField;
        
        private string versionField;
        
        private CORPMEeDocTipo_Mensaje tipo_MensajeField;
        
        private string id_TramiteField;
        
        private CORPMEeDocTipo_Entidad tipo_EntidadField;
        
        private EntidadType codigo_EntidadField;
        
        private string codigo_RetornoField;
        
        private string descripcion_RetornoField;
        
        private CORPMEeDocTipo_Registro tipo_RegistroField;
        
        private string codigo_RegistroField;
        
        private string canalField;
        
        private string numero_Secuencia_MensajeField;
        
        [System.Xml.Serialization.XmlElementAttribute("Datos_CIRCE", typeof(Datos_CIRCE))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_ADMINISTRACION", typeof(Datos_ADMINISTRACION))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_AEAT", typeof(Datos_AEAT))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_CGN", typeof(Datos_CGN))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_CGPJ", typeof(Datos_CGPJ))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_DGTributos", typeof(Datos_DGTributos))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_GI_RENTERIX", typeof(Datos_GI_RENTERIX))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_PRIVADO", typeof(Datos_PRIVADO))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_REGISTRO", typeof(Datos_REGISTRO))]
        [System.Xml.Serialization.XmlElementAttribute("Datos_TGSS", typeof(Datos_TGSS))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public CORPMEeDocDocumentos Documentos {
            get {
                return this.documentosField;
            }
            set {
                this.documentosField = value;
            }
        }
        
        public Firma_Datos_MensajeType Firma_Datos_Mensaje {
            get {
                return this.firma_Datos_MensajeField;
            }
            set {
                this.firma_Datos_MensajeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CORPMEeDocTipo_Mensaje Tipo_Mensaje {
            get {
                return this.tipo_MensajeField;
            }
            set {
                this.tipo_MensajeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id_Tramite {
            get {
                return this.id_TramiteField;
            }
            set {
                this.id_TramiteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CORPMEeDocTipo_Entidad Tipo_Entidad {
            get {
                return this.tipo_EntidadField;
            }
            set {
                this.tipo_EntidadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EntidadType Codigo_Entidad {
            get {
                return this.codigo_EntidadField;
            }
            set {
                this.codigo_EntidadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Codigo_Retorno {
            get {
                return this.codigo_RetornoField;
            }
            set {
                this.codigo_RetornoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Descripcion_Retorno {
            get {
                return this.descripcion_RetornoField;
            }
            set {
                this.descripcion_RetornoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CORPMEeDocTipo_Registro Tipo_Registro {
            get {
                return this.tipo_RegistroField;
            }
            set {
                this.tipo_RegistroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Codigo_Registro {
            get {
                return this.codigo_RegistroField;
            }
            set {
                this.codigo_RegistroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Canal {
            get {
                return this.canalField;
            }
            set {
                this.canalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Numero_Secuencia_Mensaje {
            get {
                return this.numero_Secuencia_MensajeField;
            }
            set {
                this.numero_Secuencia_MensajeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class CORPMEeDocDocumentos {
        
        private DocumentoType[] documentoField;
        
        private string numero_DocumentosField;
        
        [System.Xml.Serialization.XmlElementAttribute("Documento")]
        public DocumentoType[] Documento {
            get {
                return this.documentoField;
            }
            set {
                this.documentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Numero_Documentos {
            get {
                return this.numero_DocumentosField;
            }
            set {
                this.numero_DocumentosField = value;
            }
        }
    }
}

#pragma warning restore 1591
