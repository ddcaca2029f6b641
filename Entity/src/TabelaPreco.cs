/*
 * Holds a price table: its name, whether it is a cost table, a default margin and external ids.
 * The constructor sets empty or zero values and an active Status, and it leaves Id at 0.
 * TipoTabela is a separate kind selector, and its aliases fold COMPRA into TabelaCusto and AMBOS
 * into TabelaVenda.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity {
    [Serializable]
    public class TabelaPreco {

        public enum TipoTabela {
            None = 0,
            TabelaCusto = 1,
            TabelaVenda = 2,
            Custo = TabelaCusto,
            Venda = TabelaVenda,
            // listAll lists every table for Venda, so both kinds are asked for by it.
            VENDA = TabelaVenda, COMPRA = TabelaCusto, AMBOS = TabelaVenda
        }

        public Guid Ide { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Custo, CustoMedio and Inativo are separate flags from each other and from Status, and
        /// all three start false.
        /// </summary>
        public bool Custo { get; set; }
        public DateTime DataAlteracao { get; set; }
        public bool Inativo { get; set; }
        public int Status { get; set; }
        public int Id { get; set; }
        public decimal MargemPadrao { get; set;}
        public int IdMercos { get; set; }
        public bool CustoMedio { get; set; }

        public TabelaPreco() {
            this.Ide = Guid.Empty;
            this.Nome = string.Empty;
            this.Custo = false;
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.Inativo = false;
            this.Status = (int)Registro.Status.ATIVO;
            this.MargemPadrao = 0;
            this.IdMercos = 0;
            this.CustoMedio = false;
        }
    }
}
