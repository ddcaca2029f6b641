/*
 * Maps Cli_For_Contato entities to and from the Cli_For_Contato table. It builds the column lists,
 * value placeholders and SqlParameters used to write a row, and it reads rows back from a
 * SqlDataReader. The public int fields hold column ordinals in the current reader, not row data.
 * buildIndex resolves those ordinals, optionally under an alias, and fill then reads each column
 * through its ordinal. Because the ordinals live on the instance, buildIndex or buildIndexJoin has
 * to run against a reader's result before fill or fillJoin is called for its rows. The Id column
 * is only read: it appears in allFields, buildIndex and fill but in none of the write lists.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using Entity;
using static DALCore.Databases.SqlRecords.SqlFunction;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using System.Data;
using Util.Extensions;

namespace DALCore.DataRecords {
    public class Cli_For_ContatoCoreDR : DataRecord<Cli_For_Contato> {
        /// <summary>
        /// The key condition is built from Ide with the same helper that allUpdateValues uses for
        /// each column, so a row is addressed by Ide rather than by Id.
        /// </summary>
        public override string PK => equalOnlyField<int>(() => Ide);

        public override string TABLE_NAME { get; } = "Cli_For_Contato";
        public override string TABLE_ALIAS { get; } = "Cli_For_Contato AS Cli_For_ContatoCoreDR";

        //indexes
                
        public int Ide;
        /// <summary>
        /// Until buildIndex runs, every one of these fields keeps the int default of 0, so a fill
        /// before indexing would pass ordinal 0 for every column.
        /// </summary>
        public int Id;
        public int Cli_For__Ide;
        public int Tipo;
        public int Nome;
        public int InscricaoEstadual;
        public int Telefone;
        public int Email;
        public int Data_Alteracao;
        public int Status;
        public int NascimentoDependente;
        public int TipoFisicaOuJuridica;
        public int Cnpj;
         

        /// <summary>
        /// Builds one parameter per written column, named through get and carrying the entity's
        /// value. Ide and Cli_For__Ide go as UniqueIdentifier, the two dates as DateTime and the
        /// text columns as VarChar. The set matches the columns of allInsert and allUpdateValues,
        /// so a new column needs to be added to all three.
        /// </summary>
        public override SqlParameter[] getParameters(Cli_For_Contato obj) {
            var parameters = new SqlParameter[] {
				create(get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				create(get<int>(() => Cli_For__Ide), SqlDbType.UniqueIdentifier, obj.Cli_For__Ide),
				create(get<int>(() => Tipo), SqlDbType.Int, obj.Tipo),
				create(get<int>(() => Nome), SqlDbType.VarChar, obj.Nome),
				create(get<int>(() => InscricaoEstadual), SqlDbType.VarChar, obj.InscricaoEstadual),
				create(get<int>(() => Telefone), SqlDbType.VarChar, obj.Telefone),
				create(get<int>(() => Email), SqlDbType.VarChar, obj.Email),
				create(get<int>(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
				create(get<int>(() => Status), SqlDbType.Int, obj.Status),
				create(get<int>(() => NascimentoDependente), SqlDbType.DateTime, obj.NascimentoDependente),
				create(get<int>(() => TipoFisicaOuJuridica), SqlDbType.Int, obj.TipoFisicaOuJuridica),
				create(get<int>(() => Cnpj), SqlDbType.VarChar, obj.Cnpj)
            };
            return parameters;
        }

        /// <summary>
        /// Lists the target columns for an insert; keep the order identical to allInsertValues,
        /// since the two lists pair up by position.
        /// </summary>
        public override string allInsert() {
            return $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => Cli_For__Ide)},
                    {onlyField(() => Tipo)},
                    {onlyField(() => Nome)},
                    {onlyField(() => InscricaoEstadual)},
                    {onlyField(() => Telefone)},
                    {onlyField(() => Email)},
                    {onlyField(() => Data_Alteracao)},
                    {onlyField(() => Status)},
                    {onlyField(() => NascimentoDependente)},
                    {onlyField(() => TipoFisicaOuJuridica)},
                    {onlyField(() => Cnpj)}
                    ";
        }

        /// <summary>
        /// Gives one placeholder from get for each column named in allInsert, in the same order, so
        /// the nth value lines up with the nth column.
        /// </summary>
        public override string allInsertValues() {
            return $@"
                    {get(() => Ide)},
                    {get(() => Cli_For__Ide)},
                    {get(() => Tipo)},
                    {get(() => Nome)},
                    {get(() => InscricaoEstadual)},
                    {get(() => Telefone)},
                    {get(() => Email)},
                    {get(() => Data_Alteracao)},
                    {get(() => Status)},
                    {get(() => NascimentoDependente)},
                    {get(() => TipoFisicaOuJuridica)},
                    {get(() => Cnpj)}
                    ";
        }

        /// <summary>
        /// Produces one assignment per written column through equalOnlyField, with Ide included and
        /// Id left out, as in the insert lists.
        /// </summary>
        public override string allUpdateValues() {
            return $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => Cli_For__Ide)},
                    {equalOnlyField(() => Tipo)},
                    {equalOnlyField(() => Nome)},
                    {equalOnlyField(() => InscricaoEstadual)},
                    {equalOnlyField(() => Telefone)},
                    {equalOnlyField(() => Email)},
                    {equalOnlyField(() => Data_Alteracao)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => NascimentoDependente)},
                    {equalOnlyField(() => TipoFisicaOuJuridica)},
                    {equalOnlyField(() => Cnpj)}
                    ";
        }

        /// <summary>
        /// Reads one row through the ordinals set by buildIndex and converts each value with the
        /// reader extensions: Guid for the two identifier columns, and int, string or DateTime for
        /// the rest.
        /// </summary>
        public override Cli_For_Contato fill(SqlDataReader dr) {
            var obj = new Cli_For_Contato();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Cli_For__Ide = dr.toGuid(Cli_For__Ide);
            obj.Tipo = dr.toInt(Tipo);
            obj.Nome = dr.toString(Nome);
            obj.InscricaoEstadual = dr.toString(InscricaoEstadual);
            obj.Telefone = dr.toString(Telefone);
            obj.Email = dr.toString(Email);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            obj.NascimentoDependente = dr.toDateTime(NascimentoDependente);
            obj.TipoFisicaOuJuridica = dr.toInt(TipoFisicaOuJuridica);
            obj.Cnpj = dr.toString(Cnpj);
            return obj;
        }

		/// <summary>
		/// This record loads no related object, so the joined read is the same as the plain row
		/// read.
		/// </summary>
		public override Cli_For_Contato fillJoin(SqlDataReader dr) {
			var obj = fill(dr);
			return obj;
		}



        /// <summary>
        /// Run this once per result set before fill; the alias is passed to getIndex for every
        /// column, just as allFields passes it to get.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null) {			
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            Cli_For__Ide = getIndex(() => Cli_For__Ide, dr, alias);
            Tipo = getIndex(() => Tipo, dr, alias);
            Nome = getIndex(() => Nome, dr, alias);
            InscricaoEstadual = getIndex(() => InscricaoEstadual, dr, alias);
            Telefone = getIndex(() => Telefone, dr, alias);
            Email = getIndex(() => Email, dr, alias);
            Data_Alteracao = getIndex(() => Data_Alteracao, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            NascimentoDependente = getIndex(() => NascimentoDependente, dr, alias);
            TipoFisicaOuJuridica = getIndex(() => TipoFisicaOuJuridica, dr, alias);
            Cnpj = getIndex(() => Cnpj, dr, alias);
        }

        /// <summary>
        /// Nothing is joined for this record, so indexing for a join needs only its own columns.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
			buildIndex(dr, alias);
        }

        /// <summary>
        /// Lists every column, Id included, for a select, each qualified through get with the
        /// optional alias.
        /// </summary>
        public override string allFields(string alias = null) {
            return $@"
                {get(() => Ide, alias)},
                {get(() => Id, alias)},
                {get(() => Cli_For__Ide, alias)},
                {get(() => Tipo, alias)},
                {get(() => Nome, alias)},
                {get(() => InscricaoEstadual, alias)},
                {get(() => Telefone, alias)},
                {get(() => Email, alias)},
                {get(() => Data_Alteracao, alias)},
                {get(() => Status, alias)},
                {get(() => NascimentoDependente, alias)},
                {get(() => TipoFisicaOuJuridica, alias)},
                {get(() => Cnpj, alias)}
                ";
        }
    }
}
