/*
 * Describes the JSON shape of a boleto request for Newtonsoft.Json, with each wire name taken from
 * its JsonProperty attribute. DadosEnvio wraps clsItau under "data", and clsItau nests the
 * beneficiary and DadoBoleto. DadoBoleto in turn holds the payer, an optional guarantor, the
 * individual boleto list and the charge settings. Properties marked NullValueHandling.Ignore are
 * left out of the JSON when null, and unmarked ones are written as explicit nulls.
 */
namespace lormero.ConexaoNfe4.Itau
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    public class clsItau
    {
        [JsonProperty("etapa_processo_boleto")]
        public string EtapaProcessoBoleto { get; set; }

        [JsonProperty("beneficiario")]
        public Beneficiario Beneficiario { get; set; }

        [JsonProperty("dado_boleto")]
        public DadoBoleto DadoBoleto { get; set; }

        /// <summary>
        /// The initializer gives every new instance "API", so the key is sent with that value
        /// unless a caller overwrites it.
        /// </summary>
        [JsonProperty("codigo_canal_operacao")]
        public string CodigoCanalOperacao { get; set; } = "API";
    }
    public class Beneficiario
    {
        [JsonProperty("id_beneficiario")]
        public string IdBeneficiario { get; set; }
    }

    /// <summary>
    /// Top-level envelope, so the serialized body looks like {"data": {...}}.
    /// </summary>
    public class DadosEnvio
    {
        [JsonProperty("data")]
        public clsItau Data { get; set; }
    }

    public class DadoBoleto
    {
        [JsonProperty("descricao_instrumento_cobranca")]
        public string DescricaoInstrumentoCobranca { get; set; }

        [JsonProperty("tipo_boleto")]
        public string TipoBoleto { get; set; }

        [JsonProperty("codigo_carteira")]
        public string CodigoCarteira { get; set; }

        [JsonProperty("codigo_especie")]
        public string CodigoEspecie { get; set; }

        /// <summary>
        /// Amounts and dates are plain strings, so the caller must format them before serializing.
        /// </summary>
        [JsonProperty(PropertyName = "valor_abatimento", NullValueHandling = NullValueHandling.Ignore)]
        public string ValorAbatimento { get; set; }

        [JsonProperty(PropertyName = "data_emissao", NullValueHandling = NullValueHandling.Ignore)]
        public string DataEmissao { get; set; }

        /// <summary>
        /// Nullable so the key can be omitted; a plain bool or int would always be written, as
        /// false or 0.
        /// </summary>
        [JsonProperty(PropertyName = "pagamento_parcial", NullValueHandling = NullValueHandling.Ignore)]
        public bool? PagamentoParcial { get; set; }

        [JsonProperty(PropertyName = "quantidade_maximo_parcial", NullValueHandling = NullValueHandling.Ignore)]
        public int? QuantidadeMaximoParcial { get; set; }

        [JsonProperty("pagador")]
        public Pagador Pagador { get; set; }

        [JsonProperty(PropertyName = "sacador_avalista", NullValueHandling = NullValueHandling.Ignore)]
        public SacadorAvalista SacadorAvalista { get; set; }

        /// <summary>
        /// There is no ignore setting here, so a null list is serialized as
        /// "dados_individuais_boleto": null rather than being dropped.
        /// </summary>
        [JsonProperty(PropertyName = "dados_individuais_boleto")]
        public List<DadosIndividuaisBoleto> DadosIndividuaisBoleto { get; set; }

        [JsonProperty(PropertyName = "juros", NullValueHandling = NullValueHandling.Ignore)]
        public Juros Juros { get; set; }

        [JsonProperty(PropertyName = "multa", NullValueHandling = NullValueHandling.Ignore)]
        public Multa Multa { get; set; }

        /// <summary>
        /// Unlike Juros and Multa, a null Desconto is still written, as an explicit null.
        /// </summary>
        [JsonProperty(PropertyName = "desconto")]
        public Desconto Desconto { get; set; }

        [JsonProperty(PropertyName = "recebimento_divergente")]
        public RecebimentoDivergente RecebimentoDivergente { get; set; }

        /// <summary>
        /// Non-nullable with a false default, so this key appears in every serialized DadoBoleto.
        /// </summary>
        [JsonProperty(PropertyName = "desconto_expresso")]
        public bool DescontoExpresso { get; set; } = false;
    }



    /// <summary>
    /// The email key is dropped when null, so an empty object {} results if it is never set.
    /// </summary>
    public class PagadorEmail
    {
        [JsonProperty(PropertyName = "texto_endereco_email", NullValueHandling = NullValueHandling.Ignore)]
        public string TextoEnderecoEmail { get; set; }
    }
    public class Pagador
    {
        [JsonProperty("pessoa")]
        public Pessoa Pessoa { get; set; }

        [JsonProperty("endereco")]
        public Endereco Endereco { get; set; }
    }

    /// <summary>
    /// Same shape as Pagador, but DadoBoleto drops the whole object when it is null.
    /// </summary>
    public class SacadorAvalista
    {
        [JsonProperty(PropertyName = "pessoa")]
        public Pessoa Pessoa { get; set; }

        [JsonProperty(PropertyName = "endereco")]
        public Endereco Endereco { get; set; }
    }

    public class Pessoa
    {
        [JsonProperty("nome_pessoa")]
        public string NomePessoa { get; set; }

        [JsonProperty("tipo_pessoa")]
        public TipoPessoa TipoPessoa { get; set; }
    }

    /// <summary>
    /// Both document numbers are dropped when null, so the JSON carries only the numbers that were
    /// actually assigned.
    /// </summary>
    public class TipoPessoa
    {
        [JsonProperty("codigo_tipo_pessoa")]
        public string CodigoTipoPessoa { get; set; }

        [JsonProperty(PropertyName = "numero_cadastro_pessoa_fisica", NullValueHandling = NullValueHandling.Ignore)]
        public string NumeroCadastroPessoaFisica { get; set; }

        [JsonProperty(PropertyName = "numero_cadastro_nacional_pessoa_juridica", NullValueHandling = NullValueHandling.Ignore)]
        public string NumeroCadastroNacionalPessoaJuridica { get; set; }
    }

    /// <summary>
    /// Every field is dropped when null, so a partial address sends only the keys that were filled.
    /// </summary>
    public class Endereco
    {
        [JsonProperty(PropertyName = "nome_logradouro", NullValueHandling = NullValueHandling.Ignore)]
        public string NomeLogradouro { get; set; }

        [JsonProperty(PropertyName = "nome_bairro", NullValueHandling = NullValueHandling.Ignore)]
        public string NomeBairro { get; set; }

        [JsonProperty(PropertyName = "nome_cidade", NullValueHandling = NullValueHandling.Ignore)]
        public string NomeCidade { get; set; }

        /// <summary>
        /// Wire names are used exactly as written, including the mixed case in "sigla_UF" and
        /// "numero_CEP".
        /// </summary>
        [JsonProperty(PropertyName = "sigla_UF", NullValueHandling = NullValueHandling.Ignore)]
        public string SiglaUF { get; set; }

        [JsonProperty(PropertyName = "numero_CEP", NullValueHandling = NullValueHandling.Ignore)]
        public string NumeroCEP { get; set; }
    }


}
