/*
 * Holds the options of the RelModeloP7 stock report at a given date: branch, price table, tax
 * classes, stock-level flags and a sort code. The full constructor stores its eight arguments as
 * given. The shorter one chains to it, sets EstoqueNegativo and NaoIncluirProdutosInativos to
 * false, and inverts exibirEstoqueZero into ProdutosZerados, so exibirEstoqueZero = true gives
 * ProdutosZerados = false.
 */
using System;
using System.Collections.Generic;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelModeloP7Parameter : ParameterReportBase
    {
        /// <summary>
        /// QTDE and Estoque are 1, CODIGO, Codigo and CODIGO_DESC are 2, and NOME and Descricao are
        /// 3, so aliases of one value cannot appear as separate switch cases.
        /// </summary>
        public enum ORDEM
        {
            QTDE = 1,
            CODIGO = 2,
            NOME = 3,
            Codigo = CODIGO,
            Descricao = NOME,
            Estoque = QTDE,
            CODIGO_DESC = CODIGO,
        }

        public Filial Filial
        {
            get; set;
        }

        public DateTime Data { get; set; }

        public TabelaPreco TabelaPreco { get; set; }

        public bool EstoqueNegativo { get; set; }

        public bool ProdutosZerados { get; set; }

        public bool NaoIncluirProdutosInativos { get; set; }

        /// <summary>
        /// Kept as a plain int, so nothing restricts it to the ORDEM values; passing ORDEM.NOME
        /// needs an explicit cast, which yields 3.
        /// </summary>
        public int OrderBy { get; set; }

        public List<ClasseImposto> ListClasseImposto { get; set; }

        public RelModeloP7Parameter(Filial filial, DateTime data, TabelaPreco tabelaPreco, List<ClasseImposto> listClasseImposto, bool estoqueNegativo, bool produtosZerados, int orderBy, bool naoIncluirProdutosInativos)
        {
            Filial = filial;
            Data = data;
            TabelaPreco = tabelaPreco;
            EstoqueNegativo = estoqueNegativo;
            ProdutosZerados = produtosZerados;
            NaoIncluirProdutosInativos = naoIncluirProdutosInativos;
            OrderBy = orderBy;
            ListClasseImposto = listClasseImposto;
        }

        /// <summary>
        /// The stock-at-date form of the product lookup: no negative-only filter, inactive products kept, zero stock kept
        /// when exibirEstoqueZero (ProdutosZerados drops it). Grade products are always listed by the report, so
        /// consultarProdutosGrades asks for nothing more.
        /// </summary>
        public RelModeloP7Parameter(Filial filial, DateTime dtFinal, TabelaPreco tabelaPreco, List<ClasseImposto> classesImpostos, bool exibirEstoqueZero, bool consultarProdutosGrades, int ordem)
            : this(filial, dtFinal, tabelaPreco, classesImpostos, false, !exibirEstoqueZero, ordem, false)
        {
        }
    }
}
