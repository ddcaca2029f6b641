using System;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// One reason list serves both cancellations and discounts; Tipo tells which, and new records
    /// default to item cancellation.
    /// </summary>
    public class MotivoCancelamento
    {
        #region Constructor

        public MotivoCancelamento()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Codigo = 0;
            this.Nome = String.Empty;
            this.Tipo = MotivoCancelamento.TIPO_CANCELAMENTO.CANCELAMENTO_ITEM.toInt();
            this.DataAlteracao = Util.Tool.getDefaultDateTime(); ;
            this.Status = Util.Enumerators.Registro.Status.Ativo.toInt();
            this.Inativo = false;
        }

        #endregion

        #region Enumerators

        /// <summary>
        /// Stored as int in Tipo, so existing numbers must not be renumbered. NONE sits between the
        /// cancellation and discount values.
        /// </summary>
        public enum TIPO_CANCELAMENTO : int
        {
            CANCELAMENTO_ITEM = 1,
            CANCELAMENTO_MOVIMENTO = 2,
            NONE = 3,
            DescontoItem = 4,
            DescontoMovimento = 5,
            // updateMotivoMovimento/updateMotivoItem: the movement's cancel and discount reasons, the item's cancel and discount reasons.
            PEDIDO = CANCELAMENTO_MOVIMENTO,
            PROMOCAO_PROGRESSIVA = DescontoMovimento,
            ORCAMENTO = CANCELAMENTO_ITEM,
            PROMOCAO_REGRESSIVA = DescontoItem,
            // Search option: every type.
            GERAL = 0,
            // The PDV's names: the sale, NFC-e and NFS-e cancel reasons are the movement's; PDV picks an item with no reason asked.
            MOVIMENTO = CANCELAMENTO_MOVIMENTO, NFCE = CANCELAMENTO_MOVIMENTO, Nota_Servico = CANCELAMENTO_MOVIMENTO,
            ITEM = CANCELAMENTO_ITEM, Item = CANCELAMENTO_ITEM,
            DESCONTO_ITEM = DescontoItem, DESCONTO_MOVIMENTO = DescontoMovimento, DESCONTO_ACRESCIMO_MOVIMENTO = DescontoMovimento,
            PDV = NONE,
            // The back office's reason searches: a sale's and an order's cancel reasons are the movement's.
            MDM_VENDA = CANCELAMENTO_MOVIMENTO, MDM_PEDIDO = CANCELAMENTO_MOVIMENTO,
            // The sales reports and the sale window: cancelled products, item and movement discounts, the NF-e's cancel reason.
            PRODUTOS = CANCELAMENTO_ITEM, CANCELAMENTO = CANCELAMENTO_ITEM, DESCONTO_PRODUTO = DescontoItem, DESCONTO = DescontoMovimento, NFE = CANCELAMENTO_MOVIMENTO,
            // Gourmet's reason search: no type chosen yet, the sale's cancel reason, a table item's
            // cancel reason, the item's and the sale's discount/surcharge reasons.
            Outros = NONE, Movimento = CANCELAMENTO_MOVIMENTO, MESA = CANCELAMENTO_ITEM,
            DescontoAcrescimoItem = DescontoItem, DescontoAcrescimoMovimento = DescontoMovimento,
            Geral = GERAL
        }

        #endregion

        #region Properties public

        public System.Guid Ide { get; set; }

        public int Id { get; set; }

        public int Codigo { get; set; }

        public String Nome { get; set; }

        public int Tipo { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// Separate from Status, which starts as Ativo.
        /// </summary>
        public bool Inativo { get; set; }

        #endregion

        #region Not EF

        /// <summary>
        /// Display label for Tipo. NONE and any unknown number both show "None".
        /// </summary>
        public String getTipo
        {
            get
            {
                if (this.Tipo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.CANCELAMENTO_ITEM.toInt()))
                    return "Cancelamento Item";
                else if (this.Tipo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.CANCELAMENTO_MOVIMENTO.toInt()))
                    return "Cancelamento Movimento";
                else if (this.Tipo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.DescontoItem.toInt()))
                    return "Desconto Item";
                else if (this.Tipo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.DescontoMovimento.toInt()))
                    return "Desconto Movimento";
                else
                    return "None";
            }
        }
        #endregion
    }
}
