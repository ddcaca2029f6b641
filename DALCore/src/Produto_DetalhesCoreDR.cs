/*
 * Maps rows of the Produto_Detalhes table to Produto_Detalhes entities, and builds the column
 * lists, value placeholders and parameters used to write them back. Each int field holds a column
 * ordinal. buildIndex resolves those ordinals from an open SqlDataReader, and fill then reads
 * values by them, so buildIndex must run on a reader before fill does. The join variants extend
 * the same two steps to the nested Filial, Produto and Estoque_Atual records, which are read from
 * the same row.
 */
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class Produto_DetalhesCoreDR : DataRecord<Produto_Detalhes>
    {
        public override string TABLE_NAME { get; } = "Produto_Detalhes";
        public override string TABLE_ALIAS { get; } = "Produto_Detalhes AS Produto_DetalhesCoreDR";

        /// <summary>
        /// FilialDR, ProdutoDR and Estoque_AtualDR are the nested helpers that buildIndexJoin
        /// indexes and fillJoin fills; each keeps its own ordinals.
        /// </summary>
        public FilialCoreDR FilialDR = new FilialCoreDR();

        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();

        public Estoque_AtualCoreDR Estoque_AtualDR = new Estoque_AtualCoreDR();

        public Movimento_ProdutoCoreDR MovimentoProdutoDR = new Movimento_ProdutoCoreDR();

        public Movimento_ProdutoCoreDR PedidosDR = new Movimento_ProdutoCoreDR();

        public Movimento_ProdutoCoreDR EncomendasDR = new Movimento_ProdutoCoreDR();

        public Movimento_ProdutoCoreDR ReservasDR = new Movimento_ProdutoCoreDR();

        /// <summary>
        /// These ints hold column ordinals, not data. They stay at 0 until buildIndex sets them and
        /// keep their values until the next buildIndex call, so a reader with a different column
        /// layout needs a fresh buildIndex first.
        /// </summary>
        public int Codigo__Filial;
        public int Nome__Filial;
        public int Estoque;
        public int Pedido;

        /// <summary>
        /// The key condition built here uses Codigo__Filial as its only column.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Codigo__Filial);

        /// <summary>
        /// Each parameter name comes from the same SqlFilter.get(field, null) call that
        /// allInsertValues writes into the SQL, which keeps every placeholder paired with its
        /// parameter; each SqlDbType must suit the entity property passed with it.
        /// </summary>
        public override SqlParameter[] getParameters(Produto_Detalhes obj)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                    SqlDbParameter.create(SqlFilter.get(() => Codigo__Filial,null), SqlDbType.Int, obj.Codigo__Filial),
                    SqlDbParameter.create(SqlFilter.get(() => Nome__Filial,null), SqlDbType.VarChar, obj.Nome__Filial),
                    SqlDbParameter.create(SqlFilter.get(() => Estoque,null), SqlDbType.Decimal, obj.Estoque),
                    SqlDbParameter.create(SqlFilter.get(() => Pedido,null), SqlDbType.Decimal, obj.Pedido),
            };

            return parameters;
        }

        /// <summary>
        /// This list, allInsertValues and allUpdateValues name the four columns in the same order.
        /// A column added to one must be added to all three, and also to getParameters, fill,
        /// buildIndex and allFields.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Codigo__Filial) + @",
                    " + SqlField.onlyField(() => Nome__Filial) + @",
                    " + SqlField.onlyField(() => Estoque) + @",
                    " + SqlField.onlyField(() => Pedido) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Codigo__Filial,null) + @",
                    " + SqlFilter.get(() => Nome__Filial,null) + @",
                    " + SqlFilter.get(() => Estoque,null) + @",
                    " + SqlFilter.get(() => Pedido,null) + @"
                    ";

        }

        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Codigo__Filial) + @",
                    " + SqlFilter.equalOnlyField(() => Nome__Filial) + @",
                    " + SqlFilter.equalOnlyField(() => Estoque) + @",
                    " + SqlFilter.equalOnlyField(() => Pedido) + @"
                    ";
        }

        /// <summary>
        /// Reads by stored ordinal rather than by name, so it relies on buildIndex having run
        /// against this reader; each conversion (toInt, toString, toDecimal) decides the type
        /// assigned to the entity property.
        /// </summary>
        public override Produto_Detalhes fill(SqlDataReader dr)
        {
            Produto_Detalhes obj = new Produto_Detalhes();

            obj.Codigo__Filial = dr.toInt(Codigo__Filial);
            obj.Nome__Filial = dr.toString(Nome__Filial);
            obj.Estoque = dr.toDecimal(Estoque);
            obj.Pedido = dr.toDecimal(Pedido);

            return obj;
        }

        /// <summary>
        /// The nested helpers read from the same row as this record, so buildIndexJoin, not just
        /// buildIndex, must have set their ordinals first.
        /// </summary>
        public override Produto_Detalhes fillJoin(SqlDataReader dr)
        {
            Produto_Detalhes obj = fill(dr);

            obj.Filial = FilialDR.fill(dr);
            obj.Produto = ProdutoDR.fill(dr);
            obj.Estoque_Atual = Estoque_AtualDR.fill(dr);

            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Codigo__Filial = SqlFunction.getIndex(() => Codigo__Filial, dr, alias); 
            Nome__Filial = SqlFunction.getIndex(() => Nome__Filial, dr, alias); 
            Estoque = SqlFunction.getIndex(() => Estoque, dr, alias); 
            Pedido = SqlFunction.getIndex(() => Pedido, dr, alias); 
        }

        /// <summary>
        /// The alias is applied only to this table's own columns; the three nested helpers are
        /// indexed with no alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            FilialDR.buildIndex(dr);
            ProdutoDR.buildIndex(dr);
            Estoque_AtualDR.buildIndex(dr);
        }

        /// <summary>
        /// Passes the optional alias to each SqlField.get, so the selected columns can be qualified
        /// for the caller's query.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Codigo__Filial, alias) + @",
                " + SqlField.get(() => Nome__Filial, alias) + @",
                " + SqlField.get(() => Estoque, alias) + @",
                " + SqlField.get(() => Pedido, alias) + @"
                ";
        }
    }
}
