/*
 * Defines a view model for a home-screen card that keeps its kind as a plain int code and works
 * out its caption and icon from it on every read, with a decimal Total and a separate text Value.
 * TIPO_CARD has three groups: main kinds 1 to 16, product-screen kinds 17 to 20 with new numbers,
 * and start-screen names that are aliases for kinds 1 to 12, each carrying the caption of the
 * value it equals. getText casts the code to the enum and reads its Description through the Util
 * extension. getImage tests the code against an ordered if/else chain in which several kinds share
 * one DevExpress image.
 */
using DevExpress.Xpf.Core;
using System;
using System.ComponentModel;
using System.Windows.Media;
using Util.Extensions;

namespace Entity.Designer
{
    /// <summary>
    /// Home-screen card: a type code, its caption and icon, a numeric total and a text value.
    /// </summary>
    public class InicioCardView
    {
        /// <summary>
        /// The Description text on each value is the caption shown on the card; NONE has an empty
        /// caption.
        /// </summary>
        public enum TIPO_CARD
        {
            /// <summary>
            /// Default kind from the constructor; code 0 matches no branch in getImage and gets the
            /// select-all icon.
            /// </summary>
            [Description("")]
            NONE = 0,

            [Description("Clientes cadastrados")]
            CLIENTE_CADASTRADO = 1,

            [Description("Produtos cadastrados")]
            PRODUTO_CADASTRADO = 2,

            [Description("Vendas em aberto")]
            VENDAS_EM_ABERTO = 3,

            [Description("Romaneios em aberto")]
            ROMANEIO_EM_ABERTO = 4,

            [Description("Transferências em aberto")]
            TRANSFERENCIA_EM_ABERTO = 5,

            [Description("Ordens de Serviço em aberto")]
            OS_EM_ABERTO = 6,

            [Description("Produções em aberto")]
            ORDEM_PRODUCAO_EM_ABERTO = 7,

            [Description("Mesas em aberto")]
            MESAS_EM_ABERTO = 8,

            [Description("Recebíveis em aberto")]
            RECEBIVEIS_EM_ABERTO = 9,

            [Description("Contas a pagar em aberto")]
            CONTA_PAGAR_EM_ABERTO = 10,

            [Description("Caixas em aberto")]
            CAIXAS_EM_ABERTO = 11,

            [Description("Contagens em aberto")]
            CONTAGEM_EM_ABERTO = 12,

            /// <summary>
            /// Shares the KPI icon with the other sale kinds in getImage.
            /// </summary>
            [Description("Última venda")]
            ULTIMA_VENDA = 13,

            /// <summary>
            /// Shares the product icon with PRODUTO_CADASTRADO in getImage.
            /// </summary>
            [Description("Última compra")]
            ULTIMA_COMPRA = 14,

            [Description("Venda total (R$)")]
            TOTAL_VENDA_VALOR = 15,

            /// <summary>
            /// Last of the main kinds; like 3, 13 and 15 it maps to the KPI icon.
            /// </summary>
            [Description("Ranking")]
            RANKING_VENDA = 16,

            // Cards of the product screen (ProdutoBLL.cardGraficoProduto).
            [Description("Última venda do produto")]
            ProdutoUltimaVenda = 17,

            /// <summary>
            /// The four product kinds, 17 to 20, have no getImage branch, so each shows the
            /// select-all icon while its caption comes from its own Description.
            /// </summary>
            [Description("Última nota de compra do produto")]
            ProdutoUltimaNota = 18,

            [Description("Maior venda do produto")]
            ProdutoMaiorVenda = 19,

            [Description("Vezes da maior venda")]
            ProdutoVezesMaiorVenda = 20,

            // Cards of the start screen (InicioCardViewBLL.listPendenciaSistema).
            [Description("Clientes cadastrados")]
            CadastroCliente = CLIENTE_CADASTRADO,

            /// <summary>
            /// Each start-screen name from here on, like CadastroCliente, reuses a main number;
            /// CadastroProduto is 2, so it stores the same code as PRODUTO_CADASTRADO and gets the
            /// same caption and product icon.
            /// </summary>
            [Description("Produtos cadastrados")]
            CadastroProduto = PRODUTO_CADASTRADO,

