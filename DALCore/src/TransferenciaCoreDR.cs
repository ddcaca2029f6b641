/*
 * Maps the Transferencia table to Transferencia objects and back. Each int field holds the reader
 * ordinal of the column that has the same name. buildIndex or buildIndexJoin sets those ordinals
 * from a reader, and fill and fillJoin then read rows through them. For writing, allInsert,
 * allInsertValues and allUpdateValues build the column and parameter text of INSERT and UPDATE
 * statements, and getParameters supplies the matching values from an object. Four nested records
 * read the related branches and employees from the same joined row, and each keeps its own
 * ordinals.
 */
namespace DALCore.DataRecords
{
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Util.Extensions;
    using DALCore.DataRecords;

    /// <summary>
    /// One instance holds the ordinals for one result set's columns. An instance indexed against
    /// one query should not be used to read another query whose columns come in a different order.
    /// </summary>
    public class TransferenciaCoreDR : DataRecord<Transferencia>
    {
        #region atributos da table

        /// <summary>
        /// These fields are column ordinals, not values, and each stays 0 until buildIndex sets it.
        /// The lambdas such as () =&gt; Ide below use a field only to hand its member name to the
        /// helpers, so each field name must equal its column name in the table.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected and read, but it is left out of getParameters and of every insert and
        /// update list, so this record never writes it.
        /// </summary>
        public int Id;
        public int Filial_Origem;
        public int Filial_Destino;
        public int Data;
        public int Sequencia;
        public int Efetivado;
        public int Efetivado_Data;
        public int Efetivado_Por;
        public int Descricao;
        public int Confirmacao_Recebimento;
        public int Recebido;
        public int Recebido_Data;
        public int Recebido_Por;
        public int Data_Alteracao;
        public int Status;
        public int Situacao;
        public int Efetivado_Por__Ide;
        public int Recebido_Por__Ide;
        public int Desefetivado;
        public int DesefetivadoData;
        public int DesefetivadoPor;
        public int DesefetivadoPor__Ide;
        public int DesefetivadoVersao;

        #endregion

        #region atributos das tables relacionadas

        /// <summary>
        /// Each related record gets its own instance, even where two share a type, because an
        /// instance stores one set of ordinals. If origin and destination shared one, both would
        /// read the same columns.
        /// </summary>
        public FilialCoreDR OrigemDR = new FilialCoreDR();
        public FilialCoreDR DestinoDR = new FilialCoreDR();
        public FuncionarioCoreDR Funcionario_EfetivacaoDR = new FuncionarioCoreDR();
        public FuncionarioCoreDR Funcionario_RecebimentoDR = new FuncionarioCoreDR();

        #endregion

        #region propriedades abstratas

        public override string TABLE_NAME { get; } = "Transferencia";
        /// <summary>
        /// The key is the Ide GUID alone. It is built by the same helper that produces each entry
        /// of allUpdateValues, so Id plays no part in locating the row.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField((() => Ide));
        public override string TABLE_ALIAS { get; } = "Transferencia AS TransferenciaCoreDR";

        #endregion

