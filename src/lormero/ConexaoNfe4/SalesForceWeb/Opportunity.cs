namespace lormero.ConexaoNfe4.SalesForceWeb
{
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sobject.enterprise.soap.sforce.com")]
    public class Opportunity : sObject {
        
        private string accountIdField;
        
        private System.Nullable<System.DateTime> closeDateField;
        
        private string condi_o_de_Pagamento__cField;
        
        private System.Nullable<System.DateTime> data_da_entrega__cField;
        
        private System.Nullable<System.DateTime> data_de_faturamento__cField;
        
        private bool data_de_faturamento__cFieldSpecified;
        
        private System.Nullable<double> descontoConcedido__cField;
        
        private string forma_de_Pagamento__cField;
        
        private string nameField;
        
        private string no_Pedido_ERPFlex__cField;
        
        private string numeroPedido__cField;
        
        private string observa_es__cField;
        
        private QueryResult opportunityLineItemsField;
        
        private User ownerField;
        
        private System.Nullable<System.DateTime> sincroniza_o_com_e_Gest_o__cField;
        
        private bool sincroniza_o_com_e_Gest_o__cFieldSpecified;
        
        private string tipo_do_Frete__cField;
        
        private System.Nullable<double> valorFinal__cField;
        
        private System.Nullable<double> valor_do_Frete__cField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AccountId {
            get {
                return this.accountIdField;
            }
            set {
                this.accountIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> CloseDate {
            get {
                return this.closeDateField;
            }
            set {
                this.closeDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Condi_o_de_Pagamento__c {
            get {
                return this.condi_o_de_Pagamento__cField;
            }
            set {
                this.condi_o_de_Pagamento__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Data_da_entrega__c {
            get {
                return this.data_da_entrega__cField;
            }
            set {
                this.data_da_entrega__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Data_de_faturamento__c {
            get {
                return this.data_de_faturamento__cField;
            }
            set {
                this.data_de_faturamento__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Data_de_faturamento__cSpecified {
            get {
                return this.data_de_faturamento__cFieldSpecified;
            }
            set {
                this.data_de_faturamento__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> DescontoConcedido__c {
            get {
                return this.descontoConcedido__cField;
            }
            set {
                this.descontoConcedido__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Forma_de_Pagamento__c {
            get {
                return this.forma_de_Pagamento__cField;
            }
            set {
                this.forma_de_Pagamento__cField = value;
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
        public string No_Pedido_ERPFlex__c {
            get {
                return this.no_Pedido_ERPFlex__cField;
            }
            set {
                this.no_Pedido_ERPFlex__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NumeroPedido__c {
            get {
                return this.numeroPedido__cField;
            }
            set {
                this.numeroPedido__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Observa_es__c {
            get {
                return this.observa_es__cField;
            }
            set {
                this.observa_es__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public QueryResult OpportunityLineItems {
            get {
                return this.opportunityLineItemsField;
            }
            set {
                this.opportunityLineItemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public User Owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> Sincroniza_o_com_e_Gest_o__c {
            get {
                return this.sincroniza_o_com_e_Gest_o__cField;
            }
            set {
                this.sincroniza_o_com_e_Gest_o__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Sincroniza_o_com_e_Gest_o__cSpecified {
            get {
                return this.sincroniza_o_com_e_Gest_o__cFieldSpecified;
            }
            set {
                this.sincroniza_o_com_e_Gest_o__cFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Tipo_do_Frete__c {
            get {
                return this.tipo_do_Frete__cField;
            }
            set {
                this.tipo_do_Frete__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> ValorFinal__c {
            get {
                return this.valorFinal__cField;
            }
            set {
                this.valorFinal__cField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> Valor_do_Frete__c {
            get {
                return this.valor_do_Frete__cField;
            }
            set {
                this.valor_do_Frete__cField = value;
            }
        }
    }
}
