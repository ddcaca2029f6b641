/*
 * Maps the Romaneio table to Romaneio entities for a generic DataRecord base. It builds SQL
 * fragments for the insert column list, the insert values, the update assignments and the select
 * list, and a SqlParameter for each writable column. Reading takes two steps. buildIndex or
 * buildIndexJoin first stores each column's ordinal from a SqlDataReader in the int fields. fill
 * or fillJoin then reads values through those ordinals, so the index must be built against the
 * same reader before filling. Joined reads use nested Veiculo and Funcionario record objects, each
 * keeping its own ordinals.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using System;
using static DALCore.Databases.SqlRecords.SqlFunction;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlJoin;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using System.Data;
using Entity;
namespace DALCore.DataRecords
{
    public class RomaneioCoreDR: DataRecord<Romaneio>
    {
		public override string TABLE_NAME { get; } = "Romaneio";
		public override string TABLE_ALIAS { get; } = "Romaneio AS RomaneioCoreDR";
		/// <summary>
		/// The key fragment is built from Ide, so key matching uses the Ide column rather than Id.
		/// </summary>
		public override string PK { get { return equalOnlyField(() => Ide); } }
		public override SqlParameter[] getParameters(Romaneio obj)
		{
			// Id appears here, in fill and in allFields, but not in the parameters, the insert
			// lists or the update list, so it is only ever read. Adding a column means editing
			// this array, allInsert, allInsertValues, allUpdateValues, fill, buildIndex, allFields
			// and the ordinal fields together.
			var p = new SqlParameter[]
			{
				//RomaneioCoreDR
                create(get(() => Ide),SqlDbType.UniqueIdentifier,obj.Ide),
                create(get(() => Numero),SqlDbType.Int,obj.Numero),
                create(get(() => Filial__Codigo),SqlDbType.Int,obj.Filial__Codigo),
                create(get(() => Data),SqlDbType.DateTime,obj.Data),
                create(get(() => Veiculo__Ide),SqlDbType.UniqueIdentifier,obj.Veiculo__Ide),
                create(get(() => Situacao),SqlDbType.Int,obj.Situacao),
                create(get(() => SituacaoData),SqlDbType.DateTime,obj.SituacaoData),
                create(get(() => SituacaoAlteradoPor__Ide),SqlDbType.UniqueIdentifier,obj.SituacaoAlteradoPor__Ide),
                create(get(() => Descricao),SqlDbType.VarChar,obj.Descricao),
                create(get(() => Mdfe__Ide),SqlDbType.UniqueIdentifier,obj.Mdfe__Ide),
                create(get(() => DataAlteracao),SqlDbType.DateTime,obj.DataAlteracao),
                create(get(() => Status),SqlDbType.Int,obj.Status)
            };
			return p;
		}
		public override string allInsert()
		{
			// An INSERT pairs columns with values by position, so this list must stay in the same
			// order as allInsertValues.
			return $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => Numero)},
                    {onlyField(() => Filial__Codigo)},
                    {onlyField(() => Data)},
                    {onlyField(() => Veiculo__Ide)},
                    {onlyField(() => Situacao)},
                    {onlyField(() => SituacaoData)},
                    {onlyField(() => SituacaoAlteradoPor__Ide)},
                    {onlyField(() => Descricao)},
                    {onlyField(() => Mdfe__Ide)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => Status)}
                    ";
		}
		public override string allInsertValues()
		{
			// get(...) here produces the same names that getParameters passes to create as
			// parameter names, so each value slot refers to the matching parameter.
			return $@"
                    {get(() => Ide)},
                    {get(() => Numero)},
                    {get(() => Filial__Codigo)},
                    {get(() => Data)},
                    {get(() => Veiculo__Ide)},
                    {get(() => Situacao)},
                    {get(() => SituacaoData)},
                    {get(() => SituacaoAlteradoPor__Ide)},
                    {get(() => Descricao)},
                    {get(() => Mdfe__Ide)},
                    {get(() => DataAlteracao)},
                    {get(() => Status)}
                    ";
		}
		public override string allUpdateValues()
		{
			// The assignment list includes Ide, which is the same column the PK fragment matches
			// on.
			return $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => Numero)},
                    {equalOnlyField(() => Filial__Codigo)},
                    {equalOnlyField(() => Data)},
                    {equalOnlyField(() => Veiculo__Ide)},
                    {equalOnlyField(() => Situacao)},
                    {equalOnlyField(() => SituacaoData)},
                    {equalOnlyField(() => SituacaoAlteradoPor__Ide)},
                    {equalOnlyField(() => Descricao)},
                    {equalOnlyField(() => Mdfe__Ide)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => Status)}
                    ";
		}
		public override Romaneio fill(SqlDataReader dr)
		{
			// Every read below uses an ordinal field. If buildIndex was never called, all those
			// fields are still 0, so every value would be read from column 0.
			Romaneio obj = new Romaneio();
            obj.Ide=dr.toGuid(Ide);
            obj.Id=dr.toInt(Id);
            obj.Numero=dr.toInt(Numero);
            obj.Filial__Codigo=dr.toInt(Filial__Codigo);
            obj.Data=dr.toDateTime(Data);
            obj.Veiculo__Ide=dr.toGuid(Veiculo__Ide);
            obj.Situacao=dr.toInt(Situacao);
            obj.SituacaoData=dr.toDateTime(SituacaoData);
            obj.SituacaoAlteradoPor__Ide=dr.toGuid(SituacaoAlteradoPor__Ide);
            obj.Descricao=dr.toString(Descricao);
            obj.Mdfe__Ide=dr.toGuid(Mdfe__Ide);
            obj.DataAlteracao=dr.toDateTime(DataAlteracao);
            obj.Status=dr.toInt(Status);
			return obj;
		}
		public override Romaneio fillJoin(SqlDataReader dr)
		{
			// The nested records read through their own ordinals, which only buildIndexJoin sets.
			// Calling fillJoin after a plain buildIndex would leave those ordinals at 0.
			Romaneio obj = fill(dr);
			obj.Veiculo = VeiculoDR.fill(dr);
			obj.SituacaoAlteradoPor = SituacaoAlteradoPorDR.fill(dr);
			return obj;
		}
		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
            Ide=getIndex(() => Ide, dr, alias);
            Id=getIndex(() => Id, dr, alias);
            Numero=getIndex(() => Numero, dr, alias);
            Filial__Codigo=getIndex(() => Filial__Codigo, dr, alias);
            Data=getIndex(() => Data, dr, alias);
            Veiculo__Ide=getIndex(() => Veiculo__Ide, dr, alias);
            Situacao=getIndex(() => Situacao, dr, alias);
            SituacaoData=getIndex(() => SituacaoData, dr, alias);
            SituacaoAlteradoPor__Ide=getIndex(() => SituacaoAlteradoPor__Ide, dr, alias);
            Descricao=getIndex(() => Descricao, dr, alias);
            Mdfe__Ide=getIndex(() => Mdfe__Ide, dr, alias);
            DataAlteracao=getIndex(() => DataAlteracao, dr, alias);
            Status=getIndex(() => Status, dr, alias);
		}
		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
		{
			// The Romaneio ordinals are built first with the caller's alias, then each joined
			// record builds its own ordinals on the same reader.
			buildIndex(dr,alias);
			// No alias is passed here, so the joined columns are looked up without the alias given
			// for the Romaneio columns.
			VeiculoDR.buildIndex(dr);
			SituacaoAlteradoPorDR.buildIndex(dr);
		}
		public override string allFields(string alias = null)
        {
			// Unlike the write lists, the select list includes Id. Each entry is qualified by the
			// optional alias so that buildIndex can locate it with the same alias.
			return $@"
                {get(() => Ide,alias)},
                {get(() => Id,alias)},
                {get(() => Numero,alias)},
                {get(() => Filial__Codigo,alias)},
                {get(() => Data,alias)},
                {get(() => Veiculo__Ide,alias)},
                {get(() => Situacao,alias)},
                {get(() => SituacaoData,alias)},
                {get(() => SituacaoAlteradoPor__Ide,alias)},
                {get(() => Descricao,alias)},
                {get(() => Mdfe__Ide,alias)},
                {get(() => DataAlteracao,alias)},
                {get(() => Status,alias)}
                ";
        }
		/// <summary>
		/// Despite their names, these int fields hold reader column ordinals set by buildIndex, not
		/// column values. Data and Descricao are int for that reason.
		/// </summary>
		public int Ide;
        public int Id;
        public int Numero;
        public int Filial__Codigo;
        public int Data;
        public int Veiculo__Ide;
        public int Situacao;
        public int SituacaoData;
        public int SituacaoAlteradoPor__Ide;
        public int Descricao;
        public int Mdfe__Ide;
        public int DataAlteracao;
        public int Status;
        /// <summary>
        /// These instances are created once per record object and reused, so the ordinals they hold
        /// are replaced on each buildIndexJoin call.
        /// </summary>
        public VeiculoCoreDR VeiculoDR = new VeiculoCoreDR();
        public FuncionarioCoreDR SituacaoAlteradoPorDR = new FuncionarioCoreDR();
        public MovimentoCoreDR MovimentoDR = new MovimentoCoreDR();
    }
}
