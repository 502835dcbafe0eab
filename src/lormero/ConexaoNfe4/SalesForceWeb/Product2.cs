namespace lormero.ConexaoNfe4.SalesForceWeb
{
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public class Product2 : sObject {
        
        private System.Nullable<double> cMV__cField;
        
        private bool cMV__cFieldSpecified;
        
        private System.Nullable<double> cest__cField;
        
        private bool cest__cFieldSpecified;
        
        private string codProd_ERP__cField;
        
        private string descriptionField;
        
        private System.Nullable<double> estoque_Pro_Skin__cField;
        
        private bool estoque_Pro_Skin__cFieldSpecified;
        
        private System.Nullable<double> estoque_Talsavan__cField;
        
        private bool estoque_Talsavan__cFieldSpecified;
        
        private string nCM__cField;
        
        private string nameField;
        
        private System.Nullable<double> peso_em_gramas__cField;
        
        private bool peso_em_gramas__cFieldSpecified;
        
        private string productCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> CMV__c {
            get {
                return this.cMV__cField;
            }
            set {
                this.cMV__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CMV__cSpecified {
            get {
                return this.cMV__cFieldSpecified;
            }
            set {
                this.cMV__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Cest__c {
            get {
                return this.cest__cField;
            }
            set {
                this.cest__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Cest__cSpecified {
            get {
                return this.cest__cFieldSpecified;
            }
            set {
                this.cest__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CodProd_ERP__c {
            get {
                return this.codProd_ERP__cField;
            }
            set {
                this.codProd_ERP__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Estoque_Pro_Skin__c {
            get {
                return this.estoque_Pro_Skin__cField;
            }
            set {
                this.estoque_Pro_Skin__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Estoque_Pro_Skin__cSpecified {
            get {
                return this.estoque_Pro_Skin__cFieldSpecified;
            }
            set {
                this.estoque_Pro_Skin__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Estoque_Talsavan__c {
            get {
                return this.estoque_Talsavan__cField;
            }
            set {
                this.estoque_Talsavan__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Estoque_Talsavan__cSpecified {
            get {
                return this.estoque_Talsavan__cFieldSpecified;
            }
            set {
                this.estoque_Talsavan__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NCM__c {
            get {
                return this.nCM__cField;
            }
            set {
                this.nCM__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Peso_em_gramas__c {
            get {
                return this.peso_em_gramas__cField;
            }
            set {
                this.peso_em_gramas__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Peso_em_gramas__cSpecified {
            get {
                return this.peso_em_gramas__cFieldSpecified;
            }
            set {
                this.peso_em_gramas__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProductCode {
            get {
                return this.productCodeField;
            }
            set {
                this.productCodeField = value;
            }
        }
    }
}