            /// <summary>
            /// MovimentoEmAberto is number 3, so its caption reads Vendas em aberto and its icon is
            /// the shared KPI one.
            /// </summary>
            [Description("Vendas em aberto")]
            MovimentoEmAberto = VENDAS_EM_ABERTO,

            [Description("Recebíveis em aberto")]
            RecebiveisEmAberto = RECEBIVEIS_EM_ABERTO,

            [Description("Contas a pagar em aberto")]
            ContaAPagarEmAberto = CONTA_PAGAR_EM_ABERTO,

            [Description("Caixas em aberto")]
            CaixaEmAberto = CAIXAS_EM_ABERTO,

            [Description("Contagens em aberto")]
            ContagemEmAberto = CONTAGEM_EM_ABERTO,

            [Description("Transferências em aberto")]
            TransferenciaEmAberto = TRANSFERENCIA_EM_ABERTO,

            [Description("Romaneios em aberto")]
            RomaneioEmAberto = ROMANEIO_EM_ABERTO,

            [Description("Produções em aberto")]
            ProducaoEmAberto = ORDEM_PRODUCAO_EM_ABERTO,

            [Description("Ordens de Serviço em aberto")]
            OSEmAberto = OS_EM_ABERTO,

            /// <summary>
            /// Taken together, the start-screen names cover every main number from 1 to 12 and none
            /// from 13 to 20.
            /// </summary>
            [Description("Mesas em aberto")]
            MesasEmAberto = MESAS_EM_ABERTO
        };

        /// <summary>
        /// Stored as an int holding a TIPO_CARD value.
        /// </summary>
        public int TipoCardView { get; set; }
        /// <summary>
        /// Numeric total; Value holds text for the cards that show a word rather than a number.
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// Starts empty and is never filled by this class; the caller sets it.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Produces a blank card (kind NONE, Total 0, empty Value), so getText gives an empty
        /// caption until TipoCardView is set.
        /// </summary>
        public InicioCardView()
        {
            TipoCardView = EnumExtension.toInt(TIPO_CARD.NONE);
            Total = 0m;
            Value = string.Empty;
        }

        /// <summary>
        /// A number outside the enum has no Description to read.
        /// </summary>
        public string getText
        {
            // The cast accepts any int; for example code 17 becomes ProdutoUltimaVenda and yields
            // Última venda do produto, and code 3 yields Vendas em aberto whether it is read as
            // VENDAS_EM_ABERTO or MovimentoEmAberto.
            get { return ((TIPO_CARD)this.TipoCardView).toStringDescription(); }
        }

        /// <summary>
        /// Several card types share one icon; NONE and any unknown code get the select-all icon.
        /// </summary>
        public ImageSource getImage
        {
            // Trace: code 15 fails the first two tests and matches the third, returning the KPI
            // image; code 8 returns the color-scheme image; code 19 matches no test and reaches
            // the final else.
            get
            {
                // Checked in order, so a code matching a grouped branch never reaches a later one.
                if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.CLIENTE_CADASTRADO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Business Objects/BODetails_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.PRODUTO_CADASTRADO)) || this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.ULTIMA_COMPRA)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Business Objects/BOProduct_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.VENDAS_EM_ABERTO)) || this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.ULTIMA_VENDA)) || this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TOTAL_VENDA_VALOR)) || this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.RANKING_VENDA)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Chart/KPI_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.ROMANEIO_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/XAF/BO_Vendor.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.TRANSFERENCIA_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/XAF/Action_StateMachine.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.OS_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Programming/IDE_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.ORDEM_PRODUCAO_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/XAF/BO_Department.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.MESAS_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Appearance/GlobalColorScheme_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.RECEBIVEIS_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Mail/Inbox_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.CONTA_PAGAR_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Mail/Outbox_16x16.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.CAIXAS_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/XAF/BO_Opportunity.png");

                else if (this.TipoCardView.Equals(EnumExtension.toInt(TIPO_CARD.CONTAGEM_EM_ABERTO)))
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Zoom/Zoom100_16x16.png");

                else
                    return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Actions/SelectAll2_16x16.png");
            }
        }
    }
}
