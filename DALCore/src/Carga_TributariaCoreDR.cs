/*
 * Maps the Carga_Tributaria table to Carga_Tributaria entities. The public int fields are column
 * ordinals: buildIndex fills them from a SqlDataReader, and fill uses them to build one entity per
 * row. The four SQL-fragment methods and getParameters all walk the thirteen columns in one fixed
 * order, from Ordem through Status. That shared order keeps the column list, value placeholders,
 * update assignments and parameter array aligned when a caller joins them into a command. The join
 * variants only repeat the plain ones, because no related table is read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{

    /// <summary>
    /// The Variaveis index and Fields headings mark no difference. Every int below, Ide included,
    /// holds a column ordinal set by buildIndex and is passed by lambda to the SQL helpers.
    /// </summary>
    public class Carga_TributariaCoreDR : DataRecord<Carga_Tributaria>
    {

        // Variaveis index

        public int Ordem;

        public int NCM;

        public int Ex;

        public int Aliq_Nacional;

        public int Aliq_Importado;

        public int Tabela;

        public int Data_Alteracao;

        public int Ide;

        // Fields

        public int AliqEstadual;

        public int AliqMunicipal;

        public int InicioVigencia;

        public int FimVigencia;

        public int Status;


        // Properties

        public override string PK => SqlFilter.equalOnlyField<int>(() => Ide);
        public override string TABLE_NAME { get; } = "Carga_Tributaria";

        public override string TABLE_ALIAS { get; } =
            "Carga_Tributaria AS Carga_TributariaCoreDR";


        // Methods

        public override SqlParameter[] getParameters(Carga_Tributaria obj)
        {
            // The four rates go out as Decimal, the two Vigencia dates and Data_Alteracao as
            // DateTime, and Ide as UniqueIdentifier. Each parameter's name comes from
            // SqlFilter.get on the same field used by allInsertValues and allUpdateValues, which
            // ties each placeholder to its value.
            SqlParameter[] parameters =
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => Ordem), SqlDbType.Int,obj.Ordem),
                SqlDbParameter.create(SqlFilter.get<int>(() => NCM), SqlDbType.VarChar,obj.NCM),
                SqlDbParameter.create(SqlFilter.get<int>(() => Ex), SqlDbType.VarChar,obj.Ex),
                SqlDbParameter.create(SqlFilter.get<int>(() => Aliq_Nacional), SqlDbType.Decimal,obj.Aliq_Nacional),
                SqlDbParameter.create(SqlFilter.get<int>(() => Aliq_Importado), SqlDbType.Decimal,obj.Aliq_Importado),
                SqlDbParameter.create(SqlFilter.get<int>(() => Tabela), SqlDbType.Int,obj.Tabela),
                SqlDbParameter.create(SqlFilter.get<int>(() => Data_Alteracao), SqlDbType.DateTime,obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get<int>(() => Ide), SqlDbType.UniqueIdentifier,obj.Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => AliqEstadual), SqlDbType.Decimal,obj.AliqEstadual),
                SqlDbParameter.create(SqlFilter.get<int>(() => AliqMunicipal), SqlDbType.Decimal,obj.AliqMunicipal),
                SqlDbParameter.create(SqlFilter.get<int>(() => InicioVigencia), SqlDbType.DateTime,obj.InicioVigencia),
                SqlDbParameter.create(SqlFilter.get<int>(() => FimVigencia), SqlDbType.DateTime,obj.FimVigencia),
                SqlDbParameter.create(SqlFilter.get<int>(() => Status), SqlDbType.Int,obj.Status)
            };
            return parameters;
        }

        /// <summary>
        /// Column names for an insert. They must list the same columns in the same order as
        /// allInsertValues, or values land in the wrong columns.
        /// </summary>
        public override string allInsert()
        {
            return
                $@"
                    {SqlField.onlyField<int>(() => Ordem)},
                    {SqlField.onlyField<int>(() => NCM)},
                    {SqlField.onlyField<int>(() => Ex)},
                    {SqlField.onlyField<int>(() => Aliq_Nacional)},
                    {SqlField.onlyField<int>(() => Aliq_Importado)},
                    {SqlField.onlyField<int>(() => Tabela)},
                    {SqlField.onlyField<int>(() => Data_Alteracao)},
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => AliqEstadual)},
                    {SqlField.onlyField<int>(() => AliqMunicipal)},
                    {SqlField.onlyField<int>(() => InicioVigencia)},
                    {SqlField.onlyField<int>(() => FimVigencia)},
                    {SqlField.onlyField<int>(() => Status)}
                    ";
        }
        /// <summary>
        /// Returns placeholders only; the actual values come from getParameters. Any column added
        /// here needs a matching parameter there.
        /// </summary>
        public override string allInsertValues()
        {
            return
                $@"
                    {SqlFilter.get<int>(() => Ordem)},
                    {SqlFilter.get<int>(() => NCM)},
                    {SqlFilter.get<int>(() => Ex)},
                    {SqlFilter.get<int>(() => Aliq_Nacional)},
                    {SqlFilter.get<int>(() => Aliq_Importado)},
                    {SqlFilter.get<int>(() => Tabela)},
                    {SqlFilter.get<int>(() => Data_Alteracao)},
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => AliqEstadual)},
                    {SqlFilter.get<int>(() => AliqMunicipal)},
                    {SqlFilter.get<int>(() => InicioVigencia)},
                    {SqlFilter.get<int>(() => FimVigencia)},
                    {SqlFilter.get<int>(() => Status)}
                    ";
        }
        /// <summary>
        /// Assigns all thirteen columns, Ide among them; the target row is chosen through PK, which
        /// compares Ide.
        /// </summary>
        public override string allUpdateValues()
        {
            return
                $@"
                    {SqlFilter.equalOnlyField<int>(() => Ordem)},
                    {SqlFilter.equalOnlyField<int>(() => NCM)},
                    {SqlFilter.equalOnlyField<int>(() => Ex)},
                    {SqlFilter.equalOnlyField<int>(() => Aliq_Nacional)},
                    {SqlFilter.equalOnlyField<int>(() => Aliq_Importado)},
                    {SqlFilter.equalOnlyField<int>(() => Tabela)},
                    {SqlFilter.equalOnlyField<int>(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => AliqEstadual)},
                    {SqlFilter.equalOnlyField<int>(() => AliqMunicipal)},
                    {SqlFilter.equalOnlyField<int>(() => InicioVigencia)},
                    {SqlFilter.equalOnlyField<int>(() => FimVigencia)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}

                    ";
        }


        /// <summary>
        /// Each getter reads at the ordinal that buildIndex stored. If buildIndex was never called,
        /// every field is still 0 and all thirteen reads hit column 0.
        /// </summary>
        public override Carga_Tributaria fill(SqlDataReader dr)
        {
            Carga_Tributaria obj = new Carga_Tributaria();
            obj.Ordem = dr.toInt(Ordem);
            obj.NCM = dr.toString(NCM);
            obj.Ex = dr.toString(Ex);
            // The four rates are read as decimals, matching the Decimal parameters used when
            // writing.
            obj.Aliq_Nacional = dr.toDecimal(Aliq_Nacional);
            obj.Aliq_Importado = dr.toDecimal(Aliq_Importado);
            obj.Tabela = dr.toInt(Tabela);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Ide = dr.toGuid(Ide);
            obj.AliqEstadual = dr.toDecimal(AliqEstadual);
            obj.AliqMunicipal = dr.toDecimal(AliqMunicipal);
            obj.InicioVigencia = dr.toDateTime(InicioVigencia);
            obj.FimVigencia = dr.toDateTime(FimVigencia);
            obj.Status = dr.toInt(Status);
            return obj;
        }
        /// <summary>
        /// Same as fill, because no joined table columns are read for this record.
        /// </summary>
        public override Carga_Tributaria fillJoin(SqlDataReader dr)
        {
            Carga_Tributaria obj = fill(dr);
            return obj;
        }


        /// <summary>
        /// Overwrites every ordinal on this instance, so reusing the instance for a differently
        /// shaped reader requires calling this again. alias is forwarded to getIndex for each
        /// column.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ordem = SqlFunction.getIndex<int>(() => Ordem, dr, alias);
            NCM = SqlFunction.getIndex<int>(() => NCM, dr, alias);
            Ex = SqlFunction.getIndex<int>(() => Ex, dr, alias);
            Aliq_Nacional = SqlFunction.getIndex<int>(() => Aliq_Nacional, dr, alias);
            Aliq_Importado = SqlFunction.getIndex<int>(() => Aliq_Importado, dr, alias);
            Tabela = SqlFunction.getIndex<int>(() => Tabela, dr, alias);
            Data_Alteracao = SqlFunction.getIndex<int>(() => Data_Alteracao, dr, alias);
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            AliqEstadual = SqlFunction.getIndex<int>(() => AliqEstadual, dr, alias);
            AliqMunicipal = SqlFunction.getIndex<int>(() => AliqMunicipal, dr, alias);
            InicioVigencia = SqlFunction.getIndex<int>(() => InicioVigencia, dr, alias);
            FimVigencia = SqlFunction.getIndex<int>(() => FimVigencia, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
        }
        /// <summary>
        /// Delegates to buildIndex with the same alias, keeping the join path and the plain path in
        /// step.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }


        /// <summary>
        /// Select list for the thirteen columns, each built by SqlField.get with the optional
        /// alias, in the same order as the other lists.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return
                $@"
                {SqlField.get<int>(() => Ordem, alias)},
                {SqlField.get<int>(() => NCM, alias)},
                {SqlField.get<int>(() => Ex, alias)},
                {SqlField.get<int>(() => Aliq_Nacional, alias)},
                {SqlField.get<int>(() => Aliq_Importado, alias)},
                {SqlField.get<int>(() => Tabela, alias)},
                {SqlField.get<int>(() => Data_Alteracao, alias)},
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => AliqEstadual, alias)},
                {SqlField.get<int>(() => AliqMunicipal, alias)},
                {SqlField.get<int>(() => InicioVigencia, alias)},
                {SqlField.get<int>(() => FimVigencia, alias)},
                {SqlField.get<int>(() => Status, alias)}

                ";
        }

    }
}
