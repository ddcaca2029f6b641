/*
 * Describes an operation that a sale, purchase, return, loan or adjustment runs under, with flags
 * for stock, finance, commission, fiscal documents, taxes and printing. Entrada_Saida and Tipo
 * hold the Description codes of ENTRADA_SAIDA and TIPO members. The is- methods compare those
 * codes through toStringDescription, so stored text must match exactly, case included.
 * Tipo_Baixa_Estoque holds a TIPO_BAIXA_ESTOQUE number that, together with Estoque and Financeiro,
 * decides when stock moves. The layout properties wrap print layout objects and expose their Ide,
 * so a layout can be set from its id alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util.CustomClasses;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using Util.Enumerators;

namespace Entity
{
    [Serializable]
    public class Operacao
    {
        /// <summary>
        /// Char literals make ENTRADA 69 and SAIDA 83. Every alias carries the same Description
        /// letter as the member it equals, so a lookup by value yields E or S whichever name the
        /// runtime picks.
        /// </summary>
        public enum ENTRADA_SAIDA
        {
            [DescriptionAttribute("E")]
            ENTRADA = 'E',
            [DescriptionAttribute("S")]
            SAIDA = 'S',
            [DescriptionAttribute("E")]
            E = ENTRADA,
            [DescriptionAttribute("S")]
            S = SAIDA,
            [DescriptionAttribute("E")]
            Entrada = ENTRADA,
            [DescriptionAttribute("S")]
            Saida = SAIDA,
            // Gourmet's operation search: OperacaoBLL.list filters by one letter, and the sale
            // screen picks among the exit operations.
            [DescriptionAttribute("S")]
            Entrada_e_Saída = SAIDA,
            // The PDV's settings window spells the exit direction with its accent.
            [DescriptionAttribute("S")]
            Saída = SAIDA
        }
        public int Codigo { get; set; }
        /// <summary>
        /// isSaida and isEntrada compare this against the ENTRADA_SAIDA descriptions; the empty
        /// string set by the constructor matches neither.
        /// </summary>
        public string Entrada_Saida { get; set; }
        public string Nome { get; set; }
        public bool Estoque { get; set; }
        public bool Financeiro { get; set; }
        public bool Comissao { get; set; }
        public bool TotalSomaComissao { get; set; }
        public bool Nota { get; set; }
        public bool CupomFiscal { get; set; }
        /// <summary>
        /// Holds a TIPO description code, such as VND or COM, which the is- methods compare and
        /// getTipo__Nome turns into a display name.
        /// </summary>
        public string Tipo { get; set; }
        public bool PercAproveitamento { get; set; }
        public bool DetalheNFe { get; set; }
        public bool DetalheTicket { get; set; }
        public bool CalculaICMS { get; set; }
        public bool CalculaIPI { get; set; }
        public bool CalculaPIS { get; set; }
        public bool CalculaCOFINS { get; set; }
        public string ObsFiscais { get; set; }
        public string ObsNFCe { get; set; }
        public bool Ticket { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public bool Solicitar_Ticket { get; set; }
        public bool Solicitar_Impressora { get; set; }
        public bool Imprime_Agrupado { get; set; }

        public LayoutImpressao Layout_Ticket { get; set; }

        /// <summary>
        /// Both accessors create Layout_Ticket when it is null, so even reading the id of an
        /// operation that has no layout attaches an empty one.
        /// </summary>
        public Guid Layout_Ticket__Ide
        {
            get
            {
                if (Layout_Ticket == null) Layout_Ticket = new LayoutImpressao();
                return Layout_Ticket.Ide;
            }
            set
            {
                if (Layout_Ticket == null) Layout_Ticket = new LayoutImpressao();
                Layout_Ticket.Ide = value;
            }
        }
        public bool Solicita_Liberar_Movimento { get; set; }

        /// <summary>
        /// Holds a TIPO_BAIXA_ESTOQUE value as its int, and the isBaixaEstoque checks read it.
        /// </summary>
        public int Tipo_Baixa_Estoque { get; set; }

        public bool Permite_Baixa_Parcial_Estoque { get; set; }

        public bool Emitir_NF_Sem_Receb { get; set; } = false;
        public LayoutImpressao Layout_Ticket_OS { get; set; }

        /// <summary>
        /// Follows the same create-on-access rule as Layout_Ticket__Ide.
        /// </summary>
        public Guid Layout_Ticket_OS__Ide
        {
            get
            {
                if (Layout_Ticket_OS == null) Layout_Ticket_OS = new LayoutImpressao();
                return Layout_Ticket_OS.Ide;
            }
            set
            {
                if (Layout_Ticket_OS == null) Layout_Ticket_OS = new LayoutImpressao();
                Layout_Ticket_OS.Ide = value;
            }
        }

        public bool Permite_Abertura_OS { get; set; }

        
        public bool PermiteEmitirCfe { get; set; }

        public bool CalculaISS { get; set; }

        public bool PermiteEmitirNFSe { get; set; }

        public LayoutImpressao LayoutTicketCozinha { get; set; }

        /// <summary>
        /// Unlike the ticket layouts above, the getter returns Guid.Empty without creating a
        /// layout, and only the setter creates one.
        /// </summary>
        public Guid LayoutTicketCozinha__Ide
        {
            get => LayoutTicketCozinha?.Ide ?? Guid.Empty;
            set
            {
                if (LayoutTicketCozinha == null) LayoutTicketCozinha = new LayoutImpressao();
                LayoutTicketCozinha.Ide = value;
            }
        }
        public LayoutImpressao LayoutTicketCozinhaCancelamento { get; set; }

        /// <summary>
        /// Behaves like LayoutTicketCozinha__Ide: reading does not create a layout, but writing
        /// does.
        /// </summary>
        public Guid LayoutTicketCozinhaCancelamento__Ide
        {
            get => LayoutTicketCozinhaCancelamento?.Ide ?? Guid.Empty;
            set
            {
                if (LayoutTicketCozinhaCancelamento == null) LayoutTicketCozinhaCancelamento = new LayoutImpressao();
                LayoutTicketCozinhaCancelamento.Ide = value;
            }
        }

        public bool Inativo { get; set; }

        public string Descricao { get; set; }

        public bool ImprimeAgrupadoCozinha { get; set; }

        public EtiquetaReport LayoutNFe { get; set; }

        /// <summary>
        /// These accessors have no null check and rely on LayoutNFe and LayoutCarne being non-null,
        /// as the constructor leaves them. Assigning null to either object makes its accessors
        /// throw NullReferenceException.
        /// </summary>
        public Guid LayoutNFe__Ide { get => LayoutNFe.Ide; set => LayoutNFe.Ide = value; }

        public EtiquetaReport LayoutCarne { get; set; }
        public Guid LayoutCarne__Ide { get => LayoutCarne.Ide; set => LayoutCarne.Ide = value; }

        /// <summary>
        /// Most flags start false, but Comissao, the four tax calculations (ICMS, IPI, PIS, COFINS)
        /// and Ticket start true. Every layout object is created, so the Ide accessors have
        /// something to read.
        /// </summary>
        public Operacao()
        {
            this.Codigo = default(int);
            this.Entrada_Saida = string.Empty;
            this.Tipo = string.Empty;
            this.Nome = string.Empty;
            this.Estoque = default(bool);
            this.Financeiro = default(bool);
            this.Comissao = true;
            this.TotalSomaComissao = false;
            this.Nota = default(bool);
            this.CupomFiscal = default(bool);
            this.PercAproveitamento = default(bool);
            this.DetalheNFe = default(bool);
            this.DetalheTicket = default(bool);
            this.CalculaICMS = true;
            this.CalculaIPI= true;
            this.CalculaPIS = true;
            this.CalculaCOFINS = true;
            this.ObsFiscais = string.Empty;
            this.ObsNFCe = string.Empty;
            this.Ticket = true;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            this.Solicitar_Ticket = default(bool);
            this.Solicitar_Impressora = default(bool);
            this.Imprime_Agrupado = default(bool);
            Layout_Ticket = new LayoutImpressao();
            this.Solicita_Liberar_Movimento = default(bool);
            // 0 is TIPO_BAIXA_ESTOQUE.None, so a new operation makes isBaixaEstoqueVazio true and
            // all three timing checks false.
            this.Tipo_Baixa_Estoque = default(int);
            this.Permite_Baixa_Parcial_Estoque = default(bool);
            this.Emitir_NF_Sem_Receb = default(bool);
            Layout_Ticket_OS = new LayoutImpressao();
            PermiteEmitirCfe = false;
            CalculaISS = false;
            PermiteEmitirNFSe = false;
            LayoutTicketCozinha = new LayoutImpressao();
            LayoutTicketCozinhaCancelamento = new LayoutImpressao();
            Inativo = false;
            Descricao = string.Empty;
            ImprimeAgrupadoCozinha = false;
            LayoutNFe = new EtiquetaReport();
            LayoutCarne = new EtiquetaReport();
        }

        /// <summary>
        /// Members without an explicit value are numbered by position, from VENDA = 0 to
        /// BAIXA_RESERVA = 21, and SERVICOS and TRANSFERENCIA take the next numbers, 22 and 23.
        /// Inserting a member before BAIXA_RESERVA would push it onto 22 and make it equal to
        /// SERVICOS. Every alias carries the same Description as the member it equals, so a lookup
        /// by value gives the same code whichever name is chosen.
        /// </summary>
        public enum TIPO
        {
            [DescriptionAttribute("VND")]
            VENDA,
            [DescriptionAttribute("TRS")]
            TRANSFERENCIA_SAIDA,
            [DescriptionAttribute("GRS")]
            GRATIS_SAIDA,
            [DescriptionAttribute("ORC")]
            ORCAMENTO,
            [DescriptionAttribute("DEF")]
            DEVOLUCAO_FORNECEDOR,
            [DescriptionAttribute("OTS")]
            OUTRAS_SAIDAS,
            [DescriptionAttribute("COM")]
            COMPRA,
            [DescriptionAttribute("TRE")]
            TRANSFERENCIA_ENTRADA,
            [DescriptionAttribute("GRE")]
            GRATIS_ENTRADA,
            [DescriptionAttribute("PED")]
            PEDIDO_DE_COMPRA,
            [DescriptionAttribute("DEV")]
            DEVOLUCAO_CLIENTE,
            [DescriptionAttribute("OTE")]
            OUTRAS_ENTRADAS,
            [DescriptionAttribute("AJM")]
            AJUSTE_MANUAL,
            [DescriptionAttribute("ENC")]
            ENCOMENDA,
            [DescriptionAttribute("RES")]
            RESERVA,
            [DescriptionAttribute("MDF")]
            MDF,
            [DescriptionAttribute("EMS")]
            EMPRESTIMO_SAIDA,
            [DescriptionAttribute("EME")]
            EMPRESTIMO_ENTRADA,
            [DescriptionAttribute("AES")]
            ACERTO_EMPRESTIMO_SAIDA,
            [DescriptionAttribute("AEE")]
            ACERTO_EMPRESTIMO_ENTRADA,
            [DescriptionAttribute("RET")]
            RETORNO_RESERVA,
            [DescriptionAttribute("BAI")]
            BAIXA_RESERVA,
            // Other spellings callers use; same value and code as VENDA and COMPRA.
            [DescriptionAttribute("VND")]
            VENDAS = VENDA,
            [DescriptionAttribute("COM")]
            COMPRAS = COMPRA,
            [DescriptionAttribute("DEV")]
            V_DEVOLUCAO = DEVOLUCAO_CLIENTE,
            [DescriptionAttribute("DEV")]
            DEVOLUCAO = DEVOLUCAO_CLIENTE,
            [DescriptionAttribute("DEV")]
            Devolucao = DEVOLUCAO_CLIENTE,
            [DescriptionAttribute("DEV")]
            DEVOLUCAO_VENDA = DEVOLUCAO_CLIENTE,
            [DescriptionAttribute("DEF")]
            DEVOLUCAO_DE_COMPRA = DEVOLUCAO_FORNECEDOR,
            [DescriptionAttribute("VND")]
            Cupom_Fiscal = VENDA,
            [DescriptionAttribute("VND")]
            Venda = VENDA,
            [DescriptionAttribute("VND")]
            VendaDia = VENDA,
            [DescriptionAttribute("VND")]
            VENDA_DE_MERCADORIA = VENDA,
            [DescriptionAttribute("VND")]
            LANCAMENTO = VENDA,
            [DescriptionAttribute("VND")]
            SAIDA = VENDA,
            [DescriptionAttribute("VND")]
            Saída = VENDA,
            [DescriptionAttribute("COM")]
            ENTRADA = COMPRA,
            [DescriptionAttribute("OTS")]
            SUBTRACAO_DO_ESTOQUE_FISCAL = OUTRAS_SAIDAS,
            [DescriptionAttribute("TRE")] TransferenciaENTRADA = TRANSFERENCIA_ENTRADA,
            [DescriptionAttribute("TRS")] TransferenciaSAIDA = TRANSFERENCIA_SAIDA,
            [DescriptionAttribute("TRS")] Saida_Transferencia = TRANSFERENCIA_SAIDA,
            [DescriptionAttribute("COM")] ENTRADA_COMPRA = COMPRA,
            [DescriptionAttribute("COM")] Entrada_Compra = COMPRA,
            [DescriptionAttribute("VND")] SAIDA_VENDA = VENDA,
            // The PDV's search for the sale operation that an estimate or a reservation becomes.
            [DescriptionAttribute("VND")] _4 = VENDA,
            [DescriptionAttribute("PED")] PEDIDO_COMPRA = PEDIDO_DE_COMPRA,
            [DescriptionAttribute("PED")] ENTRADA_PEDIDO = PEDIDO_DE_COMPRA,
            [DescriptionAttribute("DEV")] ENTRADA_DEVOLUCAO = DEVOLUCAO_CLIENTE,
            [DescriptionAttribute("COM")] Nota_Fiscal_de_entrada = COMPRA,
            [DescriptionAttribute("COM")] Compra = COMPRA,
            [DescriptionAttribute("PED")] Pedido = PEDIDO_DE_COMPRA,
            [DescriptionAttribute("ENC")] Encomenda = ENCOMENDA,
            [DescriptionAttribute("RES")] Reserva = RESERVA,
            [DescriptionAttribute("VND")] Venda_de_Importação = VENDA,
            [DescriptionAttribute("EMS")] EMPRESTAR_PRODUTO = EMPRESTIMO_SAIDA,
            [DescriptionAttribute("EME")] DEVOLVER_PRODUTO = EMPRESTIMO_ENTRADA,
            // Loans: to the customer goes out, from the supplier (consignment) comes in; a stock count is a manual adjustment.
            [DescriptionAttribute("EMS")] EMPRESTIMO = EMPRESTIMO_SAIDA,
            [DescriptionAttribute("EMS")] EMPRESTIMO_CLIENTE = EMPRESTIMO_SAIDA,
            [DescriptionAttribute("EME")] EMPRESTIMO_FORNECEDOR = EMPRESTIMO_ENTRADA,
            [DescriptionAttribute("EME")] CONSIGNACAO = EMPRESTIMO_ENTRADA,
            [DescriptionAttribute("AJM")] CONTAGEM_ESTOQUE = AJUSTE_MANUAL,
            // Checked for both directions, and for services, apart from the operations above; no operation here has these codes.
            [DescriptionAttribute("SERVICOS")] SERVICOS = 22,
            [DescriptionAttribute("TRANSFERENCIA")] TRANSFERENCIA = 23,
            // MibeVio's names: the loan settlement windows (the settlement itself, and the return: from the customer when lent out, to the supplier when borrowed;
            // INDEFINIDO leaves the settlement set-up on its outgoing side, whose sale search is VENDA), the sale window's searches, the SPED entry screen.
            [DescriptionAttribute("AES")] ACERTO_EMPRESTIMO = ACERTO_EMPRESTIMO_SAIDA,
            [DescriptionAttribute("AES")] ACERTO_EMPRESTIMO_SAIDA_CONTA_CORRENTE = ACERTO_EMPRESTIMO_SAIDA,
            [DescriptionAttribute("AEE")] ACERTO_EMPRESTIMO_ENTRADA_CONTA_CORRENTE = ACERTO_EMPRESTIMO_ENTRADA,
            [DescriptionAttribute("DEV")] ACERTO_EMPRESTIMO_SAIDA_DEVOLUCAO = DEVOLUCAO_CLIENTE,
            [DescriptionAttribute("DEF")] ACERTO_EMPRESTIMO_ENTRADA_DEVOLUCAO = DEVOLUCAO_FORNECEDOR,
            [DescriptionAttribute("DEF")] SAIDA_DEVOLUCAO = DEVOLUCAO_FORNECEDOR,
            [DescriptionAttribute("EME")] ENTRADA_EMPRESTIMO = EMPRESTIMO_ENTRADA,
            [DescriptionAttribute("VND")] INDEFINIDO = VENDA,
            [DescriptionAttribute("VND")] MOVIMENTO_ESTOQUE = VENDA,
            [DescriptionAttribute("COM")] Entrada = COMPRA,
            [DescriptionAttribute("COM")] MERCADORIA_PARA_REVENDA = COMPRA,
            [DescriptionAttribute("PED")] PEDIDO = PEDIDO_DE_COMPRA,
            [DescriptionAttribute("GRE")] OPERACAO_CHEGADA_CORTESIA = GRATIS_ENTRADA,
            [DescriptionAttribute("EME")] OPERACAO_CHEGADA_EM_CONSIGNACAO = EMPRESTIMO_ENTRADA,
            // The stock windows' names: the purchase order, the entry's loans (both directions need a settlement date), the consigned
            // entry whose suppliers take a commission, the transfer's outgoing operation.
            [DescriptionAttribute("PED")] Pedido_de_Compra = PEDIDO_DE_COMPRA,
            [DescriptionAttribute("EME")] Emprest_Item = EMPRESTIMO_ENTRADA,
            [DescriptionAttribute("EMS")] Emprest_Mercadoria = EMPRESTIMO_SAIDA,
            [DescriptionAttribute("EME")] Entrada_Comissao = EMPRESTIMO_ENTRADA,
            [DescriptionAttribute("TRS")] Mercantil = TRANSFERENCIA_SAIDA
        }


        /// <summary>
        /// Any value other than the exit letter reads as Entrada, including an empty or unknown
        /// Entrada_Saida.
        /// </summary>
        public string getTipo
        {
            get
            {
                return isSaida() ? "Saída" : "Entrada";
            }
        }

        /// <summary>
        /// Builds a new list with the VENDA and DEVOLUCAO_CLIENTE description codes on each call,
        /// so callers may change the list freely.
        /// </summary>
        public static List<string> getTipoVndDev()
        {
            return new List<string>() { Operacao.TIPO.VENDA.toStringDescription(), Operacao.TIPO.DEVOLUCAO_CLIENTE.toStringDescription() };
        }

        /// <summary>
        /// Uses exact, case-sensitive equality, so "s" or " S" is not an exit, and a null
        /// Entrada_Saida throws NullReferenceException.
        /// </summary>
        public bool isSaida()
        {
            return this.Entrada_Saida.Equals(Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription());
        }

        /// <summary>
        /// Applies the same exact match as isSaida, against the entry letter.
        /// </summary>
        public bool isEntrada()
        {
            return this.Entrada_Saida.Equals(Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription());
        }

        /// <summary>
        /// Codigo 12 with Tipo VND gives "12 - VND".
        /// </summary>
        public string getCodigoAndTipo
        {
            get
            {
                return string.Format("{0} - {1}", Codigo, Tipo);
            }
        }

        /// <summary>
        /// Matches literal codes rather than the TIPO descriptions, so a code changed in TIPO must
        /// be changed here too. Codes with no branch (ENC, RES, MDF, RET, BAI, SERVICOS,
        /// TRANSFERENCIA) and any unknown text give an empty string, and a null Tipo throws.
        /// </summary>
        public string getTipo__Nome
        {
            get
            {
                if (Tipo.Equals("VND") == true)
                {
                    return "Venda";
                }
                else if (Tipo.Equals("TRS") == true)
                {
                    return "Transferência Saída";
                }
                else if (Tipo.Equals("GRS") == true)
                {
                    return "Grátis Saída";
                }
                else if (Tipo.Equals("ORC") == true)
                {
                    return "Orçamento";
                }
                else if (Tipo.Equals("DEF") == true)
                {
                    return "Devolução fornecedor";
                }
                else if (Tipo.Equals("OTS") == true)
                {
                    return "Outras Saídas";
                }
                else if (Tipo.Equals("COM") == true)
                {
                    return "Compra";
                }
                else if (Tipo.Equals("TRE") == true)
                {
                    return "Transferência Entrada";
                }
                else if (Tipo.Equals("GRE") == true)
                {
                    return "Grátis Entrada";
                }
                else if (Tipo.Equals("PED") == true)
                {
                    return "Pedido de compra";
                }
                else if (Tipo.Equals("DEV") == true)
                {
                    return "Devolução Entrada";
                }
                else if (Tipo.Equals("OTE") == true)
                {
                    return "Outras Entradas";
                }
                else if (Tipo.Equals("AJM") == true)
                {
                    return "Ajuste manual";
                }
                else if (Tipo.Equals("EMS") == true)
                {
                    return "Empréstimo saída";
                }
                else if (Tipo.Equals("EME") == true)
                {
                    return "Empréstimo entrada";
                }
                else if (Tipo.Equals("AES") == true)
                {
                    return "Acerto empréstimo saída";
                }
                else if (Tipo.Equals("AEE") == true)
                {
                    return "Acerto empréstimo entrada";
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// True only for the two loan codes EME and EMS; the settlement codes AES and AEE do not
        /// count.
        /// </summary>
        public bool isEmprestimo()
        {
            List<string> tipos = new List<string>()
            {
                Operacao.TIPO.EMPRESTIMO_ENTRADA.toStringDescription(),
                Operacao.TIPO.EMPRESTIMO_SAIDA.toStringDescription()
            };
            return tipos.Contains(Tipo);
        }

        /// <summary>
        /// True only for ORC, the estimate code, so the sale checks below are false for an
        /// estimate.
        /// </summary>
        public bool isOrcamento()
        {
            return Tipo.Equals((Operacao.TIPO.ORCAMENTO).toStringDescription());
        }

        public bool isNotOrcamento()
        {
            return !isOrcamento();
        }

        /// <summary>
        /// True only for VND; aliases such as VENDAS carry the same code, but a Tipo such as
        /// SERVICOS does not match.
        /// </summary>
        public bool isVenda()
        {
            return Tipo.Equals((Operacao.TIPO.VENDA).toStringDescription());
        }
        public bool isNotVenda()
        {
            return !isVenda();
        }
        /// <summary>
        /// True only for COM; a purchase order (PED) or a return does not count as a purchase.
        /// </summary>
        public bool isCompra()
        {
            return Tipo.Equals((Operacao.TIPO.COMPRA).toStringDescription());
        }

        /// <summary>
        /// DEF is the supplier return and DEV the customer return, so the two checks never both
        /// hold for one Tipo.
        /// </summary>
        public bool isDevolucaoFornecedor()
        {
            return Tipo.Equals((Operacao.TIPO.DEVOLUCAO_FORNECEDOR).toStringDescription());
        } 

        public bool isDevolucaoCliente()
        {
            return Tipo.Equals((Operacao.TIPO.DEVOLUCAO_CLIENTE).toStringDescription());
        } 

        /// <summary>
        /// Checks only the timing number 1, ignoring Estoque and Financeiro, unlike the two checks
        /// below.
        /// </summary>
        public bool isBaixaEstoqueAoGravar()
        {
            return Tipo_Baixa_Estoque.Equals((TIPO_BAIXA_ESTOQUE.AO_GRAVAR).toInt());
        }

        /// <summary>
        /// Also needs Financeiro, so Tipo_Baixa_Estoque 2 with Financeiro false gives false.
        /// </summary>
        public bool isBaixaEstoqueAoReceber()
        {
            return Financeiro && Tipo_Baixa_Estoque.Equals((TIPO_BAIXA_ESTOQUE.AO_RECEBER).toInt());
        }

        /// <summary>
        /// Needs Estoque true, Financeiro false and timing 3. Estoque true, Financeiro true and
        /// timing 3 gives false here, while isTipoBaixaAoEfetivar still gives true.
        /// </summary>
        public bool isBaixaEstoqueAoEfetivar()
        {
            return Estoque && !Financeiro && isTipoBaixaAoEfetivar();
        }

        /// <summary>
        /// True for 0, which is the constructor's default.
        /// </summary>
        public bool isBaixaEstoqueVazio()
        {
            return Tipo_Baixa_Estoque.Equals(TIPO_BAIXA_ESTOQUE.None.toInt());
        }

        /// <summary>
        /// Tests the timing number 3 alone, without the Estoque and Financeiro conditions that
        /// isBaixaEstoqueAoEfetivar adds.
        /// </summary>
        public bool isTipoBaixaAoEfetivar()
        {
            return Tipo_Baixa_Estoque.Equals(TIPO_BAIXA_ESTOQUE.AoEfetivar.toInt());
        }

        /// <summary>
        /// Stored in Tipo_Baixa_Estoque as its int: None is 0, AO_GRAVAR 1, AO_RECEBER 2,
        /// AoEfetivar 3 and CONFIRMAR_MANUAL 4. BAIXAR_ESTOQUE shares 1 with AO_GRAVAR, so
        /// isBaixaEstoqueAoGravar is true for it.
        /// </summary>
        public enum TIPO_BAIXA_ESTOQUE
        {
            [DescriptionAttribute("")]
            None,
            [DescriptionAttribute("Ao gravar")]
            AO_GRAVAR,
            [DescriptionAttribute("Ao receber")]
            AO_RECEBER,
            [DescriptionAttribute("Ao efetivar")]
            AoEfetivar,
            // Stock moved only when someone confirms it by hand.
            [DescriptionAttribute("Confirmar manual")]
            CONFIRMAR_MANUAL,
            // An entry that moves stock does so when saved.
            [DescriptionAttribute("Ao gravar")]
            BAIXAR_ESTOQUE = AO_GRAVAR
        }

    }
}
