/*
 * Maps ProdutoVariacao rows between SQL Server and the entity. A row links a variant product, a
 * child product and up to three Variacao records. The int fields start at 0, and buildIndex
 * overwrites each with what getIndex returns for that field on the open SqlDataReader. fill then
 * hands those values to the reader extensions, so buildIndex or one of its join variants must run
 * on a reader before fill. There are two query shapes: selectFields with joinVariacao for the
 * variations, and selectForVariante with joinForVariante, which also add both products. Each shape
 * pairs with a matching buildIndex and fill method, and the alias constants tell the child records
 * apart.
 */
using System;
using System.Data.SqlClient;
using Entity;
using System.Linq.Expressions;
using DALCore.Databases;
using System.Data;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFunction;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Keeps its lookup state in its own int fields, so an instance fits one reader layout at a
    /// time; a reader with different columns needs buildIndex again before fill.
    /// </summary>
    public class ProdutoVariacaoCoreDR : DataRecord<ProdutoVariacao>
    {
        public override string TABLE_NAME { get; } = $"{nameof(ProdutoVariacao)}";
        public override string TABLE_ALIAS { get; } = $"{nameof(ProdutoVariacao)} AS {nameof(ProdutoVariacaoCoreDR)}";

        /// <summary>
        /// These ints hold the value getIndex returns for each column, not the column's data; until
        /// buildIndex runs they are all 0, so fill would pass the same value for every field.
        /// </summary>
        public int Ide = 0;
        public int ProdutoVariante__Ide = 0;
        public int ProdutoFilho__Ide = 0;
        public int Variacao1__Ide = 0;
      
        public int Variacao2__Ide = 0;
        public int Variacao3__Ide = 0;
        public int DataAlteracao = 0;
        public int Status = 0;

        /// <summary>
        /// produtoCoreDR serves the variant product, while the private produtoFilhoCoreDR serves
        /// the child product and is used only by buildIndexForProdutoVariacao and
        /// fillJoinForProdutoVariacao.
        /// </summary>
        public ProdutoCoreDR produtoCoreDR = new ProdutoCoreDR();
        private ProdutoCoreDR produtoFilhoCoreDR = new ProdutoCoreDR();

        public VariacaoCoreDR variacao1CoreDR = new VariacaoCoreDR();
        public VariacaoCoreDR variacao2CoreDR = new VariacaoCoreDR();
        public VariacaoCoreDR variacao3CoreDR = new VariacaoCoreDR();

        /// <summary>
        /// Each variation's alias constant goes to its join, its select list and its buildIndex
        /// call alike, so changing one means changing all three uses together.
        /// </summary>
        const string aliasVariacao1 = "1";
        const string aliasVariacao2 = "2";
        const string aliasVariacao3 = "3";
        const string aliasTipoVariacao1 = "1";
        const string aliasTipoVariacao2 = "2";
        const string aliasTipoVariacao3 = "3";
        const string aliasFilho = "Filho";
        const string aliasVariante = "Variante";

        /// <summary>
        /// Built from the Ide field alone through equalOnlyField, the same helper allUpdateValues
        /// applies to every column.
        /// </summary>
        public override string PK
        {
            get
            {
                return equalOnlyField<int>(()=> this.Ide);
            }
        }

        /// <summary>
        /// One parameter per column, in the same order as allInsert; the lambda only identifies the
        /// field for get, while the value comes from obj. Ide and the four link ids are sent as
        /// UniqueIdentifier, DataAlteracao as DateTime and Status as Int.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoVariacao obj)
        {
            SqlParameter[] results = new SqlParameter[] { 
                SqlDbParameter.create(get<int>(() => this.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				SqlDbParameter.create(get<int>(() => this.ProdutoVariante__Ide), SqlDbType.UniqueIdentifier, obj.ProdutoVariante__Ide),
				SqlDbParameter.create(get<int>(() => this.ProdutoFilho__Ide), SqlDbType.UniqueIdentifier, obj.ProdutoFilho__Ide),
				SqlDbParameter.create(get<int>(() => this.Variacao1__Ide), SqlDbType.UniqueIdentifier, obj.Variacao1__Ide),
				SqlDbParameter.create(get<int>(() => this.Variacao2__Ide), SqlDbType.UniqueIdentifier, obj.Variacao2__Ide),
				SqlDbParameter.create(get<int>(() => this.Variacao3__Ide), SqlDbType.UniqueIdentifier, obj.Variacao3__Ide),
				SqlDbParameter.create(get<int>(() => this.DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				SqlDbParameter.create(get<int>(() => this.Status), SqlDbType.Int, obj.Status),
             };

            return results;
        }

        /// <summary>
        /// Lists the same eight fields, in the same order, as allInsertValues and getParameters.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {onlyField<int>(() => this.Ide)},
                    {onlyField<int>(() => this.ProdutoVariante__Ide)},
                    {onlyField<int>(() => this.ProdutoFilho__Ide)},
                    {onlyField<int>(() => this.Variacao1__Ide)},
                    {onlyField<int>(() => this.Variacao2__Ide)},
                    {onlyField<int>(() => this.Variacao3__Ide)},
                    {onlyField<int>(() => this.DataAlteracao)},
                    {onlyField<int>(() => this.Status)}
                    ";
        }

        public override string allInsertValues()
        {
            return $@"
                    {get<int>(() => this.Ide)},
                    {get<int>(() => this.ProdutoVariante__Ide)},
                    {get<int>(() => this.ProdutoFilho__Ide)},
                    {get<int>(() => this.Variacao1__Ide)},
                    {get<int>(() => this.Variacao2__Ide)},
                    {get<int>(() => this.Variacao3__Ide)},
                    {get<int>(() => this.DataAlteracao)},
                    {get<int>(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Produces one equalOnlyField entry per column, Ide included, separated by commas.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {equalOnlyField<int>(() => this.Ide)},
                    {equalOnlyField<int>(() => this.ProdutoVariante__Ide)},
                    {equalOnlyField<int>(() => this.ProdutoFilho__Ide)},
                    {equalOnlyField<int>(() => this.Variacao1__Ide)},
                    {equalOnlyField<int>(() => this.Variacao2__Ide)},
                    {equalOnlyField<int>(() => this.Variacao3__Ide)},
                    {equalOnlyField<int>(() => this.DataAlteracao)},
                    {equalOnlyField<int>(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Reads one row through the values stored by buildIndex: ids via toGuid, DataAlteracao via
        /// toDateTime and Status via toInt. It needs buildIndex, or a join variant, on a reader
        /// with the same column layout first.
        /// </summary>
        public override ProdutoVariacao fill(SqlDataReader dr)
        {
            ProdutoVariacao result = new ProdutoVariacao()
            {
                Ide = dr.toGuid(this.Ide),
				ProdutoVariante__Ide = dr.toGuid(this.ProdutoVariante__Ide),
				ProdutoFilho__Ide = dr.toGuid(this.ProdutoFilho__Ide),
				Variacao1__Ide = dr.toGuid(this.Variacao1__Ide),
				Variacao2__Ide = dr.toGuid(this.Variacao2__Ide),
				Variacao3__Ide = dr.toGuid(this.Variacao3__Ide),
				DataAlteracao = dr.toDateTime(this.DataAlteracao),
				Status = dr.toInt(this.Status),
            };

            return result;
        }

        /// <summary>
        /// Fills the base entity and then the three variations from the same row; pairs with
        /// buildIndexJoin. The TipoVariacao of each variation is not filled here.
        /// </summary>
        public override ProdutoVariacao fillJoin(SqlDataReader dr)
        {
            ProdutoVariacao result = fill(dr);
            result.Variacao1 = this.variacao1CoreDR.fill(dr);
            result.Variacao2 = this.variacao2CoreDR.fill(dr);
            result.Variacao3 = this.variacao3CoreDR.fill(dr);

            return result;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Ide = getIndex<int>(() => this.Ide, dr,alias);
            this.ProdutoVariante__Ide = getIndex<int>(() => this.ProdutoVariante__Ide, dr,alias);
            this.ProdutoFilho__Ide = getIndex<int>(() => this.ProdutoFilho__Ide, dr,alias);
            this.Variacao1__Ide = getIndex<int>(() => this.Variacao1__Ide, dr,alias);
            this.Variacao2__Ide = getIndex<int>(() => this.Variacao2__Ide, dr,alias);
            this.Variacao3__Ide = getIndex<int>(() => this.Variacao3__Ide, dr,alias);
            this.DataAlteracao = getIndex<int>(() => this.DataAlteracao, dr,alias);
            this.Status = getIndex<int>(() => this.Status, dr,alias);
        }

        /// <summary>
        /// Indexes this record with the caller's alias and each variation with its fixed alias,
        /// matching the list built by selectFields.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            variacao1CoreDR.buildIndex(dr, aliasVariacao1);
            variacao2CoreDR.buildIndex(dr, aliasVariacao2);
            variacao3CoreDR.buildIndex(dr, aliasVariacao3);
        }


        /// <summary>
        /// Applies the optional alias to every field, so the same columns can be selected under
        /// different table aliases.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {get<int>(() => this.Ide, alias)},
                {get<int>(() => this.ProdutoVariante__Ide, alias)},
                {get<int>(() => this.ProdutoFilho__Ide, alias)},
                {get<int>(() => this.Variacao1__Ide, alias)},
                {get<int>(() => this.Variacao2__Ide, alias)},
                {get<int>(() => this.Variacao3__Ide, alias)},
                {get<int>(() => this.DataAlteracao, alias)},
                {get<int>(() => this.Status, alias)}
                ";
        }

        /// <summary>
        /// Select list for the query built with joinVariacao: the base columns followed by those of
        /// the three variations, each under its own alias constant.
        /// </summary>
        public string selectFields(string alias = null)
        {
            return $@"
                {this.allFields()}, {variacao1CoreDR.allFields(aliasVariacao1)}, {variacao2CoreDR.allFields(aliasVariacao2)}, {variacao3CoreDR.allFields(aliasVariacao3)}
                ";
        }

        /// <summary>
        /// Joins each Variacao on its own link field, Variacao1__Ide under alias 1 and so on. Only
        /// the first join is handed this record's TABLE_ALIAS; the second and third get an empty
        /// string.
        /// </summary>
        public string joinVariacao()
        {
            return $@"
                         {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, variacao1CoreDR.TABLE_ALIAS, () => this.Variacao1__Ide, () => variacao1CoreDR.Ide, TABLE_ALIAS, null, aliasVariacao1)}
                         {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, variacao2CoreDR.TABLE_ALIAS, () => this.Variacao2__Ide, () => variacao2CoreDR.Ide, string.Empty, null, aliasVariacao2)}
                         {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, variacao3CoreDR.TABLE_ALIAS, () => this.Variacao3__Ide, () => variacao3CoreDR.Ide, string.Empty, null, aliasVariacao3)}
                    ";
        }

        /// <summary>
        /// Prepares all six record mappers for the query from selectForVariante and
        /// joinForVariante; must run before fillJoinForProdutoVariacao.
        /// </summary>
        public void buildIndexForProdutoVariacao(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            produtoCoreDR.buildIndex(dr, aliasVariante);
            produtoFilhoCoreDR.buildIndex(dr, aliasFilho);
            variacao1CoreDR.buildIndex(dr, aliasVariacao1);
            variacao2CoreDR.buildIndex(dr, aliasVariacao2);
            variacao3CoreDR.buildIndex(dr, aliasVariacao3);
        }

        /// <summary>
        /// Unlike fillJoin, also fills ProdutoVariante and ProdutoFilho, each from its own
        /// ProdutoCoreDR instance, so the two products read separately indexed columns.
        /// </summary>
        public ProdutoVariacao fillJoinForProdutoVariacao(SqlDataReader dr)
        {
            ProdutoVariacao result = fill(dr);
            result.ProdutoVariante = this.produtoCoreDR.fill(dr);
            result.ProdutoFilho = this.produtoFilhoCoreDR.fill(dr);
            result.Variacao1 = this.variacao1CoreDR.fill(dr);
            result.Variacao2 = this.variacao2CoreDR.fill(dr);
            result.Variacao3 = this.variacao3CoreDR.fill(dr);

            return result;
        }

        /// <summary>
        /// Both product column sets come from produtoCoreDR under different aliases; the child set
        /// is later indexed by produtoFilhoCoreDR under the same aliasFilho.
        /// </summary>
        public string selectForVariante()
        {
            return $@"{allFields()},
                      {produtoCoreDR.allFields(aliasVariante)},
                      {produtoCoreDR.allFields(aliasFilho)},
                      {variacao1CoreDR.allFields(aliasVariacao1)},
                      {variacao2CoreDR.allFields(aliasVariacao2)},
                      {variacao3CoreDR.allFields(aliasVariacao3)}
                    ";
        }

        /// <summary>
        /// Joins the product table twice, on ProdutoVariante__Ide under aliasVariante and on
        /// ProdutoFilho__Ide under aliasFilho, then the three variations; as in joinVariacao, only
        /// the first join receives TABLE_ALIAS.
        /// </summary>
        public string joinForVariante()
        {
            return $@"{SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, produtoCoreDR.TABLE_ALIAS, () => this.ProdutoVariante__Ide, () => produtoCoreDR.Ide, TABLE_ALIAS, null, aliasVariante)}
                      {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, produtoCoreDR.TABLE_ALIAS, () => this.ProdutoFilho__Ide, () => produtoCoreDR.Ide, string.Empty, null, aliasFilho)}
                      {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, variacao1CoreDR.TABLE_ALIAS, () => this.Variacao1__Ide, () => variacao1CoreDR.Ide, string.Empty, null, aliasVariacao1)}
                      {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, variacao2CoreDR.TABLE_ALIAS, () => this.Variacao2__Ide, () => variacao2CoreDR.Ide, string.Empty, null, aliasVariacao2)}
                      {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, variacao3CoreDR.TABLE_ALIAS, () => this.Variacao3__Ide, () => variacao3CoreDR.Ide, string.Empty, null, aliasVariacao3)}
                    ";
        }


    }
}
