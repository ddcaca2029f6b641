/*
 * Defines a view model for a finance card that keeps its kind as a plain int code and works out
 * its caption and icon from that code on every read. TIPO_CARD lists the card kinds, then a set of
 * previous-day names that mostly reuse the numbers of the first set, so the two sets share
 * captions and icons. Only the PIX and store-credit kinds add new numbers (13 and 14). getText
 * casts the code back to the enum and reads its Description through the Util extension, while
 * getImage walks an if/else chain of integer tests to pick a DevExpress image. Total is plain text
 * that the caller sets, so the class does no formatting or arithmetic.
 */
using DevExpress.Xpf.Core;
using System;
using System.ComponentModel;
using System.Windows.Media;
using Util.Extensions;

namespace Entity.Designer
{
    /// <summary>
    /// Finance summary card: a type code, its caption and icon, and a preformatted total.
    /// </summary>
    public class AgendaCardView
    {
        /// <summary>
        /// The Description text on each value is the caption shown on the card; NONE has an empty
        /// caption.
        /// </summary>
        public enum TIPO_CARD
        {
            /// <summary>
            /// Default kind set by the constructor; code 0 gives an empty caption and falls through
            /// to the select-all icon in getImage.
            /// </summary>
            [Description("")]
            NONE = 0,

            [Description("Total de vendas $")]
            TOTAL_VENDAS = 1,

            [Description("Lucro bruto total")]
            LUCRO_BRUTO_TOTAL = 2,

            [Description("Total de vendas Qtde")]
            TOTAL_VENDAS_QTDE = 3,

            [Description("Ticket médio por venda")]
            TICKET_MEDIO_VENDA = 4,

            [Description("Total em dinheiro")]
            TOTAL_EM_DINHEIRO = 5,

            [Description("Total em cartão")]
            TOTAL_EM_CARTAO = 6,

            [Description("Total em cheque")]
            TOTAL_EM_CHEQUE = 7,

            [Description("Total em parcelado")]
            TOTAL_EM_PARCELADO = 8,

            /// <summary>
            /// Has no previous-day counterpart below, so number 9 only ever means this card.
            /// </summary>
            [Description("Total em outros")]
            TOTAL_EM_OUTROS = 9,

            [Description("Total pago (contas pagas)")]
            TOTAL_PAGO_CONTAS_PAGAS = 10,

            [Description("Saldo em contas (atual)")]
            SALDO_EM_CONTAS = 11,

            [Description("Saldo em caixas (atual)")]
            SALDO_EM_CAIXAS = 12,

            // Cards of the previous day (AgendaCardViewBLL.listDiaDeOntem).
            [Description("Total de vendas $")]
            VendasDiaAnterior = TOTAL_VENDAS,

            /// <summary>
            /// Like VendasDiaAnterior above it, this previous-day name is an alias: it shares
            /// number 2 with LUCRO_BRUTO_TOTAL and the same caption, so a card of either kind
            /// stores 2 and gets the same text and icon.
            /// </summary>
            [Description("Lucro bruto total")]
            LucroDiaAnterior = LUCRO_BRUTO_TOTAL,

            [Description("Total de vendas Qtde")]
            QuantidadeDeVendasDiaAnterior = TOTAL_VENDAS_QTDE,

            [Description("Ticket médio por venda")]
            TicketMedioVendaDiaAnterior = TICKET_MEDIO_VENDA,

            [Description("Total em dinheiro")]
            ValorEmDinheiroDiaAnterior = TOTAL_EM_DINHEIRO,

            /// <summary>
            /// One of the two previous-day kinds with a number of its own; getImage has no branch
            /// for 13, so this card shows the select-all icon while its caption comes from this
            /// Description.
            /// </summary>
            [Description("Total em PIX")]
            ValorEmPixMaquinaDiaAnterior = 13,

            [Description("Total em cartão")]
            ValorEmCartoesDiaAnterior = TOTAL_EM_CARTAO,

            /// <summary>
            /// Number 14 likewise has no getImage branch and falls to the select-all icon.
            /// </summary>
            [Description("Total em crédito na loja")]
            ValorEmCreditoNaLojaDiaAnterior = 14,

            [Description("Total em parcelado")]
            ValorEmVendasParceladasNoCarneDiaAnterior = TOTAL_EM_PARCELADO,

            [Description("Total pago (contas pagas)")]
            ValorEmContasPagarNaLojaNoDiaAnterior = TOTAL_PAGO_CONTAS_PAGAS,

            [Description("Saldo em contas (atual)")]
            SaldoEmContasBancariasDiaAnterior = SALDO_EM_CONTAS,

            /// <summary>
            /// Last alias: it is number 12, so a previous-day closed-cash card shares the current
            /// cash-balance caption and icon.
            /// </summary>
            [Description("Saldo em caixas (atual)")]
            ValorEmCaixasFechadosNoDiaAnterior = SALDO_EM_CAIXAS
        };

        /// <summary>
        /// Stored as an int holding a TIPO_CARD value.
        /// </summary>
        public int TipoCardView { get; set; }
        /// <summary>
        /// Text, so the caller formats the amount.
        /// </summary>
        public string Total { get; set; }


        /// <summary>
        /// Leaves the card as kind NONE with no amount, so a card used before its fields are set
        /// shows a blank caption, the select-all icon and an empty total.
        /// </summary>
        public AgendaCardView()
        {
            TipoCardView = EnumExtension.toInt(TIPO_CARD.NONE);
            Total = string.Empty;
        }

        /// <summary>
        /// A number outside the enum has no Description to read.
        /// </summary>
        public string getText
        {
            // The cast itself accepts any int without throwing; for example code 13 becomes
            // ValorEmPixMaquinaDiaAnterior and yields Total em PIX, and code 1 yields Total de
            // vendas $ under either of its two names.
            get { return ((TIPO_CARD)this.TipoCardView).toStringDescription(); }
        }

        /// <summary>
        /// Each card type maps to one icon; NONE and any unknown code get the select-all icon.
        /// </summary>
        public ImageSource getImage
        {
            // Only codes 1 to 12 have a branch; for example a stored 6 (TOTAL_EM_CARTAO or
            // ValorEmCartoesDiaAnterior) matches the sixth test and returns the figure-caption
            // image, while 13, 14 or a negative code reaches the final else.
            get
            {
                // Compares int with int, so each branch matches one enum value.
                if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_VENDAS)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Business Objects/BOOrderItem_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.LUCRO_BRUTO_TOTAL)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Business Objects/BOSale_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_VENDAS_QTDE)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Chart/KPI_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TICKET_MEDIO_VENDA)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Conditional Formatting/AboveAverage_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_EM_DINHEIRO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/XAF/BO_Opportunity.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_EM_CARTAO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/RichEdit/InsertFigureCaption_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_EM_CHEQUE)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Number Formats/LongDate_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_EM_PARCELADO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Filter Elements/TreeView_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_EM_OUTROS)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Appearance/GlobalColorScheme_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_PAGO_CONTAS_PAGAS)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Mail/Outbox_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.SALDO_EM_CONTAS)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Mail/Inbox_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.SALDO_EM_CAIXAS)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Business Objects/BOPosition2_16x16.png");

                else
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Actions/SelectAll2_16x16.png");
            }
        }
    }
}
