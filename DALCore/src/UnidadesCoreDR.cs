/*
 * Maps rows of the Unidades table to Entity.Unidades objects and back. The public int fields do
 * double duty: each is passed to the SqlFilter, SqlField and SqlFunction helpers through a lambda
 * to name its column, and after buildIndex each holds that column's ordinal in the current
 * SqlDataReader, which fill then reads. buildIndex must therefore run on a reader before fill is
 * used on it. getParameters and the insert, update and select text builders all list the five
 * columns in one shared order.
 */
using System;
using System.Linq.Expressions;
using Util.Extensions;
using System.Data.SqlClient;
using System.Data;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;
using DALCore.DataRecords;

namespace DALCore.DataRecords
{
    public class UnidadesCoreDR : DataRecord<Entity.Unidades>
    {
                /// <summary>
                /// These hold column ordinals, not row data. They start at the int default of 0, so
                /// calling fill before buildIndex would read every property from the first column.
                /// </summary>
                public int Ide;
        public int Unidade;
        public int Descricao;
        public int QtdeFracionada;
        public int Data_Alteracao;
        
        /// <summary>
        /// Primary-key condition over Ide alone, built by equalOnlyField.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        public override SqlParameter[] getParameters(Entity.Unidades obj)
        {
            // One parameter per column, each named through SqlFilter.get on the same field that
            // allInsertValues emits, so the names match the insert text. Ide is sent as a
            // uniqueidentifier and QtdeFracionada as a bit.
            var p = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Unidade), SqlDbType.VarChar, obj.Unidade),
                SqlDbParameter.create(SqlFilter.get(() => Descricao), SqlDbType.VarChar, obj.Descricao),
                SqlDbParameter.create(SqlFilter.get(() => QtdeFracionada), SqlDbType.Bit, obj.QtdeFracionada),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao)
            };
            return p;
        }

        /// <summary>
        /// INSERT column list. It must keep the same order as allInsertValues, because SQL pairs
        /// the two lists by position.
        /// </summary>
        public override string allInsert() => $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Unidade)},
                    {SqlField.onlyField(() => Descricao)},
                    {SqlField.onlyField(() => QtdeFracionada)},
                    {SqlField.onlyField(() => Data_Alteracao)}
                    ";

        public override string allInsertValues() => $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Unidade)},
                    {SqlFilter.get(() => Descricao)},
                    {SqlFilter.get(() => QtdeFracionada)},
                    {SqlFilter.get(() => Data_Alteracao)}
                    ";

        /// <summary>
        /// SET-clause text that pairs each column with its parameter through equalOnlyField, Ide
        /// included.
        /// </summary>
        public override string allUpdateValues() => $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Unidade)},
                    {SqlFilter.equalOnlyField(() => Descricao)},
                    {SqlFilter.equalOnlyField(() => QtdeFracionada)},
                    {SqlFilter.equalOnlyField(() => Data_Alteracao)}
                    ";

        /// <summary>
        /// Reads the current row at the ordinals stored by buildIndex and converts each value with
        /// the Util.Extensions reader helpers.
        /// </summary>
        public override Entity.Unidades fill(SqlDataReader dr)
        {
            var r = new Entity.Unidades();
            r.Ide = dr.toGuid(Ide);
            r.Unidade = dr.toString(Unidade);
            r.Descricao = dr.toString(Descricao);
            r.QtdeFracionada = dr.toBool(QtdeFracionada);
            r.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            return r;
        }

        /// <summary>
        /// This record has no related record to read, so a joined read is the same as a plain fill.
        /// </summary>
        public override Entity.Unidades fillJoin(SqlDataReader dr)
        {
            var r = this.fill(dr);
            return r;
        }

        /// <summary>
        /// Looks up each column's ordinal in dr, under alias when one is given, and stores it in
        /// the matching field. Call it once per reader before fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Unidade = SqlFunction.getIndex(() => Unidade, dr, alias);
            Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            QtdeFracionada = SqlFunction.getIndex(() => QtdeFracionada, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }

        /// <summary>
        /// SELECT column list, qualified by alias when one is given.
        /// </summary>
        public override string allFields(string alias = null) => $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Unidade, alias)},
                {SqlField.get(() => Descricao, alias)},
                {SqlField.get(() => QtdeFracionada, alias)},
                {SqlField.get(() => Data_Alteracao, alias)}
                ";
        public override string TABLE_NAME { get; } = "Unidades";
        /// <summary>
        /// FROM-clause form that names the table with the class name as its alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Unidades AS UnidadesCoreDR";

    }
}
