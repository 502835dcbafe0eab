/*
 * Plain data classes for the boleto request body, with clsPagador nested as the pagador member of
 * clsBancoBrasilAPI. Renaming a property changes its key.
 */
namespace lormero.ConexaoNfe4.BB
{
    /// <summary>
    /// Body of the v2 boleto registration request; property names are the bank API's keys.
    /// </summary>
    public class clsBancoBrasilAPI
    {
        public long numeroConvenio { get; set; }

        public int numeroCarteira { get; set; }

        public int numeroVariacaoCarteira { get; set; }

        public int codigoModalidade { get; set; }

        /// <summary>
        /// Dates are plain strings, so their format is whatever the caller writes; nothing here
        /// checks or converts them.
        /// </summary>
        public string dataEmissao { get; set; }

        public string dataVencimento { get; set; }

        public decimal valorOriginal { get; set; }

        public string codigoAceite { get; set; }

        public int codigoTipoTitulo { get; set; }

        public string indicadorPermissaoRecebimentoParcial { get; set; }

        public string numeroTituloCliente { get; set; }

        public clsPagador pagador { get; set; }
    }

    public class clsPagador
    {
        public int tipoInscricao { get; set; }

        /// <summary>
        /// This is a long, so a 14-digit number fits here, where an int would overflow past 10
        /// digits.
        /// </summary>
        public long numeroInscricao { get; set; }

        public string nome { get; set; }

        public string endereco { get; set; }

        /// <summary>
        /// Held as an int, a leading zero is not kept: 01310100 is stored as 1310100.
        /// </summary>
        public int cep { get; set; }

        public string cidade { get; set; }

        public string bairro { get; set; }

        public string uf { get; set; }
    }
}
