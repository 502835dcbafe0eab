namespace lormero.ConexaoNfe4.SalesForceWeb
{
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public class Account : sObject {
        
        private string bairro_de_Cobranca__cField;
        
        private string bairro_de_Entrega__cField;
        
        private address billingAddressField;
        
        private string cEP__cField;
        
        private string cPF_CNPJ__cField;
        
        private string complemento_de_Cobranca__cField;
        
        private string complemento_de_Entrega__cField;
        
        private QueryResult contactsField;
        
        private string detalhes_dos_titulos_a_vencer__cField;
        
        private string detalhes_dos_titulos_pagos__cField;
        
        private string detalhes_dos_titulos_vencidos__cField;
        
        private System.Nullable<double> dias_em_atraso__cField;
        
        private bool dias_em_atraso__cFieldSpecified;
        
        private string empresa_de_Faturamento__cField;
        
        private string inscri_o_Estadual__cField;
        
        private System.Nullable<bool> isDeletedField;
        
        private System.Nullable<double> limite_de_Cr_dito_Total_Utilizado__cField;
        
        private bool limite_de_Cr_dito_Total_Utilizado__cFieldSpecified;
        
        private System.Nullable<double> limite_de_Cr_dito_Total__cField;
        
        private bool limite_de_Cr_dito_Total__cFieldSpecified;
        
        private System.Nullable<double> n_mero_de_Cobranca__cField;
        
        private System.Nullable<double> n_mero_de_Entrega__cField;
        
        private string nameField;
        
        private string phoneField;
        
        private string razao_Social__cField;
        
        private address shippingAddressField;
        
        private string telefone_Celular__cField;
        
        private string telefone_Comercial__cField;
        
        private string telefone_Residencial__cField;
        
        private System.Nullable<double> total_de_t_tulos_j_vencidos__cField;
        
        private bool total_de_t_tulos_j_vencidos__cFieldSpecified;
        
        private System.Nullable<double> total_de_titulos_a_vencer__cField;
        
        private bool total_de_titulos_a_vencer__cFieldSpecified;
        
        private System.Nullable<double> total_em_atraso__cField;
        
        private bool total_em_atraso__cFieldSpecified;
        
        private string venda_no_boleto__cField;
        
        private string websiteField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Bairro_de_Cobranca__c {
            get {
                return this.bairro_de_Cobranca__cField;
            }
            set {
                this.bairro_de_Cobranca__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Bairro_de_Entrega__c {
            get {
                return this.bairro_de_Entrega__cField;
            }
            set {
                this.bairro_de_Entrega__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public address BillingAddress {
            get {
                return this.billingAddressField;
            }
            set {
                this.billingAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CEP__c {
            get {
                return this.cEP__cField;
            }
            set {
                this.cEP__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CPF_CNPJ__c {
            get {
                return this.cPF_CNPJ__cField;
            }
            set {
                this.cPF_CNPJ__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Complemento_de_Cobranca__c {
            get {
                return this.complemento_de_Cobranca__cField;
            }
            set {
                this.complemento_de_Cobranca__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Complemento_de_Entrega__c {
            get {
                return this.complemento_de_Entrega__cField;
            }
            set {
                this.complemento_de_Entrega__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public QueryResult Contacts {
            get {
                return this.contactsField;
            }
            set {
                this.contactsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Detalhes_dos_titulos_a_vencer__c {
            get {
                return this.detalhes_dos_titulos_a_vencer__cField;
            }
            set {
                this.detalhes_dos_titulos_a_vencer__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Detalhes_dos_titulos_pagos__c {
            get {
                return this.detalhes_dos_titulos_pagos__cField;
            }
            set {
                this.detalhes_dos_titulos_pagos__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Detalhes_dos_titulos_vencidos__c {
            get {
                return this.detalhes_dos_titulos_vencidos__cField;
            }
            set {
                this.detalhes_dos_titulos_vencidos__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Dias_em_atraso__c {
            get {
                return this.dias_em_atraso__cField;
            }
            set {
                this.dias_em_atraso__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Dias_em_atraso__cSpecified {
            get {
                return this.dias_em_atraso__cFieldSpecified;
            }
            set {
                this.dias_em_atraso__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Empresa_de_Faturamento__c {
            get {
                return this.empresa_de_Faturamento__cField;
            }
            set {
                this.empresa_de_Faturamento__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Inscri_o_Estadual__c {
            get {
                return this.inscri_o_Estadual__cField;
            }
            set {
                this.inscri_o_Estadual__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsDeleted {
            get {
                return this.isDeletedField;
            }
            set {
                this.isDeletedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Limite_de_Cr_dito_Total_Utilizado__c {
            get {
                return this.limite_de_Cr_dito_Total_Utilizado__cField;
            }
            set {
                this.limite_de_Cr_dito_Total_Utilizado__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Limite_de_Cr_dito_Total_Utilizado__cSpecified {
            get {
                return this.limite_de_Cr_dito_Total_Utilizado__cFieldSpecified;
            }
            set {
                this.limite_de_Cr_dito_Total_Utilizado__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Limite_de_Cr_dito_Total__c {
            get {
                return this.limite_de_Cr_dito_Total__cField;
            }
            set {
                this.limite_de_Cr_dito_Total__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Limite_de_Cr_dito_Total__cSpecified {
            get {
                return this.limite_de_Cr_dito_Total__cFieldSpecified;
            }
            set {
                this.limite_de_Cr_dito_Total__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> N_mero_de_Cobranca__c {
            get {
                return this.n_mero_de_Cobranca__cField;
            }
            set {
                this.n_mero_de_Cobranca__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> N_mero_de_Entrega__c {
            get {
                return this.n_mero_de_Entrega__cField;
            }
            set {
                this.n_mero_de_Entrega__cField = value;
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
        public string Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Razao_Social__c {
            get {
                return this.razao_Social__cField;
            }
            set {
                this.razao_Social__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public address ShippingAddress {
            get {
                return this.shippingAddressField;
            }
            set {
                this.shippingAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Telefone_Celular__c {
            get {
                return this.telefone_Celular__cField;
            }
            set {
                this.telefone_Celular__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Telefone_Comercial__c {
            get {
                return this.telefone_Comercial__cField;
            }
            set {
                this.telefone_Comercial__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Telefone_Residencial__c {
            get {
                return this.telefone_Residencial__cField;
            }
            set {
                this.telefone_Residencial__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Total_de_t_tulos_j_vencidos__c {
            get {
                return this.total_de_t_tulos_j_vencidos__cField;
            }
            set {
                this.total_de_t_tulos_j_vencidos__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Total_de_t_tulos_j_vencidos__cSpecified {
            get {
                return this.total_de_t_tulos_j_vencidos__cFieldSpecified;
            }
            set {
                this.total_de_t_tulos_j_vencidos__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Total_de_titulos_a_vencer__c {
            get {
                return this.total_de_titulos_a_vencer__cField;
            }
            set {
                this.total_de_titulos_a_vencer__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Total_de_titulos_a_vencer__cSpecified {
            get {
                return this.total_de_titulos_a_vencer__cFieldSpecified;
            }
            set {
                this.total_de_titulos_a_vencer__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Total_em_atraso__c {
            get {
                return this.total_em_atraso__cField;
            }
            set {
                this.total_em_atraso__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Total_em_atraso__cSpecified {
            get {
                return this.total_em_atraso__cFieldSpecified;
            }
            set {
                this.total_em_atraso__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Venda_no_boleto__c {
            get {
                return this.venda_no_boleto__cField;
            }
            set {
                this.venda_no_boleto__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Website {
            get {
                return this.websiteField;
            }
            set {
                this.websiteField = value;
            }
        }
    }
}
