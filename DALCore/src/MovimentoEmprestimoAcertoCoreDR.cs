/*
 * Maps rows of the MovimentoEmprestimoAcerto table to and from its entity. It can also read the
 * Movimento and Movimento_Produto records that come back in the same row of a joined query. As in
 * MovimentoDeliveryIfoodConhecimentoCoreDR, the int fields are column ordinals: buildIndex or
 * buildIndexJoin records them from a reader, and fill or fillJoin then reads values at those
 * ordinals, so the index step must come first on each reader. The write side covers nine columns
 * in one order across getParameters, allInsert, allInsertValues and allUpdateValues, leaving out
 * Id, which is only read.
 */
using Entity;
using System.Data.SqlClient;
using Core = DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlFunction;
using static Util.Extensions.SqlDataReaderExtension;
using System.Linq.Expressions;
using System;
using System.Data;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Adds two nested record readers to the DataRecord overrides. Only the join variants use them.
    /// </summary>
    public class MovimentoEmprestimoAcertoCoreDR : DALCore.Databases.DataRecord<MovimentoEmprestimoAcerto>
    {
        public override string TABLE_NAME { get; } = "MovimentoEmprestimoAcerto";
        public override string TABLE_ALIAS { get; } = "MovimentoEmprestimoAcerto AS MovimentoEmprestimoAcertoCoreDR";
        /// <summary>
        /// The key is Ide, which getParameters binds as a UniqueIdentifier, not the integer Id.
        /// </summary>
        public override string PK { get { return equalOnlyField<int>(() => Ide); } }

        /// <summary>
        /// These are ordinals, not values. They all start at 0 until buildIndex sets them.
        /// </summary>
        public int Ide;
        public int Id;
        /// <summary>
        /// Ordinals of the two foreign-key columns. getParameters binds their values as
        /// UniqueIdentifier, and fill reads them with toGuid.
        /// </summary>
        public int MovimentoEmprestimo__Ide;
        public int MovimentoProduto__Ide;
        public int Qtde;
        public int Vendido;
        public int Devolvido;
        public int DataAlteracao;
        public int Status;
        public int DataAcerto;
        /// <summary>
        /// Each nested reader is created with this instance and keeps its own ordinal fields,
        /// separate from this class's. fillJoin and buildIndexJoin reuse the same two instances on
        /// every call, so the ordinals they store stay set between reads.
        /// </summary>
        public Movimento_ProdutoCoreDR MovimentoProdutoDR = new Movimento_ProdutoCoreDR();
        /// <summary>
        /// Reads the Movimento columns of a joined row into obj.Movimento.
        /// </summary>
        public MovimentoCoreDR MovimentoDR = new MovimentoCoreDR();

        /// <summary>
        /// Builds nine parameters, one per written column, each named by get so they match the
        /// placeholders from allInsertValues. Qtde, Vendido and Devolvido are sent as Decimal, and
        /// DataAlteracao and DataAcerto as DateTime.
        /// </summary>
        public override SqlParameter[] getParameters(MovimentoEmprestimoAcerto obj)
        {
            var objPk = new SqlParameter[]
            {
                    create(get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                    create(get(() => MovimentoEmprestimo__Ide), SqlDbType.UniqueIdentifier, obj.MovimentoEmprestimo__Ide),
                    create(get(() => MovimentoProduto__Ide), SqlDbType.UniqueIdentifier, obj.MovimentoProduto__Ide),
                    create(get(() => Qtde), SqlDbType.Decimal, obj.Qtde),
                    create(get(() => Vendido), SqlDbType.Decimal, obj.Vendido),
                    create(get(() => Devolvido), SqlDbType.Decimal, obj.Devolvido),
                    create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                    create(get(() => Status), SqlDbType.Int, obj.Status),
                    create(get(() => DataAcerto), SqlDbType.DateTime, obj.DataAcerto),
             };

            return objPk;
        }

        /// <summary>
        /// The column order must stay the same as in allInsertValues, because the two lists pair
        /// columns with values by position. For example, the fourth column, Qtde, takes the fourth
        /// placeholder.
        /// </summary>
        public override string allInsert()
        {
            return @"
                                                " + onlyField(() => Ide) + @",
                                                " + onlyField(() => MovimentoEmprestimo__Ide) + @",
                                                " + onlyField(() => MovimentoProduto__Ide) + @",
                                                " + onlyField(() => Qtde) + @",
                                                " + onlyField(() => Vendido) + @",
                                                " + onlyField(() => Devolvido) + @",
                                                " + onlyField(() => DataAlteracao) + @",
                                                " + onlyField(() => Status) + @",
                                                " + onlyField(() => DataAcerto) + @"
                                                ";
        }
        /// <summary>
        /// Placeholders from get, in the same order as allInsert and with the same names that
        /// getParameters binds.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                                                      " + get(() => Ide) + @",
                                                      " + get(() => MovimentoEmprestimo__Ide) + @",
                                                      " + get(() => MovimentoProduto__Ide) + @",
                                                      " + get(() => Qtde) + @",
                                                      " + get(() => Vendido) + @",
                                                      " + get(() => Devolvido) + @",
                                                      " + get(() => DataAlteracao) + @",
                                                      " + get(() => Status) + @",
                                                      " + get(() => DataAcerto) + @"
                                                      ";
        }
        /// <summary>
        /// Each fragment comes from equalOnlyField, over the same nine columns as the insert lists.
        /// PK uses the same helper on Ide.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                                                      " + equalOnlyField(() => Ide) + @",
                                                      " + equalOnlyField(() => MovimentoEmprestimo__Ide) + @",
                                                      " + equalOnlyField(() => MovimentoProduto__Ide) + @",
                                                      " + equalOnlyField(() => Qtde) + @",
                                                      " + equalOnlyField(() => Vendido) + @",
                                                      " + equalOnlyField(() => Devolvido) + @",
                                                      " + equalOnlyField(() => DataAlteracao) + @",
                                                      " + equalOnlyField(() => Status) + @",
                                                      " + equalOnlyField(() => DataAcerto) + @"
                                                      ";
        }

        /// <summary>
        /// Needs buildIndex first. It reads the three quantities as decimals and both dates as
        /// DateTime at the cached ordinals.
        /// </summary>
        public override MovimentoEmprestimoAcerto fill(SqlDataReader dr)
        {
            MovimentoEmprestimoAcerto obj = new Entity.MovimentoEmprestimoAcerto();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.MovimentoEmprestimo__Ide = dr.toGuid(MovimentoEmprestimo__Ide);
            obj.MovimentoProduto__Ide = dr.toGuid(MovimentoProduto__Ide);
            obj.Qtde = dr.toDecimal(Qtde);
            obj.Vendido = dr.toDecimal(Vendido);
            obj.Devolvido = dr.toDecimal(Devolvido);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            obj.DataAcerto = dr.toDateTime(DataAcerto);

            return obj;
        }

        /// <summary>
        /// Builds the base entity, then fills obj.Movimento and obj.MovimentoProduto from the same
        /// reader row using the nested readers. Their ordinals must already be set by
        /// buildIndexJoin.
        /// </summary>
        public override MovimentoEmprestimoAcerto fillJoin(SqlDataReader dr)
        {
            MovimentoEmprestimoAcerto obj = fill(dr);
            obj.Movimento = MovimentoDR.fill(dr);
            obj.MovimentoProduto = MovimentoProdutoDR.fill(dr);

            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            MovimentoEmprestimo__Ide = getIndex(() => MovimentoEmprestimo__Ide, dr, alias);
            MovimentoProduto__Ide = getIndex(() => MovimentoProduto__Ide, dr, alias);
            Qtde = getIndex(() => Qtde, dr, alias);
            Vendido = getIndex(() => Vendido, dr, alias);
            Devolvido = getIndex(() => Devolvido, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            DataAcerto = getIndex(() => DataAcerto, dr, alias);
        }

        /// <summary>
        /// Indexes this record's columns with the given alias, then indexes the columns of both
        /// nested readers.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // The nested readers get no alias argument, so they look up their columns with their
            // default, whatever alias was passed for this record.
            MovimentoDR.buildIndex(dr);
            MovimentoProdutoDR.buildIndex(dr);
        }

        /// <summary>
        /// Select list of this table's ten columns, Id included. The joined records' columns are
        /// not part of it.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                                                                   " + get(() => Ide, alias) + @",
                                                                   " + get(() => Id, alias) + @",
                                                                   " + get(() => MovimentoEmprestimo__Ide, alias) + @",
                                                                   " + get(() => MovimentoProduto__Ide, alias) + @",
                                                                   " + get(() => Qtde, alias) + @",
                                                                   " + get(() => Vendido, alias) + @",
                                                                   " + get(() => Devolvido, alias) + @",
                                                                   " + get(() => DataAlteracao, alias) + @",
                                                                   " + get(() => Status, alias) + @",
                                                                   " + get(() => DataAcerto, alias) + @"
                                                                   ";
        }
    }
}