        /// <summary>
        /// Returns one parameter for each column written by insert and update, 23 in all. Each is
        /// named by the same SqlFilter.get call that allInsertValues and allUpdateValues place in
        /// the SQL text. A column added to those lists therefore needs a parameter here, or the
        /// statement names a parameter with no value.
        /// </summary>
        public override SqlParameter[] getParameters(Transferencia obj)
        {
            // SqlClient binds parameters by name, so their order here does not matter. Their SQL
            // types must still suit the object's values: GUIDs as UniqueIdentifier, flags as Bit,
            // dates as DateTime.
            var parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Filial_Origem), SqlDbType.Int, obj.Filial_Origem),
                SqlDbParameter.create(SqlFilter.get(() => Filial_Destino), SqlDbType.Int, obj.Filial_Destino),
                SqlDbParameter.create(SqlFilter.get(() => Data), SqlDbType.DateTime, obj.Data),
                SqlDbParameter.create(SqlFilter.get(() => Sequencia), SqlDbType.Int, obj.Sequencia),
                SqlDbParameter.create(SqlFilter.get(() => Efetivado), SqlDbType.Bit, obj.Efetivado),
                SqlDbParameter.create(SqlFilter.get(() => Efetivado_Data), SqlDbType.DateTime, obj.Efetivado_Data),
                SqlDbParameter.create(SqlFilter.get(() => Efetivado_Por), SqlDbType.Int, obj.Efetivado_Por),
                SqlDbParameter.create(SqlFilter.get(() => Descricao), SqlDbType.VarChar, obj.Descricao),
                SqlDbParameter.create(SqlFilter.get(() => Confirmacao_Recebimento), SqlDbType.Bit, obj.Confirmacao_Recebimento),
                SqlDbParameter.create(SqlFilter.get(() => Recebido), SqlDbType.Bit, obj.Recebido),
                SqlDbParameter.create(SqlFilter.get(() => Recebido_Data), SqlDbType.DateTime, obj.Recebido_Data),
                SqlDbParameter.create(SqlFilter.get(() => Recebido_Por), SqlDbType.Int, obj.Recebido_Por),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Situacao), SqlDbType.Int, obj.Situacao),
                SqlDbParameter.create(SqlFilter.get(() => Efetivado_Por__Ide), SqlDbType.UniqueIdentifier, obj.Efetivado_Por__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Recebido_Por__Ide), SqlDbType.UniqueIdentifier, obj.Recebido_Por__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Desefetivado), SqlDbType.Bit, obj.Desefetivado),
                SqlDbParameter.create(SqlFilter.get(() => DesefetivadoData), SqlDbType.DateTime, obj.DesefetivadoData),
                SqlDbParameter.create(SqlFilter.get(() => DesefetivadoPor), SqlDbType.Int, obj.DesefetivadoPor),
                SqlDbParameter.create(SqlFilter.get(() => DesefetivadoPor__Ide), SqlDbType.UniqueIdentifier, obj.DesefetivadoPor__Ide),
                SqlDbParameter.create(SqlFilter.get(() => DesefetivadoVersao), SqlDbType.VarChar, obj.DesefetivadoVersao),
            };
            return parameters;
        }

        /// <summary>
        /// Column list of an INSERT. It must hold the same columns in the same order as
        /// allInsertValues, because INSERT pairs columns with values by position. For example,
        /// swapping Data and Sequencia in only one list would send the date value to Sequencia.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Filial_Origem)},
                    {SqlField.onlyField(() => Filial_Destino)},
                    {SqlField.onlyField(() => Data)},
                    {SqlField.onlyField(() => Sequencia)},
                    {SqlField.onlyField(() => Efetivado)},
                    {SqlField.onlyField(() => Efetivado_Data)},
                    {SqlField.onlyField(() => Efetivado_Por)},
                    {SqlField.onlyField(() => Descricao)},
                    {SqlField.onlyField(() => Confirmacao_Recebimento)},
                    {SqlField.onlyField(() => Recebido)},
                    {SqlField.onlyField(() => Recebido_Data)},
                    {SqlField.onlyField(() => Recebido_Por)},
                    {SqlField.onlyField(() => Data_Alteracao)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => Situacao)},
                    {SqlField.onlyField(() => Efetivado_Por__Ide)},
                    {SqlField.onlyField(() => Recebido_Por__Ide)},
                    {SqlField.onlyField(() => Desefetivado)},
                    {SqlField.onlyField(() => DesefetivadoData)},
                    {SqlField.onlyField(() => DesefetivadoPor)},
                    {SqlField.onlyField(() => DesefetivadoPor__Ide)},
                    {SqlField.onlyField(() => DesefetivadoVersao)}
                    ";
        }

        /// <summary>
        /// Value list of the INSERT. It is made of the parameter names from getParameters rather
        /// than literal values, so row data never enters the SQL text.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Filial_Origem)},
                    {SqlFilter.get(() => Filial_Destino)},
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => Sequencia)},
                    {SqlFilter.get(() => Efetivado)},
                    {SqlFilter.get(() => Efetivado_Data)},
                    {SqlFilter.get(() => Efetivado_Por)},
                    {SqlFilter.get(() => Descricao)},
                    {SqlFilter.get(() => Confirmacao_Recebimento)},
                    {SqlFilter.get(() => Recebido)},
                    {SqlFilter.get(() => Recebido_Data)},
                    {SqlFilter.get(() => Recebido_Por)},
                    {SqlFilter.get(() => Data_Alteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => Situacao)},
                    {SqlFilter.get(() => Efetivado_Por__Ide)},
                    {SqlFilter.get(() => Recebido_Por__Ide)},
                    {SqlFilter.get(() => Desefetivado)},
                    {SqlFilter.get(() => DesefetivadoData)},
                    {SqlFilter.get(() => DesefetivadoPor)},
                    {SqlFilter.get(() => DesefetivadoPor__Ide)},
                    {SqlFilter.get(() => DesefetivadoVersao)}
                    ";
        }

        /// <summary>
        /// SET list of an UPDATE, with one equalOnlyField entry per written column. It includes Ide
        /// as well, so the key value given by getParameters is written along with the rest.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Filial_Origem)},
                    {SqlFilter.equalOnlyField(() => Filial_Destino)},
                    {SqlFilter.equalOnlyField(() => Data)},
                    {SqlFilter.equalOnlyField(() => Sequencia)},
                    {SqlFilter.equalOnlyField(() => Efetivado)},
                    {SqlFilter.equalOnlyField(() => Efetivado_Data)},
                    {SqlFilter.equalOnlyField(() => Efetivado_Por)},
                    {SqlFilter.equalOnlyField(() => Descricao)},
                    {SqlFilter.equalOnlyField(() => Confirmacao_Recebimento)},
                    {SqlFilter.equalOnlyField(() => Recebido)},
                    {SqlFilter.equalOnlyField(() => Recebido_Data)},
                    {SqlFilter.equalOnlyField(() => Recebido_Por)},
                    {SqlFilter.equalOnlyField(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => Situacao)},
                    {SqlFilter.equalOnlyField(() => Efetivado_Por__Ide)},
                    {SqlFilter.equalOnlyField(() => Recebido_Por__Ide)},
                    {SqlFilter.equalOnlyField(() => Desefetivado)},
                    {SqlFilter.equalOnlyField(() => DesefetivadoData)},
                    {SqlFilter.equalOnlyField(() => DesefetivadoPor)},
                    {SqlFilter.equalOnlyField(() => DesefetivadoPor__Ide)},
                    {SqlFilter.equalOnlyField(() => DesefetivadoVersao)}
                    ";
        }

        /// <summary>
        /// Reads the current row through the ordinals stored by buildIndex, so call it only after
        /// buildIndex. Before then every ordinal is 0, and each getter would read the first column.
        /// How a NULL column comes back is decided by the toGuid, toInt and similar extensions.
        /// </summary>
        public override Transferencia fill(SqlDataReader dr)
        {
            var obj = new Transferencia();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Filial_Origem = dr.toInt(Filial_Origem);
            obj.Filial_Destino = dr.toInt(Filial_Destino);
            obj.Data = dr.toDateTime(Data);
            obj.Sequencia = dr.toInt(Sequencia);
            obj.Efetivado = dr.toBool(Efetivado);
            obj.Efetivado_Data = dr.toDateTime(Efetivado_Data);
            obj.Efetivado_Por = dr.toInt(Efetivado_Por);
            // Descricao and DesefetivadoVersao are the only string columns, matching the VarChar
            // parameters in getParameters.
            obj.Descricao = dr.toString(Descricao);
            obj.Confirmacao_Recebimento = dr.toBool(Confirmacao_Recebimento);
            obj.Recebido = dr.toBool(Recebido);
            obj.Recebido_Data = dr.toDateTime(Recebido_Data);
            obj.Recebido_Por = dr.toInt(Recebido_Por);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            obj.Situacao = dr.toInt(Situacao);
            obj.Efetivado_Por__Ide = dr.toGuid(Efetivado_Por__Ide);
            obj.Recebido_Por__Ide = dr.toGuid(Recebido_Por__Ide);
            obj.Desefetivado = dr.toBool(Desefetivado);
            obj.DesefetivadoData = dr.toDateTime(DesefetivadoData);
            obj.DesefetivadoPor = dr.toInt(DesefetivadoPor);
            obj.DesefetivadoPor__Ide = dr.toGuid(DesefetivadoPor__Ide);
            obj.DesefetivadoVersao = dr.toString(DesefetivadoVersao);
            return obj;
        }

        /// <summary>
        /// Builds the transfer from the row, then each related object from that same row through
        /// its nested record. It needs buildIndexJoin beforehand, because buildIndex alone leaves
        /// the four nested records with ordinals of 0.
        /// </summary>
        public override Transferencia fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            obj.Origem = OrigemDR.fill(dr);
            obj.Destino = DestinoDR.fill(dr);
            obj.FuncionarioEfetivacao = Funcionario_EfetivacaoDR.fill(dr);
            obj.FuncionarioRecebimento = Funcionario_RecebimentoDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// Looks up the reader ordinal of each of the 24 columns under the given alias and stores
        /// it in the matching field. The alias, null included, goes to SqlFunction.getIndex
        /// unchanged. For example, if a query selects Ide first and Id second, Ide becomes 0 and Id
        /// becomes 1, and fill then reads those positions.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Filial_Origem = SqlFunction.getIndex(() => Filial_Origem, dr, alias);
            Filial_Destino = SqlFunction.getIndex(() => Filial_Destino, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Efetivado = SqlFunction.getIndex(() => Efetivado, dr, alias);
            Efetivado_Data = SqlFunction.getIndex(() => Efetivado_Data, dr, alias);
            Efetivado_Por = SqlFunction.getIndex(() => Efetivado_Por, dr, alias);
            Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            Confirmacao_Recebimento = SqlFunction.getIndex(() => Confirmacao_Recebimento, dr, alias);
            Recebido = SqlFunction.getIndex(() => Recebido, dr, alias);
            Recebido_Data = SqlFunction.getIndex(() => Recebido_Data, dr, alias);
            Recebido_Por = SqlFunction.getIndex(() => Recebido_Por, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Situacao = SqlFunction.getIndex(() => Situacao, dr, alias);
            Efetivado_Por__Ide = SqlFunction.getIndex(() => Efetivado_Por__Ide, dr, alias);
            Recebido_Por__Ide = SqlFunction.getIndex(() => Recebido_Por__Ide, dr, alias);
            Desefetivado = SqlFunction.getIndex(() => Desefetivado, dr, alias);
            DesefetivadoData = SqlFunction.getIndex(() => DesefetivadoData, dr, alias);
            DesefetivadoPor = SqlFunction.getIndex(() => DesefetivadoPor, dr, alias);
            DesefetivadoPor__Ide = SqlFunction.getIndex(() => DesefetivadoPor__Ide, dr, alias);
            DesefetivadoVersao = SqlFunction.getIndex(() => DesefetivadoVersao, dr, alias);
        }

        /// <summary>
        /// The main table is indexed with the caller's alias. Each related record is indexed under
        /// the name of the column that joins it as alias, which the query must give its columns too.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The transfer's own columns are indexed first, under the caller's alias, so a join
            // read looks them up the same way a plain read does.
            buildIndex(dr, alias);
            // Origin and destination are both branches, and the two employees both employees, so
            // only their aliases keep each one's columns apart from the other's.
            OrigemDR.buildIndex(dr, SqlField.onlyField(() => Filial_Origem));
            DestinoDR.buildIndex(dr, SqlField.onlyField(() => Filial_Destino));
            // Employees are joined through the GUID columns Efetivado_Por__Ide and
            // Recebido_Por__Ide, not through the int Efetivado_Por and Recebido_Por. Branches are
            // joined through the int Filial columns.
            Funcionario_EfetivacaoDR.buildIndex(dr, SqlField.onlyField(() => Efetivado_Por__Ide));
            Funcionario_RecebimentoDR.buildIndex(dr, SqlField.onlyField(() => Recebido_Por__Ide));
        }

        /// <summary>
        /// Select list of all 24 columns, Id included, each passed through SqlField.get with the
        /// alias. It covers every column that buildIndex looks up, so a query built from it can be
        /// indexed in full.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Filial_Origem, alias)},
                {SqlField.get(() => Filial_Destino, alias)},
                {SqlField.get(() => Data, alias)},
                {SqlField.get(() => Sequencia, alias)},
                {SqlField.get(() => Efetivado, alias)},
                {SqlField.get(() => Efetivado_Data, alias)},
                {SqlField.get(() => Efetivado_Por, alias)},
                {SqlField.get(() => Descricao, alias)},
                {SqlField.get(() => Confirmacao_Recebimento, alias)},
                {SqlField.get(() => Recebido, alias)},
                {SqlField.get(() => Recebido_Data, alias)},
                {SqlField.get(() => Recebido_Por, alias)},
                {SqlField.get(() => Data_Alteracao, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => Situacao, alias)},
                {SqlField.get(() => Efetivado_Por__Ide, alias)},
                {SqlField.get(() => Recebido_Por__Ide, alias)},
                {SqlField.get(() => Desefetivado, alias)},
                {SqlField.get(() => DesefetivadoData, alias)},
                {SqlField.get(() => DesefetivadoPor, alias)},
                {SqlField.get(() => DesefetivadoPor__Ide, alias)},
                {SqlField.get(() => DesefetivadoVersao, alias)}
                ";
        }
    }
}
