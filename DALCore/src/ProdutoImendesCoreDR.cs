/*
 * Maps ProdutoImendes entities to and from a SQL table by supplying the column lists, parameter
 * sets and row readers that the DataRecord base works with. The public int fields hold column
 * ordinals. buildIndex resolves them against a SqlDataReader, and fill then reads each row through
 * them, so buildIndex must run on a reader before fill is used on it. getParameters, allInsert,
 * allInsertValues and allUpdateValues all name the same ten written columns in the same order. Id
 * is read back but never written, and the PK filter matches rows on Produto__Ide.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using Entity;
using System.Linq.Expressions;
using Util;
using Util.Extensions;
using System.Data;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Each int field serves two purposes. It is the member passed by lambda to the SQL helpers,
    /// and it is where buildIndex stores that column's ordinal. The fields stay at 0 until
    /// buildIndex assigns them.
    /// </summary>
    public class ProdutoImendesCoreDR : DataRecord<ProdutoImendes>
    {
        //Build index
        public int Ide;
        /// <summary>
        /// Id is resolved and read only. No parameter, insert list or update list names it, so
        /// writes through this class never set that column.
        /// </summary>
        public int Id;
        public int Produto__Ide;
        public int DataEnvio;
        public int DataInclusao;
        public int DataDevolucao;
        public int IdImendes;
        public int TipoRefeicao;
        public int MotivoDevolucao;
        public int DataAlteracao;
        public int Status;

        //Filter PK
        public override string PK
        {
            get
            {
                // The key filter compares Produto__Ide rather than the row's own Ide. A PK-based
                // match therefore selects by the product reference, and every row sharing that
                // Produto__Ide would match.
                return SqlFilter.equalOnlyField(() => Produto__Ide);
            }
        }
        /// <summary>
        /// Builds one parameter per written column. Each is named by the same SqlFilter.get call
        /// used in allInsertValues, so the INSERT placeholders and these parameters line up by
        /// name. TipoRefeicao is sent as Bit, matching the toBool read in fill.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoImendes obj)
        {
            //Input
            SqlParameter[] parameters = {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide),
                SqlDbParameter.create(SqlFilter.get(() => DataEnvio), SqlDbType.DateTime, obj.DataEnvio),
                SqlDbParameter.create(SqlFilter.get(() => DataInclusao), SqlDbType.DateTime, obj.DataInclusao),
                SqlDbParameter.create(SqlFilter.get(() => DataDevolucao), SqlDbType.DateTime, obj.DataDevolucao),
                SqlDbParameter.create(SqlFilter.get(() => IdImendes), SqlDbType.Int, obj.IdImendes),
                SqlDbParameter.create(SqlFilter.get(() => TipoRefeicao), SqlDbType.Bit, obj.TipoRefeicao),
                SqlDbParameter.create(SqlFilter.get(() => MotivoDevolucao), SqlDbType.VarChar, obj.MotivoDevolucao),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
            };
            return parameters;
        }
        /// <summary>
        /// Column list for an INSERT. Its order must match allInsertValues, because columns and
        /// values pair by position; for example, the sixth column, IdImendes, takes the sixth
        /// placeholder.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Produto__Ide) + @",
                    " + SqlField.onlyField(() => DataEnvio) + @",
                    " + SqlField.onlyField(() => DataInclusao) + @",
                    " + SqlField.onlyField(() => DataDevolucao) + @",
                    " + SqlField.onlyField(() => IdImendes) + @",
                    " + SqlField.onlyField(() => TipoRefeicao) + @",
                    " + SqlField.onlyField(() => MotivoDevolucao) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }
        /// <summary>
        /// Placeholder list for the VALUES part, built with the same SqlFilter.get names that
        /// getParameters gives its parameters.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Produto__Ide) + @",
                    " + SqlFilter.get(() => DataEnvio) + @",
                    " + SqlFilter.get(() => DataInclusao) + @",
                    " + SqlFilter.get(() => DataDevolucao) + @",
                    " + SqlFilter.get(() => IdImendes) + @",
                    " + SqlFilter.get(() => TipoRefeicao) + @",
                    " + SqlFilter.get(() => MotivoDevolucao) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }
        /// <summary>
        /// SET list for an UPDATE. Every written column, including Ide and Produto__Ide, is
        /// assigned from its parameter, so getParameters must supply all ten values even for an
        /// update.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Produto__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => DataEnvio) + @",
                    " + SqlFilter.equalOnlyField(() => DataInclusao) + @",
                    " + SqlFilter.equalOnlyField(() => DataDevolucao) + @",
                    " + SqlFilter.equalOnlyField(() => IdImendes) + @",
                    " + SqlFilter.equalOnlyField(() => TipoRefeicao) + @",
                    " + SqlFilter.equalOnlyField(() => MotivoDevolucao) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Reads one row by the ordinals that buildIndex stored. If buildIndex was not called,
        /// every field is still 0 and each value would be taken from the first column.
        /// </summary>
        public override ProdutoImendes fill(SqlDataReader dr)
        {
            ProdutoImendes objreturn = new ProdutoImendes();
            objreturn.Ide = dr.toGuid(Ide);
            objreturn.Id = dr.toInt(Id);
            objreturn.Produto__Ide = dr.toGuid(Produto__Ide);
            objreturn.DataEnvio = dr.toDateTime(DataEnvio);
            objreturn.DataInclusao = dr.toDateTime(DataInclusao);
            objreturn.DataDevolucao = dr.toDateTime(DataDevolucao);
            objreturn.IdImendes = dr.toInt(IdImendes);
            objreturn.TipoRefeicao = dr.toBool(TipoRefeicao);
            objreturn.MotivoDevolucao = dr.toString(MotivoDevolucao);
            objreturn.DataAlteracao = dr.toDateTime(DataAlteracao);
            objreturn.Status = dr.toInt(Status);
            return objreturn;
        }
        /// <summary>
        /// No joined tables are read, so the join path gives the same object as fill.
        /// </summary>
        public override ProdutoImendes fillJoin(SqlDataReader dr)
        {
            ProdutoImendes objreturn = fill(dr);
            return objreturn;
        }
        /// <summary>
        /// Stores each column's ordinal in the field of the same name. The alias is handed to
        /// getIndex unchanged and should be the one allFields used for the same query.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);
            DataEnvio = SqlFunction.getIndex(() => DataEnvio, dr, alias);
            DataInclusao = SqlFunction.getIndex(() => DataInclusao, dr, alias);
            DataDevolucao = SqlFunction.getIndex(() => DataDevolucao, dr, alias);
            IdImendes = SqlFunction.getIndex(() => IdImendes, dr, alias);
            TipoRefeicao = SqlFunction.getIndex(() => TipoRefeicao, dr, alias);
            MotivoDevolucao = SqlFunction.getIndex(() => MotivoDevolucao, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Unlike the write lists, this SELECT list includes Id, so fill can read it.
        /// </summary>
        public override string allFields(string alias = null)
        {
            //Tem que ser todos os campos da tabela
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Produto__Ide, alias) + @",
                " + SqlField.get(() => DataEnvio, alias) + @",
                " + SqlField.get(() => DataInclusao, alias) + @",
                " + SqlField.get(() => DataDevolucao, alias) + @",
                " + SqlField.get(() => IdImendes, alias) + @",
                " + SqlField.get(() => TipoRefeicao, alias) + @",
                " + SqlField.get(() => MotivoDevolucao, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }

        public override string TABLE_NAME { get; } = "ProdutoImendes";
        /// <summary>
        /// The table is aliased with the class name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ProdutoImendes AS ProdutoImendesCoreDR";
    }
}
