/*
 * Collects counts of registered and still-open records into InicioCardView cards, each tagged with
 * a TIPO_CARD number. The counts come from a series of BLL count calls. Eleven cards are always
 * added, in a fixed order. The mesas card is added only when its count is above zero. Each count
 * is a separate call, made every time the list is built.
 */
using System.Collections.Generic;
using Entity;
using Entity.Designer;
using Util.Extensions;

namespace BLL.Designer {
    public class InicioCardViewBLL {
        /// <summary>
        /// Returns eleven or twelve cards. A caller that finds cards by position rather than by
        /// TipoCardView sees the mesas card only sometimes, and always last.
        /// </summary>
        public static List<InicioCardView> listPendenciaSistema() {
            var listInicioCaredView = new List<InicioCardView>();

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.CadastroCliente.toInt(),
                Total = Cli_ForBLL.countClienteCadastrado()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.CadastroProduto.toInt(),
                Total = ProdutoBLL.countProdutoCadastrado()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.MovimentoEmAberto.toInt(),
                Total = MovimentoBLL.countTotalVendasEmAberto()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.RecebiveisEmAberto.toInt(),
                Total = Financeiro_ContaBLL.countRecebiveisEmAberto()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.ContaAPagarEmAberto.toInt(),
                Total = Financeiro_ContaBLL.countContaPagarEmAberto()
            });

            // Counts open register sessions through Financeiro_Caixa_MovBLL, the same BLL whose
            // list drives the agenda cash card.
            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.CaixaEmAberto.toInt(),
                Total = Financeiro_Caixa_MovBLL.countCaixasEmAberto()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.ContagemEmAberto.toInt(),
                Total = MovimentoBLL.countContagemEmAberto()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.TransferenciaEmAberto.toInt(),
                Total = TransferenciaBLL.countTotalTransferenciaEmAberto()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.RomaneioEmAberto.toInt(),
                Total = RomaneioBLL.countRomaneioEmAberto()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.ProducaoEmAberto.toInt(),
                Total = ProducaoBLL.countTotalOrdemProducaoEmAberto()
            });

            listInicioCaredView.Add(new InicioCardView {
                TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.OSEmAberto.toInt(),
                Total = Movimento_OSBLL.countTotalOsEmAberto()
            });

            // The mesas count is read once into a local, so the same value decides whether the
            // card appears and fills its Total. A count of zero or less adds no card.
            var mesasEmAberto = Movimento_MesaBLL.countTotalMesasEmAberto();
            if (mesasEmAberto > 0)
                listInicioCaredView.Add(new InicioCardView {
                    TipoCardView = Entity.Designer.InicioCardView.TIPO_CARD.MesasEmAberto.toInt(),
                    Total = mesasEmAberto
                });
            return listInicioCaredView;
        }
    }
}
