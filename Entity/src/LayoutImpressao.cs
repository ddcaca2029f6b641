/*
 * Describes a print layout: its type, item ordering, header and footer images and a list of
 * positioned fields, along with the enums that classify layouts, field groups and special fields.
 * Fields are appended through addFieldItem, which runs only the field's own validation first. The
 * two exclusive-line checks are separate calls. Each compares a candidate field against the active
 * fields already held, by line and group, and throws a message naming the field that must stand
 * alone. Tipo is kept as an int of TIPO, and getTipoImpressao turns it, together with TicketOS,
 * into a TIPO_IMPRESSAO_TICKET kind. Many enum members are aliases that share another member's
 * value, so they compare equal to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using EnumRegistro = Util.Enumerators.Registro;

namespace Entity
{

    [Serializable()]
    public class LayoutImpressao
    {
        public enum TIPO_IMPRESSAO_TICKET
        {
            GERAL,
            ORDEM_SERVICO,
            FORMA_PAGAMENTO,
            NFCE,
            CFE,
            COZINHA,
            COZINHA_CANCELAMENTO,
            GERAL_AND_COZINHA,
            // Search option: layouts of every type.
            NA,
            Normal = GERAL, Todos = GERAL, Nfce = NFCE, Fiscal = NFCE, Cfe = CFE, OS = ORDEM_SERVICO,
            FormaPagamento = FORMA_PAGAMENTO, Cozinha = COZINHA, CozinhaCancelamento = COZINHA_CANCELAMENTO,
            TICKET_DOCUMENTO_FINANCEIRO = NFCE,
            TICKET_DOCUMENTO_FINANCEIRO_CFE = CFE,
            QUADRO_PRODUTOS_GERADOS = COZINHA,
            QUADRO_PRODUTOS_CANCELADOS = COZINHA_CANCELAMENTO,
            NAO_FISCAL = GERAL,
            CONFERENCIA = GERAL,
            // The PDV's sale ticket is the general layout.
            PADRAO = GERAL, TICKET_VENDA = GERAL, TICKET = GERAL, SAIDA_NFCE = NFCE, TICKET_OS = ORDEM_SERVICO, SEM_IMG_LAYOUT = GERAL,
            // Gourmet's ticket of the whole movement.
            MOVIMENTO = GERAL,
            ABERTURA_VENDA = FORMA_PAGAMENTO,
            // The stock windows' searches: the sale ticket, the NFC-e, the order's general data.
            Venda = GERAL, Nota_Fiscal_Consumidor = NFCE, EXIBIR_DADOS_GERAIS = GERAL
        }



        public Guid Ide { get; set; }
        public Int32 Id { get; set; }
        public String Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public Int32 Status { get; set; }
        /// <summary>
        /// Holds every field, including those whose Status fails isNotApagado. The validations read
        /// FieldsOnlyAtivo instead, so such fields never block a line.
        /// </summary>
        public List<LayoutImpressaoField> Fields { get; set; }
        /// <summary>
        /// Read only by getTipoImpressao, and only when Tipo is not NFCE, CFE or COZINHA; in that
        /// case it picks ORDEM_SERVICO over GERAL.
        /// </summary>
        public Boolean TicketOS { get; set; }
        /// <summary>
        /// Int of a CAMPO_ORDENACAO member; the constructor sets LANCAMENTO.
        /// </summary>
        public Int32 OrdenacaoItens { get; set; }
        public Byte[] FotoCabecalho { get; set; }
        public byte[] FotoRodape { get; set; }
        /// <summary>
        /// Int of a TIPO member. getStrTipo, getTipoImpressao and the is/isNot helpers all compare
        /// against it by value.
        /// </summary>
        public int Tipo { get; set; }
        public string Impressora { get; set; }
        /// <summary>
        /// Gives every member a non-null default: empty strings, empty image arrays rather than
        /// null, an empty field list, active status, LANCAMENTO ordering and the TICKET type. As a
        /// result, a fresh layout reports GERAL from getTipoImpressao.
        /// </summary>
        public LayoutImpressao()
        {
            this.Ide = Guid.Empty;
            this.Nome = String.Empty;
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.Status = EnumRegistro.Status.ATIVO.toInt();
            this.Fields = new List<LayoutImpressaoField>();
            this.TicketOS = false;
            this.FotoCabecalho = new byte[] { };
            this.FotoRodape = new byte[] { };
            this.OrdenacaoItens = CAMPO_ORDENACAO.LANCAMENTO.toInt();
            this.Tipo = TIPO.TICKET.toInt();
            this.Impressora = string.Empty;
        }

        #region Propriedades

        /// <summary>
        /// Validation runs before Add, so if the field's isValidItem throws, Fields is left
        /// unchanged. The header and receivable exclusive-line checks are not run here.
        /// </summary>
        public void addFieldItem(LayoutImpressaoField obj)
        {
            this.validAddField(obj);
            Fields.Add(obj);
        }

        /// <summary>
        /// ToList builds a new list, so adding to or removing from the result leaves Fields as it
        /// was.
        /// </summary>
        public List<LayoutImpressaoField> FieldsOnlyAtivo() =>
            this.Fields.Where(i => i.Status.isNotApagado()).ToList();

        #endregion

        #region Metodos

        /// <summary>
        /// The result of isValidItem is discarded, so this only has an effect if that call throws
        /// or changes the field.
        /// </summary>
        public void validAddField(LayoutImpressaoField field) =>
            field.isValidItem();

        /// <summary>
        /// Makes each of four header fields (the two OS problem texts, the equipment description
        /// and the customer note) sit alone on its line among the active CABECALHO fields. The rule
        /// is checked in both directions: an exclusive candidate may not share a line with anyone,
        /// and an ordinary candidate may not share a line with an exclusive field. Fields with the
        /// candidate's Ide are skipped, so revalidating a field already in Fields does not clash
        /// with its own stored copy.
        /// </summary>
        public void validaLinhasExclusivasCabecalho(LayoutImpressaoField field)
        {
            // Each key is a type name, a dot and the member name that Tool.GETNAME returns,
            // matched against LayoutImpressaoField.Nome. Each value is the label quoted in the
            // error.
            var camposExclusivos = new Dictionary<string, string>{
                {nameof(Movimento_OS) +"."+Tool.GETNAME((string i) => new Movimento_OS().Problema_Relatado),
                    "Ordem de serviço - Problema relatado"},
                {nameof(Movimento_OS) +"."+Tool.GETNAME((string i) => new Movimento_OS().Problema_Encontrado),
                    "Problema encontrado"},
                {nameof(Movimento_OS) +"."+Tool.GETNAME((string i) => new Movimento_OS().Descricao_Equip),
                    "Descrição do equipamento"},
                {"Cliente" +"."+Tool.GETNAME((string i) => new Cli_For().Obs),
                    "Cliente - observação"}
            };

            if (camposExclusivos.Select(i => i.Key).Contains(field.Nome))
            {
                if (this.FieldsOnlyAtivo().Any(
                    i => i.Linha.Equals(field.Linha) &&
                    i.Grupo.Equals(GRUPO.CABECALHO.toInt()) &&
                    !i.Ide.Equals(field.Ide)))
                {
                    // The Contains test above guarantees this lookup finds the candidate's key, so
                    // the message quotes its label.
                    var msgErro = getExceptionMessageByFieldName(camposExclusivos
                                    .Where(i => i.Key.Equals(field.Nome))
                                    .FirstOrDefault().Value);
                    throw new ExceptionFP(msgErro);
                }
            }
            else
            {
                // The field is ordinary: the first exclusive header field found on the same line
                // is compared. An empty field with an empty Ide stands in when none is found.
                var fieldExclusivo = this.FieldsOnlyAtivo().FirstOrDefault(i =>
                                        camposExclusivos.Select(j => j.Key).Contains(i.Nome) &&
                                        i.Linha.Equals(field.Linha) &&
                                        i.Grupo.Equals(GRUPO.CABECALHO.toInt()) &&
                                        !i.Ide.Equals(field.Ide)) ??
                                        new LayoutImpressaoField();

                if (fieldExclusivo.Ide.isNotEmpty() && fieldExclusivo.Linha.Equals(field.Linha))
                {
                    // The message names the exclusive field already on the line, not the candidate
                    // being placed.
                    var msgErro = getExceptionMessageByFieldName(camposExclusivos
                                    .Where(i => i.Key.Equals(fieldExclusivo.Nome))
                                    .FirstOrDefault().Value);
                    throw new ExceptionFP(msgErro);
                }
            }
        }


        /// <summary>
        /// Applies the same two-way rule as the header check, but to receivable sections. The
        /// exclusive names are the Values of Field.listFields entries whose Objeto equals tipo. The
        /// group is RECEBIVEIS_CABECALHO or RECEBIVEIS_RODAPE, chosen by tipo. Conflicts throw a
        /// plain Exception rather than ExceptionFP.
        /// </summary>
        public void validaLinhasExclusivasRecebivel(LayoutImpressaoField field, Field.TypeObjetos tipo)
        {
            // valida campos exclusivos - cada campo só pode ter uma linha exclusiva no cabeçalho
            var grupo = new GRUPO();

            // new GRUPO() is 0, which no GRUPO member carries. Only the two receivable
            // custom-field types replace it with a real group.
            if (tipo.Equals(Field.TypeObjetos.CUSTOM_FIELD_RECEBIVEIS))
            {
                grupo = GRUPO.RECEBIVEIS_CABECALHO;
            }
            else if (tipo.Equals(Field.TypeObjetos.CUSTOM_FIELD_RECEBIVEIS_RODAPE))
            {
                grupo = GRUPO.RECEBIVEIS_RODAPE;
            }

            var camposExclusivos = Field.listFields
                .Where(i => i.Objeto.Equals(tipo))
                .ToList();

            // Exclusive candidate: any other active field of the chosen group on the same line is
            // a conflict. This branch has no ORFAO filter.
            if (camposExclusivos.Select(i => i.Value).Contains(field.Nome))
            {
                if (this.FieldsOnlyAtivo().Any(
                    i => i.Linha.Equals(field.Linha) &&
                    i.Grupo.Equals(grupo.toInt()) &&
                    !i.Ide.Equals(field.Ide)))
                {
                    // The entry found is the one whose Value equals the candidate's Nome, so the
                    // message quotes the field name itself rather than a separate label.
                    var msgErro = getExceptionMessageByFieldName(camposExclusivos
                                    .Where(i => i.Value.Equals(field.Nome))
                                    .FirstOrDefault().Value);
                    throw new Exception(msgErro);
                }
            }
            else
            {
                // Ordinary candidate: looks for an exclusive field of the same group and line,
                // skipping the candidate's Ide and any field whose Status equals ORFAO. As in the
                // header check, the fallback field makes the next test fail when nothing is found.
                var fieldExclusivo = this.FieldsOnlyAtivo()
                    .FirstOrDefault(i => camposExclusivos.Select(j => j.Value).Contains(i.Nome) &&
                        i.Linha.Equals(field.Linha) &&
                        i.Grupo.Equals(grupo.toInt()) &&
                        !i.Ide.Equals(field.Ide) &&
                        !i.Status.Equals(EnumRegistro.Status.ORFAO.toInt())) ?? new LayoutImpressaoField();

                if (fieldExclusivo.Ide.isNotEmpty() && fieldExclusivo.Linha.Equals(field.Linha))
                {
                    var msgErro = getExceptionMessageByFieldName(camposExclusivos
                                    .Where(i => i.Value.Equals(fieldExclusivo.Nome))
                                    .FirstOrDefault().Value);
                    throw new Exception(msgErro);
                }
            }
        }


        /// <summary>
        /// Both checks build their error text here, wrapping the given name in double quotes.
        /// </summary>
        private string getExceptionMessageByFieldName(string fieldName) =>
            "O campo \"" + fieldName + "\" deve ser o único em uma linha";


        #endregion

        #region Metodos Staticos

        #endregion

        #region Propriedades Staticos

        /// <summary>
        /// Casts the stored int back to TIPO to get its Description. Each alias repeats its
        /// target's text, so the text is the same whichever equal-valued name the lookup lands on.
        /// </summary>
        public string getStrTipo { get => ((TIPO)this.Tipo).toStringDescription(); }
        /// <summary>
        /// NFCE, CFE and COZINHA map directly to the ticket kind of the same name. Anything else,
        /// including TICKET, RECEBIVEIS or an int outside TIPO, becomes ORDEM_SERVICO when TicketOS
        /// is set and GERAL otherwise. Example: Tipo = 3 (RECEBIVEIS) with TicketOS false gives
        /// GERAL.
        /// </summary>
        public TIPO_IMPRESSAO_TICKET getTipoImpressao
        {
            get
            {

                if (this.Tipo.Equals(TIPO.NFCE.toInt()))
                {
                    return TIPO_IMPRESSAO_TICKET.NFCE;
                }
                else if (this.Tipo.Equals(TIPO.CFE.toInt()))
                {
                    return TIPO_IMPRESSAO_TICKET.CFE;
                }
                else if (this.Tipo.Equals(TIPO.COZINHA.toInt()))
                {
                    return TIPO_IMPRESSAO_TICKET.COZINHA;
                }
                return this.TicketOS ? TIPO_IMPRESSAO_TICKET.ORDEM_SERVICO : TIPO_IMPRESSAO_TICKET.GERAL;
            }
        }


        public enum TIPO_PAGINACAO
        {
            CONTINUO,
            PAGINADO
        }

        /// <summary>
        /// Layout types stored in Tipo, numbered implicitly from TICKET = 0 to COZINHA = 4.
        /// Inserting a member among them would renumber every member after it.
        /// </summary>
        public enum TIPO
        {
            [Description("Ticket")]
            TICKET,
            [Description("NFCe")]
            NFCE,
            [Description("CFe")]
            CFE,
            [Description("Recebíveis")]
            RECEBIVEIS,
            [Description("Cozinha")]
            COZINHA,
            // The layout and branch windows' names: the customer's ticket, the fiscal notes, the receivables.
            [Description("Ticket")] Cupom_Cliente = TICKET,
            [Description("NFCe")] NFC_E = NFCE,
            [Description("NFCe")] Notas = NFCE,
            [Description("CFe")] CF_E = CFE,
            [Description("Recebíveis")] RECEBIVEL = RECEBIVEIS,
            [Description("Recebíveis")] Recebimentos = RECEBIVEIS,
        }

        /// <summary>
        /// False for NFCE, CFE, RECEBIVEIS and COZINHA layouts, and also for any stored int that no
        /// TIPO member carries.
        /// </summary>
        public bool isTicket()
        {
            return this.Tipo.Equals(TIPO.TICKET.toInt());
        }
        public bool isNotTicket()
        {
            return !this.isTicket();
        }

        public bool isCozinha()
        {
            return this.Tipo.Equals(TIPO.COZINHA.toInt());
        }
        public bool isNotCozinha()
        {
            return !this.isCozinha();
        }

        public bool isRecebiveis()
        {
            return this.Tipo.Equals(TIPO.RECEBIVEIS.toInt());
        }
        public bool isNotRecebiveis()
        {
            return !this.isRecebiveis();
        }



        /// <summary>
        /// Item orderings stored in OrdenacaoItens, numbered 0 to 3 in declaration order.
        /// </summary>
        public enum CAMPO_ORDENACAO
        {
            [Description("Lançamento")]
            LANCAMENTO,

            [Description("Codigo padrão")]
            CODIGO_PADRAO_FILIAL,

            [Description("Nome")]
            NOME,

            [Description("Localização")]
            LOCALIZACAO,
        }



        /// <summary>
        /// Special field kinds, numbered implicitly from SEPARADOR = 0 in declaration order;
        /// inserting a member shifts every later value.
        /// </summary>
        public enum CUSTOM_FIELDS
        {
            SEPARADOR,
            TEXTO_PERSONALIZADO,
            RESUMO_PAGAMENTO,
            CHAVE_ACESSO_CODEBAR,
            SEQUENCIA_CODEBAR,
            PARCELAS_CODEBAR,
            DETALHAR_PAGAMENTOS,
            ID_CODEBAR,
            URL_CONSULTA_NFCE,
            CHAVE_ACESSO_FORMATADA_NFCE,
            EMISSAO_NORMAL_CONTINGENCIA_NFCE,
            QR_CODE_NFCE,
            QR_CODE_MAIS_INFOS,
            CHAVE_ACESSO_CODEBAR_CFE,
            CHAVE_ACESSO_CODEBAR_CFE_CANCELAMENTO,
            CHAVE_ACESSO_FORMATADA_CFE,
            CHAVE_ACESSO_FORMATADA_CFE_CANCELAMENTO,
            INFO_CANCELAMENTO_CFE,
            QR_CODE_CFE,
            QR_CODE_CFE_CANCELAMENTO,
            // FOTO
            PARTNER_LOGO,
            VR_SYSTEM_LOGO,
            FILIAL_LOGO,  // Logotipo da filial como Faixa de mercado, identificador caso tenha mais de uma filial no mesmo CNPJ/CPF
            CREDITO_CLIENTE,  //Limite de crédito disponivel para consumo
            RECEITUARIO,
            DATA_IMPRESSAO,
            CAIXA_MOV_IDE,
            LIMITE_CREDITO_DISPONIVEL,
            SALDO_DEVEDOR,
            RECEBIVEL_DINHEIRO,
            RECEBIVEL_CHEQUE,
            RECEBIVEL_CARTAO,
            RECEBIVEL_CARTAO_CREDITO,
            RECEBIVEL_CARTAO_DEBITO,
            RECEBIVEL_BOLETO,
            RECEBIVEL_CARNE,
            RECEBIVEL_CARTEIRA,
            RECEBIVEL_OUTROS,
            RECEBIVEL_TROCO,
            FORMA_PAGAMENTO_MARCADA_IMPRESSAO,
            MENSAGEM_FISCO,
            PlacaVeiculo,
            // Fields the config windows add by hand: a constant text, a custom one, a quantity, the items' total.
            CONSTANTE,
            CUSTOMIZADO,
            QUANTIDADE,
            Totalizador_Itens,
        }

		/// <summary>
		/// Field groups with explicit numbers 1 to 34, so no member is 0. The values stay fixed if
		/// members are reordered or new names are added.
		/// </summary>
		public enum GRUPO
		{
			CHARACTERES_LINHA = 1,
			TIPO = 2,
			FONTE = 3,
			CABECALHO = 4,
			ITENS = 5,
			RODAPE = 6,
			ITEMS_CAB = 7,
			TROCA_CAB = 8,
			TROCA = 9,
			INSUMOS_CAB = 10,
			INSUMOS = 11,
			MARGEM_ESQUERDA = 12,
			MARGEM_DIREITA = 13,
			ALTURA_PAGINA = 14,
			LARGURA_PAGINA = 15,
			BUSCA_PRODUTOS = 16,

			PEDIDO = 17,

			ADICIONAIS_INSUMOS_CAB = 18,
			ADICIONAIS_INSUMOS = 19,

			BUSCA_CLIFOR = 20,

			CUSTOM_MOVIMENTO = 21,

			RECEBIVEIS_CABECALHO = 22,
			ITENS_RECEBIVEIS_CABECALHO = 23,
			RECEBIVEIS = 24,
			RECEBIVEIS_RODAPE = 25,

			ITENS_CANCELADOS = 26,
			ITENS_CANCELADOS_CAB = 27,

			ServicosCabecalho = 28,
			Servicos = 29,

			MIS_COL = 30,

			// Field groups of config screens that nothing numbers yet: new numbers.
			SAIDA = 31,
			CONTA_PAGAR_CONFIG = 32,
			RecebiveisViewConfig = 33,
			ProdutoField = 34,

			// Other spellings of the groups above. FieldBLL lists the groups in the order of this
			// enum, so its names map one to one; the ticket printer reads the left indent from
			// Paginacao and the right one from PaginacaoEsquerda.
			CharactersPorLinha = CHARACTERES_LINHA,
			TipoLinhaPagina = TIPO,
			Cabecalho = CABECALHO,
			Produtos = ITENS, CONTEUDO_PRODUTOS = ITENS, LAYOUT_DE_PEDIDO_PRODUTO = ITENS,
			Rodape = RODAPE,
			CabecalhoProduto = ITEMS_CAB, CABECALHO_PRODUTOS = ITEMS_CAB, LAYOUT_DE_PEDIDO_CABECALHO_PRODUTO = ITEMS_CAB,
			CabecalhoTroca = TROCA_CAB, CABECALHO_TROCA = TROCA_CAB, TROCA_MERCADORIA_CABECALHO_PRODUTO = TROCA_CAB,
			Trocas = TROCA, CONTEUDO_PRODUTOS_TROCA = TROCA, TROCA_MERCADORIA_PRODUTO = TROCA,
			CabecalhoInsumos = INSUMOS_CAB, INSUMO_CABECALHO_PRODUTO = INSUMOS_CAB,
			Insumos = INSUMOS, INSUMO_PRODUTO = INSUMOS, Produto_Insumo = INSUMOS,
			MargemEsquerda = MARGEM_ESQUERDA, Paginacao = MARGEM_ESQUERDA,
			MargemDireita = MARGEM_DIREITA, PaginacaoEsquerda = MARGEM_DIREITA,
			AlturaPagina = ALTURA_PAGINA,
			LarguraPagina = LARGURA_PAGINA,
			FIELD_PRODUTO = BUSCA_PRODUTOS,
			Customizar_Linha_Produto = PEDIDO,
			CabecalhoAdicionaisInsumo = ADICIONAIS_INSUMOS_CAB, CABECALHO_ADICIONAIS_CONTEUDO = ADICIONAIS_INSUMOS_CAB, ADICIONAIS_INSUMO_CABECALHO_PRODUTO = ADICIONAIS_INSUMOS_CAB,
			AdicionaisInsumo = ADICIONAIS_INSUMOS, CONTEUDO_ADICIONAIS_CONTEUDO = ADICIONAIS_INSUMOS, ADICIONAIS_INSUMO_PRODUTO = ADICIONAIS_INSUMOS, Produto_Insumo_Adicional = ADICIONAIS_INSUMOS,
			Configuracao_Busca_Cli_For = BUSCA_CLIFOR,
			Movimento = CUSTOM_MOVIMENTO,
			CabecalhoRecebivel = RECEBIVEIS_CABECALHO, LAYOUT_DE_RECEBIVEIS_CABECALHO = RECEBIVEIS_CABECALHO,
			CabecalhoItemRecebivel = ITENS_RECEBIVEIS_CABECALHO, CABECALHO_ITENS_RECEBIVEIS = ITENS_RECEBIVEIS_CABECALHO, LAYOUT_DE_RECEBIVEIS_ITENS_CABECALHO = ITENS_RECEBIVEIS_CABECALHO,
			Recebivel = RECEBIVEIS, CONTEUDO_ITENS_RECEBIVEIS = RECEBIVEIS, LAYOUT_DE_RECEBIVEIS_ITENS = RECEBIVEIS,
			RodapeRecebiveis = RECEBIVEIS_RODAPE, Rodape_Recebivel = RECEBIVEIS_RODAPE, LAYOUT_DE_RECEBIVEIS_RODAPE = RECEBIVEIS_RODAPE,
			UNIDADE_FATURAMENTO_PRODUTO = ITENS_CANCELADOS,
			UNIDADE_FATURAMENTO_CABECALHO_PRODUTO = ITENS_CANCELADOS_CAB,
			CabecalhoServico = ServicosCabecalho, CABECALHO_SERVICOS = ServicosCabecalho,
			CONTEUDO_SERVICOS = Servicos,
			Tamanho = CHARACTERES_LINHA,
			TipoPagina = TIPO,
			TamanhoFonte = FONTE,
			CampoCustomizado = CUSTOM_MOVIMENTO
		}

        #endregion
    }
}
