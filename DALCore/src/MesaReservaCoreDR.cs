/*
 * Maps the MesaReserva table to MesaReserva objects for a generic DataRecord base. Writes go
 * through three parallel lists: getParameters supplies values, allInsert names the columns and
 * allInsertValues names the placeholders, with allUpdateValues giving the SET pairs. Reads go
 * through two steps. buildIndex first stores each column's ordinal for the current SqlDataReader
 * in the matching int field, and fill then uses those ordinals on every row. Because the ordinals
 * live in instance fields, one instance holds the column layout of one reader at a time.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class MesaReservaCoreDR : DataRecord<MesaReserva>
    {
        #region Fields 
        /// <summary>
        /// Each int field is a column ordinal, not a row value. buildIndex sets it, and fill reads
        /// it. Until buildIndex runs, every field is 0 (the C# default), so fill would read each
        /// value from ordinal 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id appears only in buildIndex, fill and allFields. It is read back but is never inserted
        /// or updated through this record.
        /// </summary>
        public int Id;
        public int Mesa__Ide;
        public int Data;
        public int QtdePessoa;
        public int Obs;
        public int UsuarioBloqueou__Ide;
        public int DataBloqueio;
        public int UsuarioDesbloqueou__Ide;
        public int DataDesbloqueou;
        public int PreBloqueio;
        public int DataAlteracao;
        public int Status;
        public override string TABLE_NAME { get; } = "MesaReserva";
        public override string TABLE_ALIAS { get; } = "MesaReserva AS MesaReservaCoreDR";
        #endregion Fields 

        #region Constructors 
        public MesaReservaCoreDR()
        {
        }
        #endregion Constructors 

        #region Properties 
        /// <summary>
        /// The key condition uses Ide alone, built with the same equalOnlyField helper that
        /// allUpdateValues applies to each column.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        #endregion Properties 

        #region Methods 
        /// <summary>
        /// Produces twelve parameters, one per written column, with Id excluded. Names come from
        /// SqlFilter.get, the same call that allInsertValues uses for placeholders, so each
        /// placeholder gets a matching parameter. Guid columns use UniqueIdentifier, dates use
        /// DateTime and Obs uses VarChar, matching the reader methods used in fill.
        /// </summary>
        public override SqlParameter[] getParameters(MesaReserva obj)
        {
            SqlParameter[] p = {
                 SqlDbParameter.create(SqlFilter.get(() => Ide),  System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                 SqlDbParameter.create(SqlFilter.get(() => Mesa__Ide),  System.Data.SqlDbType.UniqueIdentifier, obj.Mesa__Ide),
                 SqlDbParameter.create(SqlFilter.get(() => Data),  System.Data.SqlDbType.DateTime, obj.Data),
                 SqlDbParameter.create(SqlFilter.get(() => QtdePessoa),  System.Data.SqlDbType.Int, obj.QtdePessoa),
                 SqlDbParameter.create(SqlFilter.get(() => Obs),  System.Data.SqlDbType.VarChar, obj.Obs),
                 SqlDbParameter.create(SqlFilter.get(() => UsuarioBloqueou__Ide),  System.Data.SqlDbType.UniqueIdentifier, obj.UsuarioBloqueou__Ide),
                 SqlDbParameter.create(SqlFilter.get(() => DataBloqueio),  System.Data.SqlDbType.DateTime, obj.DataBloqueio),
                 SqlDbParameter.create(SqlFilter.get(() => UsuarioDesbloqueou__Ide),  System.Data.SqlDbType.UniqueIdentifier, obj.UsuarioDesbloqueou__Ide),
                 SqlDbParameter.create(SqlFilter.get(() => DataDesbloqueou),  System.Data.SqlDbType.DateTime, obj.DataDesbloqueou),
                 SqlDbParameter.create(SqlFilter.get(() => PreBloqueio),  System.Data.SqlDbType.Int, obj.PreBloqueio),
                 SqlDbParameter.create(SqlFilter.get(() => DataAlteracao),  System.Data.SqlDbType.DateTime, obj.DataAlteracao),
                 SqlDbParameter.create(SqlFilter.get(() => Status),  System.Data.SqlDbType.Int, obj.Status)
            };
            return p;
        }

        /// <summary>
        /// Column list for an INSERT. It must keep the same count and order as allInsertValues,
        /// because columns and values pair up by position.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Mesa__Ide)},
                    {SqlField.onlyField(() => Data)},
                    {SqlField.onlyField(() => QtdePessoa)},
                    {SqlField.onlyField(() => Obs)},
                    {SqlField.onlyField(() => UsuarioBloqueou__Ide)},
                    {SqlField.onlyField(() => DataBloqueio)},
                    {SqlField.onlyField(() => UsuarioDesbloqueou__Ide)},
                    {SqlField.onlyField(() => DataDesbloqueou)},
                    {SqlField.onlyField(() => PreBloqueio)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)}
                    ";
        }
        /// <summary>
        /// Placeholder list paired position by position with allInsert. Adding a column means
        /// adding it here, in allInsert and in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Mesa__Ide)},
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => QtdePessoa)},
                    {SqlFilter.get(() => Obs)},
                    {SqlFilter.get(() => UsuarioBloqueou__Ide)},
                    {SqlFilter.get(() => DataBloqueio)},
                    {SqlFilter.get(() => UsuarioDesbloqueou__Ide)},
                    {SqlFilter.get(() => DataDesbloqueou)},
                    {SqlFilter.get(() => PreBloqueio)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)}
                    ";
        }
        /// <summary>
        /// Builds one assignment per written column, including Ide itself. The row is selected
        /// separately through PK, which also uses Ide.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Mesa__Ide)},
                    {SqlFilter.equalOnlyField(() => Data)},
                    {SqlFilter.equalOnlyField(() => QtdePessoa)},
                    {SqlFilter.equalOnlyField(() => Obs)},
                    {SqlFilter.equalOnlyField(() => UsuarioBloqueou__Ide)},
                    {SqlFilter.equalOnlyField(() => DataBloqueio)},
                    {SqlFilter.equalOnlyField(() => UsuarioDesbloqueou__Ide)},
                    {SqlFilter.equalOnlyField(() => DataDesbloqueou)},
                    {SqlFilter.equalOnlyField(() => PreBloqueio)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)}
                    ";
        }

        /// <summary>
        /// Reads the current row through the ordinals stored by buildIndex, so buildIndex must
        /// already have run against this same reader. Each column uses the conversion that fits its
        /// type: toGuid for Ide, Mesa__Ide and the two user ids, toDateTime for the three dates and
        /// DataAlteracao, toInt for Id, QtdePessoa, PreBloqueio and Status, and toString for Obs.
        /// </summary>
        public override MesaReserva fill(SqlDataReader dr)
        {
            MesaReserva obj = new MesaReserva();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Mesa__Ide = dr.toGuid(Mesa__Ide);
            obj.Data = dr.toDateTime(Data);
            obj.QtdePessoa = dr.toInt(QtdePessoa);
            obj.Obs = dr.toString(Obs);
            obj.UsuarioBloqueou__Ide = dr.toGuid(UsuarioBloqueou__Ide);
            obj.DataBloqueio = dr.toDateTime(DataBloqueio);
            obj.UsuarioDesbloqueou__Ide = dr.toGuid(UsuarioDesbloqueou__Ide);
            obj.DataDesbloqueou = dr.toDateTime(DataDesbloqueou);
            obj.PreBloqueio = dr.toInt(PreBloqueio);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }
        /// <summary>
        /// No related rows are loaded here. A join read returns the same object as fill.
        /// </summary>
        public override MesaReserva fillJoin(SqlDataReader dr)
        {
            MesaReserva obj = fill(dr);
            return obj;
        }
        /// <summary>
        /// Looks up every column once per reader, including Id. The alias is passed through so
        /// columns selected under an alias by allFields(alias) can be found. Call this with the
        /// same alias before the first fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Mesa__Ide = SqlFunction.getIndex(() => Mesa__Ide, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            QtdePessoa = SqlFunction.getIndex(() => QtdePessoa, dr, alias);
            Obs = SqlFunction.getIndex(() => Obs, dr, alias);
            UsuarioBloqueou__Ide = SqlFunction.getIndex(() => UsuarioBloqueou__Ide, dr, alias);
            DataBloqueio = SqlFunction.getIndex(() => DataBloqueio, dr, alias);
            UsuarioDesbloqueou__Ide = SqlFunction.getIndex(() => UsuarioDesbloqueou__Ide, dr, alias);
            DataDesbloqueou = SqlFunction.getIndex(() => DataDesbloqueou, dr, alias);
            PreBloqueio = SqlFunction.getIndex(() => PreBloqueio, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }
        /// <summary>
        /// A join layout needs no extra columns here, so this only repeats buildIndex.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list of all thirteen columns in the same set as buildIndex. Pass the same alias
        /// to buildIndex so the ordinal lookups match these names.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Mesa__Ide, alias)},
                {SqlField.get(() => Data, alias)},
                {SqlField.get(() => QtdePessoa, alias)},
                {SqlField.get(() => Obs, alias)},
                {SqlField.get(() => UsuarioBloqueou__Ide, alias)},
                {SqlField.get(() => DataBloqueio, alias)},
                {SqlField.get(() => UsuarioDesbloqueou__Ide, alias)},
                {SqlField.get(() => DataDesbloqueou, alias)},
                {SqlField.get(() => PreBloqueio, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)}
                ";
        }
        #endregion Methods 
    }
}
