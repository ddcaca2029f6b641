/*
 * Describes one promotion of a product on a price table: its type, date and hour window, weekday,
 * quantities, percentage and value. isVigenteOuFutura uses Status and the dates to decide whether
 * the promotion still applies or is yet to start. Each is... method tests Tipo against one TIPO
 * value. TIPO defines eight stored values, 0 to 7, plus alias names that map onto them, so code
 * using either spelling stores the same integer.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Linq.Mapping;
using Util.Enumerators;
using Util.Extensions;
using Util.CustomClasses;
using Util;

namespace Entity
{
    [Serializable]
    public class ProdutoPromocao
    {
        #region Campos e Propriedades

        public Guid Ide { get; set; }
        public int Id { get; set; }
        public string Produto__Codigo { get; set; }
        public Guid Produto__Ide { get; set; }
        public int Tipo { get; set; }
        public TabelaPreco Tabela { get; set; }
        /// <summary>
        /// Reads and writes go through Tabela with no null check, relying on the table the
        /// constructor assigns.
        /// </summary>
        public Guid Tabela__Ide { get { return this.Tabela.Ide; } set { this.Tabela.Ide = value; } }
        public DateTime DataIn { get; set; }
        public DateTime DataFn { get; set; }
        public DateTime HoraIn { get; set; }
        public DateTime HoraFn { get; set; }
        public int DiaSemana { get; set; }
        public decimal Qtde { get; set; }
        public decimal Perc { get; set; }
        public decimal Valor { get; set; }
        public int Status { get; set; }
        public DateTime DataAlteracao { get; set; }

        public int QtdeMaxima { get; set; }
        public int IdScanntech { get; set; }
        public string Descricao { get; set; }
        public decimal QtdeAPagar { get; set; }

        #endregion

        #region Construtores

        public ProdutoPromocao()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Produto__Codigo = string.Empty;
            this.Produto__Ide = Guid.Empty;
            this.Tipo = 0;
            this.Tabela = new TabelaPreco();
            // This default marks "no date": isVigenteOuFutura treats DataIn and DataFn both at
            // this value as a promotion with no period.
            this.DataIn = Tool.getDefaultDateTime();
            this.DataFn = Tool.getDefaultDateTime();
            this.HoraIn = Tool.getDefaultDateTime();
            this.HoraFn = Tool.getDefaultDateTime();
            this.DiaSemana = 0;
            this.Qtde = 0.0M;
            this.Perc = 0.0M;
            this.Valor = 0.0M;
            this.Status = Registro.Status.Ativo.toInt();
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.QtdeMaxima = 0;
            this.IdScanntech = 0;
            this.Descricao = string.Empty;
            this.QtdeAPagar = decimal.Zero;

        }

        #endregion

        #region Metodos

        /// <summary>
        /// Returns the text that Tool.Dia_Semana gives for the stored weekday number.
        /// </summary>
        public string getDia_Semana{ get { return Tool.Dia_Semana(this.DiaSemana); } }

        public bool isVigenteOuFutura()
        {
            // && binds tighter than ||, so inside the parentheses there are three cases: both
            // dates at the default, started on or before today and not past DataFn, or starting
            // later. DataIn is compared with today's date but DataFn with the current time, so a
            // DataFn at midnight stops matching once that day has begun. An Apagado status fails
            // all three cases.
            return (this.Status.isNotApagado() && (this.DataIn.Equals(Tool.getDefaultDateTime()) && this.DataFn.Equals(Tool.getDefaultDateTime()) || (this.DataIn<=DateTime.Now.Date && DateTime.Now <= this.DataFn) || this.DataIn > DateTime.Now));
        }

        public bool isAtacarejoAPartir() { return this.Tipo.Equals(ProdutoPromocao.TIPO.ATACAREJO_A_PARTIR.toInt()); }

        public bool isAtacarejoACada() { return this.Tipo.Equals(ProdutoPromocao.TIPO.ATACAREJO_A_CADA.toInt()); }

        public bool isTempo() { return this.Tipo.Equals(ProdutoPromocao.TIPO.PROMOCAO_TEMPO.toInt()); }

        /// <summary>
        /// Tests for PROMOCAO_QTDE, the type described as timed and by quantity.
        /// </summary>
        public bool isTempoEQtde() { return this.Tipo.Equals(ProdutoPromocao.TIPO.PROMOCAO_QTDE.toInt()); }

        public bool isAtacarejoAPartirPorTempo() { return this.Tipo.Equals(ProdutoPromocao.TIPO.ATACAREJO_A_PARTIR_POR_TEMPO.toInt()); }

        public bool isAtacarejoACadaPorTempo() { return this.Tipo.Equals(ProdutoPromocao.TIPO.ATACAREJO_A_CADA_POR_TEMPO.toInt()); }

        public bool isLevePague() { return this.Tipo.Equals(ProdutoPromocao.TIPO.LEVE_PAGUE.toInt()); }

        #endregion

        #region Tipos

        /// <summary>
        /// Aliases share numbers with the base members. Comparisons go through the integer, as the
        /// is... methods do, so any alias matches its base value.
        /// </summary>
        public enum TIPO
        {
            /// <summary>
            /// NONE has no Description, unlike the other base values.
            /// </summary>
            NONE = 0,
            [Description("Atacarejo - a partir de...")]
            ATACAREJO_A_PARTIR = 1,
            [Description("Atacarejo - a cada...")]
            ATACAREJO_A_CADA = 2,
            [Description("Promoção por tempo")]
            PROMOCAO_TEMPO = 3,
            [Description("Promoção por tempo e quantidade")]
            PROMOCAO_QTDE = 4,
            [Description("Atacarejo - a partir de... por tempo")]
            ATACAREJO_A_PARTIR_POR_TEMPO = 5,
            [Description("Atacarejo - a cada... por tempo")]
            ATACAREJO_A_CADA_POR_TEMPO = 6,
            [Description("Leve e pague por tempo")]
            LEVE_PAGUE =7,
            [Description("Promoção por tempo")]
            PARCIAL = PROMOCAO_TEMPO,
            [Description("Atacarejo - a partir de...")]
            ATACADO = ATACAREJO_A_PARTIR,
            [Description("Leve e pague por tempo")]
            LEVEPAGUE = LEVE_PAGUE,
            SEM_PROMOCAO = NONE,
            SemPromocao = NONE,
            // The super search's filter: NONE, its default, filters nothing.
            Todos = NONE,
            // Priced from the timed promotion (ProdutoPrecoBLL.getPrecoPromocaoPorTempoJoinTabelaByProdutoIde).
            [Description("Promoção por tempo")]
            PERSONALIZADA = PROMOCAO_TEMPO,
            // The product window's names, matched by the fields each shows (ProdutoUI.fillTipoPromocao).
            SEM_TIPO = NONE,
            [Description("Atacarejo - a partir de...")]
            QUANDO_COMPRAR_FAIXA_QUANTIDADE = ATACAREJO_A_PARTIR,
            [Description("Atacarejo - a cada...")]
            QUANDO_COMPRAR_A_CADA = ATACAREJO_A_CADA,
            [Description("Promoção por tempo")]
            PRIMEIRA_COMPRA = PROMOCAO_TEMPO,
            [Description("Promoção por tempo e quantidade")]
            LEVE_E_PAGUE_QUANTIDADE_PROGRESSIVA = PROMOCAO_QTDE,
            [Description("Atacarejo - a partir de... por tempo")]
            LEVE_E_PAGUE = ATACAREJO_A_PARTIR_POR_TEMPO,
            [Description("Atacarejo - a cada... por tempo")]
            LEVE_E_PAGUE_A_CADA = ATACAREJO_A_CADA_POR_TEMPO,
            [Description("Leve e pague por tempo")]
            LEVE_QTDE_E_PAGUE_QTDE = LEVE_PAGUE,

        }

        #endregion
    }

}
