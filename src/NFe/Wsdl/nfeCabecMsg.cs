using DFe.Classes.Entidades;
using System.Web.Services.Protocols;

namespace NFe.Wsdl
{
    /// <summary>
    /// SoapHeader para informar a versão da mensagem do XML de dados
    /// </summary>
    public class nfeCabecMsg : SoapHeader
    {
        /// <summary>
        /// O estado (UF) da NF‐e
        /// </summary>
        public Estado cUF { get; set; }

        /// <summary>
        /// A versão da mensagem dos dados da NF‐e
        /// </summary>
        public string versaoDados { get; set; }
    }
}
