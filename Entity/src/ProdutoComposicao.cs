/*
 * Product composition whose single Insumos list holds the inputs, final products and losses of a
 * product, each a ProdutoInsumo with Tipo, Linha and Status. Items are never taken out of the
 * list. RemoveInsumo and RemovePerda mark items inactive and renumber the remaining ones. Inputs
 * and final products share one line sequence and losses have another. getNextLinha and
 * getNextLinhaPerda give the number for a new item. The filtered views rebuild a new list from
 * Insumos on every read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class ProdutoComposicao
    {
        /// <summary>A deep copy (the exchange windows edit the copy and keep the original).</summary>
        public object Clone() => Util.CustomClasses.Converter.Clone(this);

        /// <summary>
        /// Several names share each value, and every alias carries its base member's Description,
        /// so getTipo gives the same text whichever name was used.
        /// </summary>
        public enum TIPO
        {
            [Description("")]
            NONE = 0,
            [Description("Fabricação")]
            FABRICACAO = 1,
            [Description("Desagregação")]
            DESAGREGACAO = 2,
            [Description("Desagregação")] Desagragacao = DESAGREGACAO,
            [Description("Fabricação")] NORMAL = FABRICACAO,
            [Description("Fabricação")] COMPOSICAO = FABRICACAO,
            [Description("Fabricação")] Composicao = FABRICACAO,
            [Description("Desagregação")] Desagregacao = DESAGREGACAO
        }

        public enum TIPO_BAIXA
        {
            [Description("Baixa quantidade do insumo multiplicando pelo fator de conversao")]
            MULTIPLICA_QUANTIDADE = 0,
            [Description("Baixa quantidade do insumo sem multiplicar pelo fator de conversao")]
            NAO_MULTIPLICA_QUANTIDADE = 1,
            [Description("Baixa quantidade do insumo multiplicando pelo fator de conversao")]
            AlteraEstoquePai = MULTIPLICA_QUANTIDADE,
            [Description("Baixa quantidade do insumo sem multiplicar pelo fator de conversao")]
            NaoAlteraEstoquePai = NAO_MULTIPLICA_QUANTIDADE,
            // Estoque_AtualBLL: each input times the item quantity.
            [Description("Baixa quantidade do insumo multiplicando pelo fator de conversao")]
            Unidade = MULTIPLICA_QUANTIDADE,
        }

        [Key]
        public Guid Ide { get; set; }
        public String Produto__Codigo 
        {
            get { return Produto.Codigo; }
            set { if (Produto == null) Produto = new Produto(); Produto.Codigo = value; }
        }
        public Guid Produto__Ide
        {
            // There is no null check, so Produto must be set before this is read or written.
            get { return Produto.Ide; }
            set { Produto.Ide = value; }
        }
        public bool BaixarEstoque { get; set; }
        public bool AlterarComposicao { get; set; }
        public decimal QtdeEstimada { get; set; }
        public List<Entity.ProdutoInsumo> Insumos { get; set; }
        public Entity.Produto Produto { get; set; }
        public DateTime DataAlteracao { get; set; }
        /// <summary>
        /// Holds a TIPO_BAIXA value as int and defaults to MULTIPLICA_QUANTIDADE (0).
        /// </summary>
        public int TipoBaixaComposicao { get; set; }
        public int Id { get; set; }
        public int Status { get; set; }
        public int Tipo { get; set; }

        public ProdutoComposicao()
        {
            Ide = Guid.Empty;
            Produto = new Produto();

            BaixarEstoque = false;
            AlterarComposicao = false;
            QtdeEstimada = 0;
            Insumos = new List<ProdutoInsumo>();
            DataAlteracao = new DateTime(1900, 01, 01);
            TipoBaixaComposicao = (int)TIPO_BAIXA.MULTIPLICA_QUANTIDADE;
            Id = 0;
            Status = (Int32)Util.Enumerators.Registro.Status.Ativo.toInt();
            // Stored as int 0, which getTipo turns into an empty description.
            Tipo = (Int16)TIPO.NONE;            
        }

        public String getTipo
        {
            get { return ((TIPO)Tipo).toStringDescription(); }
        }

        /// <summary>
        /// Appends the item as given, without setting its Linha or Status.
        /// </summary>
        public void AddInsumo(Entity.ProdutoInsumo insumo)
        {
            Insumos.Add(insumo);
        }

        public void RemoveInsumo(Int32 item_linha)
        {
            if (item_linha.isZero())
            {
                foreach (Entity.ProdutoInsumo Insumo in OnlyInsumosOrProdutoFinal)
                    Insumo.Status = (Int32)Util.Enumerators.Registro.Status.Inativo.toInt();
            }
            else
                OnlyInsumosOrProdutoFinal.First(i => i.Linha.Equals(item_linha)).Status = (Int32)Util.Enumerators.Registro.Status.Inativo.toInt();
               
            recalculeLinhas();
        }

        /// <summary>
        /// Works like RemoveInsumo but for losses: First searches only active losses, and
        /// renumbering touches only the loss sequence.
        /// </summary>
        public void RemovePerda(Int32 item_linha)
        {
            if (item_linha.isZero())
            {
                foreach (Entity.ProdutoInsumo Insumo in PerdasAtivas)
                    Insumo.Status = (Int32)Util.Enumerators.Registro.Status.Inativo.toInt();
            }
            else
                PerdasAtivas.First(i => i.Linha.Equals(item_linha)).Status = (Int32)Util.Enumerators.Registro.Status.Inativo.toInt();

            recalculeLinhasPerdas();
        }

        public int getNextLinha()
        {
            // Active count plus one matches the next free number only while active lines run 1 to
            // n without gaps, which is how recalculeLinhas leaves them.
            return OnlyInsumosOrProdutoFinalAtivos.Count() + 1;
        }

        public int getNextLinhaPerda()
        {
            return PerdasAtivas.Count() + 1;
        }


        private void recalculeLinhas()
        {
            int nextRow = 0;
            foreach (var item in OnlyInsumosOrProdutoFinal)
            {
                if (item.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo))
                    item.Linha = 0;
                else
                {
                    nextRow++;
                    item.Linha = nextRow;
                }
            }
        }

        private void recalculeLinhasPerdas()
        {
            int nextRow = 0;
            foreach (var item in OnlyPerdas)
            {
                if (item.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo))
                    item.Linha = 0;
                else
                {
                    nextRow++;
                    item.Linha = nextRow;
                }
            }
        }

        public string Produto__Nome
        {
            get { return Produto.getNome; }
        }

        public string Produto__CodigoPadraoFilial
        {
            get { return Produto.getCodigo_PadraoFilial; }
        }

        public List<ProdutoInsumo> OnlyInsumosOrProdutoFinalAtivos
        {
            // Each of these views filters Insumos afresh with ToList, so adding to or removing
            // from the returned list leaves Insumos unchanged. Changing an item's fields does
            // change the stored item.
            get { return Insumos.Where(i => (i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PRODUTO_FINAL) || i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.INSUMO)) && !i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo)).ToList(); }
        }

        public List<ProdutoInsumo> OnlyInsumosOrProdutoFinal
        {
            get { return Insumos.Where(i => i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.INSUMO) || i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PRODUTO_FINAL)).ToList(); }
        }

        public List<ProdutoInsumo> OnlyPerdas
        {
            get { return Insumos.Where(i => i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PERDA)).ToList(); }
        }

        public List<ProdutoInsumo> InsumosAtivos
        {
            get { return Insumos.Where(i => i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.INSUMO) && !i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo)).ToList(); }
        }

        public List<ProdutoInsumo> ProdutosFinaisAtivos
        {
            get { return Insumos.Where(i => i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PRODUTO_FINAL) && !i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo)).ToList(); }
        }

        public List<ProdutoInsumo> PerdasAtivas
        {
            get { return Insumos.Where(i => i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PERDA) && !i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo)).ToList(); }
        }

        public List<ProdutoInsumo> ItensDesagregacaoAtivos
        {
            get { return Insumos.Where(i => (i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PRODUTO_FINAL) || i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PERDA)) && !i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo)).ToList(); }
        }

        public List<ProdutoInsumo> ItensAtivos
        {
            // Items whose Tipo is none of the three kinds used here are left out of every view.
            get { return Insumos.Where(i => (i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PRODUTO_FINAL) || i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.PERDA) || i.Tipo.Equals((Int32)ProdutoInsumo.TIPO.INSUMO)) && !i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Inativo)).ToList(); }
        }
    }
}
