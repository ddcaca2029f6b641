/*
 * Maps Cli_For_Grupo_Mala_Direta entities to and from their table, and can also load the linked
 * Grupo_Mala_Direta record from the same reader row. Its int fields hold column ordinals that
 * buildIndex resolves and fill reads from. For a joined query, buildIndexJoin must run before
 * fillJoin. It indexes this record's columns under the given alias and the nested
 * Grupo_Mala_DiretaCoreDR's columns with no alias. fillJoin then fills both objects from the
 * current row and attaches the group object to the entity.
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
    public class Cli_For_Grupo_Mala_DiretaCoreDR : DataRecord<Cli_For_Grupo_Mala_Direta> {
        /// <summary>
        /// Rows are keyed by Ide, not by the BigInt Cli_For or by the Cli_For__Ide reference.
        /// </summary>
        public override string PK => equalOnlyField<int>(() => Ide);

        public override string TABLE_NAME { get; } = "Cli_For_Grupo_Mala_Direta";
        public override string TABLE_ALIAS { get; } = "Cli_For_Grupo_Mala_Direta AS Cli_For_Grupo_Mala_DiretaCoreDR";

        //indexes
                
        public int Ide;
        public int Cli_For;
        public int Cli_For__Ide;
        public int Grupo_Mala_Direta;
        public int Status;
        public int DataAlteracao;
         

        /// <summary>
        /// Cli_For is sent as BigInt and read back with toLong in fill, and the two Guid columns
        /// are sent as UniqueIdentifier. The six parameters cover exactly the columns listed in
        /// allInsert and allUpdateValues.
        /// </summary>
        public override SqlParameter[] getParameters(Cli_For_Grupo_Mala_Direta obj) {
            var parameters = new SqlParameter[] {
				create(get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
				create(get<int>(() => Cli_For), SqlDbType.BigInt, obj.Cli_For),
				create(get<int>(() => Cli_For__Ide), SqlDbType.UniqueIdentifier, obj.Cli_For__Ide),
				create(get<int>(() => Grupo_Mala_Direta), SqlDbType.Int, obj.Grupo_Mala_Direta),
				create(get<int>(() => Status), SqlDbType.Int, obj.Status),
				create(get<int>(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao)
            };
            return parameters;
        }

        /// <summary>
        /// Keep this order identical to allInsertValues, since the two lists pair up by position.
        /// </summary>
        public override string allInsert() {
            return $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => Cli_For)},
                    {onlyField(() => Cli_For__Ide)},
                    {onlyField(() => Grupo_Mala_Direta)},
                    {onlyField(() => Status)},
                    {onlyField(() => DataAlteracao)}
                    ";
        }

        public override string allInsertValues() {
            return $@"
                    {get(() => Ide)},
                    {get(() => Cli_For)},
                    {get(() => Cli_For__Ide)},
                    {get(() => Grupo_Mala_Direta)},
                    {get(() => Status)},
                    {get(() => DataAlteracao)}
                    ";
        }

        /// <summary>
        /// Every written column gets an assignment, Ide included.
        /// </summary>
        public override string allUpdateValues() {
            return $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => Cli_For)},
                    {equalOnlyField(() => Cli_For__Ide)},
                    {equalOnlyField(() => Grupo_Mala_Direta)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => DataAlteracao)}
                    ";
        }

        /// <summary>
        /// Reads only this table's columns; Grupo_Mala_DiretaObj is not set here, only in fillJoin.
        /// </summary>
        public override Cli_For_Grupo_Mala_Direta fill(SqlDataReader dr) {
            var obj = new Cli_For_Grupo_Mala_Direta();
            obj.Ide = dr.toGuid(Ide);
            obj.Cli_For = dr.toLong(Cli_For);
            obj.Cli_For__Ide = dr.toGuid(Cli_For__Ide);
            obj.Grupo_Mala_Direta = dr.toInt(Grupo_Mala_Direta);
            obj.Status = dr.toInt(Status);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            return obj;
        }

		/// <summary>
		/// Both fills read the same current row, so the reader has to be positioned on a joined row
		/// whose group columns were indexed by buildIndexJoin.
		/// </summary>
		public override Cli_For_Grupo_Mala_Direta fillJoin(SqlDataReader dr) {
			var obj = fill(dr);
			obj.Grupo_Mala_DiretaObj = Grupo_Mala_DiretaObjDR.fill(dr);
			return obj;
		}

		/// <summary>
		/// Holds the group's column ordinals for this instance, so one instance of this record
		/// serves one joined result shape at a time.
		/// </summary>
		public Grupo_Mala_DiretaCoreDR Grupo_Mala_DiretaObjDR = new Grupo_Mala_DiretaCoreDR();

        public override void buildIndex(SqlDataReader dr, string alias = null) {			
            Ide = getIndex(() => Ide, dr, alias);
            Cli_For = getIndex(() => Cli_For, dr, alias);
            Cli_For__Ide = getIndex(() => Cli_For__Ide, dr, alias);
            Grupo_Mala_Direta = getIndex(() => Grupo_Mala_Direta, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
        }

        /// <summary>
        /// The nested record is indexed without an alias, so its columns are looked up under its
        /// default names, while this record's columns use the alias passed in.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
			buildIndex(dr, alias);
			Grupo_Mala_DiretaObjDR.buildIndex(dr);
        }

        public override string allFields(string alias = null) {
            return $@"
                {get(() => Ide, alias)},
                {get(() => Cli_For, alias)},
                {get(() => Cli_For__Ide, alias)},
                {get(() => Grupo_Mala_Direta, alias)},
                {get(() => Status, alias)},
                {get(() => DataAlteracao, alias)}
                ";
        }
    }
}
