/*
 * Exposes ASMX web methods that move sales data between Salesforce, reached through the
 * SforceService SOAP binding, and the caller. The Importar methods query opportunities, accounts
 * and opportunity owners and return them as hand-built XML strings. The Exportar methods take
 * JSON, turn it into XML with Json.NET, and update or create Product2, Account and Opportunity
 * records. Every method opens its own session: it logs in with the password followed by the token,
 * then points the binding at the returned server URL and session id before querying. Errors come
 * back as <erro> text, not exceptions, and every method but TestarAlteracao then tries to log out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.Services;
using System.Xml;
using lormero.ConexaoNfe4.SalesForceWeb;
using Newtonsoft.Json;
using System.Xml.XPath;
using System.Net;
using System.Linq;

namespace lormero.ConexaoNfe4
{
    /// <summary>
    /// Descrição resumida de ConexaoSalesForce
    /// </summary>
    [WebService(Namespace = "http://www.lormero.net/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ConexaoSalesForce : System.Web.Services.WebService
    {
        /// <summary>
        /// Prepares a value for a single-quoted SOQL string literal by escaping backslashes and
        /// single quotes. Each of the four Exportar methods passes the caller's key (SKU, document
        /// or order number) through it before building its WHERE clause. A null input comes back as
        /// null, which string concatenation then turns into an empty literal ''.
        /// </summary>
        private static string EscaparSoql(string valor)
        {
            // Backslashes must be doubled before quotes are escaped. In the other order, the
            // backslash added in front of each quote would itself be doubled. Example: it's\x
            // becomes it\'s\\x.
            return valor == null ? null : valor.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Reads sale-stage opportunities that have no No_Pedido_ERPFlex__c yet, together with
        /// their line items and account, and returns them as one &lt;Pedidos&gt; XML string. Orders
        /// that pass the checks go under &lt;PedidoVendaImportado&gt;, and the rest go under
        /// &lt;PedidoNaoImportados&gt; with their &lt;erro&gt; text. DataImportacao sets the
        /// earliest CloseDate; when it is empty, the first day of the previous month is used.
        /// </summary>
        [WebMethod]
        public string ImportarPedidoVenda(string username, string password, string token, string DataImportacao)
        {
            LoginResult lr = new LoginResult();
            SforceService binding = new SforceService();
            try
            {
                // The timeout is in milliseconds, so 900000 allows each SOAP call up to 15
                // minutes.
                binding.Timeout = 900000;
                // ServicePointManager is process-wide, so this setting also applies to every other
                // outgoing connection in the application. It has to be set before login opens the
                // first connection.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The security token is appended directly to the password, because login takes the
                // two as one string. A failed login throws and ends in the catch below.
                lr = binding.login(username, password + token);
                // login answers from the generic endpoint. The binding must be switched to
                // lr.serverUrl and carry the session id before any query, or later calls would not
                // run in this session.
                binding.Url = lr.serverUrl;
                binding.SessionHeaderValue = new SessionHeader();
                binding.SessionHeaderValue.sessionId = lr.sessionId;
                // First getUserInfo result:

                GetUserInfoResult userInfo = lr.userInfo;

                string userId = userInfo.userId;
                string userName = userInfo.userFullName;
                string orgName = userInfo.userEmail;

                QueryResult queryResult = null;
                QueryResult queryResultCliente = null;
                Contact Contato = new Contact();

                // Holds one row per opportunity. Columns.Add with only a name creates string
                // columns. The order in which columns are added here is the order of the
                // properties in the serialized JSON, and so of the elements in the returned XML.
                DataTable dtPedidos = new DataTable();
                dtPedidos.Columns.Add("idPedidoSalesForce");
                dtPedidos.Columns.Add("Nome");
                dtPedidos.Columns.Add("ClienteNome");
                dtPedidos.Columns.Add("ClienteNomeFantasia");
                dtPedidos.Columns.Add("cpf");
                dtPedidos.Columns.Add("cnpj");

                dtPedidos.Columns.Add("enderecoEntrega");
                dtPedidos.Columns.Add("cidadeEntrega");
                dtPedidos.Columns.Add("estadoEntrega");
                dtPedidos.Columns.Add("cepEntrega");

                dtPedidos.Columns.Add("bairroEntrega");
                dtPedidos.Columns.Add("numeroEntrega");
                dtPedidos.Columns.Add("complementoEntrega");

                dtPedidos.Columns.Add("enderecoFaturamento");
                dtPedidos.Columns.Add("cidadeFaturamento");
                dtPedidos.Columns.Add("estadoFaturamento");
                dtPedidos.Columns.Add("cepFaturamento");

                dtPedidos.Columns.Add("bairroFaturamento");
                dtPedidos.Columns.Add("numeroFaturamento");
                dtPedidos.Columns.Add("complementoFaturamento");

                dtPedidos.Columns.Add("nome_contato");
                dtPedidos.Columns.Add("telefone_contato");
                dtPedidos.Columns.Add("email_contato");
                dtPedidos.Columns.Add("ddd");
                dtPedidos.Columns.Add("ddi");
                dtPedidos.Columns.Add("email");
                dtPedidos.Columns.Add("inscricao_estadual");

                dtPedidos.Columns.Add("nomeVendedor");
                dtPedidos.Columns.Add("FormaPagamento");
                dtPedidos.Columns.Add("CondicaoPagamento");
                dtPedidos.Columns.Add("DatadoPedido");
                dtPedidos.Columns.Add("ValorTotalPedido");
                dtPedidos.Columns.Add("DescontoTotalPedido");
                dtPedidos.Columns.Add("FreteTotalPedido");
                dtPedidos.Columns.Add("codigoPedido");
                dtPedidos.Columns.Add("dataEntrega");
                dtPedidos.Columns.Add("EmpresaFaturamento");
                dtPedidos.Columns.Add("transportadora");
                dtPedidos.Columns.Add("observacao");

                /*** Criar a Tabela de Pedidos com todos os campos ***/

                DataTable dtProdutoPedido = new DataTable();
                // Holds the line items of the current opportunity only. It is cleared together
                // with dtPedidos at the end of each pass.
                dtProdutoPedido.Columns.Add("SKU");
                dtProdutoPedido.Columns.Add("quantidade");
                dtProdutoPedido.Columns.Add("precounitario");
                dtProdutoPedido.Columns.Add("desconto");
                dtProdutoPedido.Columns.Add("brinde");

                /*** Criar a Tabela de produtos com todos os campos ***/

                Opportunity Oportunidade = new Opportunity();
                OpportunityLineItem Itens_Oportunidade = new OpportunityLineItem();

                string consultaPedidos = "";
                string consultaCliente = "";
                string erroPedido = "";
                string pedidosNaoImportados = "";
                string pedidosImportados = "";

                // DiaUltimaImportacao becomes the lower bound for CloseDate. data_Send_Adex is its
                // yyyy-MM-dd form, which SOQL accepts as an unquoted date literal.
                DateTime DiaUltimaImportacao = DateTime.Now;
                string data_Send_Adex = string.Empty;

                if (string.IsNullOrEmpty(DataImportacao))
                {
                    // Subtracting Day - 1 days moves to the first of the current month, and then
                    // one month is taken off. Example: the 17th minus 16 days is the 1st, and
                    // AddMonths(-1) gives the 1st of the previous month.
                    DiaUltimaImportacao = DiaUltimaImportacao.AddDays(-(DiaUltimaImportacao.Day - 1));
                    DiaUltimaImportacao = DiaUltimaImportacao.AddMonths(-1);
                    data_Send_Adex = DiaUltimaImportacao.ToString("yyyy-MM-dd");
                }
                else
                {
                    // Convert.ToDateTime parses with the current culture. Text it cannot parse
                    // throws FormatException, which the outer catch returns as <erro>.
                    DiaUltimaImportacao = Convert.ToDateTime(DataImportacao);
                    data_Send_Adex = DiaUltimaImportacao.ToString("yyyy-MM-dd");
                }

                // Only opportunities in stage 'Venda', with No_Pedido_ERPFlex__c still null and
                // CloseDate on or after the date, are read. The nested SELECT brings each
                // opportunity's line items with Quantity > 0 in the same call, so no per-item
                // query is needed.
                consultaPedidos = "SELECT 	Name, StageName,NumeroPedido__c,Tipo_do_Frete__c,Observa_es__c,Data_da_entrega__c,Closedate,No_Pedido_ERPFlex__c,ValorFinal__c,DescontoConcedido__c,Valor_do_Frete__c, Owner.Email," +
                    "Forma_de_Pagamento__c,Condi_o_de_Pagamento__c, id, (SELECT Product2.Name ,Product2.CodProd_ERP__c,Bonificado__c,Discount, Quantity,UnitPrice, id " +
                    "FROM OpportunityLineItems where Quantity > 0 ), AccountId , Account.Name " +
                    "FROM Opportunity  WHERE  StageName = 'Venda' AND No_Pedido_ERPFlex__c = NULL  AND CloseDate >= " + data_Send_Adex;
                    

                queryResult = binding.query(consultaPedidos);

                // A null records array and an empty one are both answered with the <semregistro>
                // element, after a logout.
                if (queryResult.records != null)
                {
                    if (queryResult.records.Length > 0)
                    {
                        // Each opportunity becomes exactly one XML fragment, appended to either
                        // pedidosImportados or pedidosNaoImportados.
                        for (int i = 0; i < queryResult.records.Length; i++)
                        {
                            DataRow drPedido = dtPedidos.NewRow();
                            // erroPedido is reset here so that one order's failure never marks the
                            // next. The checks below assign it rather than append to it, so when
                            // several checks fail only the last message is kept.
                            erroPedido = "";

                            /*** Pedido de Venda ***/

                            Oportunidade = (Opportunity)queryResult.records[i];

                            // NumeroPedido__c, not the record Id, is reported as
                            // idPedidoSalesForce. ExportarPedidoVenda later looks orders up by the
                            // same field.
                            string idPedidoSalesForce = Oportunidade.NumeroPedido__c;
                            drPedido["idPedidoSalesForce"] = idPedidoSalesForce;

                            string codigoPedido = Oportunidade.No_Pedido_ERPFlex__c;
                            drPedido["codigoPedido"] = codigoPedido;

                            // ToString formats these dates and numbers with the current culture,
                            // so the text in the XML follows that culture's date and decimal
                            // format.
                            string dataPedido = Oportunidade.CloseDate.ToString();
                            drPedido["DatadoPedido"] = dataPedido;

                            string ValorTotalPedido = Oportunidade.ValorFinal__c.ToString();
                            drPedido["ValorTotalPedido"] = ValorTotalPedido;

                            string DescontoTotalPedido = Oportunidade.DescontoConcedido__c.ToString();
                            drPedido["DescontoTotalPedido"] = DescontoTotalPedido;

                            string FreteTotalPedido = Oportunidade.Valor_do_Frete__c.ToString();
                            // When ToString yields an empty string, "0" is sent in its place.
                            drPedido["FreteTotalPedido"] = FreteTotalPedido == "" ? "0" : FreteTotalPedido;

                            string Nome_PedidoVendedor = Oportunidade.Name;
                            drPedido["Nome"] = Nome_PedidoVendedor;

                            string dataentrega = Oportunidade.Data_da_entrega__c.ToString();
                            drPedido["dataEntrega"] = dataentrega;

                            // The nomeVendedor column carries the owner's email, read through the
                            // Owner relation selected in the query.
                            string nomeVendedor = Oportunidade.Owner.Email;
                            drPedido["nomeVendedor"] = nomeVendedor;

                            string formapagamento = Oportunidade.Forma_de_Pagamento__c;
                            // For payment method and terms, only an empty string is turned into
                            // "0".
                            drPedido["FormaPagamento"] = formapagamento == "" ? "0" : formapagamento;

                            string condicaopagamento = Oportunidade.Condi_o_de_Pagamento__c;
                            drPedido["CondicaoPagamento"] = condicaopagamento == "" ? "0" : condicaopagamento;

                            string Transportadora = Oportunidade.Tipo_do_Frete__c;
                            drPedido["transportadora"] = Transportadora;

							string Observação = Oportunidade.Observa_es__c;
                            // Line breaks become spaces so the observation stays on one line in
                            // the output. A null observation becomes an empty string.
                            Observação = Observação == null ? "" : Observação.Replace("\n", " ");
                            drPedido["observacao"] = Observação;

                            /*** Itens da Oportunidade ***/
                            if (Oportunidade.OpportunityLineItems != null)
                            {
                                // size is the record count of the nested result. Each item read is
                                // a candidate row for dtProdutoPedido.
                                for (int j = 0; j < Oportunidade.OpportunityLineItems.size; j++)
                                {
                                    DataRow drProdutoPedido = dtProdutoPedido.NewRow();

                                    Itens_Oportunidade = (OpportunityLineItem)Oportunidade.OpportunityLineItems.records[j];

                                    string SKU = Itens_Oportunidade.Product2.CodProd_ERP__c;

                                    // Items whose product has no CodProd_ERP__c are skipped
                                    // without an error. If every item is skipped, the item table
                                    // stays empty, and the order goes to the not-imported list
                                    // even when erroPedido is still empty.
                                    if (SKU != null)
                                    {
                                        drProdutoPedido["SKU"] = SKU;

                                        string quantidade = Itens_Oportunidade.Quantity.ToString();
                                        drProdutoPedido["quantidade"] = quantidade;

                                        string precounitario = Itens_Oportunidade.UnitPrice.ToString();
                                        drProdutoPedido["precounitario"] = precounitario;

                                        string desconto = Itens_Oportunidade.Discount.ToString();
                                        // An empty discount is sent as "0". Quantity, unit price
                                        // and the Bonificado__c flag are copied as ToString
                                        // formats them.
                                        drProdutoPedido["desconto"] = desconto == "" ? "0" : desconto;

                                        string brinde = Itens_Oportunidade.Bonificado__c.ToString();
                                        drProdutoPedido["brinde"] = brinde;

                                        dtProdutoPedido.Rows.Add(drProdutoPedido);
                                    }

                                }
                            }
                            else
                            {
                                // A null OpportunityLineItems means the nested query returned no
                                // items with Quantity > 0.
                                erroPedido = "<erro> Não possui produtos nesse pedido </erro>";
                            }

                            /*** Cliente do Vendedor ***/
                            consultaCliente = "SELECT Name,id, Phone, BillingAddress, ShippingAddress,Bairro_de_Cobranca__c,Bairro_de_Entrega__c,	N_mero_de_Cobranca__c," +
                                "N_mero_de_Entrega__c,Complemento_de_Cobranca__c,Complemento_de_Entrega__c,Empresa_de_Faturamento__c,CPF_CNPJ__c, Razao_Social__c, (select Name, MobilePhone, Email from Contacts) " +
                                " FROM Account Where Id = '" + Oportunidade.AccountId + "'";
                            queryResultCliente = binding.query(consultaCliente);
                            // The query looks up an Account by Id, so at most one record is
                            // expected. An opportunity without an account gets an empty one, and
                            // the order comes back among those not imported, with its error.
                            Account ClienteVendedor = queryResultCliente.size > 0 ? (Account)queryResultCliente.records[0] : new Account();

                            // Razao_Social__c fills ClienteNome, and the account Name fills
                            // ClienteNomeFantasia.
                            string Nome_Cliente = ClienteVendedor.Razao_Social__c;
                            drPedido["ClienteNome"] = Nome_Cliente;

                            string Nome_ClienteNomeFantasia = ClienteVendedor.Name;
                            drPedido["ClienteNomeFantasia"] = Nome_ClienteNomeFantasia;

                            string EmpresaFaturamento = ClienteVendedor.Empresa_de_Faturamento__c;
                            drPedido["EmpresaFaturamento"] = EmpresaFaturamento;

                            // A missing document leaves both cpf and cnpj empty and marks the
                            // order as not imported, unless the address check below overrides the
                            // message.
                            if (ClienteVendedor.CPF_CNPJ__c == null)
                            {
                                erroPedido = "<erro> cliente não possui cpf </erro>";
                            }
                            else
                            {
                                // Punctuation is stripped only to measure length: 11 digits is
                                // treated as a CPF and anything else as a CNPJ. The stored value
                                // keeps its original formatting.
                                if (ClienteVendedor.CPF_CNPJ__c.Replace("-", "").Replace("/", "").Replace(".", "").Length == 11)
                                    drPedido["cpf"] = ClienteVendedor.CPF_CNPJ__c;
                                else
                                    drPedido["cnpj"] = ClienteVendedor.CPF_CNPJ__c;
                            }

                            // The state registration is always sent as the literal ISENTO,
                            // whatever the account holds.
                            string inscricao_estadual = "ISENTO";
                            drPedido["inscricao_estadual"] = inscricao_estadual;

                            // Only the first contact, records[0], is used, however many the
                            // account has.
                            if (ClienteVendedor.Contacts != null)
                            {

                                Contato = (Contact)ClienteVendedor.Contacts.records[0];
                                string nomeContato = Contato.Name;
                                drPedido["nome_contato"] = nomeContato;

                                string telefoneContato = Contato.MobilePhone;
                                drPedido["telefone_contato"] = telefoneContato;

                                string emailcontato = Contato.Email;
                                drPedido["email_contato"] = emailcontato;

                                // ddd and ddi are fixed literals, the same in both branches.
                                string ddd = "11";
                                drPedido["ddd"] = ddd;

                                string ddi = "55";
                                drPedido["ddi"] = ddi;
                            }
                            else
                            {
                                // With no contacts, the account's own name and Phone fill the
                                // contact columns, and the email column gets a fixed literal.
                                string nomeContato = ClienteVendedor.Name;
                                drPedido["nome_contato"] = nomeContato;

                                string telefoneContato = ClienteVendedor.Phone;
                                drPedido["telefone_contato"] = telefoneContato;

                                string emailcontato = "teste@email.com";
                                drPedido["email_contato"] = emailcontato;

                                string ddd = "11";
                                drPedido["ddd"] = ddd;

                                string ddi = "55";
                                drPedido["ddi"] = ddi;
                            }

                            // Delivery columns are filled only when a shipping address exists and
                            // has a postal code. Otherwise they stay unset, and no error is
                            // recorded.
                            if (ClienteVendedor.ShippingAddress != null)
                            {
                                if (ClienteVendedor.ShippingAddress.postalCode != null)
                                {
                                    string endereco_entrega = ClienteVendedor.ShippingAddress.street;
                                    drPedido["enderecoEntrega"] = endereco_entrega;

                                    string cidade_Entrega = ClienteVendedor.ShippingAddress.city;
                                    drPedido["cidadeEntrega"] = cidade_Entrega;

                                    string estado_entrega = ClienteVendedor.ShippingAddress.state;
                                    drPedido["estadoEntrega"] = estado_entrega;

                                    string cep_entrega = ClienteVendedor.ShippingAddress.postalCode;
                                    // Dashes and dots are removed and the ends trimmed: 12345-678
                                    // becomes 12345678.
                                    drPedido["cepEntrega"] = cep_entrega.Replace("-", "").Replace(".", "").Trim();

                                    string bairro_Entrega = ClienteVendedor.Bairro_de_Entrega__c;
                                    drPedido["bairroEntrega"] = bairro_Entrega;

                                    string numero_Entrega = ClienteVendedor.N_mero_de_Entrega__c.ToString();
                                    drPedido["numeroEntrega"] = numero_Entrega;

                                    string complemento_entrega = ClienteVendedor.Complemento_de_Entrega__c;
                                    drPedido["complementoEntrega"] = complemento_entrega;
                                }
                            }
                            // Billing columns follow the same rule as the shipping ones. District,
                            // number and complement come from the Cobranca fields.
                            if (ClienteVendedor.BillingAddress != null)
                            {
                                if (ClienteVendedor.BillingAddress.postalCode != null)
                                {
                                    string endereco_faturamento = ClienteVendedor.BillingAddress.street;
                                    drPedido["enderecoFaturamento"] = endereco_faturamento;

                                    string cidade_faturamento = ClienteVendedor.BillingAddress.city;
                                    drPedido["cidadeFaturamento"] = cidade_faturamento;

                                    string estado_faturamento = ClienteVendedor.BillingAddress.state;
                                    drPedido["estadoFaturamento"] = estado_faturamento;

                                    string cep_faturamento = ClienteVendedor.BillingAddress.postalCode;
                                    drPedido["cepFaturamento"] = cep_faturamento.Replace("-", "").Replace(".", "").Trim();

                                    string bairro_faturamento = ClienteVendedor.Bairro_de_Cobranca__c;
                                    drPedido["bairroFaturamento"] = bairro_faturamento;

                                    string numero_faturamento = ClienteVendedor.N_mero_de_Cobranca__c.ToString();
                                    drPedido["numeroFaturamento"] = numero_faturamento;

                                    string complemento_faturamento = ClienteVendedor.Complemento_de_Cobranca__c;
                                    drPedido["complementoFaturamento"] = complemento_faturamento;
                                }
                            }

                            // The address error is raised only when both address objects are null.
                            // An address without a postal code leaves its columns empty without
                            // marking the order.
                            if (ClienteVendedor.BillingAddress == null && ClienteVendedor.ShippingAddress == null)
                            {
                                erroPedido = "<erro> cliente não possui endereço </erro>";
                            }

                            // The tables are cleared at the end of every pass, so dtPedidos holds
                            // just this order's row when it is serialized.
                            dtPedidos.Rows.Add(drPedido);

                            // Json.NET writes a DataTable as an array of row objects. Here that is
                            // "[{...}]": one object whose properties follow the column order.
                            string Tabela_Pedido_Venda_Corrigida = JsonConvert.SerializeObject(dtPedidos);

                            if (dtProdutoPedido.Rows.Count > 0 && erroPedido.Equals(""))
                            {
                                // The order JSON is rewritten into {"Pedido": [{...,
                                // "ProdutoPedido": [...]}]} so that the items become children of
                                // <Pedido>. Only the opening "[" and the closing "}]" are rewritten,
                                // so field values may hold either.
                                Tabela_Pedido_Venda_Corrigida = "{\"Pedido\": [" + Tabela_Pedido_Venda_Corrigida.Substring(1, Tabela_Pedido_Venda_Corrigida.Length - 3) + ",";
                                // The items table serializes as an array with one object per kept
                                // item. In the XML this becomes repeated <ProdutoPedido> elements.
                                string tabelaprodutopedido = JsonConvert.SerializeObject(dtProdutoPedido);
                                tabelaprodutopedido = " \"ProdutoPedido\": " + tabelaprodutopedido;
                                // Trace with a single column: "[{"Nome":"X"}]" is 14 characters
                                // long. Substring(1, 11) keeps {"Nome":"X", and the final text is
                                // {"Pedido": [{"Nome":"X", "ProdutoPedido": [...]}]}.
                                string jsonCompleto = Tabela_Pedido_Venda_Corrigida + tabelaprodutopedido + "}]}";

                                /*** Retornar ao ERPFlex via XML***/
                                XmlDocument x = JsonConvert.DeserializeXmlNode(jsonCompleto, "PedidoVenda");
                                // DeserializeXmlNode needs a single root, so "PedidoVenda" wraps
                                // the result. That root is then removed, leaving the bare <Pedido>
                                // element to append.
                                pedidosImportados += x.InnerXml.Replace("<PedidoVenda>", "").Replace("</PedidoVenda>", "");
                            }
                            else
                            {
                                // Without kept items, or with an error, the order is wrapped as
                                // {"Pedido": [ ... ]}, with no ProdutoPedido part.
                                Tabela_Pedido_Venda_Corrigida = "{\"Pedido\": " + Tabela_Pedido_Venda_Corrigida;
                                string tabelaProdutoPedido = Tabela_Pedido_Venda_Corrigida + "}";
                                XmlDocument x = JsonConvert.DeserializeXmlNode(tabelaProdutoPedido, "PedidoVenda");
                                string a = x.InnerXml.Replace("<PedidoVenda>", "").Replace("</PedidoVenda>", "");
                                // The closing </Pedido> is removed and put back after erroPedido,
                                // so the <erro> element ends up inside the order's own element.
                                pedidosNaoImportados += a.Replace("</Pedido>", "") + erroPedido + "</Pedido>";
                            }

                            // Clearing both tables keeps one order per fragment. Without this,
                            // every later fragment would repeat the earlier orders and items.
                            dtPedidos.Clear();

                            dtProdutoPedido.Clear();

                        }
                        // With no failures, the result holds only the imported block, shaped as
                        // <Pedidos><PedidoVendaImportado><Pedido>...</Pedido></PedidoVendaImportado></Pedidos>.
                        if (pedidosNaoImportados.Equals(""))
                            return "<Pedidos><PedidoVendaImportado>" + pedidosImportados + "</PedidoVendaImportado></Pedidos>";
                        if (pedidosNaoImportados.Equals("") && !pedidosImportados.Equals(""))
                        {
                            return "<Pedidos><PedidoNaoImportados>" + pedidosNaoImportados + "</PedidoNaoImportados><PedidoVendaImportado>" + pedidosImportados + "</PedidoVendaImportado></Pedidos>";
                        }
                        else if(!pedidosNaoImportados.Equals("") && pedidosImportados.Equals(""))
                        {
                            // When every order failed, only the not-imported block is returned.
                            return "<Pedidos><PedidoNaoImportados>" + pedidosNaoImportados + "</PedidoNaoImportados></Pedidos>";

                        }
                        // When both kinds are present, the not-imported block comes first and the
                        // imported block follows it.
                        return "<Pedidos><PedidoNaoImportados>" + pedidosNaoImportados + "</PedidoNaoImportados><PedidoVendaImportado>" + pedidosImportados + "</PedidoVendaImportado></Pedidos>";
                    }
                    else
                    {
                        // The session is logged out before answering. If logout throws, its
                        // message is returned instead of the no-records text.
                        string x = "<semregistro>Não existem registos encontrados.</semregistro>";
                        try
                        {
                            binding.logout();
                        }
                        catch (Exception ex)
                        {
                            return "<erro>" + ex.Message + "</erro>";
                        }
                        return x;
                    }
                }
                else
                {
                    string x = "<semregistro>Não existem registos encontrados.</semregistro>";
                    try
                    {
                        binding.logout();
                    }
                    catch (Exception ex)
                    {
                        return "<erro>" + ex.Message + "</erro>";
                    }
                    return x;
                }



            }
            catch (Exception ex)
            {
                // The original message is kept only if logout succeeds. A failing logout returns
                // its own message in its place.
                string erro = "<erro>" + ex.Message + "</erro>";
                try
                {
                    binding.logout();
                }
                catch (Exception exLogout)
                {
                    return "<erro>" + exLogout.Message + "</erro>";
                }
                return erro;
            }
        }

        /// <summary>
        /// Expects JSON with lormero/Produtos/produto entries. Each one is matched in the CRM by
        /// CodProd_ERP__c: the Product2 is updated if it exists, and created when the query returns
        /// no records.
        /// </summary>
        [WebMethod]
        public string ExportarProdutos(string username, string password, string token, string json)
        {
            // Gathers one line of text per saved product. It is returned as is, or with a prefix
            // when it contains an error.
            string resultado = "";
            LoginResult lr = new LoginResult();
            SforceService binding = new SforceService();
            try
            {
                binding.Timeout = 900000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                lr = binding.login(username, password + token);
                binding.Url = lr.serverUrl;
                binding.SessionHeaderValue = new SessionHeader();
                binding.SessionHeaderValue.sessionId = lr.sessionId;
                QueryResult queryResult = null;
           
                // Json.NET converts the JSON under a root named lormero. A top-level Produtos
                // object holding a produto array therefore becomes lormero/Produtos/produto
                // elements.
                XmlDocument obj = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(json, "lormero");
				XPathNavigator navigator = obj.CreateNavigator();
            
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(navigator.NameTable);
                // The namespace manager is empty, because the paths use no prefixes.
                XPathNodeIterator iterator = navigator.Select("lormero/Produtos/produto", nsmgr);

                iterator.MoveNext();
               
                 // Count is the number of produto elements. With none, the method returns an empty
                 // string.
                 int count = iterator.Count;

				if (count > 0)
				{
					XPathNavigator nav = iterator.Current;
                    XPathNodeIterator allDescendantsIterator = nav.SelectDescendants(XPathNodeType.Text, false);
                    string codigoSKU = "";
                    string codigoSKUS = "";


                    // Each field is gathered for all products into one string of segments ":<j>
                    // <letter> *<value>", with j counting down from the element count. Example:
                    // two SKUs P1 and P2 give ":2 A *P1:1 A *P2". The letter, A to I, marks which
                    // field a segment came from.
                    iterator = navigator.Select("lormero/Produtos/produto/ds_sku", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            codigoSKU = codigoSKU + ":" + j + " A *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        codigoSKUS = codigoSKU ?? "";
                    }

                    string descricao = "";
                    string descricoes = "";
                    iterator = navigator.Select("lormero/Produtos/produto/ds_produto", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            descricao = descricao + ":" + j + " B *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        descricoes = descricao ?? "";
                    }

                    string codigoBarra = "";
                    string codigosBarra = "";
                    iterator = navigator.Select("lormero/Produtos/produto/ds_codigo_barra", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            codigoBarra = codigoBarra + ":" + j + " C *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        codigosBarra = codigoBarra ?? "";
                    }

                    string pesoEmbalagem = "";
                    string pesosEmbalagem = "";

                    iterator = navigator.Select("lormero/Produtos/produto/nr_peso_embalagem", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            pesoEmbalagem = pesoEmbalagem + ":" + j + " D *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        pesosEmbalagem = pesoEmbalagem ?? "";
                    }


                    string quantidade = "";
                    string quantidades = "";

                    iterator = navigator.Select("lormero/Produtos/produto/nr_quantidade", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            quantidade = quantidade + ":" + j + " E *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        quantidades = quantidade ?? "";
                    }

                    string precoVenda = "";
                    string precosVenda = "";

                    iterator = navigator.Select("lormero/Produtos/produto/vlr_preco_venda", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            precoVenda = precoVenda + ":" + j + " F *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        precosVenda = precoVenda ?? "";
                    }

                    string ncm = "";
                    string ncms = "";

                    iterator = navigator.Select("lormero/Produtos/produto/cd_ncm", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            ncm = ncm + ":" + j + " G *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        ncms = ncm ?? "";
                    }

                    string custoTotal = "";
                    string custosTotais = "";

                    iterator = navigator.Select("lormero/Produtos/produto/vlr_custo_total", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            custoTotal = custoTotal + ":" + j + " H *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        custosTotais = custoTotal ?? "";
                    }

                    string codigoEspecificacaoST = "";
                    string codigosEspecificacaoST = "";

                    iterator = navigator.Select("lormero/Produtos/produto/nr_codigo_especificacao_st", nsmgr);
                    iterator.MoveNext();

                    if (iterator.Count > 0)
                    {
                        int j = iterator.Count;

                        while (j > 0)
                        {
                            codigoEspecificacaoST = codigoEspecificacaoST + ":" + j + " I *" + iterator.Current.Value;
                            iterator.MoveNext();
                            j--;
                        }
                        codigosEspecificacaoST = codigoEspecificacaoST ?? "";
                    }

                    string total = codigoSKUS + descricoes + codigosBarra + pesosEmbalagem + quantidades + precosVenda + ncms + custosTotais + codigosEspecificacaoST;
                    // Every segment starts with ':', so values[0] is an empty string. The
                    // remaining entries look like "2 A *P1".
                    string[] values = total.Split(':');
                    // The product count is taken from the last iterator, the one over
                    // nr_codigo_especificacao_st, so each produto is expected to carry that
                    // element.
                    int tamanho = iterator.Count;
                    // Sorting puts the empty string first and then groups segments by their
                    // number, each group ordered A to I. With the two SKUs above the order is "",
                    // "1 A *P2", "1 B ...", ... "1 I ...", "2 A *P1", ... Each product's nine
                    // values become consecutive, and products are handled in reverse document
                    // order.
                    Array.Sort(values, StringComparer.InvariantCulture);
                    ArrayList x = new ArrayList(values);
                    total = "";         
                    x.Remove(1);
                    // l starts at 1 to pass over the empty string at index 0. It advances nine
                    // times per product.
                    int l = 1;             
                    for (int k = 1; k <= tamanho; k++)
                    {
                        // Split('*')[1] keeps the text after the first asterisk, dropping the "<j>
                        // <letter> " prefix.
                        string skuCodigo = (x[l].ToString().Split('*'))[1];
                        l++;
                        string produtoName = (x[l].ToString().Split('*'))[1];
                        l++;
                        string produtoCodigoBarra = (x[l].ToString().Split('*'))[1];
                        l++;
                        string produtoPesoEmbalagem = (x[l].ToString().Split('*'))[1];
                        l++;
                        string produtoEstoque = (x[l].ToString().Split('*'))[1];
                        l++;
                        string produtoPreçoVenda = (x[l].ToString().Split('*'))[1];
                        l++;
                        string produtoNCM = (x[l].ToString().Split('*'))[1];
                        l++;
                        string produtoCustoTotal = (x[l].ToString().Split('*'))[1];
                        l++;
                        string especificacaoST = (x[l].ToString().Split('*'))[1];
                        l++;

                        string query = "";
                        // The SKU is matched against CodProd_ERP__c, with one query per product.
                        query = "SELECT 	Name, id FROM Product2 where CodProd_ERP__c =  '" + EscaparSoql(skuCodigo) + "'";
                        queryResult = binding.query(query);

                        // A non-empty records array updates the first match. A null records array
                        // leads to the create branch below.
                        if (queryResult.records != null)
                        {
                            if (queryResult.records.Length > 0)
                            {
                                Product2 produto = (Product2)queryResult.records[0];

                                // A fresh Product2 carrying only Id and the fields to change is
                                // sent, so fields left unset are not sent at all. For value-type
                                // fields, the matching ...Specified flag must be true, or the
                                // proxy leaves the field out of the request.
                                Product2 n = new Product2();
                                n.Id = produto.Id;
                                // Decimal text is parsed with the current culture after '.' is
                                // replaced by ','. Under a comma-decimal culture, "12.5" becomes
                                // "12,5" and then 12.5. An empty cost becomes 0.
                                n.CMV__c = produtoCustoTotal == "" ? Convert.ToDouble("0") : Convert.ToDouble(produtoCustoTotal.Replace('.', ','));
                                n.CMV__cSpecified = true;
                                n.CodProd_ERP__c = skuCodigo;
                                n.Name = produtoName;
                                n.NCM__c = produtoNCM ;
                                // The weight comes in kilograms and is stored in grams. Example:
                                // 0.25 becomes 250.
                                n.Peso_em_gramas__c = Convert.ToDouble(produtoPesoEmbalagem.Replace('.', ',')) * 1000;
                                n.Peso_em_gramas__cSpecified = true;
                                // Cost and CEST accept an empty value as 0. The weight above has
                                // no such check, so an empty weight throws and ends the whole call
                                // through the catch.
                                n.Cest__c = especificacaoST == "" ? Convert.ToDouble("0") : Convert.ToDouble(especificacaoST.Replace('.', ','));
                                n.Cest__cSpecified = true;
                                // Stock and sale price have no fields of their own here; they are
                                // written into Description as text.
                                n.Description = "Quantidade em Estoque: " + produtoEstoque + ", Valor do Produto: " + produtoPreçoVenda;
                                // One record is sent per call, so saveResults has a single entry.
                                SaveResult[] saveResults = binding.update(new sObject[] { n });

                                // Successes and failures are appended to resultado in turn.
                                for (int i = 0; i < saveResults.Length; i++)
                                {
                                    if (saveResults[i].success)
                                    {
                                        resultado += " Produto: " + produtoName + " Atualizado, ID:  " + saveResults[i].id;
                                    }
                                    else
                                    {
                                        resultado += " Error: could not create sobject for array element " + i + ".";
                                        resultado += "   The error reported was: " + saveResults[i].errors[0].message + "\n";
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Creation also sets ProductCode to the SKU. The update branch leaves
                            // ProductCode untouched.
                            Product2 n = new Product2();
                            n.Name = produtoName;
                            n.CMV__c = produtoCustoTotal == "" ? Convert.ToDouble("0") : Convert.ToDouble(produtoCustoTotal.Replace('.', ','));
                            n.CMV__cSpecified = true;
                            n.Cest__c = especificacaoST == "" ? Convert.ToDouble("0") : Convert.ToDouble(especificacaoST.Replace('.', ','));
                            n.Cest__cSpecified = true;                          
                            n.ProductCode = skuCodigo;
                            n.CodProd_ERP__c = skuCodigo;
                            n.NCM__c = produtoNCM;
                            // The weight is stored in grams, as in the update branch.
                            n.Peso_em_gramas__c = Convert.ToDouble(produtoPesoEmbalagem.Replace('.', ',')) * 1000;
                            n.Peso_em_gramas__cSpecified = true;                      
                            n.Description = "Quantidade em Estoque: " + produtoEstoque + ", Valor do Produto: " + produtoPreçoVenda;
                            // Uses the same single-record pattern as the update. The new record's
                            // Id comes back in the save result.
                            SaveResult[] saveResults = binding.create(new sObject[] { n });

                            for (int i = 0; i < saveResults.Length; i++)
                            {
                                if (saveResults[i].success)
                                {
                                    resultado += " Produto: " + produtoName + " Criado  com o ID:" + saveResults[i].id;

                                }
                                else
                                {
                                    resultado += " Error: could not create sobject for array element " + i + ".";
                                    resultado += "   The error reported was: " + saveResults[i].errors[0].message + "\n";
                                }
                            }
                        }
                    }                   
                }

            }
            catch (Exception ex)
            {
                // Any text already gathered in resultado is dropped here; only the error message
                // is returned.
                string erro = "<erro>" + ex.Message + "</erro>";
               try
                {
                    binding.logout();
                }
                catch (Exception exLogout)
                {
                    return "<erro>" + exLogout.Message + "</erro>";
                }
                return erro;
            }
           // The test is case-sensitive on "Erro", which matches the "Error:" lines written for
           // failed saves. Example: one failure returns "1 - erro Error: could not create ...".
           if (resultado.Contains("Erro"))
            {             
                return "1 - erro" + resultado;
            }
            else
            {
                return resultado;
            }
        }

        /// <summary>
        /// Lists the users who own at least one opportunity as &lt;representantes&gt; XML. Each
        /// owner gets one &lt;content&gt;&lt;dadorepresentante&gt; element with name, email,
        /// address and phone.
        /// </summary>
        [WebMethod]
        public string ImportarRepresentante(string username, string password, string token)
        {
            LoginResult lr = new LoginResult();
            SforceService binding = new SforceService();
            try
            {
                binding.Timeout = 900000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                lr = binding.login(username, password + token);
                binding.Url = lr.serverUrl;
                binding.SessionHeaderValue = new SessionHeader();
                binding.SessionHeaderValue.sessionId = lr.sessionId;

                string consultaUsuario = "";
                string consultaProprietarios = "";  

                QueryResult queryResult = null;
                QueryResult queryResultUsuario = null;


                // The address and phone variables are declared outside the loop and emptied for
                // each owner, so an owner with missing fields gets them empty.
                string x = "";
                string endereco = "";
                string cidade = "";
                string estado = "";
                string cep = "";
                string telefone = "";
                // Grouping opportunities by Ownerid yields one aggregate row per distinct owner,
                // with COUNT(Id) as its second field.
                consultaProprietarios = "SELECT Ownerid, COUNT (Id) FROM Opportunity GROUP BY Ownerid";



                queryResult = binding.query(consultaProprietarios);

                if (queryResult.records != null)
                {
                    if (queryResult.records.Length > 0)
                    {
                        for (int i = 0; i < queryResult.records.Length; i++)
                        {


                            // Resetting here keeps one owner's address or phone from carrying over
                            // to the next.
                            endereco = cidade = estado = cep = telefone = "";
                            AggregateResult aggregateResult = (AggregateResult)queryResult.records[i];

                            // Any holds the aggregate row's fields as XML elements in SELECT
                            // order. Any[0] is therefore the Ownerid, and InnerXml is its text.
                            string idProprietario = aggregateResult.Any[0].InnerXml;
                            consultaUsuario = "SELECT Name, Id, Email, Address, Phone, MobilePhone FROM User where Id = '" + idProprietario + "'";
                            queryResultUsuario = binding.query(consultaUsuario);
                            
                            // The lookup is by Id, so at most one user is expected.
                            if (queryResultUsuario.size > 0)
                            {

                                User u = (User)queryResultUsuario.records[0];

                                string nome_rep_venda = u.Name;
                                string email_rep_venda = u.Email;

                                // Each address part is copied only when non-empty. Otherwise the
                                // empty value set at the top of the pass remains.
                                if (u.Address != null)
                                {
                                    if (!string.IsNullOrEmpty(u.Address.street))
                                        endereco = u.Address.street;
                                    if (!string.IsNullOrEmpty(u.Address.city))
                                        cidade = u.Address.city;
                                    if (!string.IsNullOrEmpty(u.Address.state))
                                        estado = u.Address.state;
                                    if (!string.IsNullOrEmpty(u.Address.postalCode))
                                        cep = u.Address.postalCode.Replace("-", "").Replace(".", "").Trim();
                                }


                                if (u.Phone != null)
                                    telefone = u.Phone;

                                // telefone is never null at this point, so a MobilePhone, when
                                // present, always replaces Phone.
                                if (telefone != null && u.MobilePhone != null)
                                    telefone = u.MobilePhone;

                                // Plus signs are removed from the number, and surrounding spaces
                                // are trimmed.
                                telefone= telefone.Replace("+", "");
                                telefone = telefone.Trim();

                                // Each owner adds one <content> block. The values appear in the
                                // order name, email, street, city, state, CEP and phone.
                                x+= "<content><dadorepresentante><nome>"+nome_rep_venda+
                                    "</nome> <email>"+email_rep_venda+
                                    "</email><rua>"+endereco+
                                    "</rua><cidade>"+cidade+
                                    "</cidade><estado>"+estado+
                                    "</estado><cep>"+cep+
                                    "</cep><telefone>"+telefone+
                                    "</telefone></dadorepresentante></content>";
                              

                            }
                            else
                            {
                                x = "<semregistro>Não existem registos encontrados.</semregistro>";                               

                            }
                        }

                    }
                    else
                    {
                        x = "<semregistro>Não existem registos encontrados.</semregistro>";
                    }
                }
                else
                {
                    x = "<semregistro>Não existem registos encontrados.</semregistro>";
                }
                // The accumulated fragments are wrapped in a single <representantes> root.
                return "<representantes>" + x + "</representantes>";

            }
            catch (Exception ex)
            {
                string erro = "<erro>" + ex.Message + "</erro>";
                try
                {
                    binding.logout();
                }
                catch (Exception exLogout)
                {
                    return "<erro>" + exLogout.Message + "</erro>";
                }
                return erro;
            }
        }

        /// <summary>
        /// Returns every non-deleted account as &lt;clientes&gt; XML. Accounts with all required
        /// data produce a &lt;content&gt;&lt;dadoscliente&gt; block; the others produce an
        /// &lt;erro&gt; element naming the account.
        /// </summary>
        [WebMethod]
        public string ImportarClientes(string username, string password, string token)
        {
            LoginResult lr = new LoginResult();
            SforceService binding = new SforceService();
            try
            {
                binding.Timeout = 900000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                lr = binding.login(username, password + token);
                binding.Url = lr.serverUrl;
                binding.SessionHeaderValue = new SessionHeader();
                binding.SessionHeaderValue.sessionId = lr.sessionId;

                string query = "";

                QueryResult queryResult = null;

                Contact Contato = new Contact();

                // These variables are shared across accounts and emptied for each one, so an
                // account's empty fields never take the previous account's values.
                string endereco = "";
                string cidade = "";
                string estado = "";
                string cep = "";
                string telefone = "";
                string nome = "";
                string email = "";
                string ddd = "";
                string ddi = "";
                string bairro = "";
                string numero = "";
                string complemento = "";


                string x = "";
                // All accounts are read in one query, with their contacts through the nested
                // SELECT. IsDeleted is selected so that deleted rows can be skipped below.
                query = "SELECT 	Name,id,IsDeleted, Phone, ShippingAddress,BillingAddress,CPF_CNPJ__c, Inscri_o_Estadual__c,Bairro_de_Cobranca__c,N_mero_de_Cobranca__c " +
                    ",Complemento_de_Cobranca__c,CEP__c,(select Name, Phone, Email from Contacts)  FROM Account";

                queryResult = binding.query(query);

                if (queryResult.records != null)
                {
                    if (queryResult.records.Length > 0)
                    {
                        for (int i = 0; i < queryResult.records.Length; i++)
                        {
                            Account a = (Account)queryResult.records[i];
                            // Deleted accounts are skipped without any output.
                            bool IsDeleted = (bool)a.IsDeleted;
                            endereco = cidade = estado = cep = telefone = nome = email = ddd = ddi = bairro = numero = complemento = "";

                            if (!IsDeleted)
                            {
                                string razaoSocial = a.Name;
                                // Both the legal name and the trade name come from the account
                                // Name.
                                string nomeFantasia = a.Name;
                                string cpf = a.CPF_CNPJ__c;
                                // cpf and cnpj hold the same CPF_CNPJ__c value, so both output
                                // elements carry the same document.
                                string cnpj = a.CPF_CNPJ__c;                               
                                string inscricaoEstadual = a.Inscri_o_Estadual__c;
                                // An empty state registration is sent as ISENTO.
                                if (string.IsNullOrEmpty(inscricaoEstadual))
                                    inscricaoEstadual = "ISENTO";


                                if (a.Contacts != null)
                                {
                                    // Every contact is visited, but each one overwrites the
                                    // previous, so the last contact's name, phone and email are
                                    // kept.
                                    for (int j = 0; j < a.Contacts.size; j++)
                                    {
                                        Contato = (Contact)a.Contacts.records[j];
                                        nome = Contato.Name;
                                        telefone = Contato.Phone;
                                        email = Contato.Email;
                                        ddd = "11";
                                        ddi = "55";
                                    }
                                }
                                else
                                {
                                    // Without contacts, the phone falls back from
                                    // Telefone_Celular__c to Telefone_Comercial__c to
                                    // Telefone_Residencial__c, taking the first non-empty one.
                                    nome = a.Name;
                                    telefone = a.Telefone_Celular__c;
                                    if (string.IsNullOrEmpty(telefone))
                                        telefone = a.Telefone_Comercial__c;
                                    if (string.IsNullOrEmpty(telefone))
                                        telefone = a.Telefone_Residencial__c;
                                    ddd = "11";
                                    ddi = "55";
                                    // The email column takes the account's Website value when it
                                    // has one.
                                    if (!string.IsNullOrEmpty(a.Website))
                                        email = a.Website.ToString();
                                    else
                                        email = "";
                                }

                                // The shipping address is preferred. The billing address is used
                                // only when ShippingAddress is null, not when it is merely
                                // incomplete.
                                if (a.ShippingAddress != null)
                                {
                                    if (!string.IsNullOrEmpty(a.ShippingAddress.street))
                                        endereco = a.ShippingAddress.street;
                                    if (!string.IsNullOrEmpty(a.ShippingAddress.city))
                                        cidade = a.ShippingAddress.city;
                                    if (!string.IsNullOrEmpty(a.ShippingAddress.state))
                                        estado = a.ShippingAddress.state;
                                    if (!string.IsNullOrEmpty(a.ShippingAddress.postalCode))
                                        cep = a.ShippingAddress.postalCode.Replace("-", "").Replace(".", "").Trim();
                                    // CEP__c is the fallback when the address has no postal code.
                                    // When that field is also empty, the client comes back as an erro.
                                    if (string.IsNullOrEmpty(cep))
                                        cep = (a.CEP__c ?? "").Replace("-", "").Replace(".", "").Trim();

                                    // District, number and complement come from the Cobranca
                                    // fields in both branches.
                                    bairro = a.Bairro_de_Cobranca__c;
                                    numero = a.N_mero_de_Cobranca__c.ToString();
                                    complemento = a.Complemento_de_Cobranca__c;

                                    // Every listed field must be non-empty for the client to be
                                    // exported; email, phone and complement are not checked.
                                    // Example: a missing district produces the <erro> element
                                    // below instead.
                                    if (!string.IsNullOrEmpty(razaoSocial) &&
                                        !string.IsNullOrEmpty(nomeFantasia) &&
                                        !string.IsNullOrEmpty(cpf) &&
                                        !string.IsNullOrEmpty(cnpj) &&
                                        !string.IsNullOrEmpty(inscricaoEstadual) &&
                                        !string.IsNullOrEmpty(endereco) &&
                                        !string.IsNullOrEmpty(numero) &&
                                        !string.IsNullOrEmpty(bairro) &&
                                        !string.IsNullOrEmpty(cidade) &&
                                        !string.IsNullOrEmpty(cep) &&
                                        !string.IsNullOrEmpty(estado) &&
                                        !string.IsNullOrEmpty(nome) &&
                                        !string.IsNullOrEmpty(ddd)
                                        )
                                        x += "<content><dadoscliente><dadocliente><razaosocial>" + razaoSocial + "</razaosocial> <nomefantasia>" + nomeFantasia + "</nomefantasia><cpf>" + cpf + "</cpf><cnpj> " + cnpj + "</cnpj><inscricaoestadual>" + inscricaoEstadual + "</inscricaoestadual></dadocliente> <enderecos><endereco><rua>" + endereco + "</rua><numero>" + numero + "</numero><complemento>" + complemento + "</complemento><bairro>" + bairro + "</bairro><cidade>" + cidade + "</cidade><cep>" + cep + "</cep><uf>" + estado + "</uf></endereco><pessoa><nome>" + nome + "</nome><email>" + email + "</email><telefone><ddd>" + ddd + "</ddd><numero>" + telefone + "</numero></telefone></pessoa></enderecos></dadoscliente></content>";
                                    else
                                    {
                                        // The error names the account by its Name, which
                                        // razaoSocial holds.
                                        x += " <erro>houve um erro ao importar o cliente: " + razaoSocial + " as informações não estão preenchidas corretamente, verifique o cadastro do cliente </erro>";
                                    }

                                }

                                else if (a.BillingAddress != null)
                                {
                                    // Applies the same rules as the shipping branch, here to
                                    // BillingAddress.
                                    if (!string.IsNullOrEmpty(a.BillingAddress.street))
                                        endereco = a.BillingAddress.street;
                                    if (!string.IsNullOrEmpty(a.BillingAddress.city))
                                        cidade = a.BillingAddress.city;
                                    if (!string.IsNullOrEmpty(a.BillingAddress.state))
                                        estado = a.BillingAddress.state;
                                    if (!string.IsNullOrEmpty(a.BillingAddress.postalCode))
                                        cep = a.BillingAddress.postalCode.Replace("-", "").Replace(".", "").Trim();
                                    if (string.IsNullOrEmpty(cep))
                                        cep = (a.CEP__c ?? "").Replace("-", "").Replace(".", "").Trim();
                                    bairro = a.Bairro_de_Cobranca__c;
                                    numero = a.N_mero_de_Cobranca__c.ToString();
                                    complemento = a.Complemento_de_Cobranca__c;

                                    if (!string.IsNullOrEmpty(razaoSocial) &&
                                        !string.IsNullOrEmpty(nomeFantasia) &&
                                        !string.IsNullOrEmpty(cpf) &&
                                        !string.IsNullOrEmpty(cnpj) &&
                                        !string.IsNullOrEmpty(inscricaoEstadual) &&
                                        !string.IsNullOrEmpty(endereco) &&
                                        !string.IsNullOrEmpty(numero) &&
                                        !string.IsNullOrEmpty(bairro) &&
                                        !string.IsNullOrEmpty(cidade) &&
                                        !string.IsNullOrEmpty(cep) &&
                                        !string.IsNullOrEmpty(estado) &&
                                        !string.IsNullOrEmpty(nome) &&
                                        !string.IsNullOrEmpty(ddd)
                                        )
                                        x += "<content><dadoscliente><dadocliente><razaosocial>" + razaoSocial + "</razaosocial> <nomefantasia>" + nomeFantasia + "</nomefantasia><cpf>" + cpf + "</cpf><cnpj> " + cnpj + "</cnpj><inscricaoestadual>" + inscricaoEstadual + "</inscricaoestadual></dadocliente> <enderecos><endereco><rua>" + endereco + "</rua><numero>" + numero + "</numero><complemento>" + complemento + "</complemento><bairro>" + bairro + "</bairro><cidade>" + cidade + "</cidade><cep>" + cep + "</cep><uf>" + estado + "</uf></endereco><pessoa><nome>" + nome + "</nome><email>" + email + "</email><telefone><ddd>" + ddd + "</ddd><numero>" + telefone + "</numero></telefone></pessoa></enderecos></dadoscliente></content>";
                                    else
                                    {
                                        x += " <erro>houve um erro ao importar o cliente: " + razaoSocial + " as informações não estão preenchidas corretamente, verifique o cadastro do cliente </erro>";
                                    }
                                }
                                else
                                {
                                    // Reached when the account has neither a shipping nor a
                                    // billing address.
                                    x += "<erro> erro ao importar o cliente : " + razaoSocial + " pois o endereço do cliente não estava preenchido </erro>";
                                }

                            }

                        }
                    }

                    else
                    {
                        x = "<semregistro>Não existem registos encontrados.</semregistro>";
                    }
                }
                else
                {
                    x = "<semregistro>Não existem registos encontrados.</semregistro>";
                }


                // The fragments are wrapped in one <clientes> root. With no records, it holds only
                // the <semregistro> element.
                return "<clientes>" + x + "</clientes>";
            }
            catch (Exception ex)
            {
                string erro = "<erro>" + ex.Message + "</erro>";
                try
                {
                    binding.logout();
                }
                catch (Exception exLogout)
                {
                    return "<erro>" + exLogout.Message + "</erro>";
                }
                return erro;
            }
        }


        /// <summary>
        /// For each lormero/Clientes/cliente entry in the JSON, the receivables totals are written
        /// onto the Account whose CPF_CNPJ__c contains ds_documento. Only the first match is
        /// updated.
        /// </summary>
        [WebMethod]
        public string ExportarContasReceber(string username, string password, string token, string json)
        {
            string resultado = "";
            LoginResult lr = new LoginResult();
            SforceService binding = new SforceService();
            try
            {
                binding.Timeout = 900000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                lr = binding.login(username, password + token);
                binding.Url = lr.serverUrl;
                binding.SessionHeaderValue = new SessionHeader();
                binding.SessionHeaderValue.sessionId = lr.sessionId;

                QueryResult queryResult = null;

                string query = "";
                // These values are overwritten for each cliente element.
                string documentoCliente;
                string atrasodias = "";
                string valorTitulosVencer = "";
                string valorTitulosVencidos = "";
                string totalTitulosAberto = "";
                string informacoesTotalTitulos = "";
                string informacoesTotalTitulosVencer = "";
                string informacoesTotalTitulosPago = "";
                string creditoAprovado = "";
                string valorCreditoAprovado = "";
                string valorSaldo = "";
                string valorTotalemAtraso = "";

                XmlDocument obj = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(json, "lormero");
                // The JSON must have a top-level Clientes object holding a cliente array, which
                // becomes lormero/Clientes/cliente.
                XmlNodeList clientes = obj.SelectNodes("lormero/Clientes/cliente");

                foreach (XmlNode cliente in clientes)
                {
                    // Item(0) returns null when an element is missing, and reading InnerXml then
                    // throws. A single missing element in any cliente ends the call through the
                    // catch, so the remaining clients are not processed.
                    XmlNode cpfnode = cliente.SelectNodes("ds_documento").Item(0);

                    documentoCliente = cpfnode.InnerXml;

                    XmlNode diasAtrasoNode = cliente.SelectNodes("total_dias_atraso").Item(0);
                    atrasodias = diasAtrasoNode.InnerXml;

                    XmlNode valorTitulosVencerNode = cliente.SelectNodes("vlr_total_titulos_a_vencer").Item(0);
                    valorTitulosVencer = valorTitulosVencerNode.InnerXml;

                    XmlNode valorTitulosVencidosNode = cliente.SelectNodes("vlr_total_titulos_vencidos").Item(0);
                    valorTitulosVencidos = valorTitulosVencidosNode.InnerXml;

                    XmlNode totalTitulosAbertoNode = cliente.SelectNodes("qtd_total_titulos_aberto").Item(0);
                    totalTitulosAberto = totalTitulosAbertoNode.InnerXml;

                    XmlNode informacoesTotalTitulosNode = cliente.SelectNodes("ds_informacoes").Item(0);
                    informacoesTotalTitulos = informacoesTotalTitulosNode.InnerXml;

                    XmlNode informacoesTotalTitulosVencerNode = cliente.SelectNodes("ds_informacoes_a_vencer").Item(0);
                    informacoesTotalTitulosVencer = informacoesTotalTitulosVencerNode.InnerXml;

                    XmlNode informacoesTotalTitulosPagoNode = cliente.SelectNodes("ds_informacoes_12_meses").Item(0);
                    informacoesTotalTitulosPago = informacoesTotalTitulosPagoNode.InnerXml;

                    XmlNode creditoAprovadoNode = cliente.SelectNodes("fg_credito_aprovado").Item(0);
                    creditoAprovado = creditoAprovadoNode.InnerXml;

                    XmlNode valorCreditoAprovadoNode = cliente.SelectNodes("vlr_credito_cliente").Item(0);
                    valorCreditoAprovado = valorCreditoAprovadoNode.InnerXml;

                    XmlNode valorSaldoNode = cliente.SelectNodes("vlr_saldo").Item(0);
                    valorSaldo = valorSaldoNode.InnerXml;

                    XmlNode valorTotalemAtrasoNode = cliente.SelectNodes("vlr_total_titulos_aberto").Item(0);
                    valorTotalemAtraso = valorTotalemAtrasoNode.InnerXml;

                    // The document must match the account's CPF_CNPJ__c exactly. Only records[0]
                    // is updated.
                    query = "SELECT  id,Name,Empresa_de_Faturamento__c FROM Account where CPF_CNPJ__c =  '" + EscaparSoql(documentoCliente) + "'";

                    queryResult = binding.query(query);

                    // When records is null, the client is skipped without any message in
                    // resultado.
                    if (queryResult.records != null)
                    {
                        Account a = (Account)queryResult.records[0];

                        // As in the product update, only Id and the fields set below are sent, and
                        // each value field needs its Specified flag.
                        Account u = new Account();

                        u.Id = a.Id;

                        // Empty values become 0. Other values are parsed with the current culture
                        // after '.' becomes ','.
                        u.Dias_em_atraso__c = atrasodias == "" ? Convert.ToDouble(0) : Convert.ToDouble(atrasodias.Replace('.', ','));
                        u.Dias_em_atraso__cSpecified = true;

                        u.Total_de_titulos_a_vencer__c = valorTitulosVencer == "" ? Convert.ToDouble(0) : Convert.ToDouble(valorTitulosVencer.Replace('.', ','));
                        u.Total_de_titulos_a_vencer__cSpecified = true;

                        u.Total_de_t_tulos_j_vencidos__c = valorTitulosVencidos == "" ? Convert.ToDouble(0) : Convert.ToDouble(valorTitulosVencidos.Replace('.', ','));
                        u.Total_de_t_tulos_j_vencidos__cSpecified = true;

                        // Empty detail texts are sent as a single space.
                        if (string.IsNullOrEmpty(informacoesTotalTitulosVencer))
                            informacoesTotalTitulosVencer = " ";
                        u.Detalhes_dos_titulos_a_vencer__c = informacoesTotalTitulosVencer;

                        if (string.IsNullOrEmpty(informacoesTotalTitulos))
                            informacoesTotalTitulos = " ";
                        u.Detalhes_dos_titulos_vencidos__c = informacoesTotalTitulos;

                        if (string.IsNullOrEmpty(informacoesTotalTitulosPago))
                            informacoesTotalTitulosPago = " ";
                        u.Detalhes_dos_titulos_pagos__c = informacoesTotalTitulosPago;

                        u.Limite_de_Cr_dito_Total__c = valorCreditoAprovado == "" ?  Convert.ToDouble(0) : Convert.ToDouble(valorCreditoAprovado.Replace('.', ','));
                        u.Limite_de_Cr_dito_Total__cSpecified = true;

                        u.Limite_de_Cr_dito_Total_Utilizado__c = valorSaldo == "" ? Convert.ToDouble(0) : Convert.ToDouble(valorSaldo.Replace('.', ','));
                        u.Limite_de_Cr_dito_Total_Utilizado__cSpecified = true;

                        // The account's current Empresa_de_Faturamento__c is sent back unchanged.
                        // A fixed literal is used when it is empty.
                        u.Empresa_de_Faturamento__c = a.Empresa_de_Faturamento__c;

                        if (string.IsNullOrEmpty(u.Empresa_de_Faturamento__c))
                            u.Empresa_de_Faturamento__c = "Pro Skin";

                        u.Total_em_atraso__c = valorTotalemAtraso == "" ? Convert.ToDouble(0) : Convert.ToDouble(valorTotalemAtraso.Replace('.', ','));
                        u.Total_em_atraso__cSpecified = true;

                        // Convert.ToBoolean accepts "true" or "false" in any case; other text
                        // throws and ends the call. When the flag is empty, Venda_no_boleto__c is
                        // not set.
                        if (!string.IsNullOrEmpty(creditoAprovado))
                            u.Venda_no_boleto__c = Convert.ToBoolean(creditoAprovado) ? "S" : "N";

                        SaveResult[] saveResults = binding.update(new sObject[] { u });

                        for (int i = 0; i < saveResults.Length; i++)
                        {
                            if (saveResults[i].success)
                            {
                                resultado += "<cliente> Cliente: '" + a.Name + "' teve a informação do contas a receber atualizada </cliente>";
                            }
                            else
                            {
                                resultado += " <erro> Error: could not create sobject for array element " + i + ".";
                                resultado += "   The error reported was: " + saveResults[i].errors[0].message + "\n </erro>";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error text here also includes the messages gathered before the failure.
                string erro = "<erro>" + ex.Message + resultado + "</erro>";
                try
                {
                    binding.logout();
                }
                catch (Exception exLogout)
                {
                    return "<erro>" + exLogout.Message + "</erro>";
                }
                return erro;
            }
            if (resultado.Contains("erro"))
            {
                return resultado;
            }
            else
            {
                return resultado;
            }
        }

        /// <summary>
        /// Expects lormero/NewDataSet/Table rows. Each row's quantity goes to the stock field
        /// chosen by the empresa value. Any other empresa updates only the description.
        /// </summary>
        [WebMethod]
        public string ExportarSaldoEstoque(string username, string password, string token, string json)
        {
            string resultado = "";
            LoginResult lr = new LoginResult();
            SforceService binding = new SforceService();
            try
            {
                binding.Timeout = 900000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                lr = binding.login(username, password + token);
                binding.Url = lr.serverUrl;
                binding.SessionHeaderValue = new SessionHeader();
                binding.SessionHeaderValue.sessionId = lr.sessionId;


                QueryResult queryResult = null;

                string CodigoSKU = "";
                string empresa = "";
                string saldodisponivel = "";
                string estoqueminimo = "";

                string query = "";

                XmlDocument obj = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(json, "lormero");
                // The JSON must hold a NewDataSet object with a Table array. Each row gives
                // empresa, ds_sku, nr_quantidade and nr_estoque_minimo.
                XmlNodeList linhas = obj.SelectNodes("lormero/NewDataSet/Table");

                foreach (XmlNode linha in linhas)
                {
                    // A row missing any of the four elements throws when InnerXml is read, which
                    // ends the call through the catch.
                    XmlNode empresaNode = linha.SelectNodes("empresa").Item(0);
                    empresa = empresaNode.InnerXml;

                    XmlNode CodigoSKUNode = linha.SelectNodes("ds_sku").Item(0);
                    CodigoSKU = CodigoSKUNode.InnerXml;

                    XmlNode saldodisponivelNode = linha.SelectNodes("nr_quantidade").Item(0);
                    saldodisponivel = saldodisponivelNode.InnerXml;

                    XmlNode estoqueminimoNode = linha.SelectNodes("nr_estoque_minimo").Item(0);
                    estoqueminimo = estoqueminimoNode.InnerXml;

                    query = "SELECT 	Name, id FROM Product2 where CodProd_ERP__c =  '" + EscaparSoql(CodigoSKU) + "'";

                    queryResult = binding.query(query);

                    if (queryResult.records != null)
                    {
                        // Every product sharing the SKU is updated, not only the first.
                        for (int i = 0; i < queryResult.size; i++)
                        {
                            Product2 produto = (Product2)queryResult.records[i];

                            Product2 u = new Product2();

                            u.Id = produto.Id;

                            // The empresa text is compared exactly, case included, against two
                            // literals, each selecting one stock field. Any other value leaves
                            // both stock fields out of the update.
                            if (empresa.Equals("OBLENEXNAIL"))
                            {
                                u.Estoque_Pro_Skin__c = saldodisponivel == "" ? Convert.ToDouble(0) : Convert.ToDouble(saldodisponivel.Replace('.', ','));
                                u.Estoque_Pro_Skin__cSpecified = true;
                            }
                            else if (empresa.Equals("TALSAVAN"))
                            {
                                u.Estoque_Talsavan__c = saldodisponivel == "" ? Convert.ToDouble(0) : Convert.ToDouble(saldodisponivel.Replace('.', ','));
                                u.Estoque_Talsavan__cSpecified = true;
                            }

                            // Description is replaced with the minimum-stock text on every update,
                            // overwriting the stock and price text that ExportarProdutos stores in
                            // the same field.
                            u.Description = "Quantidade de estoque minimo: " + estoqueminimo;

                            SaveResult[] saveResults = binding.update(new sObject[] { u });

                            for (int j = 0; j < saveResults.Length; j++)
                            {
                                if (saveResults[j].success)
                                {
                                    resultado += "<Produto> Produto: '" + produto.Name + "' teve sua informação de estoque atualizada </Produto>";
                                }
                                else
                                {
                                    resultado += " <erro> Error: could not create sobject for array element " + j + ".";
                                    resultado += "   The error reported was: " + saveResults[j].errors[0].message + "\n </erro>";
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string erro = "<erro>" + ex.Message + "</erro>";
                try
                {
                    binding.logout();
                }
                catch (Exception exLogout)
                {
                    return "<erro>" + exLogout.Message + "</erro>";
                }
                return erro;
            }

            if (resultado.Contains("erro"))
            {
                return resultado;
            }
            else
            {
                return resultado;
            }
        }

        /// <summary>
        /// For each pedido_venda in the JSON, writes cd_pedido_venda, the sync date and the billing
        /// date onto the opportunities whose NumeroPedido__c equals cd_pedido_venda_site.
        /// </summary>
        [WebMethod]
        public string ExportarPedidoVenda(string username, string password, string token, string json)
        {
            string resultado = "";
            LoginResult lr = new LoginResult();
            SforceService binding = new SforceService();
            try
            {
                binding.Timeout = 900000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                lr = binding.login(username, password + token);
                binding.Url = lr.serverUrl;
                binding.SessionHeaderValue = new SessionHeader();
                binding.SessionHeaderValue.sessionId = lr.sessionId;  

                QueryResult queryResult = null;

                string query = "";
                string NumeroPedido_Erp = "";
                string NumeroPedido_SalesForce = "";
                string Data_Sincronizacao = "";
                string Data_Faturamento = "";

                // Every backslash is removed from the text before parsing, escape sequences
                // included.
                json = json.Replace("\\", "");
                XmlDocument obj = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(json, "lormero");
                // The expected path is a Pedidos_Venda object holding a pedido_venda array.
                XmlNodeList pedidos = obj.SelectNodes("lormero/Pedidos_Venda/pedido_venda");

                foreach (XmlNode pedido in pedidos)
                {
                    // As in the other exports, a missing element makes InnerXml throw and ends the
                    // call.
                    XmlNode NumeroPedidoNodeErp = pedido.SelectNodes("cd_pedido_venda").Item(0);
                    NumeroPedido_Erp = NumeroPedidoNodeErp.InnerXml;

                    XmlNode NumeroPedidoNodeSalesForce = pedido.SelectNodes("cd_pedido_venda_site").Item(0);
                    NumeroPedido_SalesForce = NumeroPedidoNodeSalesForce.InnerXml;

                    XmlNode DataSincronizacaoNode = pedido.SelectNodes("dt_sincronizacao").Item(0);
                    Data_Sincronizacao = DataSincronizacaoNode.InnerXml;

                    XmlNode DataFaturamentoNode = pedido.SelectNodes("dt_faturamento").Item(0);
                    Data_Faturamento = DataFaturamentoNode.InnerXml;

                    query = "SELECT Id, NumeroPedido__c, No_Pedido_ERPFlex__c FROM Opportunity WHERE Opportunity.NumeroPedido__c =  '" + EscaparSoql(NumeroPedido_SalesForce) + "'";

                    queryResult = binding.query(query);

                    if (queryResult.records != null)
                    {
                        // Every opportunity with that number is updated.
                        for (int i = 0; i < queryResult.size; i++)
                        {
                            Opportunity oportunidade = (Opportunity)queryResult.records[i];

                            Opportunity u = new Opportunity();

                            u.Id = oportunidade.Id;
                            // An opportunity that already has No_Pedido_ERPFlex__c keeps it; only
                            // an empty one takes cd_pedido_venda.
                            if (string.IsNullOrEmpty(oportunidade.No_Pedido_ERPFlex__c))
                                u.No_Pedido_ERPFlex__c = NumeroPedido_Erp;                         
   
                            // The sync date is required: an empty or unparsable value throws and
                            // ends the call. The billing date below is optional.
                            u.Sincroniza_o_com_e_Gest_o__c = System.Convert.ToDateTime(Data_Sincronizacao);
                            u.Sincroniza_o_com_e_Gest_o__cSpecified = true;

                            if (!string.IsNullOrEmpty(Data_Faturamento))
                            {
                                u.Data_de_faturamento__c = System.Convert.ToDateTime(Data_Faturamento);
                                u.Data_de_faturamento__cSpecified = true;
                            }

                            SaveResult[] saveResults = binding.update(new sObject[] { u });

                            for (int j = 0; j < saveResults.Length; j++)
                            {
                                if (saveResults[j].success)
                                {
                                    resultado += "<Pedidos_Venda><pedido_venda>Pedido '" + oportunidade.NumeroPedido__c
                                        + "' teve suas informações atualizadas </pedido_venda></Pedidos_Venda>";
                                }
                                else
                                {
                                    resultado += " <erro> Error: could not create sobject for array element " + j + ".";
                                    resultado += "   The error reported was: " + saveResults[j].errors[0].message + "\n </erro>";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string erro = "<erro>" + ex.Message + "</erro>";
                try
                {
                    binding.logout();
                }
                catch (Exception exLogout)
                {
                    return "<erro>" + exLogout.Message + "</erro>";
                }
                return erro;
            }
            // Here the session is logged out on success too. When the result already has errors, a
            // logout failure is appended to it.
            if (resultado.Contains("erro"))
            {
                string r = string.Empty;

                try
                {
                    binding.logout();

                }
                catch (Exception exLogout)
                {
                    r = "<erro>" + exLogout.Message + "</erro>";
                }


                return resultado + r;
            }
            else
            {
                try
                {
                    binding.logout();
                }
                catch (Exception exLogout)
                {
                    // On an otherwise clean run, a failed logout replaces the whole result with
                    // its error.
                    return "<erro>" + exLogout.Message + "</erro>";
                }
                return resultado;
            }
        }


        /// <summary>
        /// Runs a fixed history query on one hard-coded opportunity and returns the rows it read
        /// as the Pedidos table's XML, or &lt;erro&gt; with the exception's message.
        /// </summary>
        [WebMethod]
        public string TestarAlteracao(string username, string password, string token)
        {

            LoginResult lr = new LoginResult();
            SforceService binding = new SforceService();

            List<OpportunityFieldHistory> opportunityFieldHistories = new List<OpportunityFieldHistory>();

            try
            {
                binding.Timeout = 900000;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                lr = binding.login(username, password + token);
                binding.Url = lr.serverUrl;
                binding.SessionHeaderValue = new SessionHeader();
                binding.SessionHeaderValue.sessionId = lr.sessionId;

                string consultaHistorico = "";

                QueryResult queryResult = null;

                // WriteXml needs a table name, and Pedidos becomes the element name of each
                // written row.
                DataTable Pedidos = new DataTable("Pedidos");
                Pedidos.Columns.Add("IdOportunidade");
                Pedidos.Columns.Add("DataAlteracao");
                Pedidos.Columns.Add("ValorAntigo");
                Pedidos.Columns.Add("ValorAtual");

                // The filter is fixed to one field and one OpportunityId literal; no argument
                // changes it.
                consultaHistorico = "Select OpportunityId, OldValue, NewValue, IsDeleted, Id, Field, CreatedDate, CreatedById From OpportunityFieldHistory  where Field = 'No_Pedido_ERPFlex__c'and OpportunityId = '0063m00000hU703AAC' ";

                queryResult = binding.query(consultaHistorico);

                if(queryResult.records != null)
                {
                    if (queryResult.records.Length > 0)
                    {
                        for (int i = 0; i < queryResult.records.Length; i++)
                        {
                            DataRow drPedido = Pedidos.NewRow();

                            opportunityFieldHistories.Add((OpportunityFieldHistory)queryResult.records[i]);

                            // The list starts empty and grows by one per pass, so index i is
                            // always the record just added.
                            drPedido["IdOportunidade"] = opportunityFieldHistories[i].OpportunityId;

                            drPedido["DataAlteracao"] = opportunityFieldHistories[i].CreatedDate;

                            drPedido["ValorAntigo"] = opportunityFieldHistories[i].OldValue;

                            drPedido["ValorAtual"] = opportunityFieldHistories[i].NewValue;

                            Pedidos.Rows.Add(drPedido);
                        }
                    }
                }
                // With no records, the table is still written, carrying no rows.
                StringWriter xmlPedidos = new StringWriter();
                Pedidos.WriteXml(xmlPedidos);
                return xmlPedidos.ToString();
            }
            catch (Exception ex)
            {
                // The exception's message is returned directly.
                return "<erro>" + ex.Message + "</erro>";
            }
        }


    }
}
