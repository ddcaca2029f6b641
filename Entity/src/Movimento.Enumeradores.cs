using System;
using System.ComponentModel;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Extensions;
using Util.Exceptions;

namespace Entity {
    public partial class Movimento : ICloneable {

        /// <summary>
        /// True only when at least one entry/exit item exists and every item whose product controls
        /// stock is marked as posted. Items with Controlar_Estoque off are ignored, so a movement
        /// holding only such items still counts as fully posted.
        /// </summary>
        public bool isAllEstoqueEfetivado() => ProdutosOnlyEntradaSaida.Any() && ProdutosOnlyEntradaSaida.Where(i => i.Produto.Controlar_Estoque).All(i => i.Efetivado_Estoque == true);
        /// <summary>
        /// Offers the booklet print only after financial posting and when some active financial
        /// entry is in instalments.
        /// </summary>
        public bool isShowPrintCarne() => isEfetivadoFinanceiro() && FinanceiroOnlyAtivos.Any(i => i.isParcelado());

        #region ENUMERATORS
        public enum TIPO_BUSCA_MOVIMENTO {
            [Description("Todos não apagados")]
            TODOS = 0,
            [Description("Efetivado")]
            EFETIVADOS = 1,
            [Description("Não efetivado")]
            NAO_EFETIVADOS = 2,
            [Description("Desefetivado")]
            DESEFETIVADOS = 3,
            [Description("Apagado")]
            Apagado = 4,
            [Description("Efetivado")]
            EFETIVADO = EFETIVADOS,
            [Description("Não efetivado")]
            NAO_EFETIVADO = NAO_EFETIVADOS,
            [Description("Não efetivado")]
            EM_ABERTO_SEFAZ_AUTORIZADAS = NAO_EFETIVADOS,
            [Description("Desefetivado")]
            NAO_DESEFETIVADO = DESEFETIVADOS,
            [Description("Apagado")]
            EXCLUIDOS = Apagado,
            [Description("Efetivado")] Efetivados = EFETIVADOS,
            [Description("Desefetivado")] Desefetivados = DESEFETIVADOS,
            [Description("Desefetivado")] DESEFETIVADO = DESEFETIVADOS,
            [Description("Efetivado")] EFETIVADA = EFETIVADO,
            // Spellings of the OS, table and effective/reversed filters (ATIVO: effective and not reversed; INATIVO, EM_ABERTO, Aguardando: not effective;
            // CANCELADA: reversed; FINALIZADA, like TODOS, filters nothing).
            [Description("Efetivado")] ATIVO = EFETIVADOS,
            [Description("Não efetivado")] INATIVO = NAO_EFETIVADOS,
            [Description("Não efetivado")] EM_ABERTO = NAO_EFETIVADOS,
            [Description("Não efetivado")] Aguardando = NAO_EFETIVADOS,
            [Description("Desefetivado")] CANCELADA = DESEFETIVADOS,
            [Description("Todos não apagados")] FINALIZADA = TODOS, [Description("Todos não apagados")] AMBOS = TODOS, [Description("Efetivado")] Finais = EFETIVADOS, [Description("Todos não apagados")] __TODOS = TODOS, [Description("Todos não apagados")] NORMAL = TODOS, [Description("Todos não apagados")] DATA_EMISSAO = TODOS,
            // The stock count search lists every count of the period.
            [Description("Todos não apagados")] Todos = TODOS, [Description("Todos não apagados")] Contagem_Data = TODOS
        }
        public enum TIPO_EMISSAO {
            [Description("Emissão própria")]
            PROPRIO = 0,
            [Description("Terceiros")]
            TERCEIROS = 1,
            // getTipoEmissao and getTipoEmissaoSintegra: a movement with its own note number is NOTA.
            [Description("Emissão própria")] NOTA = PROPRIO,
            [Description("Emissão própria")] PROPRIA = PROPRIO,
            [Description("Emissão própria")] Propia = PROPRIO,
            [Description("Terceiros")] MOVIMENTO = TERCEIROS,
            [Description("Terceiros")] Terceiros = TERCEIROS
        }
        public enum FiltroDataSpedSintegra {
            Gravacao = 1,
            EmissaoNota = 2,
            AutorizacaoRecebimento = 3,
            Emissao = EmissaoNota, Recebimento = AutorizacaoRecebimento,
            DataEmissao = Emissao,
            // The SPED/Sintegra settings' spellings: entry/exit is the receipt or authorisation date, competence the movement's own date.
            DATA_EMISSAO = EmissaoNota, DATA_ENTRADA_SAIDA = AutorizacaoRecebimento, COMPETENCIA = Gravacao
        }
        /// <summary>
        /// Values are character codes, so the stored int is the code of 'C' or 'X'; the Description
        /// carries the same letter as text.
        /// </summary>
        public enum TIPO_RELATORIO_EXPORT_NF {
            [Description("C")]
            COMPLETO = 'C',
            [Description("X")]
            EXPORTAR_XML = 'X',
            // Spellings of the export screens and the mail bots: XML plus the PDF reports.
            [Description("C")] Completo = COMPLETO,
            [Description("C")] NFE_NFCE = COMPLETO,
            [Description("C")] CONTADOR = COMPLETO,
            [Description("C")] EXPORTAR_NF_XML_PDF = COMPLETO
        }
        public enum CODIGO_UNIDADE_MEDIDA_MDFE {
            KG = 1,
            TON = 2,
            Toneladas = TON
        }
        public enum SITUACAO_MOVIMENTO {
            [Description("Todos")]
            TODOS = -1,
            [Description("Todos")]
            NAO_FILTRAR = TODOS,
            [Description("Não informado")]
            NONE = 0,
            [Description("Pendente")]
            PENDENTE = 1,
            [Description("Aguardando pagamento")]
            AGUARDANDO_PAGAMENTO = 2,
            [Description("Embalado")]
            EMBALADO = 3,
            [Description("Pronto para entrega")]
            PRONTO_PARA_ENTREGA = 4,
            [Description("Entregue")]
            ENTREGUE = 5,
            [Description("Saiu para entrega")]
            SAIU_PARA_ENTREGA = 6,
            [Description("Cancelado")]
            CANCELADO = 7,
            [Description("Pronto para embalar")]
            PRONTO_PARA_EMBALAR = 8,
            [Description("Conferido")]
            CONFERIDO = 9,
            [Description("Aguardando conferência")]
            AGUARDANDO_CONFERENCIA = 10,
            [Description("Recusado")]
            RECUSADO = 11,
            [Description("Finalizado")]
            FINALIZADO = 12,
            [Description("Integrado")]
            INTEGRADO = 13,
            [Description("Conferindo")]
            Conferindo = 14,
            [Description("Não informado")] NENHUMA = NONE,
            // Stock conference: started and finished.
            [Description("Conferindo")] EmConferencia = Conferindo,
            [Description("Conferido")] Conferido = CONFERIDO,
            // The stock entry windows: the whole list, a checking in progress, an entry waiting to be checked and a checked one.
            [Description("Todos")] Todos = TODOS, [Description("Conferindo")] Processando = Conferindo, [Description("Aguardando conferência")] AGUARDANDO_SEPARACAO = AGUARDANDO_CONFERENCIA, [Description("Conferido")] SEPARADO = CONFERIDO
        }
        public enum TIPO_TRATAMENTO_MOVIMENTO {
            SAIDAS = 1,
            OS = 2,
            SEM_TRATAMENTO = SAIDAS,
            MOVIMENTO_NORMAL = SAIDAS,
            Todos = SAIDAS,
            ORDEM_SERVICO = OS,
            // Saidas_View's modes: the sales (from the menu, the MDF-e and loan screens) and the service orders (from the OS set-up screens).
            __VENDA = SAIDAS, VENDA = SAIDAS, SAIDA = SAIDAS, VENDA_PEDIDO = SAIDAS, __OS = OS, MODULOS = OS
        }
        /// <summary>
        /// Reuses the character codes of TIPO_ATUALIZACAO_ITEM so that a count type casts straight
        /// to an item update type and back.
        /// </summary>
        public enum TIPO_CONTAGEM {
            ATUALIZAR = (int)TIPO_ATUALIZACAO_ITEM.ATUALIZAR,
            INCREMENTAR = (int)TIPO_ATUALIZACAO_ITEM.INCREMENTAR,
            // A blind count takes the typed quantity as the new stock, as ATUALIZAR does.
            CEGA = ATUALIZAR
        }
        public enum TIPO_ATUALIZACAO_ITEM {
            [Description("0")]
            NONE = '0',
            [Description("A")]
            ATUALIZAR = 'A',
            [Description("I")]
            INCREMENTAR = 'I',
            [Description("A")] NUMERICO = ATUALIZAR,
            // A CSV import sets the stock to the file's value; POR_ABA_DADOS means none was chosen on the item.
            [Description("A")] CSV_PRODUTO = ATUALIZAR,
            [Description("0")] POR_ABA_DADOS = NONE,
            // The stock count window sets the counted quantity of the code in its grid.
            [Description("A")] COD_NO_GRID_INVENTARIO = ATUALIZAR
        }
        public enum INDICADOR_PRESENCIAL {
            NAO_APLICA = 0,
            PRESENCIAL = 1,
            NAO_PRESENCIAL_INTERNET = 2,
            NAO_PRESENCIAL_TELEATENDIMENTO = 3,
            ENTREGA_DOMICILIO = 4,
            NAO_PRESENCIAL_OUTROS = 9
        }
        public enum INDICADOR_IE {
            CONTRIBUINTE_ICMS = 1,
            CONTRIBUINTE_ISENTO = 2,
            NAO_CONTRIBUINTE = 9
        }
        public enum INDICADOR_FINAL {
            NORMAL = 0,
            CONSUMIDOR_FINAL = 1
        }
        /// <summary>
        /// POR_FILIAL is negative so that it cannot collide with a real branch code.
        /// </summary>
        public enum TIPO_PEDIDO {
            AGRUPADO = 0,
            POR_FILIAL = -1,
            DE = AGRUPADO,
            POR = POR_FILIAL,
            // A purchase order distributed per branch, or one grouped order.
            DISTR = POR_FILIAL, NENHUM = AGRUPADO
        }
        public enum TIPO_FRETE {
            EMITENTE = 0,
            DESTINATARIO = 1,
            TERCEIROS = 2,
            SEM_FRETE = 9,
            FRETE_POR_CONTA_EMITENTE = EMITENTE, FRETE_POR_CONTA_DESTINATARIO = DESTINATARIO,
            FRETE_POR_CONTA_TERCEIROS = TERCEIROS, FRETE_SEM = SEM_FRETE,
            // Freight charged by the issuer is spread over the items of the note.
            POR_ITEM = EMITENTE,
            SemOcorrenciaTransporte = SEM_FRETE,
            CIF = EMITENTE,
            NAO_INFORMADO = SEM_FRETE,
            // Freight by a carrier with its own transport document.
            CTe = TERCEIROS,
            // Gourmet: a delivery fee charged in the note and spread over its items.
            NO_FATURADO = EMITENTE,
            // MibeVio's customer form: free freight carries no freight value.
            FRETE_GRATIS = SEM_FRETE,
        }
        public enum LIBERAR_MOVIMENTO {
            INATIVO = 0,
            BLOQUEADO = 1,
            LIBERADO = 2,
            CANCELADO_LIBERACAO = 3,
            // Bridge: a released movement waits for the server to issue its NF-e; once the release
            // is cancelled the station issues it.
            EMITIR_NFE_SERVIDOR = LIBERADO, Pendente_Emissao = LIBERADO,
            EMITIR_NFE_ESTACAO = CANCELADO_LIBERACAO,
            // No release mode asked for: the save keeps the stored value.
            NAO = INATIVO, Nao = INATIVO, NÃO = INATIVO, NENHUM = INATIVO, SEMSTATUS = INATIVO,
            AMBOS = INATIVO,
            COM_BROKEN_RULES = INATIVO,
            STAND_BY = INATIVO,
            // Not released: blocked until the server releases it.
            NAOLIBERADO = BLOQUEADO,
            // Sync of the NF-e record: one queued with state 3 is stored as 1 while in flight, as the movement's save does.
            TOSEND = CANCELADO_LIBERACAO, SENDING = BLOQUEADO,
            // The sale screens: a movement released to the server (read-only on the station), and saves that keep the stored value.
            LIBERADO_SERVIDOR = LIBERADO, LIBERADO_READONLY = LIBERADO, Nenhum = INATIVO, NORMAL = INATIVO,
            NAO_LIBERADO = BLOQUEADO,
            // The sale window's release commands: blocked on the station (or for a future sale), not set, the release cancelled back to the station.
            BLOQUEADO_ESTACAO = BLOQUEADO, NAO_LIBERADO_VENDA_FUTURA = BLOQUEADO, VAZIO = INATIVO, BLOQUEADO_SERVIDOR = CANCELADO_LIBERACAO
        }
        /// <summary>
        /// Stored as the letter's character code; the Description gives the same letter for text
        /// columns.
        /// </summary>
        public enum TIPO_MOVIMENTO {
            [Description("E")]
            ENTRADA = 'E',
            [Description("S")]
            SAIDA = 'S',
            [Description("C")]
            CONTAGEM = 'C',
            [Description("T")]
            TRANSFERENCIA = 'T',
            [Description("I")]
            INDUSTRIA = 'I',
            [Description("M")]
            MDFE = 'M',
            // Conditional sale (goods on approval): nothing here creates one, so no stored row holds it.
            [Description("D")] CONDICIONAL = 'D',
        }
        public enum LOCAL_DESTINO {
            INTERNA = 1,
            INTERESTADUAL = 2,
            EXTERIOR = 3
        }
        public enum FILTRO_ITENS {
            TODOS = 0,
            EFETIVADOS = 1,
            NAO_EFETIVADOS = 2,
            GERADO_MOVIMENTO = 3,
            NAO_GERADO_MOVIMENTO = 4,
            // Spellings the sales screen uses.
            ITENS_EFETIVADOS = EFETIVADOS,
            ITENS_NAO_EFETIVADOS = NAO_EFETIVADOS,
            ITENS_GERADO_MOV = GERADO_MOVIMENTO,
            ITENS_NAO_GERADO_MOV = NAO_GERADO_MOVIMENTO
        }
        public enum TRANSPORTE_POR {
            [Description("E")]
            EMITENTE = 'E',
            [Description("D")]
            DESTINATARIO = 'D',
            [Description("T")]
            TERCEIROS = 'T',
            [Description("O")]
            SEM_FRETE = 'O',
            // MibeVio's freight window: our own vehicle, the customer's or supplier's, anyone else's.
            [Description("E")] NOSSO_VEICULO = EMITENTE, [Description("D")] CLIENTE_OU_FORNECEDOR = DESTINATARIO, [Description("T")] OUTROS = TERCEIROS
        }
        #endregion

    }

}
