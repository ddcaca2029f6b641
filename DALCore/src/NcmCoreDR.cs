/*
 * Maps Entity.Ncm objects to and from rows of the Ncm table for the DataRecord base class. The int
 * fields do not hold row data; they hold column ordinals that buildIndex resolves against an open
 * SqlDataReader, and fill then uses them to read each column into a new Ncm. The string methods
 * produce the column, value and assignment lists for SELECT, INSERT and UPDATE text, and
 * getParameters supplies the values bound to them. buildIndex must run on a reader before fill is
 * called on it.
 */
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using Util.Extensions;
using System.Data;

namespace DALCore.DataRecords
{
    public class NcmCoreDR : DataRecord<Entity.Ncm>
    {
        /// <summary>
        /// Each field is a column ordinal in the current reader, not a value; until buildIndex runs
        /// every field is 0, so fill would read column 0 for every property.
        /// </summary>
        public int Ide;
        public int Id;
        public int Codigo;
        public int Categoria;
        public int Descricao;
        public int InicioVigencia;
        public int FimVigencia;
        public int DataAlteracao;
        public int Status;

        #region <COMMUM>

        /// <summary>
        /// Used with TABLE_ALIAS, which aliases the table under this class's name when building
        /// queries.
        /// </summary>
        public override string TABLE_NAME { get; } = "Ncm";
        public override string TABLE_ALIAS { get; } = "Ncm AS NcmCoreDR";

        /// <summary>
        /// Key condition built from Ide alone, using the same helper that allUpdateValues applies
        /// to each column.
        /// </summary>
        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField<int>(() => Ide);
            }
        }

        /// <summary>
        /// Builds one parameter per writable column, each named by SqlFilter.get on the same field
        /// that allInsertValues lists, so the names in the INSERT text and in this array match. Id
        /// is read by fill but has no parameter here.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.Ncm obj)
        {
            SqlParameter[] parameters = {
                                            SqlDbParameter.create(SqlFilter.get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => Codigo), SqlDbType.VarChar, obj.Codigo),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => Categoria), SqlDbType.VarChar, obj.Categoria),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => Descricao), SqlDbType.VarChar, obj.Descricao),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => InicioVigencia), SqlDbType.DateTime, obj.InicioVigencia),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => FimVigencia), SqlDbType.DateTime, obj.FimVigencia),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => Status), SqlDbType.Int, obj.Status)
                                            };

            return parameters;
        }

        /// <summary>
        /// Column list for INSERT; its order must match allInsertValues, since the two lists are
        /// paired position by position.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Codigo)},
                    {SqlField.onlyField<int>(() => Categoria)},
                    {SqlField.onlyField<int>(() => Descricao)},
                    {SqlField.onlyField<int>(() => InicioVigencia)},
                    {SqlField.onlyField<int>(() => FimVigencia)},
                    {SqlField.onlyField<int>(() => DataAlteracao)},
                    {SqlField.onlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Value list for INSERT, produced with the same SqlFilter.get helper that names the
        /// parameters in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Codigo)},
                    {SqlFilter.get<int>(() => Categoria)},
                    {SqlFilter.get<int>(() => Descricao)},
                    {SqlFilter.get<int>(() => InicioVigencia)},
                    {SqlFilter.get<int>(() => FimVigencia)},
                    {SqlFilter.get<int>(() => DataAlteracao)},
                    {SqlFilter.get<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Assignment list for UPDATE, one entry per column in getParameters; Id is not among them.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => Categoria)},
                    {SqlFilter.equalOnlyField<int>(() => Descricao)},
                    {SqlFilter.equalOnlyField<int>(() => InicioVigencia)},
                    {SqlFilter.equalOnlyField<int>(() => FimVigencia)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";
        }
        /// <summary>
        /// Builds a new Ncm from the current row, reading each column at the ordinal stored by
        /// buildIndex. For example, if buildIndex found Codigo at ordinal 2, obj.Codigo is read
        /// from column 2 as a string.
        /// </summary>
        public override Entity.Ncm fill(SqlDataReader dr)
        {
            Entity.Ncm obj = new Entity.Ncm();
            // The field is an int ordinal, but the column itself is read as a Guid, matching the
            // UniqueIdentifier type given to the Ide parameter.
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toString(Codigo);
            obj.Categoria = dr.toString(Categoria);
            obj.Descricao = dr.toString(Descricao);
            obj.InicioVigencia = dr.toDateTime(InicioVigencia);
            obj.FimVigencia = dr.toDateTime(FimVigencia);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }
        /// <summary>
        /// This record has no joined tables, so a join read is the same as a plain read.
        /// </summary>
        public override Entity.Ncm fillJoin(SqlDataReader dr)
        {
            Entity.Ncm obj = fill(dr);
            return obj;
        }
        /// <summary>
        /// Looks up each column's ordinal in the reader and stores it in the matching field; alias
        /// is passed through so the lookup can target a prefixed column set. Call this once per
        /// reader before calling fill on any of its rows.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
            Codigo = SqlFunction.getIndex<int>(() => Codigo, dr, alias);
            Categoria = SqlFunction.getIndex<int>(() => Categoria, dr, alias);
            Descricao = SqlFunction.getIndex<int>(() => Descricao, dr, alias);
            InicioVigencia = SqlFunction.getIndex<int>(() => InicioVigencia, dr, alias);
            FimVigencia = SqlFunction.getIndex<int>(() => FimVigencia, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
        }

        /// <summary>
        /// No joined columns exist, so only this record's own ordinals are resolved, with the same
        /// alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }
        /// <summary>
        /// SELECT column list; unlike the insert and update lists, it includes Id, which buildIndex
        /// and fill expect to find in the reader.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Id, alias)},
                {SqlField.get<int>(() => Codigo, alias)},
                {SqlField.get<int>(() => Categoria, alias)},
                {SqlField.get<int>(() => Descricao, alias)},
                {SqlField.get<int>(() => InicioVigencia, alias)},
                {SqlField.get<int>(() => FimVigencia, alias)},
                {SqlField.get<int>(() => DataAlteracao, alias)},
                {SqlField.get<int>(() => Status, alias)}
                ";
        }

        #endregion
    }
}
