/*
 * Builds the authorization web service client with the given certificate. It picks the
 * homologation endpoint when TipoAmbiente is 0 and the production endpoint for any other value.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using NFe.Wsdl;
using NFe.Wsdl.Autorizacao;

namespace NFe.Servicos
{
    public static class ServicoNfeFactory
    {
        public static INfeServicoAutorizacao CriaWsdlAutorizacao(int TipoAmbiente, X509Certificate2 certificado)
        {
            String URL = "";
            if (TipoAmbiente == 0) URL = "https://homologacao.nfe.sefa.pr.gov.br/nfe/NFeAutorizacao4?wsdl"; else URL = "https://nfe.sefa.pr.gov.br/nfe/NFeAutorizacao4?wsdl";
            return new NFeAutorizacao4(URL, certificado, 300000);
        }
    }
}
