/*
 * Newtonsoft.Json models for parts of an Itaú collection payload: a boleto's individual data,
 * interest, fine, discount with its dated entries, and divergent-payment limits. Juros, Multa,
 * Desconto and RecebimentoDivergente each have a code member that default settings write even when
 * it is null. Their other members are dropped from the JSON when null, so a caller sets only those
 * its chosen code uses. Amounts, percentages and dates are strings, so the caller is responsible
 * for their formatting.
 */
namespace lormero.ConexaoNfe4.Itau
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    public class DadosIndividuaisBoleto
    {
        [JsonProperty("numero_nosso_numero")]
        public string NumeroNossoNumero { get; set; }

        [JsonProperty("data_vencimento")]
        public string DataVencimento { get; set; }

        [JsonProperty("valor_titulo")]
        public string ValorTitulo { get; set; }

        /// <summary>
        /// Of the boleto's four members, only this one is omitted when null; the other three are
        /// written as null if unset.
        /// </summary>
        [JsonProperty(PropertyName = "texto_seu_numero", NullValueHandling = NullValueHandling.Ignore)]
        public string TextoSeuNumero { get; set; }
    }

    public class Juros
    {
        [JsonProperty("codigo_tipo_juros")]
        public string CodigoTipoJuros { get; set; }

        /// <summary>
        /// The int? type lets an unset day count be omitted instead of being sent as 0.
        /// </summary>
        [JsonProperty(PropertyName = "quantidade_dias_juros", NullValueHandling = NullValueHandling.Ignore)]
        public int? QuantidadeDiasJuros { get; set; }

        [JsonProperty(PropertyName = "valor_juros", NullValueHandling = NullValueHandling.Ignore)]
        public string ValorJuros { get; set; }

        [JsonProperty(PropertyName = "percentual_juros", NullValueHandling = NullValueHandling.Ignore)]
        public string PercentualJuros { get; set; }
    }

    public class Multa
    {
        [JsonProperty("codigo_tipo_multa")]
        public string CodigoTipoMulta { get; set; }

        [JsonProperty(PropertyName = "quantidade_dias_multa", NullValueHandling = NullValueHandling.Ignore)]
        public int? QuantidadeDiasMulta { get; set; }

        [JsonProperty(PropertyName = "valor_multa", NullValueHandling = NullValueHandling.Ignore)]
        public string ValorMulta { get; set; }

        [JsonProperty(PropertyName = "percentual_multa", NullValueHandling = NullValueHandling.Ignore)]
        public string PercentualMulta { get; set; }
    }

    public class Desconto
    {
        [JsonProperty("codigo_tipo_desconto")]
        public string CodigoTipoDesconto { get; set; }

        /// <summary>
        /// A null list leaves the descontos key out, but an empty list is still written as [].
        /// </summary>
        [JsonProperty(PropertyName = "descontos", NullValueHandling = NullValueHandling.Ignore)]
        public List<DescontoData> Descontos { get; set; }
    }

    public class DescontoData
    {
        [JsonProperty("data_desconto")]
        public string DataDesconto { get; set; }

        /// <summary>
        /// Whichever of value or percentage stays null is left out, so one entry can carry either.
        /// </summary>
        [JsonProperty(PropertyName = "valor_desconto", NullValueHandling = NullValueHandling.Ignore)]
        public string ValorDesconto { get; set; }

        [JsonProperty(PropertyName = "percentual_desconto", NullValueHandling = NullValueHandling.Ignore)]
        public string PercentualDesconto { get; set; }
    }

    public class RecebimentoDivergente
    {
        [JsonProperty("codigo_tipo_autorizacao")]
        public string CodigoTipoAutorizacao { get; set; }

        /// <summary>
        /// Minimum and maximum are each omitted independently when null.
        /// </summary>
        [JsonProperty(PropertyName = "percentual_minimo", NullValueHandling = NullValueHandling.Ignore)]
        public string PercentualMinimo { get; set; }

        [JsonProperty(PropertyName = "percentual_maximo", NullValueHandling = NullValueHandling.Ignore)]
        public string PercentualMaximo { get; set; }
    }
}
