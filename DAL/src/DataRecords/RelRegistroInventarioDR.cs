/*
 * Maps rows of an inventory report query onto RelRegistroInventario entities. Columns come from
 * the product, stock and price records it holds. The record is read-only: every parameter and
 * insert or update member throws NotSupportedException, as do fillJoin, buildIndexJoin and
 * allFields. Reading takes two steps on one reader. A buildIndex method first stores each column's
 * position into record fields, then the matching fill method uses those positions on every row.
 * There are two such pairs: buildIndex with fill, and buildIndexInventarioByFilial with
 * fillInventarioByFilial.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelRegistroInventarioDR : DataRecord<Entity.Reports.RelRegistroInventario>
    {
        #region Fields

        /// <summary>
        /// The nested records serve as holders of column positions. buildIndex overwrites their
        /// column fields for the current reader, and fill reads through them.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Estoque_AtualDR Estoque_AtualDR = new Estoque_AtualDR();
        public ProdutoPrecoDR Produto_PrecoDR = new ProdutoPrecoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public UnidadesDR UnidadeDR = new UnidadesDR();
        public ClasseDR ClasseDR = new ClasseDR();
        public GrupoDR GrupoDR = new GrupoDR();
        public FamiliaDR FamiliaDR = new FamiliaDR();
        public MarcaDR MarcaDR = new MarcaDR();
        public TamanhoDR SelectedGrade__TamanhoDR = new TamanhoDR();
        public CorDR SelectedGrade__CorDR = new CorDR();


        public override string TABLE_NAME { get; } = "RelRegistroInventario";
        /// <summary>
        /// The alias property holds the full table-name-AS-alias form, not just the alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "RelRegistroInventario AS RelRegistroInventarioDR";

        #endregion Fields
        #region Overrides of DataRecord

        #region Overrides of DataRecord<RelRegistroInventario>

        public override string PK
        {
            // The key condition is built from this record's own Qtde field, the same field the
            // ByFilial pair uses for a column position.
            get { return SqlFilter.equalOnlyField(() => Qtde); }
        }


        /// <summary>
        /// Parameters and the insert and update SQL all throw NotSupportedException, so any attempt
        /// to save this entity through the generic write path fails immediately.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.Reports.RelRegistroInventario obj)
        {
            throw new NotSupportedException();
        }

        public override string allInsert()
        {
            throw new NotSupportedException();
        }

        public override string allInsertValues()
        {
            throw new NotSupportedException();
        }

        public override string allUpdateValues()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds a new entity per row from the positions stored by buildIndex, which must run
        /// first on the same reader. It assigns into entity.Produto, entity.Unidade and
        /// Produto.SelectedGrade directly, so it relies on the entity's constructor already
        /// creating those objects.
        /// </summary>
        public override Entity.Reports.RelRegistroInventario fill(SqlDataReader dr)
        {
            Entity.Reports.RelRegistroInventario entity = new Entity.Reports.RelRegistroInventario();
            entity.Produto.Ide = dr.toGuid(ProdutoDR.Ide);
            entity.Produto.Codigo = dr.toString(ProdutoDR.Codigo);
            entity.Produto.Codigo_Ordenacao = dr.toString(ProdutoDR.Codigo_Ordenacao);
            entity.Produto.Codigo_Fabricante1 = dr.toString(ProdutoDR.Codigo_Fabricante1);
            entity.Produto.Codigo_Fabricante1_Ordenacao = dr.toString(ProdutoDR.Codigo_Fabricante1_Ordenacao);
            entity.Produto.Codigo_Fabricante2 = dr.toString(ProdutoDR.Codigo_Fabricante2);
            entity.Produto.Codigo_Fabricante2_Ordenacao = dr.toString(ProdutoDR.Codigo_Fabricante2_Ordenacao);
            entity.Produto.Codigo_EAN = dr.toString(ProdutoDR.Codigo_EAN);
            entity.Produto.Codigo_EAN_Ordenacao = dr.toString(ProdutoDR.Codigo_EAN_Ordenacao);
            entity.Produto.Nome = dr.toString(ProdutoDR.Nome);
            entity.Produto.Tipo = dr.toString(ProdutoDR.Tipo);
            entity.Produto.Fracionado = dr.toBool(ProdutoDR.Fracionado);
            entity.Produto.Qtde_Decimal = dr.toInt(ProdutoDR.Qtde_Decimal);
            entity.Produto.Preco_Decimal = dr.toInt(ProdutoDR.Preco_Decimal);
            // The unit comes from the product's Unidade_VendaDR column but lands on
            // entity.Unidade, not on the product.
            entity.Unidade.Unidade = dr.toString(ProdutoDR.Unidade_VendaDR.Unidade);
            entity.Produto.Localizacao = dr.toString(ProdutoDR.Localizacao);
            // Filial and Qtde come from the stock record, so each row represents one product's
            // stock in one Filial.
            entity.Filial = dr.toInt(Estoque_AtualDR.Filial);
            entity.Qtde = dr.toDecimal(Estoque_AtualDR.Qtde);
            entity.Produto.SelectedGrade.Codigo = dr.toString(Estoque_AtualDR.Produto__Codigo_Grade);
            entity.Produto.SelectedGrade.Ide = dr.toGuid(Estoque_AtualDR.ProdutoGrade__Ide);
            // PrecoTabela and Valor_Unit read the same Preco column, so both start with the same
            // value.
            entity.PrecoTabela = dr.toDecimal(Produto_PrecoDR.Preco);
            entity.Valor_Unit = dr.toDecimal(Produto_PrecoDR.Preco);
            entity.Tabela__Ide = dr.toGuid(Produto_PrecoDR.TabelaPreco__Ide);

            return entity;
        }

        public override Entity.Reports.RelRegistroInventario fillJoin(SqlDataReader dr)
        {
            // No joined form exists for this record, so this override and buildIndexJoin both
            // throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Looks up every column position once per reader and applies the same alias to each
        /// lookup. The set of columns matches exactly what fill reads, so a new field must be added
        /// in both places.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            ProdutoDR.Ide = SqlFunction.getIndex(() => ProdutoDR.Ide, dr, alias);
            ProdutoDR.Codigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
            ProdutoDR.Codigo_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_Ordenacao, dr, alias);
            ProdutoDR.Codigo_Fabricante1 = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante1, dr, alias);
            ProdutoDR.Codigo_Fabricante1_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante1_Ordenacao, dr, alias);
            ProdutoDR.Codigo_Fabricante2 = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante2, dr, alias);
            ProdutoDR.Codigo_Fabricante2_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_Fabricante2_Ordenacao, dr, alias);
            ProdutoDR.Codigo_EAN = SqlFunction.getIndex(() => ProdutoDR.Codigo_EAN, dr, alias);
            ProdutoDR.Codigo_EAN_Ordenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_EAN_Ordenacao, dr, alias);
            ProdutoDR.Nome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            ProdutoDR.Tipo = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);
            ProdutoDR.Fracionado = SqlFunction.getIndex(() => ProdutoDR.Fracionado, dr, alias);
            ProdutoDR.Qtde_Decimal = SqlFunction.getIndex(() => ProdutoDR.Qtde_Decimal, dr, alias);
            ProdutoDR.Preco_Decimal = SqlFunction.getIndex(() => ProdutoDR.Preco_Decimal, dr, alias);
            ProdutoDR.Unidade_VendaDR.Unidade = SqlFunction.getIndex(() => ProdutoDR.Unidade_VendaDR.Unidade, dr, alias);
            ProdutoDR.Localizacao = SqlFunction.getIndex(() => ProdutoDR.Localizacao, dr, alias);
            Estoque_AtualDR.Filial = SqlFunction.getIndex(() => Estoque_AtualDR.Filial, dr, alias);
            Estoque_AtualDR.Qtde = SqlFunction.getIndex(() => Estoque_AtualDR.Qtde, dr, alias);
            Estoque_AtualDR.Produto__Codigo_Grade = SqlFunction.getIndex(() => Estoque_AtualDR.Produto__Codigo_Grade, dr, alias);
            Estoque_AtualDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => Estoque_AtualDR.ProdutoGrade__Ide, dr, alias);
            Produto_PrecoDR.Preco = SqlFunction.getIndex(() => Produto_PrecoDR.Preco, dr, alias);
            Produto_PrecoDR.TabelaPreco__Ide = SqlFunction.getIndex(() => Produto_PrecoDR.TabelaPreco__Ide, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            throw new NotSupportedException();
        }

        public override string allFields(string alias = null)
        {
            // Throws, so a select list for this record cannot be produced from it.
            throw new NotSupportedException();
        }

        #endregion

        #endregion

        #region Novos Campos

        /// <summary>
        /// These fields hold column positions for the ByFilial pair. They live on this record, not
        /// on Estoque_AtualDR, so that pair leaves the positions used by buildIndex and fill
        /// untouched.
        /// </summary>
        public int Qtde, Valor_Unit, Valor_Unit2, Filial, Produto__Codigo, Produto__Nome, Produto__Codigo_Grade;

        #endregion

        #region Métodos BuildIndex

        public void buildIndexInventarioByFilial(SqlDataReader dr, string alias = null)
        {
            // The product's index is built without the alias, while the stock columns below are
            // looked up with it.
            ProdutoDR.buildIndex(dr);
            // Positions are resolved through Estoque_AtualDR's column expressions but stored on
            // this record's own fields.
            Filial = SqlFunction.getIndex(() => Estoque_AtualDR.Filial, dr, alias);
            Qtde = SqlFunction.getIndex(() => Estoque_AtualDR.Qtde, dr, alias);
            Produto__Codigo_Grade = SqlFunction.getIndex(() => Estoque_AtualDR.Produto__Codigo_Grade, dr, alias);
        }

        #endregion

        #region Métodos Fill 

        /// <summary>
        /// Must follow buildIndexInventarioByFilial on the same reader. Unlike fill, it sets no
        /// price, unit or table fields.
        /// </summary>
        public Entity.Reports.RelRegistroInventario fillInventarioByFilial(SqlDataReader dr)
        {
            var entity = new Entity.Reports.RelRegistroInventario();
            // Replaces the entity's Produto with a fully filled ProdutoDR result.
            entity.Produto = ProdutoDR.fill(dr);
            entity.Filial = dr.toInt(Filial);
            entity.Qtde = dr.toDecimal(Qtde);
            // The grade code goes to the entity's own Produto__Codigo_Grade, not to
            // Produto.SelectedGrade as it does in fill.
            entity.Produto__Codigo_Grade = dr.toString(Produto__Codigo_Grade);

            return entity;
        }

        #endregion
    }
}
