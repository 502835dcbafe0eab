namespace lormero.ConexaoNfe4.CTeRecepcaoEventoProducao {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CTeRecepcaoEventoV4Soap12", Namespace="http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4")]
    public class CTeRecepcaoEventoV4 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public CTeRecepcaoEventoV4() {
            this.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
            this.Url = global::lormero.ConexaoNfe4.Properties.Settings.Default.lormero_ConexaoNfe4_CTeRecepcaoEventoProducao_CTeRecepcaoEventoV4;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4/cteRecepcaoEvento", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("cteRecepcaoEventoResult", Namespace="http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4")]
        public System.Xml.XmlNode cteRecepcaoEvento([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4")] System.Xml.XmlNode cteDadosMsg) {
            object[] results = this.Invoke("cteRecepcaoEvento", new object[] {
                        cteDadosMsg});
            return ((System.Xml.XmlNode)(results[0]));
        }
    }
}
