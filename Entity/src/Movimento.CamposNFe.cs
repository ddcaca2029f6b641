/*
 * Movimento exposes the fields of its fiscal document sub-objects (NFe, NFCe, NFSe, CFe,
 * Dados_NFe) and its client as flat properties, so callers can read and write them without going
 * through the nested objects. It also builds display strings and export file names from those
 * documents, clears the effetivation state, and offers filtered views of Produtos by their Tipo
 * code. ProdutosLinhaForPDV puts products, returned items, payments and status markers together
 * into the ordered list of lines a PDV screen shows, and it updates ModoRecebimento along the way.
 * The pass-through properties dereference the sub-objects directly, so those must be non-null
 * before access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;

namespace Entity
{
    public partial class Movimento : ICloneable
    {        
        /// <summary>
        /// Reads and writes the name on Cli_For itself, so a change here changes the shared client
        /// object, and a null Cli_For throws.
        /// </summary>
        public string Cliente__Nome
        {
            get { return Cli_For.Nome; }
            set { Cli_For.Nome = value; }
        }        

        /// <summary>
        /// The private setter has an empty body, so any assignment inside the class is discarded
        /// and the value always comes from Dados_NFe.
        /// </summary>
        public string Movimento_NFe__getNFe_Situacao { get => Dados_NFe.getNFe_Situacao; private set { } }
        public int NFCe__Tipo_Emissao
        {
            get { return NFCe.Tipo_Emissao; }
            set { NFCe.Tipo_Emissao = value; }
        }
        public int NFCe__Codigo_Status
        {
            get { return NFCe.Codigo_Status; }
            set { NFCe.Codigo_Status = value; }
        }
        public int NFe__Codigo_Status
        {
            get { return NFe.Codigo_Status; }
            set { NFe.Codigo_Status = value; }
        }
        public bool NFCe__Cancelado
        {
            get { return NFCe.Cancelado; }
            set { NFCe.Cancelado = value; }
        }
        public bool NFe__Cancelado
        {
            get { return NFe.Cancelado; }
            set { NFe.Cancelado = value; }
        }
        public int NFe__Tipo_Emissao
        {
            get { return NFe.Tipo_Emissao; }
            set { NFe.Tipo_Emissao = value; }
        }
        public bool NFe__Inutilizado
        {
            get { return NFe.Inutilizada; }
            set { NFe.Inutilizada = value; }
        }
        public bool NFCe__Inutilizado
        {
            get { return NFCe.Inutilizada; }
            set { NFCe.Inutilizada = value; }
        }

        /// <summary>
        /// Builds "Serie-Numero" from the NFC-e, for example series 1 and note 123 give "1-123",
        /// and gives an empty string when the note number fails isGreaterThanZero; the next two
        /// lines do the same for the NF-e and CF-e.
        /// </summary>
        public string getStr_NFCe => NFCe.Numero_Nota.isGreaterThanZero() ? string.Format("{0}-{1}", NFCe.Serie, NFCe.Numero_Nota) : string.Empty;
        public string getStr_NFe => NFe.Numero_Nota.isGreaterThanZero() ? string.Format("{0}-{1}", NFe.Serie, NFe.Numero_Nota) : string.Empty;
        public string getStr_CFe => this.CFe.Numero_Nota.isGreaterThanZero() ? string.Format("{0}-{1}", this.CFe.Serie, this.CFe.Numero_Nota) : string.Empty;
        public int NFCe__Numero_Nota
        {
            get => NFCe.Numero_Nota;
            set => NFCe.Numero_Nota = value;
        }
        public int NFCe__Serie
        {
            get => NFCe.Serie;
            set => NFCe.Serie = value;
        }

        /// <summary>
        /// As with the status above, the setter ignores assigned values.
        /// </summary>
        public string NfceOrCfe__NFe_Situacao { get => Dados_NFe.NFe_Situacao; private set { } }
        /// <summary>
        /// Reads Dados_NFe instead of a specific document and checks the number with a plain &gt;
        /// 0. Series 2 and note 50 give "2-50", and a zero note gives an empty string.
        /// </summary>
        public string getStrNfceOrCfe
        {
            get
            {
                if (Dados_NFe.Numero_Nota > 0)
                    return string.Format("{0}-{1}", Dados_NFe.Serie, Dados_NFe.Numero_Nota);
                return string.Empty;
            }
        }
        /// <summary>
        /// Picks the export name in this order: with no access key and a positive note number, the
        /// series and number; with no access key and no number, getSeqOrIde; otherwise the access
        /// key itself, whatever the note number is.
        /// </summary>
        public string getNomeXmlFileExport()
        {
            if (Dados_NFe.Chave_Acesso.isEmpty() && Dados_NFe.Numero_Nota.isGreaterThanZero())
                return Dados_NFe.getSerieAndNumeroNota();
            else if (Dados_NFe.Chave_Acesso.isEmpty())
                return getSeqOrIde;
            return Dados_NFe.Chave_Acesso;
        }
        public string NFCe__NFe_Situacao { get => NFCe.NFe_Situacao; }
        public string NFe__NFe_Situacao { get => NFe.NFe_Situacao; }
        public string CFe__NFe_Situacao { get => this.CFe.NFe_Situacao; }
        public int NFe__Numero_Nota
        {
            get { return NFe.Numero_Nota; }
            set { NFe.Numero_Nota = value; }
        }
        public int NFe__Serie
        {
            get { return NFe.Serie; }
            set { NFe.Serie = value; }
        }
        public int NFCe__Modelo
        {
            get { return NFCe.Modelo; }
            set { NFCe.Modelo = value; }
        }
        public int NFe__Modelo
        {
            get { return NFe.Modelo; }
            set { NFe.Modelo = value; }
        }
        public string NFCe__Chave_Acesso
        {
            get { return NFCe.Chave_Acesso; }
            set { NFCe.Chave_Acesso = value; }
        }
        public string NFe__Chave_Acesso
        {
            get { return NFe.Chave_Acesso; }
            set { NFe.Chave_Acesso = value; }
        }
        public string NFCe__Protocolo_Autorizacao
        {
            get { return NFCe.Protocolo_Autorizacao; }
            set { NFCe.Protocolo_Autorizacao = value; }
        }
        public string NFe__Protocolo_Autorizacao
        {
            get { return NFe.Protocolo_Autorizacao; }
            set { NFe.Protocolo_Autorizacao = value; }
        }
        public string NFSe__Protocolo_Autorizacao
        {
            get { return NFSe.Protocolo_Autorizacao; }
            set { NFSe.Protocolo_Autorizacao = value; }
        }
        public string NFCe__XML_Documento
        {
            get { return NFCe.XML_Documento; }
            set { NFCe.XML_Documento = value; }
        }
        public string NFe__XML_Documento
        {
            get { return NFe.XML_Documento; }
            set { NFe.XML_Documento = value; }
        }
        public string NFCe__XML_Autorizacao
        {
            get { return NFCe.XML_Autorizacao; }
            set { NFCe.XML_Autorizacao = value; }
        }
        public string NFe__XML_Autorizacao
        {
            get { return NFe.XML_Autorizacao; }
            set { NFe.XML_Autorizacao = value; }
        }
        public string NFCe__XML_Canc
        {
            get { return NFCe.XML_Canc; }
            set { NFCe.XML_Canc = value; }
        }
        public string NFe__XML_Canc
        {
            get { return NFe.XML_Canc; }
            set { NFe.XML_Canc = value; }
        }
        public string NFCe__XML_Retorno_Canc
        {
            get { return NFCe.XML_Retorno_Canc; }
            set { NFCe.XML_Retorno_Canc = value; }
        }
        public string NFe__XML_Retorno_Canc
        {
            get { return NFe.XML_Retorno_Canc; }
            set { NFe.XML_Retorno_Canc = value; }
        }

        /// <summary>
        /// Always clears the general effetivation flag, its date and its employee. The stock and
        /// financial flags are cleared only when the Operacao allows stock or financial, so they
        /// keep their values otherwise. Each cleared employee is replaced by a new empty
        /// Funcionario, not null.
        /// </summary>
        public static void resetEfetivacaoMovimento(Movimento mov)
        {
            mov.Efetivado = false;
            mov.Efetivado_Data = Tool.getDefaultDateTime();
            mov.Funcionario_Efetivacao = new Funcionario();
            if (mov.Operacao.Estoque)
            {
                mov.EfetivadoEstoque = false;
                mov.EfetivadoEstoqueData = Tool.getDefaultDateTime();
                mov.Funcionario_Efetivacao_Estoque = new Funcionario();
            }
            if (mov.Operacao.Financeiro)
            {
                mov.EfetivadoFinanceiro = false;
                mov.EfetivadoFinanceiroData = Tool.getDefaultDateTime();
                mov.Funcionario_Efetivacao_Financeiro = new Funcionario();
            }
        }
        /// <summary>
        /// Builds a new list on every read, so changes to the returned list do not reach Produtos.
        /// </summary>
        public List<Movimento_Produto> ProdutosOnlyEntradaSaida => Produtos.Where(i => i.isEntradaOuSaida()).ToList();


        /// <summary>
        /// Matches by comparing the product's Tipo string with the SERVICO description, and builds
        /// ProdutosOnlyEntradaSaida again on each read.
        /// </summary>
        public List<Movimento_Produto> ServicosOnlyEntradaSaida => ProdutosOnlyEntradaSaida.Where(i => i.Produto.Tipo.Equals(Produto.TIPO.SERVICO.toStringDescription())).ToList();
        public List<Movimento_Produto> ServicosOnlyEntradaSaidaNotAlteradoXml()
        {
            return ServicosOnlyEntradaSaida.Where(i => !i.AlteradoXml).ToList();
        }

        /// <summary>
        /// Joins the service descriptions with "|", so two services A and B give "A|B", and no
        /// services give an empty string.
        /// </summary>
        public string getDescricaoServicos() => string.Join("|",ServicosOnlyEntradaSaida.Select(i => i.getStrDescricaoServico).ToList());
        public List<Movimento_Linha_PDV> ProdutosLinhaForPDV
        {
            get
            {

                List<Movimento_Linha_PDV> objs = new List<Movimento_Linha_PDV>();
                // Forces ModoRecebimento to true when there is any active financial entry, when it
                // is already true, or when stock is effetivated. Otherwise it becomes true only if
                // isNotOnlyTroca() is false and Troca exists and is effetivated. Because the
                // current value is part of the test, reading this property can set it to true but
                // never back to false.
                ModoRecebimento = !FinanceiroOnlyAtivos.Any() && !ModoRecebimento && !EfetivadoEstoque ? (!isNotOnlyTroca() && (Troca?.Efetivado ?? false)) : true;
                // In normal mode, sale products come first, then returned items if there are any,
                // then the payment block when receiving.
                if (isNotModoTroca())
                {

                    foreach (Movimento_Produto produto in ProdutosOnlyEntradaSaida)
                        objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.PRODUTO, produto, ""));

                    // Numbers the returned-item lines from 1. The payment block below starts its
                    // own count again.
                    int count = 1;
                    // The devolution header and the returned items appear only when the exchange
                    // total is positive and Troca is non-null.
                    if (getTroca__Total_Final.isGreaterThanZero())
                    {
                        if (Troca != null)
                        {
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.DEVOLUCAO_TITULO, decimal.Zero, ""));
                            foreach (Movimento_Produto i in Troca.ProdutosOnlyEntradaSaida)
                            {
                                objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.PRODUTO_DEVOLUCAO, i, count.ToString()));
                                count++;
                            }
                        }
                    }

                    if (ModoRecebimento)
                    {
                        objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.TOTAL, Total_Final, ""));
                        // Change and credit types are left out of the numbered payment lines.
                        // Entries that isGerarCredito matches are added separately after the FALTA
                        // or TROCO line.
                        List<string> tipoNaoPermitidos = new List<string>() {
                            Financeiro_Conta.TIPO.TROCO.toStringDescription(),
                            Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription(),
                            Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription(),
                            Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription(),
                            Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription(),
                            Financeiro_Conta.TIPO.DINHEIRO_ENTRADA.toStringDescription(),
                            Financeiro_Conta.TIPO.DINHEIRO_ENTRADA_GERADO_TROCA_MAIOR.toStringDescription(),
                        };

                        // When there is an exchange, the devolution totalizer takes number 1, so
                        // the first payment becomes number 2.
                        count = 1;
                        // Payments are shown in order of their last change, not by line number.
                        var lst = FinanceiroOnlyAtivos.Where(i => !tipoNaoPermitidos.Contains(i.Tipo)).OrderBy(i => i.Data_Alteracao).ToList();
                        if (getTroca__Total_Final.isGreaterThanZero())
                        {
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.DEVOLUCAO_TOTALIZADOR, getTroca__Total_Final, count.ToString()));
                            count++;
                        }

                        foreach (var mp in lst)
                        {
                            objs.Add(new Movimento_Linha_PDV(mp, count));
                            count++;
                        }

                        // A positive remainder shows as FALTA. Zero or a negative remainder shows
                        // as TROCO with the sign flipped, so -5 shows as 5 and zero shows a TROCO
                        // line of 0.
                        if (getValorRestanteVenda > decimal.Zero)
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.FALTA, getValorRestanteVenda, ""));
                        else
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.TROCO, getValorRestanteVenda * decimal.MinusOne, ""));
                        
                        // Generated-credit entries go after the change line, ordered by Linha, and
                        // their numbers continue from the last payment.
                        var lstGerarCredito = FinanceiroOnlyAtivos.Where(i => i.isGerarCredito()).OrderBy(i => i.Linha).ToList();
                        if (lstGerarCredito.Any())
                        {
                            foreach (var mp in lstGerarCredito)
                            {
                                objs.Add(new Movimento_Linha_PDV(mp, count));
                                count++;
                            }
                        }

                        if (Desefetivado)
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.DESEFETIVADO, decimal.Zero, ""));
                        // Only the first delivery condition that matches adds a line. A delivery
                        // that is not yet effetivated shows as not received, even when its status
                        // is BAIXA.
                        if (isDelivery() && isNotEfetivado())
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.NAO_RECEBIDO_DELIVERY, decimal.Zero, ""));
                        else if (isDelivery() && Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.BAIXA.toInt()))
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.BaixadoDelivery, decimal.Zero, ""));
                        else if (isDelivery() && isEfetivado())
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.RecebidoDelivery, decimal.Zero, ""));
                    }
                }
                else
                {
                    // In exchange mode only the returned items and one MODO_TROCA line holding the
                    // exchange total are shown. No sale products or payments appear.
                    int count = 1;
                    if (Troca != null)
                    {
                        foreach (Movimento_Produto i in Troca.ProdutosOnlyEntradaSaida)
                        {
                            objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.PRODUTO_DEVOLUCAO, i, count.ToString()));
                            count++;
                        }
                    }

                    objs.Add(new Movimento_Linha_PDV(Movimento_Linha_PDV.PDV_MODE.MODO_TROCA, getTroca__Total_Final, ""));
                }
                return objs;
            }
        }

        /// <summary>
        /// Keeps items whose Tipo is one of the single-letter codes E, S, T or B.
        /// </summary>
        public List<Movimento_Produto> ProdutosOnlyEntradaSaidaMaisEstorno
        {
            get { return Produtos.Where(i => i.Tipo.Equals('E'.ToString()) || i.Tipo.Equals('S'.ToString())  || i.Tipo.Equals('T'.ToString()) || i.Tipo.Equals('B'.ToString())).ToList(); }
        }
        /// <summary>
        /// Gourmet lines are loaded products whose type is the SAIDA or CANCELADO description and
        /// whose Relacionado__Ide is Guid.Empty, that is, not linked to another item, ordered by
        /// Linha.
        /// </summary>
        public List<Movimento_Produto> ProdutosOnlySaidaToGourmet { get { return Produtos.Where(i => i.ProdutoCarregado && (i.Tipo.Equals(Movimento_Produto.TIPO.SAIDA.toStringDescription()) || i.Tipo.Equals(Movimento_Produto.TIPO.CANCELADO.toStringDescription())) && i.Relacionado__Ide.Equals(Guid.Empty)).OrderBy(i=>i.Linha).ToList(); } }
        /// <summary>
        /// Uses the same eight letter codes as ProdutosCancelados, so the two lists split Produtos
        /// between them with no overlap.
        /// </summary>
        public List<Movimento_Produto> ProdutosNaoCancelados { get { return Produtos.Where(i => !i.Tipo.Equals('C'.ToString()) && !i.Tipo.Equals('D'.ToString()) && !i.Tipo.Equals('O'.ToString()) && !i.Tipo.Equals('M'.ToString()) && !i.Tipo.Equals('L'.ToString()) && !i.Tipo.Equals('N'.ToString()) && !i.Tipo.Equals('Q'.ToString()) && !i.Tipo.Equals('Y'.ToString())).ToList(); } }
        public List<Movimento_Produto> ProdutosCancelados { get { return Produtos.Where(i => i.Tipo.Equals('C'.ToString()) || i.Tipo.Equals('D'.ToString()) || i.Tipo.Equals('O'.ToString()) || i.Tipo.Equals('M'.ToString()) || i.Tipo.Equals('L'.ToString()) || i.Tipo.Equals('N'.ToString()) || i.Tipo.Equals('Q'.ToString()) || i.Tipo.Equals('Y'.ToString())).ToList(); } }

    }

}
