namespace lormero.ConexaoNfe4.lormeRoConsultaCadastro {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4", ConfigurationName="lormeRoConsultaCadastro.CadConsultaCadastro4Soap12")]
    public interface CadConsultaCadastro4Soap12 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4/consultaCadastro", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        consultaCadastroResponse consultaCadastro(consultaCadastroRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class consultaCadastroRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4")]
        public System.Xml.XmlNode nfeDadosMsg;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class consultaCadastroResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4")]
        public System.Xml.XmlNode nfeResultMsg;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CadConsultaCadastro4Soap12Client : System.ServiceModel.ClientBase<CadConsultaCadastro4Soap12>, CadConsultaCadastro4Soap12 {
        
        public CadConsultaCadastro4Soap12Client() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        consultaCadastroResponse CadConsultaCadastro4Soap12.consultaCadastro(consultaCadastroRequest request) {
            return base.Channel.consultaCadastro(request);
        }
        
        public System.Xml.XmlNode consultaCadastro(System.Xml.XmlNode nfeDadosMsg) {
            consultaCadastroRequest inValue = new consultaCadastroRequest();
            inValue.nfeDadosMsg = nfeDadosMsg;
            consultaCadastroResponse retVal = ((CadConsultaCadastro4Soap12)(this)).consultaCadastro(inValue);
            return retVal.nfeResultMsg;
        }
    }
}
