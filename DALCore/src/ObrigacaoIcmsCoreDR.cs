/*
 * Maps Entity.ObrigacaoIcms objects to and from rows of the ObrigacaoIcms table for the DataRecord
 * base class. Its int fields store column ordinals: buildIndex looks them up in a SqlDataReader,
 * and fill uses them to read one row into a new ObrigacaoIcms. The string methods emit the column,
 * value and assignment lists used to build SELECT, INSERT and UPDATE statements, while
 * getParameters binds the entity's values under the names those lists refer to. fill depends on
 * buildIndex having run first on the same reader.
 */
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using Util.Extensions;
using System.Data;

namespace DALCore.DataRecords
{
    /// <summary>
    /// The same eight fields appear in every list below, in one order; adding a column means adding
    /// it to each method.
    /// </summary>
    public class ObrigacaoIcmsCoreDR : DataRecord<Entity.ObrigacaoIcms>
    {
        /// <summary>
        /// Column ordinals set by buildIndex; each starts at 0, so reading before buildIndex would
        /// take every value from the first column.
        /// </summary>
        public int Ide;
        public int Filial__Codigo;
        public int UF;
        public int IcmsCodObrigacao;
        public int IcmsStSaidaUfCodObrigacao;
        public int IcmsStSaidaOutraUfCodObrigacao;
        public int DataAlteracao;
        public int Status;

        #region <COMMUM>

        /// <summary>
        /// Base table name; TABLE_ALIAS gives the same table aliased as this class's name.
        /// </summary>
        public override string TABLE_NAME { get; } = "ObrigacaoIcms";
        public override string TABLE_ALIAS { get; } = "ObrigacaoIcms AS ObrigacaoIcmsCoreDR";

        /// <summary>
        /// Key condition made from Ide only, built with the same helper used for each assignment in
        /// allUpdateValues.
        /// </summary>
        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField<int>(() => Ide);
            }
        }

        /// <summary>
        /// One parameter per column, named with SqlFilter.get on the field, which is the helper
        /// allInsertValues uses, so each placeholder finds its value. Filial__Codigo and Status are
        /// bound as Int, UF and the three obligation codes as VarChar.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.ObrigacaoIcms obj)
        {
            SqlParameter[] parameters = {
                                            SqlDbParameter.create(SqlFilter.get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => Filial__Codigo), SqlDbType.Int, obj.Filial__Codigo),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => UF), SqlDbType.VarChar, obj.UF),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => IcmsCodObrigacao), SqlDbType.VarChar, obj.IcmsCodObrigacao),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => IcmsStSaidaUfCodObrigacao), SqlDbType.VarChar, obj.IcmsStSaidaUfCodObrigacao),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => IcmsStSaidaOutraUfCodObrigacao), SqlDbType.VarChar, obj.IcmsStSaidaOutraUfCodObrigacao),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                                            SqlDbParameter.create(SqlFilter.get<int>(() => Status), SqlDbType.Int, obj.Status)
                                            };

            return parameters;
        }

        /// <summary>
        /// INSERT column list; entries pair by position with allInsertValues, so both must keep the
        /// same order.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Filial__Codigo)},
                    {SqlField.onlyField<int>(() => UF)},
                    {SqlField.onlyField<int>(() => IcmsCodObrigacao)},
                    {SqlField.onlyField<int>(() => IcmsStSaidaUfCodObrigacao)},
                    {SqlField.onlyField<int>(() => IcmsStSaidaOutraUfCodObrigacao)},
                    {SqlField.onlyField<int>(() => DataAlteracao)},
                    {SqlField.onlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// INSERT value list, one placeholder per column, in the order of allInsert.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Filial__Codigo)},
                    {SqlFilter.get<int>(() => UF)},
                    {SqlFilter.get<int>(() => IcmsCodObrigacao)},
                    {SqlFilter.get<int>(() => IcmsStSaidaUfCodObrigacao)},
                    {SqlFilter.get<int>(() => IcmsStSaidaOutraUfCodObrigacao)},
                    {SqlFilter.get<int>(() => DataAlteracao)},
                    {SqlFilter.get<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// UPDATE assignment list covering every column, Ide included, with each entry built the
        /// same way as the PK condition.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Filial__Codigo)},
                    {SqlFilter.equalOnlyField<int>(() => UF)},
                    {SqlFilter.equalOnlyField<int>(() => IcmsCodObrigacao)},
                    {SqlFilter.equalOnlyField<int>(() => IcmsStSaidaUfCodObrigacao)},
                    {SqlFilter.equalOnlyField<int>(() => IcmsStSaidaOutraUfCodObrigacao)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";
        }
        /// <summary>
        /// Creates an ObrigacaoIcms and fills it from the current row, using the ordinals stored by
        /// buildIndex. For example, if UF was found at ordinal 2, obj.UF is read from column 2 as a
        /// string.
        /// </summary>
        public override Entity.ObrigacaoIcms fill(SqlDataReader dr)
        {
            Entity.ObrigacaoIcms obj = new Entity.ObrigacaoIcms();
            // Ide is read as a Guid, agreeing with the UniqueIdentifier type in getParameters.
            obj.Ide = dr.toGuid(Ide);
            obj.Filial__Codigo = dr.toInt(Filial__Codigo);
            obj.UF = dr.toString(UF);
            obj.IcmsCodObrigacao = dr.toString(IcmsCodObrigacao);
            obj.IcmsStSaidaUfCodObrigacao = dr.toString(IcmsStSaidaUfCodObrigacao);
            obj.IcmsStSaidaOutraUfCodObrigacao = dr.toString(IcmsStSaidaOutraUfCodObrigacao);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }
        /// <summary>
        /// No joined tables are read, so this returns the plain fill result.
        /// </summary>
        public override Entity.ObrigacaoIcms fillJoin(SqlDataReader dr)
        {
            Entity.ObrigacaoIcms obj = fill(dr);
            return obj;
        }
        /// <summary>
        /// Resolves every column's ordinal in the reader and stores it in the matching field; alias
        /// is forwarded to the lookup so prefixed columns can be matched. Must be called on a
        /// reader before fill reads its rows.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Filial__Codigo = SqlFunction.getIndex<int>(() => Filial__Codigo, dr, alias);
            UF = SqlFunction.getIndex<int>(() => UF, dr, alias);
            IcmsCodObrigacao = SqlFunction.getIndex<int>(() => IcmsCodObrigacao, dr, alias);
            IcmsStSaidaUfCodObrigacao = SqlFunction.getIndex<int>(() => IcmsStSaidaUfCodObrigacao, dr, alias);
            IcmsStSaidaOutraUfCodObrigacao = SqlFunction.getIndex<int>(() => IcmsStSaidaOutraUfCodObrigacao, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
        }

        /// <summary>
        /// Joins add no columns here, so this resolves the same ordinals as buildIndex with the
        /// same alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }
        /// <summary>
        /// SELECT column list with the optional alias; it must name every column that buildIndex
        /// looks up, since fill reads each of them.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Filial__Codigo, alias)},
                {SqlField.get<int>(() => UF, alias)},
                {SqlField.get<int>(() => IcmsCodObrigacao, alias)},
                {SqlField.get<int>(() => IcmsStSaidaUfCodObrigacao, alias)},
                {SqlField.get<int>(() => IcmsStSaidaOutraUfCodObrigacao, alias)},
                {SqlField.get<int>(() => DataAlteracao, alias)},
                {SqlField.get<int>(() => Status, alias)}
                ";
        }

        #endregion
    }
}
