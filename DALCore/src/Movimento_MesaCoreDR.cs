/*
 * Maps the Movimento_Mesa table to and from SQL for the generic DataRecord base. The int fields
 * hold column ordinals, and the string members build the column list, the value placeholders and
 * the assignment list. getParameters supplies the matching SqlParameter values, and fill turns one
 * reader row into a Movimento_Mesa entity. Reading needs a fixed order: buildIndex, or
 * buildIndexJoin for joined queries, first resolves the ordinals against the open SqlDataReader,
 * then fill or fillJoin reads each row with them. The joined path reuses the nested MesaCoreDR,
 * its SetorDR, a FuncionarioCoreDR and a second Movimento_MesaCoreDR for the linked session, all
 * reading the same row. The write members list 21 columns in one shared order and leave out Id,
 * which only the read members touch.
 */
namespace DALCore.DataRecords
{
    using Entity;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Util;
    using DALCore.Databases.SqlRecords;
    using DALCore.Databases;
    using Util.Extensions;
    using System.Linq.Expressions;

    public class Movimento_MesaCoreDR : DataRecord<Movimento_Mesa>
    {
        #region index variables
        /// <summary>
        /// Each field holds the position of its column in the current SqlDataReader, set by
        /// buildIndex and read by fill, so a value is only meaningful for the reader it was
        /// resolved from. The members below pass these fields as lambdas to SqlField, SqlFilter and
        /// SqlFunction rather than using their values, so one field stands for its column in every
        /// list. A new column needs a field here and an entry in each list below.
        /// </summary>
        public int
            Ide,
            Mesa__Ide,
            Data_Abertura,
            Data_Fechamento,
            Movimento_Pai__Ide,
            StatusMesa,
            Qtde_Pessoas,
            Save_Machine_Name,
            Save_Versao,
            Id,
            Data_Alteracao,
            Movimento_Destino__Ide,
            Data_Abertura_Original,
            Save_Machine_Mac,
            Machine_Name_Alteracao,
            Machine_Mac_Alteracao,
            Liberar_Movimento,
            Garcom_Abertura,
            Garcom_Abertura__Ide,
            Mesa_Associada__Ide,
            TokenBridge,
            Status
            ;
        /// <summary>
        /// Not created with the record, as each would create another; buildIndexJoin creates it
        /// when it is still unset, so it must run before fillJoin.
        /// </summary>
        public Movimento_MesaCoreDR Mesa_AssociadaDR;
        #endregion
        #region Records
        /// <summary>
        /// Both are created with every record, unlike Mesa_AssociadaDR, so buildIndexJoin and
        /// fillJoin can use them, and MesaDR's own SetorDR, without null checks.
        /// </summary>
        public FuncionarioCoreDR GarcomDR = new FuncionarioCoreDR();
        public MesaCoreDR MesaDR = new MesaCoreDR();
        #endregion

        #region Properties
        /// <summary>
        /// The filter that picks out one row is built by SqlFilter.equalOnlyField from the Ide
        /// field alone, so Id plays no part in identifying a row here.
        /// </summary>
        public override string PK
        {
            get
            {
                return $@"{
                    SqlFilter.equalOnlyField(() => this.Ide)
                    }";
            }
        }




        public override string TABLE_NAME { get; } = "Movimento_Mesa";



        /// <summary>
        /// Gives the table the class name as its SQL alias, distinct from the MovMesaAssoc alias
        /// that joined queries use for the linked session.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Movimento_Mesa AS Movimento_MesaCoreDR";


        #endregion
        #region Methods

