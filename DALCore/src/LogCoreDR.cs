/*
 * Maps rows of the Log table to Log objects and back for SQL Server access. Each Int32 field plays
 * two roles: the SqlField, SqlFilter and SqlFunction helpers receive it as an expression lambda,
 * such as () => Filial, rather than as a string, and it holds a cached column ordinal. To read,
 * call buildIndex (or buildIndexJoin) on a reader first, which stores ordinals in those fields,
 * and then call fill (or fillJoin) for each row, which reads values through them. To write, use
 * allInsert, allInsertValues, allUpdateValues and getParameters together. All four list the same
 * fourteen columns in the same order and leave Id out.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// One instance holds the ordinals for one reader's column layout, so run buildIndex again
    /// before reading from a reader whose columns differ.
    /// </summary>
    public class LogCoreDR : DataRecord<Log>
    {
        #region Campos

        /// <summary>
        /// Every field is 0 until buildIndex assigns it, so calling fill before buildIndex would
        /// read column 0 for every property.
        /// </summary>
        public Int32 Id;
        public Int32 Filial;
        public Int32 Data;
        public Int32 Hora;
        public Int32 Tipo;
        public Int32 Tela;
        public Int32 Descricao;
        public Int32 Computador;
        public Int32 Identificador;
        public Int32 Versao;
        public Int32 Funcionario;
        public Int32 Funcionario__Ide;
        /// <summary>
        /// PK filters on Ide, not on Id. Id is only read back and is never written by the insert or
        /// update lists.
        /// </summary>
        public Int32 Ide;
        public Int32 Status;
        public Int32 DataAlteracao;
        #endregion

        #region Propriedades

        /// <summary>
        /// Separate record for the joined Funcionario columns. It keeps its own ordinals, which
        /// buildIndexJoin sets and fillJoin consumes.
        /// </summary>
        public FuncionarioCoreDR FuncionarioObjDR = new FuncionarioCoreDR();

        /// <summary>
        /// Key filter on Ide alone, built with the same equalOnlyField helper that allUpdateValues
        /// uses.
        /// </summary>
        public override String PK { get => SqlFilter.equalOnlyField<Int32>(() => Ide); }

        public override string TABLE_NAME { get; } = "Log";
        public override string TABLE_ALIAS { get; } = "Log AS LogCoreDR";


        #endregion

        #region Métodos Públicos

        #region getParameters(obj)

        public override SqlParameter[] getParameters(Log obj)
        {
            // SqlDbType per column: Data and DataAlteracao are DateTime; Identificador,
            // Funcionario__Ide and Ide are UniqueIdentifier; Filial, Funcionario and Status are
            // Int; the rest are VarChar. Id has no parameter, which matches its absence from
            // allInsert and allUpdateValues.
            SqlParameter[] parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Filial), SqlDbType.Int, obj.Filial),
                SqlDbParameter.create(SqlFilter.get(() => Data), SqlDbType.DateTime, obj.Data),
                SqlDbParameter.create(SqlFilter.get(() => Hora), SqlDbType.VarChar, obj.Hora),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.VarChar, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => Tela), SqlDbType.VarChar, obj.Tela),
                SqlDbParameter.create(SqlFilter.get(() => Descricao), SqlDbType.VarChar, obj.Descricao),
                SqlDbParameter.create(SqlFilter.get(() => Computador), SqlDbType.VarChar, obj.Computador),
                SqlDbParameter.create(SqlFilter.get(() => Identificador), SqlDbType.UniqueIdentifier, obj.Identificador),
                SqlDbParameter.create(SqlFilter.get(() => Versao), SqlDbType.VarChar, obj.Versao),
                SqlDbParameter.create(SqlFilter.get(() => Funcionario), SqlDbType.Int, obj.Funcionario),
                SqlDbParameter.create(SqlFilter.get(() => Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Funcionario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao)
            };

            return parameters;
        }

        #endregion

        #region Métodos de Construção de campos

        #region allInsert()

        public override string allInsert()
        {
            // Column list for an INSERT. Its order must match allInsertValues position by
            // position, because the n-th column receives the n-th placeholder. To add a column,
            // add it here, in allInsertValues, in getParameters, in fill, in buildIndex and in
            // allFields.
            return $@"
                    {SqlField.onlyField(() => Filial)},
                    {SqlField.onlyField(() => Data)},
                    {SqlField.onlyField(() => Hora)},
                    {SqlField.onlyField(() => Tipo)},
                    {SqlField.onlyField(() => Tela)},
                    {SqlField.onlyField(() => Descricao)},
                    {SqlField.onlyField(() => Computador)},
                    {SqlField.onlyField(() => Identificador)},
                    {SqlField.onlyField(() => Versao)},
                    {SqlField.onlyField(() => Funcionario)},
                    {SqlField.onlyField(() => Funcionario__Ide)},
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => DataAlteracao)}
                    ";
        }

        #endregion

        #region allInsertValues()

        public override string allInsertValues()
        {
            // Placeholder list built with SqlFilter.get, the same call that names each parameter
            // in getParameters, so placeholders and parameters correspond field by field.
            return $@"
                    {SqlFilter.get(() => Filial)},
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => Hora)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => Tela)},
                    {SqlFilter.get(() => Descricao)},
                    {SqlFilter.get(() => Computador)},
                    {SqlFilter.get(() => Identificador)},
                    {SqlFilter.get(() => Versao)},
                    {SqlFilter.get(() => Funcionario)},
                    {SqlFilter.get(() => Funcionario__Ide)},
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => DataAlteracao)}
                    ";
        }

        #endregion

        #region allUpdateValues()

        public override string allUpdateValues()
        {
            // Assignment list for an UPDATE, with one equalOnlyField entry per column. Ide is
            // among the assigned columns as well as being the PK filter.
            return $@"
                    {SqlFilter.equalOnlyField(() => Filial)},
                    {SqlFilter.equalOnlyField(() => Data)},
                    {SqlFilter.equalOnlyField(() => Hora)},
                    {SqlFilter.equalOnlyField(() => Tipo)},
                    {SqlFilter.equalOnlyField(() => Tela)},
                    {SqlFilter.equalOnlyField(() => Descricao)},
                    {SqlFilter.equalOnlyField(() => Computador)},
                    {SqlFilter.equalOnlyField(() => Identificador)},
                    {SqlFilter.equalOnlyField(() => Versao)},
                    {SqlFilter.equalOnlyField(() => Funcionario)},
                    {SqlFilter.equalOnlyField(() => Funcionario__Ide)},
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)}
                    ";
        }

        #endregion
        
        #region fill()

        public override Log fill(SqlDataReader dr)
        {
            // Reads one row through the ordinals cached by buildIndex. Call it once per row, after
            // buildIndex has run on the same reader.
            Log obj = new Log();
            // Id is read here although neither the insert list nor the update list writes it.
            obj.Id = dr.toInt(Id);
            obj.Filial = dr.toInt(Filial);
            obj.Data = dr.toDateTime(Data);
            obj.Hora = dr.toString(Hora);
            obj.Tipo = dr.toString(Tipo);
            obj.Tela = dr.toString(Tela);
            obj.Descricao = dr.toString(Descricao);
            obj.Computador = dr.toString(Computador);
            obj.Identificador = dr.toGuid(Identificador);
            obj.Versao = dr.toString(Versao);
            obj.Funcionario = dr.toInt(Funcionario);
            obj.Funcionario__Ide = dr.toGuid(Funcionario__Ide);
            obj.Ide = dr.toGuid(Ide);
            obj.Status = dr.toInt(Status);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            return obj;
        }

        #endregion
        

        #region fillJoin()

        public override Log fillJoin(SqlDataReader dr)
        {
            Log obj = fill(dr);

            
// Reads the Funcionario columns from the same reader row into a nested object. This works only if
// buildIndexJoin ran, because plain buildIndex leaves the ordinals of FuncionarioObjDR unset.
obj.FuncionarioObj = FuncionarioObjDR.fill(dr);

            return obj;
        }

        #endregion



        #region buildIndex

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            // Each call stores the returned value into the field named by the lambda. alias is
            // passed through, so pass the same alias here that allFields used to build the select
            // list.
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Filial = SqlFunction.getIndex(() => Filial, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Hora = SqlFunction.getIndex(() => Hora, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Tela = SqlFunction.getIndex(() => Tela, dr, alias);
            Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            Computador = SqlFunction.getIndex(() => Computador, dr, alias);
            Identificador = SqlFunction.getIndex(() => Identificador, dr, alias);
            Versao = SqlFunction.getIndex(() => Versao, dr, alias);
            Funcionario = SqlFunction.getIndex(() => Funcionario, dr, alias);
            Funcionario__Ide = SqlFunction.getIndex(() => Funcionario__Ide, dr, alias);
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
        }

        #endregion

        #region buildIndexJoin

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr,alias);

            
// Called without an alias, so the Funcionario columns are looked up with the default null alias,
// whatever alias the Log columns used.
FuncionarioObjDR.buildIndex(dr);

        }
        #endregion

        #endregion
        
        #region allFields

        public override string allFields(String alias = null)
        {
            // Select list that includes Id, in the same order as buildIndex. When the query
            // qualifies columns with an alias, pass that same alias to buildIndex.
            return $@"
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Filial, alias)},
                {SqlField.get(() => Data, alias)},
                {SqlField.get(() => Hora, alias)},
                {SqlField.get(() => Tipo, alias)},
                {SqlField.get(() => Tela, alias)},
                {SqlField.get(() => Descricao, alias)},
                {SqlField.get(() => Computador, alias)},
                {SqlField.get(() => Identificador, alias)},
                {SqlField.get(() => Versao, alias)},
                {SqlField.get(() => Funcionario, alias)},
                {SqlField.get(() => Funcionario__Ide, alias)},
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => DataAlteracao, alias)}
                ";
        }

        #endregion


        #endregion
    }
}
