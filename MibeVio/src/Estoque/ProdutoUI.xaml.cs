/*
 * Holds the state of a product editing ribbon window: the product itself, the record picked for
 * each related lookup such as class, units, supplier, branch and price, and the settings and date
 * range for its movement history.
 */
using System;
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Configs;

namespace MibeVio.Estoque
{
    /// <summary>
    /// Interação lógica para ProdutoUI.xam
    /// </summary>
    public partial class ProdutoUI : DXRibbonWindow, IDisposable
    {
        public Produto obj;

        private Classe selClasse;
        private Subclasse selSubclasse;
        private Grupo selGrupo;
        private Familia selFamilia;
        private Marca marca;
        private ClasseImposto selClasseImposto;
        private CEST selCEST;
        public ProdutoPreco selProduto_Preco;
        private Classificacao_Mercadologica selClassificacao_Mercadologica;
        private Classificacao_Mercadologica selCombinado_Classificacao;
        private Unidades selUnidade;
        private Unidades selUnidadeFator;
        private Unidades selUnidadeTributavel;
        private Filial selFilial;
        private Cli_For selFornecedor;
        private Area_Impressao selArea_Impressao;
        private Produto selProdutoRelacionado;

        private ProdutoConfig config = new ProdutoConfig();
        private MovimentoConfig configHistorico = new MovimentoConfig(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.Movimentar);


        /// <summary>
        /// The movement range starts fifteen days before the instance is created, and both bounds
        /// are fixed at construction rather than refreshed later.
        /// </summary>
        private DateTime dataINMovimento = DateTime.Now.AddDays(-15);

        private DateTime dataFNMovimento = DateTime.Now;
    }
}