        /// <summary>
        /// Builds one parameter per written column. SqlFilter.get names each one from the same
        /// field lambda that allInsertValues uses for its placeholders, so placeholders and
        /// parameters match by name. GUID fields are sent as UniqueIdentifier, dates as DateTime,
        /// text as VarChar and integer fields as Int, and Id gets no parameter. Example: a session
        /// with Qtde_Pessoas 4 yields an Int parameter carrying 4, under the name SqlFilter.get
        /// gives Qtde_Pessoas.
        /// </summary>
        public override SqlParameter[] getParameters(Movimento_Mesa obj)
        {

            SqlParameter[] parameters = new SqlParameter[] {
                    SqlDbParameter.create(SqlFilter.get(() => this.Ide), SqlDbType.UniqueIdentifier,obj.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => this.Mesa__Ide), SqlDbType.UniqueIdentifier,obj.Mesa__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => this.Data_Abertura), SqlDbType.DateTime,obj.Data_Abertura),
                    SqlDbParameter.create(SqlFilter.get(() => this.Data_Fechamento), SqlDbType.DateTime,obj.Data_Fechamento),
                    SqlDbParameter.create(SqlFilter.get(() => this.Movimento_Pai__Ide), SqlDbType.UniqueIdentifier,obj.Movimento_Pai__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => this.StatusMesa), SqlDbType.Int,obj.StatusMesa),
                    SqlDbParameter.create(SqlFilter.get(() => this.Qtde_Pessoas), SqlDbType.Int,obj.Qtde_Pessoas),
                    SqlDbParameter.create(SqlFilter.get(() => this.Save_Machine_Name), SqlDbType.VarChar,obj.Save_Machine_Name),
                    SqlDbParameter.create(SqlFilter.get(() => this.Save_Versao), SqlDbType.VarChar,obj.Save_Versao),
                    SqlDbParameter.create(SqlFilter.get(() => this.Data_Alteracao), SqlDbType.DateTime,obj.Data_Alteracao),
                    SqlDbParameter.create(SqlFilter.get(() => this.Movimento_Destino__Ide), SqlDbType.UniqueIdentifier,obj.Movimento_Destino__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => this.Data_Abertura_Original), SqlDbType.DateTime,obj.Data_Abertura_Original),
                    SqlDbParameter.create(SqlFilter.get(() => this.Save_Machine_Mac), SqlDbType.VarChar,obj.Save_Machine_Mac),
                    SqlDbParameter.create(SqlFilter.get(() => this.Machine_Name_Alteracao), SqlDbType.VarChar,obj.Machine_Name_Alteracao),
                    SqlDbParameter.create(SqlFilter.get(() => this.Machine_Mac_Alteracao), SqlDbType.VarChar,obj.Machine_Mac_Alteracao),
                    SqlDbParameter.create(SqlFilter.get(() => this.Liberar_Movimento), SqlDbType.Int,obj.Liberar_Movimento),
                    SqlDbParameter.create(SqlFilter.get(() => this.Garcom_Abertura), SqlDbType.Int,obj.Garcom_Abertura),
                    SqlDbParameter.create(SqlFilter.get(() => this.Garcom_Abertura__Ide), SqlDbType.UniqueIdentifier,obj.Garcom_Abertura__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => this.Mesa_Associada__Ide), SqlDbType.UniqueIdentifier,obj.Mesa_Associada__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => this.TokenBridge), SqlDbType.UniqueIdentifier,obj.TokenBridge),
                    SqlDbParameter.create(SqlFilter.get(() => this.Status), SqlDbType.Int,obj.Status)

            };
            return parameters;


        }

        /// <summary>
        /// Lists the 21 written columns for an insert. Its order must match allInsertValues entry
        /// for entry, since those two lists pair up by position, while getParameters binds by name
        /// and may differ in order.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => this.Ide)},
                    {SqlField.onlyField(() => this.Mesa__Ide)},
                    {SqlField.onlyField(() => this.Data_Abertura)},
                    {SqlField.onlyField(() => this.Data_Fechamento)},
                    {SqlField.onlyField(() => this.Movimento_Pai__Ide)},
                    {SqlField.onlyField(() => this.StatusMesa)},
                    {SqlField.onlyField(() => this.Qtde_Pessoas)},
                    {SqlField.onlyField(() => this.Save_Machine_Name)},
                    {SqlField.onlyField(() => this.Save_Versao)},
                    {SqlField.onlyField(() => this.Data_Alteracao)},
                    {SqlField.onlyField(() => this.Movimento_Destino__Ide)},
                    {SqlField.onlyField(() => this.Data_Abertura_Original)},
                    {SqlField.onlyField(() => this.Save_Machine_Mac)},
                    {SqlField.onlyField(() => this.Machine_Name_Alteracao)},
                    {SqlField.onlyField(() => this.Machine_Mac_Alteracao)},
                    {SqlField.onlyField(() => this.Liberar_Movimento)},
                    {SqlField.onlyField(() => this.Garcom_Abertura)},
                    {SqlField.onlyField(() => this.Garcom_Abertura__Ide)},
                    {SqlField.onlyField(() => this.Mesa_Associada__Ide)},
                    {SqlField.onlyField(() => this.TokenBridge)},
                    {SqlField.onlyField(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Gives one placeholder per column from allInsert, in the same order, using the same
        /// SqlFilter.get call that names the parameters in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => this.Ide)},
                    {SqlFilter.get(() => this.Mesa__Ide)},
                    {SqlFilter.get(() => this.Data_Abertura)},
                    {SqlFilter.get(() => this.Data_Fechamento)},
                    {SqlFilter.get(() => this.Movimento_Pai__Ide)},
                    {SqlFilter.get(() => this.StatusMesa)},
                    {SqlFilter.get(() => this.Qtde_Pessoas)},
                    {SqlFilter.get(() => this.Save_Machine_Name)},
                    {SqlFilter.get(() => this.Save_Versao)},
                    {SqlFilter.get(() => this.Data_Alteracao)},
                    {SqlFilter.get(() => this.Movimento_Destino__Ide)},
                    {SqlFilter.get(() => this.Data_Abertura_Original)},
                    {SqlFilter.get(() => this.Save_Machine_Mac)},
                    {SqlFilter.get(() => this.Machine_Name_Alteracao)},
                    {SqlFilter.get(() => this.Machine_Mac_Alteracao)},
                    {SqlFilter.get(() => this.Liberar_Movimento)},
                    {SqlFilter.get(() => this.Garcom_Abertura)},
                    {SqlFilter.get(() => this.Garcom_Abertura__Ide)},
                    {SqlFilter.get(() => this.Mesa_Associada__Ide)},
                    {SqlFilter.get(() => this.TokenBridge)},
                    {SqlFilter.get(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Builds the comma-separated column-equals-parameter pieces for an update from
        /// SqlFilter.equalOnlyField, the same helper PK uses, so Ide appears both in this list and
        /// in the PK filter.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => this.Ide)},
                    {SqlFilter.equalOnlyField(() => this.Mesa__Ide)},
                    {SqlFilter.equalOnlyField(() => this.Data_Abertura)},
                    {SqlFilter.equalOnlyField(() => this.Data_Fechamento)},
                    {SqlFilter.equalOnlyField(() => this.Movimento_Pai__Ide)},
                    {SqlFilter.equalOnlyField(() => this.StatusMesa)},
                    {SqlFilter.equalOnlyField(() => this.Qtde_Pessoas)},
                    {SqlFilter.equalOnlyField(() => this.Save_Machine_Name)},
                    {SqlFilter.equalOnlyField(() => this.Save_Versao)},
                    {SqlFilter.equalOnlyField(() => this.Data_Alteracao)},
                    {SqlFilter.equalOnlyField(() => this.Movimento_Destino__Ide)},
                    {SqlFilter.equalOnlyField(() => this.Data_Abertura_Original)},
                    {SqlFilter.equalOnlyField(() => this.Save_Machine_Mac)},
                    {SqlFilter.equalOnlyField(() => this.Machine_Name_Alteracao)},
                    {SqlFilter.equalOnlyField(() => this.Machine_Mac_Alteracao)},
                    {SqlFilter.equalOnlyField(() => this.Liberar_Movimento)},
                    {SqlFilter.equalOnlyField(() => this.Garcom_Abertura)},
                    {SqlFilter.equalOnlyField(() => this.Garcom_Abertura__Ide)},
                    {SqlFilter.equalOnlyField(() => this.Mesa_Associada__Ide)},
                    {SqlFilter.equalOnlyField(() => this.TokenBridge)},
                    {SqlFilter.equalOnlyField(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Reads the current row into a new entity with the ordinals that buildIndex stored, so
        /// buildIndex must have run on this reader first. Id is read here even though no write
        /// member sends it. Each value goes through a reader extension for its type, which receives
        /// the ordinal rather than a column name.
        /// </summary>
        public override Movimento_Mesa fill(SqlDataReader dr)
        {
            Movimento_Mesa vw = new Movimento_Mesa();
            vw.Ide = dr.toGuid(this.Ide);
            vw.Mesa__Ide = dr.toGuid(this.Mesa__Ide);
            vw.Data_Abertura = dr.toDateTime(this.Data_Abertura);
            vw.Data_Fechamento = dr.toDateTime(this.Data_Fechamento);
            vw.Movimento_Pai__Ide = dr.toGuid(this.Movimento_Pai__Ide);
            vw.StatusMesa = dr.toInt(this.StatusMesa);
            vw.Qtde_Pessoas = dr.toInt(this.Qtde_Pessoas);
            vw.Save_Machine_Name = dr.toString(this.Save_Machine_Name);
            vw.Save_Versao = dr.toString(this.Save_Versao);
            vw.Id = dr.toInt(this.Id);
            vw.Data_Alteracao = dr.toDateTime(this.Data_Alteracao);
            vw.Movimento_Destino__Ide = dr.toGuid(this.Movimento_Destino__Ide);
            vw.Data_Abertura_Original = dr.toDateTime(this.Data_Abertura_Original);
            vw.Save_Machine_Mac = dr.toString(this.Save_Machine_Mac);
            vw.Machine_Name_Alteracao = dr.toString(this.Machine_Name_Alteracao);
            vw.Machine_Mac_Alteracao = dr.toString(this.Machine_Mac_Alteracao);
            vw.Liberar_Movimento = dr.toInt(this.Liberar_Movimento);
            vw.Garcom_Abertura = dr.toInt(this.Garcom_Abertura);
            vw.Garcom_Abertura__Ide = dr.toGuid(this.Garcom_Abertura__Ide);
            vw.Mesa_Associada__Ide = dr.toGuid(this.Mesa_Associada__Ide);
            vw.TokenBridge = dr.toGuid(this.TokenBridge);
            vw.Status = dr.toInt(this.Status);
            return vw;
        }
        /// <summary>
        /// Builds the session and its linked rows from one reader row, with each nested record
        /// using the ordinals that buildIndexJoin gave it.
        /// </summary>
        public override Movimento_Mesa fillJoin(SqlDataReader dr)
        {
            Movimento_Mesa vw = this.fill(dr);
            vw.Mesa = MesaDR.fill(dr);
            // Setor is set on vw.Mesa, so this must follow the line above that assigns it.
            vw.Mesa.Setor = MesaDR.SetorDR.fill(dr);
            // Only fill, not fillJoin, runs on the linked session, so that instance's own
            // Mesa_AssociadaDR, which is never created, is never touched. Its Mesa is read on the
            // next line instead.
            vw.Mesa_Associada = Mesa_AssociadaDR.fill(dr);
            vw.Mesa_Associada.Mesa = Mesa_AssociadaDR.MesaDR.fill(dr);
            vw.Garcom = GarcomDR.fill(dr);
            return vw;
        }

        /// <summary>
        /// Lists all 22 columns, Id included, for a select, each passed through SqlField.get with
        /// the given alias. buildIndex later looks up these same fields, so the two lists must
        /// cover the same columns.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => this.Ide, alias)},
                {SqlField.get(() => this.Mesa__Ide, alias)},
                {SqlField.get(() => this.Data_Abertura, alias)},
                {SqlField.get(() => this.Data_Fechamento, alias)},
                {SqlField.get(() => this.Movimento_Pai__Ide, alias)},
                {SqlField.get(() => this.StatusMesa, alias)},
                {SqlField.get(() => this.Qtde_Pessoas, alias)},
                {SqlField.get(() => this.Save_Machine_Name, alias)},
                {SqlField.get(() => this.Save_Versao, alias)},
                {SqlField.get(() => this.Id, alias)},
                {SqlField.get(() => this.Data_Alteracao, alias)},
                {SqlField.get(() => this.Movimento_Destino__Ide, alias)},
                {SqlField.get(() => this.Data_Abertura_Original, alias)},
                {SqlField.get(() => this.Save_Machine_Mac, alias)},
                {SqlField.get(() => this.Machine_Name_Alteracao, alias)},
                {SqlField.get(() => this.Machine_Mac_Alteracao, alias)},
                {SqlField.get(() => this.Liberar_Movimento, alias)},
                {SqlField.get(() => this.Garcom_Abertura, alias)},
                {SqlField.get(() => this.Garcom_Abertura__Ide, alias)},
                {SqlField.get(() => this.Mesa_Associada__Ide, alias)},
                {SqlField.get(() => this.TokenBridge, alias)},
                {SqlField.get(() => this.Status, alias)}
                ";
        }

        /// <summary>
        /// Resolves each column's ordinal once per reader with SqlFunction.getIndex, passing the
        /// same alias for every column, so fill can later read by position. It is called with a
        /// null alias for a plain query, or with a prefix such as MovMesaAssoc when this record
        /// stands for a joined copy of the table.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {

            this.Ide = SqlFunction.getIndex(() => this.Ide, dr, alias);

            this.Mesa__Ide = SqlFunction.getIndex(() => this.Mesa__Ide, dr, alias);

            this.Data_Abertura = SqlFunction.getIndex(() => this.Data_Abertura, dr, alias);

            this.Data_Fechamento = SqlFunction.getIndex(() => this.Data_Fechamento, dr, alias);

            this.Movimento_Pai__Ide = SqlFunction.getIndex(() => this.Movimento_Pai__Ide, dr, alias);

            this.StatusMesa = SqlFunction.getIndex(() => this.StatusMesa, dr, alias);

            this.Qtde_Pessoas = SqlFunction.getIndex(() => this.Qtde_Pessoas, dr, alias);

            this.Save_Machine_Name = SqlFunction.getIndex(() => this.Save_Machine_Name, dr, alias);

            this.Save_Versao = SqlFunction.getIndex(() => this.Save_Versao, dr, alias);

            this.Id = SqlFunction.getIndex(() => this.Id, dr, alias);

            this.Data_Alteracao = SqlFunction.getIndex(() => this.Data_Alteracao, dr, alias);

            this.Movimento_Destino__Ide = SqlFunction.getIndex(() => this.Movimento_Destino__Ide, dr, alias);

            this.Data_Abertura_Original = SqlFunction.getIndex(() => this.Data_Abertura_Original, dr, alias);

            this.Save_Machine_Mac = SqlFunction.getIndex(() => this.Save_Machine_Mac, dr, alias);

            this.Machine_Name_Alteracao = SqlFunction.getIndex(() => this.Machine_Name_Alteracao, dr, alias);

            this.Machine_Mac_Alteracao = SqlFunction.getIndex(() => this.Machine_Mac_Alteracao, dr, alias);

            this.Liberar_Movimento = SqlFunction.getIndex(() => this.Liberar_Movimento, dr, alias);

            this.Garcom_Abertura = SqlFunction.getIndex(() => this.Garcom_Abertura, dr, alias);

            this.Garcom_Abertura__Ide = SqlFunction.getIndex(() => this.Garcom_Abertura__Ide, dr, alias);

            this.Mesa_Associada__Ide = SqlFunction.getIndex(() => this.Mesa_Associada__Ide, dr, alias);

            this.TokenBridge = SqlFunction.getIndex(() => this.TokenBridge, dr, alias);
            this.Status = SqlFunction.getIndex(() => this.Status, dr, alias);
        }

        /// <summary>
        /// The joined records are indexed with a null alias, so their columns must appear in the
        /// query under their plain names, except the linked session and its table, which come
        /// from the same tables as this row and its table. Only this table's columns use the alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.MesaDR.buildIndex(dr, alias: null);
            this.MesaDR.SetorDR.buildIndex(dr, alias: null);
            // Mesa_AssociadaDR is a second instance of this same type, so it and its table are
            // indexed under the "MovMesaAssoc" and "MesaMovMesaAssoc" aliases that the query must
            // give the linked session's columns, as Movimento_MesaDR does.
            this.Mesa_AssociadaDR = this.Mesa_AssociadaDR ?? new Movimento_MesaCoreDR();
            this.Mesa_AssociadaDR.buildIndex(dr, alias: "MovMesaAssoc");
            this.Mesa_AssociadaDR.MesaDR.buildIndex(dr, alias: "MesaMovMesaAssoc");
            this.GarcomDR.buildIndex(dr, alias: null);
        }
        #endregion

    }
}
