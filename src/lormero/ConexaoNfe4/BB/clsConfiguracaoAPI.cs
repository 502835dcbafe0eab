namespace lormero.ConexaoNfe4.BB
{
    /// <summary>
    /// Credentials and options of a bank API call, as the ERP sends them.
    /// </summary>
    public class clsConfiguracaoAPI
    {
        public bool Homologacao { get; set; }

        public string ClientID { get; set; }

        public string ClientSecret { get; set; }

        public string AppKey { get; set; }

        public string Token { get; set; }

        public string CaminhoFisicoArquivo { get; set; }

        public string DsPasta { get; set; }
    }
}
