/*
 * Maps rows of the Configuracao table to entities and builds the SQL fragments and parameters used
 * to write them back. buildIndex stores each column's reader position in the int fields, and fill
 * then reads rows through those positions, so buildIndex must run first on each reader. No joined
 * records exist here, so fillJoin and buildIndexJoin give the same results as fill and buildIndex.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

// ESSE É UM ARQUIVO BASE
// NÃO RECOMENDO FAZER ALTERAÇÕES NELE, POIS ELE SERÁ SOBRESCRITO CASO A TABELA SEJA ALTERADA
// CASO QUEIRA REESCREVER ALGUM MÉTODO, FAÇA NO ARQUIVO ConfiguracaoDR.cs
// POIS ELE SOMENTE É CRIADO SE NÃO EXISTIR, PORTANTO NÃO SERÁ SOBRESCRITO CASO A TABELA SEJA ALTERADA

namespace DALCore.DataRecords
{
    public class ConfiguracaoCoreDR : DataRecord<Configuracao>
    {
        /// <summary>
        /// Reader positions of the columns, set by buildIndex; each is 0 until then, so fill would
        /// pass position 0 for every column.
        /// </summary>
        public int Filial;
        public int Tela;
        public int Config;
        public int Valor;
        public int Data_Alteracao;
        public int Status;

        /// <summary>
        /// Composite key: the Filial, Tela and Config conditions joined by " AND ", so only all
        /// three together pick out a row. For example, one Filial can hold the same Config under
        /// two different Tela values as two separate rows.
        /// </summary>
        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField(() => Filial, null) + " AND " + SqlFilter.equalOnlyField(() => Tela, null) + " AND " + SqlFilter.equalOnlyField(() => Config, null);
            }
        }

        public override string TABLE_NAME
        {
            get;
        } = "Configuracao";
        public override string TABLE_ALIAS
        {
            get;
        } = @"Configuracao AS ConfiguracaoCoreDR";

        /// <summary>
        /// Tela, Config and Valor are sent as VarChar and Data_Alteracao as DateTime, matching
        /// fill's toString and toDateTime reads. Each name comes from the same SqlFilter.get call
        /// that allInsertValues uses for its placeholder, so every placeholder has a parameter
        /// here.
        /// </summary>
        public override SqlParameter[] getParameters(Configuracao obj) {
            SqlParameter[] parameters =
            {
                SqlDbParameter.create(SqlFilter.get(() => Filial, null), SqlDbType.Int, obj.Filial),
                SqlDbParameter.create(SqlFilter.get(() => Tela, null), SqlDbType.VarChar, obj.Tela),
                SqlDbParameter.create(SqlFilter.get(() => Config, null), SqlDbType.VarChar, obj.Config),
                SqlDbParameter.create(SqlFilter.get(() => Valor, null), SqlDbType.VarChar, obj.Valor),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao, null), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status, null), SqlDbType.Int, obj.Status)
            };
            return parameters;
        }

        /// <summary>
        /// Same column order as allInsertValues; a column must be added to both lists at the same
        /// place.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => Filial)},
                    {SqlField.onlyField(() => Tela)},
                    {SqlField.onlyField(() => Config)},
                    {SqlField.onlyField(() => Valor)},
                    {SqlField.onlyField(() => Data_Alteracao)},
                    {SqlField.onlyField(() => Status)}
                    ";
        }

        /// <summary>
        /// Every placeholder listed here must also be produced by getParameters, or its value will
        /// be missing.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Filial, null)},
                    {SqlFilter.get(() => Tela, null)},
                    {SqlFilter.get(() => Config, null)},
                    {SqlFilter.get(() => Valor, null)},
                    {SqlFilter.get(() => Data_Alteracao, null)},
                    {SqlFilter.get(() => Status, null)}
                    ";
        }

        /// <summary>
        /// Assigns every column, including the three key columns, in the same condition format PK
        /// uses.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Filial, null)},
                    {SqlFilter.equalOnlyField(() => Tela, null)},
                    {SqlFilter.equalOnlyField(() => Config, null)},
                    {SqlFilter.equalOnlyField(() => Valor, null)},
                    {SqlFilter.equalOnlyField(() => Data_Alteracao, null)},
                    {SqlFilter.equalOnlyField(() => Status, null)}
                    ";
        }

        /// <summary>
        /// Reads the current row through the positions buildIndex stored. For example, with Valor
        /// found at position 3, obj.Valor comes from dr.toString(3).
        /// </summary>
        public override Configuracao fill(SqlDataReader dr)
        {
            var obj = new Configuracao();
            obj.Filial = dr.toInt(Filial);
            obj.Tela = dr.toString(Tela);
            obj.Config = dr.toString(Config);
            obj.Valor = dr.toString(Valor);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }


        public override Configuracao fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// The alias must be the one allFields was given, so each lookup finds its column.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Filial = SqlFunction.getIndex(() => Filial, dr, alias);
            Tela = SqlFunction.getIndex(() => Tela, dr, alias);
            Config = SqlFunction.getIndex(() => Config, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Selects all six columns under the given alias.
        /// </summary>
        public override String allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Filial, alias)},
                {SqlField.get(() => Tela, alias)},
                {SqlField.get(() => Config, alias)},
                {SqlField.get(() => Valor, alias)},
                {SqlField.get(() => Data_Alteracao, alias)},
                {SqlField.get(() => Status, alias)}
                ";
        }

    }
}
