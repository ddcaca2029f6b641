/*
 * Carries the filters of a product search; most yes/no filters are nullable, so each can hold
 * true, false or no value. resetBuscaDefault puts every property back to a baseline. Each
 * configBusca method calls it first and then sets one to three filters, so a preset never inherits
 * values from an earlier search. The constructor sets only the four flags it takes and the three
 * enum filters, leaving the rest null or zero.
 */
using Entity.Collections;
using Util.Extensions;
using System.Collections.Generic;

namespace Entity.Parameter
{
    public class SuperBuscaProdutoParameter
    {
        public Produto.TIPO TipoProduto { get; set; }
        public bool? Insumo { get; set; }
        public bool? Inativo { get; set; }
        public bool? Bloqueado { get; set; }
        public bool? ProdutoFracionado { get; set; }
        public bool? ExportarBalanca { get; set; }
        public bool? ProdutoFabricado { get; set; }
        public bool? Desagregado { get; set; }
        public bool? Adicional { get; set; }
        public bool? Kit { get; set; }
        public bool? Couvert { get; set; }
        public int IdMercos { get; set; }
        public ClasseImposto ClasseImposto { get; set; }
        public Unidades UnidadeVenda { get; set; }
        public Classificacao_Mercadologica ClassificacaoMercadologica { get; set; }

        //Filtro classificação mercadologica
        public List<int> ClassesSelecionadasParaFiltro { get; set; }
        public List<int> SubclassesSelecionadasParaFiltro { get; set; }
        public List<int> GruposSelecionadasParaFiltro { get; set; }
        public List<int> FamiliasSelecionadasParaFiltro { get; set; }
        /// <summary>
        /// Brands are filtered by Guid, while the other four classification levels use int codes.
        /// </summary>
        public List<System.Guid> MarcasSelecionadasParaFiltro { get; set; }

        public ProdutoPromocao.TIPO TipoPromocao { get; set; }

        public ProdutoImendes.StatusSinconizacaoImendes StatusSinconizacaoImendes { get; set; }
        public int IdImendes { get; set; }

        /// <summary>
        /// Only the four flags passed in are set; the other nullable flags and every filter list
        /// and object start null, and IdMercos and IdImendes start at 0.
        /// </summary>
        public SuperBuscaProdutoParameter(bool? insumo = false, bool? inativo = false, bool? bloqueado = false, bool? couvert = false)
        {
            Insumo = insumo;
            Inativo = inativo;
            Bloqueado = bloqueado;
            Couvert = couvert;
            TipoProduto = Produto.TIPO.NONE;
            TipoPromocao = ProdutoPromocao.TIPO.NONE;
            StatusSinconizacaoImendes = ProdutoImendes.StatusSinconizacaoImendes.TODOS;
        }

        public void resetBuscaDefault()
        {
            TipoProduto = Produto.TIPO.NONE;
            Insumo = false;
            Inativo = false;
            Bloqueado = false;
            Couvert = false;
            ProdutoFracionado = null;
            ExportarBalanca = null;
            ProdutoFabricado = null;
            Desagregado = null;
            Adicional = null;
            Kit = null;
            IdMercos = 0;
            ClasseImposto = null;
            ClassesSelecionadasParaFiltro = null;
            SubclassesSelecionadasParaFiltro = null;
            GruposSelecionadasParaFiltro = null;
            FamiliasSelecionadasParaFiltro = null;
            MarcasSelecionadasParaFiltro = null;
            ClassificacaoMercadologica = null;
            UnidadeVenda = null;
            TipoPromocao = ProdutoPromocao.TIPO.NONE;
            StatusSinconizacaoImendes = ProdutoImendes.StatusSinconizacaoImendes.TODOS;
            IdImendes = 0;
        }
        /// <summary>
        /// For example, calling configBuscaKit after this method leaves Desagregado null, because
        /// each preset starts with resetBuscaDefault.
        /// </summary>
        public void configBuscaDesagregado()
        {
            resetBuscaDefault();
            Desagregado = true;
        }
        public void configBuscaFabricado()
        {
            resetBuscaDefault();
            ProdutoFabricado = true;
        }
        /// <summary>
        /// Insumo becomes null instead of false, while Inativo, Bloqueado and Couvert stay false
        /// from the reset.
        /// </summary>
        public void configBuscaInlcuirInsumo()
        {
            resetBuscaDefault();
            Insumo = null;
        }
        /// <summary>
        /// The only preset that sets three filters after the reset: fabricated and desagregado
        /// flags forced to false, and Insumo set to null.
        /// </summary>
        public void configBuscaComInsumoSemFabricadoDesagregado()
        {
            resetBuscaDefault();
            ProdutoFabricado = false;
            Desagregado = false;
            Insumo = null;
        }
        public void configBuscaKit()
        {
            resetBuscaDefault();
            Kit = true;
        }
    }
}
