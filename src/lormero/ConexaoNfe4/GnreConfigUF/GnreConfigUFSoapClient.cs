namespace lormero.ConexaoNfe4.GnreConfigUF {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.gnre.pe.gov.br/webservice/GnreConfigUF", ConfigurationName="GnreConfigUF.GnreConfigUFSoap")]
    public interface GnreConfigUFSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.gnre.pe.gov.br/webservice/GnreConfigUF/consultar", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        consultarResponse consultar(consultarRequest request);
    }
    
    // Mono writes message headers with the DataContractSerializer: the DataContract attributes give
    // them the same versaoDados element that the XmlType attribute gives under .NET.
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gnre.pe.gov.br/webservice/GnreConfigUF")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.gnre.pe.gov.br/webservice/GnreConfigUF")]
    public partial class gnreCabecMsg {
        
        private string versaoDadosField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string versaoDados {
            get {
                return this.versaoDadosField;
            }
            set {
                this.versaoDadosField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class consultarRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.gnre.pe.gov.br/webservice/GnreConfigUF")]
        public gnreCabecMsg gnreCabecMsg;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gnre.pe.gov.br/webservice/GnreConfigUF", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.gnre.pe.gov.br/webservice/GnreConfigUF")]
        public System.Xml.XmlNode gnreDadosMsg;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class consultarResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.gnre.pe.gov.br/webservice/GnreConfigUF", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.gnre.pe.gov.br/webservice/GnreConfigUF")]
        public System.Xml.XmlNode gnreRespostaMsg;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GnreConfigUFSoapClient : System.ServiceModel.ClientBase<GnreConfigUFSoap>, GnreConfigUFSoap {
        
        public GnreConfigUFSoapClient() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        consultarResponse GnreConfigUFSoap.consultar(consultarRequest request) {
            return base.Channel.consultar(request);
        }
        
        public System.Xml.XmlNode consultar(gnreCabecMsg gnreCabecMsg, System.Xml.XmlNode gnreDadosMsg) {
            consultarRequest inValue = new consultarRequest();
            inValue.gnreCabecMsg = gnreCabecMsg;
            inValue.gnreDadosMsg = gnreDadosMsg;
            consultarResponse retVal = ((GnreConfigUFSoap)(this)).consultar(inValue);
            return retVal.gnreRespostaMsg;
        }
    }
}
