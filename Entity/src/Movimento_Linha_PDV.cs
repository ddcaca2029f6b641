/*
 * Builds one display row for a point-of-sale screen from a product movement, a financial movement,
 * or a total or status amount. Every shown value is stored as text, and the row kind is kept as
 * the integer of a PDV_MODE value. Product rows copy code, name, quantity, unit and prices from
 * the movement. Financial and total rows leave the quantity and price columns blank and fill only
 * the name and final value.
 */
using System;
using System.Collections.Generic;
using Util.Extensions;

namespace Entity
{
    [Serializable()]
    public class Movimento_Linha_PDV
    {
        /// <summary>
        /// Members take positional integer values, and PDV_Mode stores those integers, so inserting
        /// or reordering members changes what every stored number means.
        /// </summary>
        public enum PDV_MODE
        {
            PRODUTO,
            FINANCEIRO,
            TOTAL,
            TROCO,
            FALTA,
            DEVOLUCAO_TOTALIZADOR,
            DESEFETIVADO,
            PRODUTO_DEVOLUCAO,
            DEVOLUCAO_TITULO,
            MODO_TROCA,
            NAO_RECEBIDO_DELIVERY,
            RecebidoDelivery, BaixadoDelivery
        }

        public Guid Ide { get; set; }
        public int PDV_Mode { get; set; }
        public String Linha { get; set; }
        public String Codigo { get; set; }
        public String Nome { get; set; }
        public String Qtde { get; set; }
        public String Unidade_Venda { get; set; }
        public String Valor_Unit { get; set; }
        public String Valor_Final { get; set; }

        /// <summary>
        /// Everything is left blank except Valor_Final, which starts as "0".
        /// </summary>
        public Movimento_Linha_PDV()
        {
            Ide = Guid.Empty;
            PDV_Mode = (int)PDV_MODE.PRODUTO;
            Linha = string.Empty;
            Nome = Codigo = string.Empty;
            Qtde = string.Empty;
            Unidade_Venda = string.Empty;
            Valor_Unit = string.Empty;
            Valor_Final = (0).ToString();
        }

        public Movimento_Linha_PDV(PDV_MODE mode, Movimento_Produto obj, string linha = "")
        {
            Ide = obj.Ide;
            PDV_Mode = mode.toInt();
            // An empty linha falls back to the movement's own line number.
            Linha = linha.isEmpty() ? obj.Linha.ToString() : linha;
            Codigo = obj.Produto.getCodigo_PadraoFilial;
            Nome = obj.getProdutoNomeWithComplemento;
            Qtde = obj.getQtde_str;
            Unidade_Venda = obj.Produto.Unidade.Unidade;
            Valor_Unit = obj.getStrValor_Unit;
            Valor_Final = obj.Valor_Final.ToString();
        }

        /// <summary>
        /// The checks run in order and the first match wins. Change, generated credit and returned
        /// cash all become TROCO rows with no line number. Any other payment is a FINANCEIRO row
        /// numbered by the caller.
        /// </summary>
        public Movimento_Linha_PDV(Movimento_Financeiro obj, int linha)
        {
            if (obj.isTroco())
            {
                Nome = "TROCO";
                PDV_Mode = (int)PDV_MODE.TROCO;
                Linha = string.Empty;
            }
            else if (obj.isGerarCredito())
            {
                Nome = "GERADO CREDITO";
                PDV_Mode = (int)PDV_MODE.TROCO;
                Linha = string.Empty;
            }
            else if (obj.isDevolveDinheiro())
            {
                Nome = "DEVOLVIDO DINHEIRO";
                PDV_Mode = (int)PDV_MODE.TROCO;
                Linha = string.Empty;
            }
            else
            {
                Nome = obj.getDescricaoForPdv();
                PDV_Mode = (int)PDV_MODE.FINANCEIRO;
                Linha = linha.ToString();
            }

            Ide = obj.Ide;
            // Payment rows show only their amount, so these columns stay blank.
            Unidade_Venda = Valor_Unit = Qtde = string.Empty;
            Valor_Final = obj.Valor.ToString();
        }


        /// <summary>
        /// Modes whose rows show a label with no amount.
        /// </summary>
        List<PDV_MODE> ModeTitulos() => new List<PDV_MODE>() { PDV_MODE.DESEFETIVADO, PDV_MODE.DEVOLUCAO_TITULO, PDV_MODE.NAO_RECEBIDO_DELIVERY };
        /// <summary>
        /// Some modes are stored under a different kind: DEVOLUCAO_TOTALIZADOR becomes FINANCEIRO,
        /// and all three delivery modes become DEVOLUCAO_TITULO. For PRODUTO, FINANCEIRO or
        /// PRODUTO_DEVOLUCAO, no branch matches, so Nome stays null and PDV_Mode stays 0.
        /// </summary>
        public Movimento_Linha_PDV(PDV_MODE mode,decimal totalFinal, string linha = "")
        {
            if (mode.Equals(PDV_MODE.TOTAL))
            {
                Nome = "TOTAL";
                PDV_Mode = PDV_MODE.TOTAL.toInt();
            }
            else if (mode.Equals(PDV_MODE.FALTA))
            {
                Nome = "FALTA";
                PDV_Mode =PDV_MODE.FALTA.toInt();
            }
            else if (mode.Equals(PDV_MODE.TROCO))
            {
                Nome = "TROCO";
                PDV_Mode = PDV_MODE.TROCO.toInt();
            }
            else if (mode.Equals(PDV_MODE.DEVOLUCAO_TOTALIZADOR))
            {
                Nome = "TOTAL DEVOLVIDO";
                PDV_Mode =PDV_MODE.FINANCEIRO.toInt();
            }
            else if (mode.Equals(PDV_MODE.DESEFETIVADO))
            {
                Nome = "DESEFETIVADO";
                PDV_Mode =PDV_MODE.DESEFETIVADO.toInt();
            }
            else if (mode.Equals(PDV_MODE.DEVOLUCAO_TITULO))
            {
                Nome = "DEVOLUÇÃO";
                PDV_Mode =PDV_MODE.DEVOLUCAO_TITULO.toInt();
            }
            else if (mode.Equals(PDV_MODE.MODO_TROCA))
            {
                Nome = "MODO TROCA ATIVO";
                PDV_Mode =PDV_MODE.MODO_TROCA.toInt();
            }
            else if (mode.Equals(PDV_MODE.NAO_RECEBIDO_DELIVERY))
            {
                Nome = "DELIVERY - NÃO RECEBIDO";
                PDV_Mode = PDV_MODE.DEVOLUCAO_TITULO.toInt();
            }
            else if (mode.Equals(PDV_MODE.RecebidoDelivery))
            {
                Nome = "DELIVERY - RECEBIDO";
                PDV_Mode = PDV_MODE.DEVOLUCAO_TITULO.toInt();
            }
            else if (mode.Equals(PDV_MODE.BaixadoDelivery))
            {
                Nome = "DELIVERY - FINALIZADO";
                PDV_Mode = PDV_MODE.DEVOLUCAO_TITULO.toInt();
            }

            Ide = Guid.Empty;
            Linha = linha;
            Qtde = string.Empty;
            Unidade_Venda = string.Empty;
            Valor_Unit = string.Empty;
            // The test uses the passed mode, not the stored one. So RecebidoDelivery with
            // totalFinal 50 is stored as DEVOLUCAO_TITULO but still shows "50", while
            // NAO_RECEBIDO_DELIVERY shows an empty value.
            Valor_Final = ModeTitulos().Contains(mode)  ? string.Empty: totalFinal.ToString();
        }
    }
}
