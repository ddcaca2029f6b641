using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlFunction;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Classe que retorna know-how do Objeto de Dados
    /// </summary>
    public class AdministradoraCartaoCoreDR : DataRecord<AdministradoraCartao>
    {
        #region Propriedades

        /// <summary>
        /// Índice do campo Código
        /// </summary>
        public int Codigo;

        /// <summary>
        /// Índice do campo Nome
        /// </summary>
        public int Nome;

        /// <summary>
        /// Índice do campo Tipo
        /// </summary>
        public int Tipo;

        /// <summary>
        /// Índice do campo Inativo
        /// </summary>
        public int Inativo;

        /// <summary>
        /// Índice do campo DataAlteracao
        /// </summary>
        public int DataAlteracao;

        /// <summary>
        /// Índice do campo Dias
        /// </summary>
        public int Dias;

        /// <summary>
        /// Índice do campo Taxa
        /// </summary>
        public int Taxa;

        /// <summary>
        /// Índice do campo Status
        /// </summary>
        public int Status;

        /// <summary>
        /// Índice do campo DebitoPreDatado
        /// </summary>
        public int DebitoPreDatado;

        /// <summary>
        /// Índice do campo Voucher
        /// </summary>
        public int Voucher;

        /// <summary>
        /// Índice do campo Cli_For__Ide
        /// </summary>
        public int Cli_For__Ide;

        /// <summary>
        /// Índice do campo Pix
        /// </summary>
        public int Pix;

        /// <summary>
        /// Índice do campo Adquirente
        /// </summary>
        public int Adquirente;

        /// <summary>
        /// String com Campos para Insert
        /// </summary>
        public override string allInsert()
        {
            // Column list for INSERT. Its order must match allInsertValues line for line, because
            // the two strings are joined position by position into one statement. Codigo is
            // included, so the key is supplied by the caller and not generated here.
            return $@"
                    {onlyField(() => Codigo)},
                    {onlyField(() => Nome)},
                    {onlyField(() => Tipo)},
                    {onlyField(() => Inativo)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => Dias)},
                    {onlyField(() => Taxa)},
                    {onlyField(() => Status)},
                    {onlyField(() => DebitoPreDatado)},
                    {onlyField(() => Voucher)},
                    {onlyField(() => Cli_For__Ide)},
                    {onlyField(() => Pix)},
                    {onlyField(() => Adquirente)}
                    ";
        }

        /// <summary>
        /// String com Campos para Insert
        /// </summary>
        public override string allInsertValues()
        {
            // Value placeholders for INSERT, built with get() like the parameter names in
            // getParameters. Adding or removing a field means changing allInsert, this list and
            // getParameters together, or a placeholder is left without a parameter.
            return $@"
                    {get(() => Codigo)},
                    {get(() => Nome)},
                    {get(() => Tipo)},
                    {get(() => Inativo)},
                    {get(() => DataAlteracao)},
                    {get(() => Dias)},
                    {get(() => Taxa)},
                    {get(() => Status)},
                    {get(() => DebitoPreDatado)},
                    {get(() => Voucher)},
                    {get(() => Cli_For__Ide)},
                    {get(() => Pix)},
                    {get(() => Adquirente)}
                    ";
        }

        /// <summary>
        /// String com Campos para Update
        /// </summary>
        public override string allUpdateValues()
        {
            // SET list for UPDATE. It includes Codigo, which is also the key in PK, so an update
            // writes the key back with the same parameter it is matched on.
            return $@"
                    {equalOnlyField(() => Codigo)},
                    {equalOnlyField(() => Nome)},
                    {equalOnlyField(() => Tipo)},
                    {equalOnlyField(() => Inativo)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => Dias)},
                    {equalOnlyField(() => Taxa)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => DebitoPreDatado)},
                    {equalOnlyField(() => Voucher)},
                    {equalOnlyField(() => Cli_For__Ide)},
                    {equalOnlyField(() => Pix)},
                    {equalOnlyField(() => Adquirente)}
                    ";
        }

        #endregion Propriedades


        /// <summary>
        /// Nome da tabela do banco de dados
        /// </summary>
        public override string TABLE_NAME { get; } = "AdministradoraCartao";

        /// <summary>
        /// Nome da tabela e um alias para ser usado em querys amarradas
        /// </summary>
        public override string TABLE_ALIAS { get; } = "AdministradoraCartao AS AdministradoraCartaoCoreDR";

        /// <summary>
        /// Representação de chave única
        /// </summary>
        public override string PK
        {
            get
            {
                // The key condition compares only Codigo. Rows are identified by this single
                // column.
                return equalOnlyField(() => Codigo);
            }
        }

        /// <summary>
        /// Builds one parameter per column written by allInsertValues and allUpdateValues. Names
        /// come from get(), so they match the placeholders in those strings. The SqlDbType on each
        /// line sets how the value is sent. For example, Taxa goes as Decimal and Cli_For__Ide as
        /// UniqueIdentifier.
        /// </summary>
        public override SqlParameter[] getParameters(AdministradoraCartao obj)
        {
            var parameters = new[]
            {
				create(get(() => Codigo), SqlDbType.Int, obj.Codigo),
				create(get(() => Nome), SqlDbType.VarChar, obj.Nome),
				create(get(() => Tipo), SqlDbType.VarChar, obj.Tipo),
				create(get(() => Inativo), SqlDbType.Bit, obj.Inativo),
				create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
				create(get(() => Dias), SqlDbType.Int, obj.Dias),
				create(get(() => Taxa), SqlDbType.Decimal, obj.Taxa),
				create(get(() => Status), SqlDbType.Int, obj.Status),
				create(get(() => DebitoPreDatado), SqlDbType.Bit, obj.DebitoPreDatado),
				create(get(() => Voucher), SqlDbType.Bit, obj.Voucher),
				create(get(() => Cli_For__Ide), SqlDbType.UniqueIdentifier, obj.Cli_For__Ide),
				create(get(() => Pix), SqlDbType.Bit, obj.Pix),
				create(get(() => Adquirente), SqlDbType.VarChar, obj.Adquirente)
            };
            return parameters;
        }

        /// <summary>
        /// Create new instance of object filled with values of current sqldatareader row
        /// </summary>
        /// <param name="dr">The SqlReader</param>
        /// <returns>The new instance of object filled</returns>
        public override AdministradoraCartao fill(SqlDataReader dr)
        {
			// Reads the current row using the column indexes stored by buildIndex. buildIndex must
			// have run on a reader with the same column layout first, otherwise every field starts
			// at its default index and reads the wrong column.
			var data = new AdministradoraCartao();
			data.Codigo = dr.toInt(Codigo);
			data.Nome = dr.toString(Nome);
			data.Tipo = dr.toString(Tipo);
			data.Inativo = dr.toBool(Inativo);
			data.DataAlteracao = dr.toDateTime(DataAlteracao);
			data.Dias = dr.toInt(Dias);
			data.Taxa = dr.toDecimal(Taxa);
			data.Status = dr.toInt(Status);
			data.DebitoPreDatado = dr.toBool(DebitoPreDatado);
			data.Voucher = dr.toBool(Voucher);
			// Cli_For__Ide is the linked customer, read as a Guid to match the UniqueIdentifier
			// parameter type used when writing.
			data.Cli_For__Ide = dr.toGuid(Cli_For__Ide);
			data.Pix = dr.toBool(Pix);
			data.Adquirente = dr.toString(Adquirente);
			return data;
        }

        /// <summary>
        /// There are no joined entities for this record, so a joined read is the same as a plain
        /// fill.
        /// </summary>
        public override AdministradoraCartao fillJoin(SqlDataReader dr)
        {
            var data = fill(dr);

            return data;
        }

        /// <summary>
        /// Obtem o indice das colunas
        /// </summary>
        /// <param name="dr">Sql Data Reader</param>
        /// <param name="alias">alias da coluna</param>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each index is looked up by column name, with the optional alias. Indexes are kept in
            // the public fields, so one instance holds the layout of one result set at a time, and
            // reusing the instance with another query means calling this again.
            Codigo = getIndex(() => Codigo, dr, alias);
            Nome = getIndex(() => Nome, dr, alias);
            Tipo = getIndex(() => Tipo, dr, alias);
            Inativo = getIndex(() => Inativo, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            Dias = getIndex(() => Dias, dr, alias);
            Taxa = getIndex(() => Taxa, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            DebitoPreDatado = getIndex(() => DebitoPreDatado, dr, alias);
            Voucher = getIndex(() => Voucher, dr, alias);
            Cli_For__Ide = getIndex(() => Cli_For__Ide, dr, alias);
            Pix = getIndex(() => Pix, dr, alias);
            Adquirente = getIndex(() => Adquirente, dr, alias);
        }

        /// <summary>
        /// Obtem o indice das colunas
        /// </summary>
        /// <param name="dr">Sql Data Reader</param>
        /// <param name="alias">alias da coluna</param>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // No extra columns come from joins, so the join layout is the same as the plain one.
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Todos os campos
        /// </summary>
        /// <param name="alias">alias</param>
        /// <returns>retorna uma string com todos os campos</returns>
        public override string allFields(string alias = null)
        {
            // SELECT list with every column, optionally prefixed by alias. buildIndex should be
            // called with the same alias so the names it looks up match these.
            return $@"
                {get(() => Codigo, alias)},
                {get(() => Nome, alias)},
                {get(() => Tipo, alias)},
                {get(() => Inativo, alias)},
                {get(() => DataAlteracao, alias)},
                {get(() => Dias, alias)},
                {get(() => Taxa, alias)},
                {get(() => Status, alias)},
                {get(() => DebitoPreDatado, alias)},
                {get(() => Voucher, alias)},
                {get(() => Cli_For__Ide, alias)},
                {get(() => Pix, alias)},
                {get(() => Adquirente, alias)}
                ";
        }
    }
}
