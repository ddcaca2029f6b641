/*
 * Builds DevExpress stock reports and shows them in the window's DocumentPreview. There are three
 * ways in. A generic report parameter is mapped to a report class by MakeFactory. A Movimento with
 * a price table yields a stock count report. A Movimento with a flag yields either a purchase
 * order or a distribution report. In every path the report runs CreateDocument before it becomes
 * the preview's DocumentSource, so the window opens with pages already generated.
 */
using System;
using System.Windows;
using Entity;
using Util.Collections;
using BLL;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Util.Exceptions;
using Entity.Reports;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using MibeVio.Estoque.Relatorios.EntradasUIs;
using Entity.Reports.Enums;
using MibeVio.Estoque.Relatorios.TranferenciaUIs;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    /// <summary>
    /// Interaction logic for EstoqueRelUIResult.xaml
    /// </summary>
    public partial class EstoqueRelUIResult : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Used by the stock report selection screens: the parameter's runtime type alone decides
        /// which report class is built.
        /// </summary>
        public EstoqueRelUIResult(ParameterReportBase parameter)
        {
            InitializeComponent();

            XtraReport report = this.MakeFactory(parameter);
            report.CreateDocument();
            this.DocumentPreview.DocumentSource = report;   
        }

        /// <summary>
        /// Checks the parameter against each known type in order and returns the first match, so a
        /// RelEstoqueInventarioParameter yields a RelEstoqueInventarioSource. If one listed
        /// parameter type derived from another, the earlier check would win.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            if (parameter is RelModeloP7Parameter) return new RelModeloP7Source(parameter as RelModeloP7Parameter);
            if (parameter is RelEstoqueProdutoVencerParameter) return new RelEstoqueProdutoVencerSource(parameter as RelEstoqueProdutoVencerParameter);
            if (parameter is RelEstoqueInventarioParameter) return new RelEstoqueInventarioSource(parameter as RelEstoqueInventarioParameter);
            if (parameter is RelEstoqueInventarioDuasTabelasParameter) return new RelEstoqueInventarioDuasTabelasSource(parameter as RelEstoqueInventarioDuasTabelasParameter);
            if (parameter is RelEstoqueInventarioPorFilialParameter) return new RelEstoquePorFilialSource(parameter as RelEstoqueInventarioPorFilialParameter);
            if (parameter is RelEstoqueProdutoComprarParameter) return new RelEstoqueProdutosComprarSource(parameter as RelEstoqueProdutoComprarParameter);
            if (parameter is RelEstoqueNcmInvalidoParameter) return new RelEstoqueNcmInvalidoSource(parameter as RelEstoqueNcmInvalidoParameter);
            if (parameter is EstoqueContagemRelatorioParameters) return new ContagemEstoqueDiferencaSource(parameter as EstoqueContagemRelatorioParameters);


            // Any parameter type not listed above ends here, and the constructor throws before the
            // window is shown.
            throw new ExceptionFP("Modelo do relatório não encontrado.");            
        }

        /// <summary>
        /// Checks that the current user is active for the PEDIDO serial type before loading the
        /// XAML. If that check throws, no controls are created.
        /// </summary>
        private void initializeWindow()
        {
            try
            {
                App.valCurrentUserActive(Keys.TIPO_SERIAL.PEDIDO);

                this.InitializeComponent();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Unlike the parameter constructor, this one goes through the user check in
        /// initializeWindow before building the count report from the movement and price table.
        /// </summary>
        public EstoqueRelUIResult(Movimento mov, TabelaPreco tabelaPreco)
        {
            initializeWindow();
            RelContagemEstoqueSource report = new RelContagemEstoqueSource(mov, tabelaPreco);
            report.CreateDocument();
            this.DocumentPreview.DocumentSource = report;
        }

        /// <summary>
        /// The flag picks both the window title and the report class. Both branches fill DataSource
        /// from the same conversion of the movement, passing false for distribution and true for
        /// the purchase order.
        /// </summary>
        public EstoqueRelUIResult(Movimento mov, bool distribuicao)
        {
            initializeWindow();
            

            if (distribuicao)
            {
                this.Title = "Relatório de distribuição de Compra";
                RelDistribuicaoSource report = new RelDistribuicaoSource(mov);
                List<Rel_Pedido_Distribuicao> data = mov.toRel_Pedido_Distribuicao(false);
                report.DataSource = mov.toRel_Pedido_Distribuicao(false);
                report.CreateDocument();
                this.DocumentPreview.DocumentSource = report;                      
            }
            else
            {
                this.Title = "Relatório de Pedido de Compra";
                RelPedidoSource report = new RelPedidoSource(mov);
                report.DataSource = mov.toRel_Pedido_Distribuicao(true);                
                report.CreateDocument();
                this.DocumentPreview.DocumentSource = report;
            }
            
        }

        

       
    }
     
}
