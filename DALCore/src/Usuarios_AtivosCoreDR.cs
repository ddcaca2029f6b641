/*
 * Maps rows of the Usuarios_Ativos table to Entity.Usuarios_Ativos objects and back, and can also
 * read the related Funcionario from the same joined row. Its int fields are column ordinals that
 * buildIndex sets and fill reads. buildIndexJoin also sets the ordinals of the nested
 * FuncionarioCoreDR, so it must come before fillJoin. getParameters, allInsert, allInsertValues,
 * allUpdateValues and allFields list the eight columns in one order. The ordinals are instance
 * state, so an instance holds the layout of the last reader it indexed.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class Usuarios_AtivosCoreDR : DataRecord<Entity.Usuarios_Ativos>
    {
        /// <summary>
        /// Nested record used only for joined reads. buildIndexJoin sets its ordinals, and fillJoin
        /// then reads them on the same reader.
        /// </summary>
        public FuncionarioCoreDR FuncionarioDR = new FuncionarioCoreDR();
        
        public int Ide;
        /// <summary>
        /// Both Funcionario__Codigo (an int) and Funcionario__Ide (a guid) are stored, and both are
        /// written on insert and update.
        /// </summary>
        public int Funcionario__Codigo;
        public int Funcionario__Ide;
        public int Micro;
        public int MAC;
        public int Data_Login;
        public int Tipo;
        public int Filial__Codigo;
        
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        public override SqlParameter[] getParameters(Entity.Usuarios_Ativos obj)
        {
            // These types must match the entity: Ide and Funcionario__Ide go as uniqueidentifier,
            // Micro and MAC as varchar, Data_Login as datetime, and the rest as int.
            var p = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Funcionario__Codigo), SqlDbType.Int, obj.Funcionario__Codigo),
SqlDbParameter.create(SqlFilter.get(() => Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Funcionario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Micro), SqlDbType.VarChar, obj.Micro),
                SqlDbParameter.create(SqlFilter.get(() => MAC), SqlDbType.VarChar, obj.MAC),
                SqlDbParameter.create(SqlFilter.get(() => Data_Login), SqlDbType.DateTime, obj.Data_Login),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => Filial__Codigo), SqlDbType.Int, obj.Filial__Codigo)
            };
            return p;
        }

        /// <summary>
        /// INSERT column list, kept in the same order as allInsertValues because SQL pairs them by
        /// position. A new column has to be added here, in allInsertValues, in getParameters and in
        /// the other builders.
        /// </summary>
        public override string allInsert() => $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Funcionario__Codigo)},
                    {SqlField.onlyField(() => Funcionario__Ide)},
                    {SqlField.onlyField(() => Micro)},
                    {SqlField.onlyField(() => MAC)},
                    {SqlField.onlyField(() => Data_Login)},
                    {SqlField.onlyField(() => Tipo)},
                    {SqlField.onlyField(() => Filial__Codigo)}
                    ";

        public override string allInsertValues() => $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Funcionario__Codigo)},
                    {SqlFilter.get(() => Funcionario__Ide)},
                    {SqlFilter.get(() => Micro)},
                    {SqlFilter.get(() => MAC)},
                    {SqlFilter.get(() => Data_Login)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => Filial__Codigo)}
                    ";

        /// <summary>
        /// SET-clause text that pairs every column with its parameter, Ide included.
        /// </summary>
        public override string allUpdateValues() => $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Funcionario__Codigo)},
                    {SqlFilter.equalOnlyField(() => Funcionario__Ide)},
                    {SqlFilter.equalOnlyField(() => Micro)},
                    {SqlFilter.equalOnlyField(() => MAC)},
                    {SqlFilter.equalOnlyField(() => Data_Login)},
                    {SqlFilter.equalOnlyField(() => Tipo)},
                    {SqlFilter.equalOnlyField(() => Filial__Codigo)}
                    ";

        /// <summary>
        /// Depends on buildIndex having run on dr. Otherwise every field is 0 and each property
        /// reads the first column.
        /// </summary>
        public override Entity.Usuarios_Ativos fill(SqlDataReader dr)
        {
            var r = new Entity.Usuarios_Ativos();
            r.Ide = dr.toGuid(Ide);
            r.Funcionario__Codigo = dr.toInt(Funcionario__Codigo);
            r.Funcionario__Ide = dr.toGuid(Funcionario__Ide);
            r.Micro = dr.toString(Micro);
            r.MAC = dr.toString(MAC);
            r.Data_Login = dr.toDateTime(Data_Login);
            r.Tipo = dr.toInt(Tipo);
            r.Filial__Codigo = dr.toInt(Filial__Codigo);
            return r;
        }

        /// <summary>
        /// Builds the base entity first, then fills Funcionario from the same row using
        /// FuncionarioDR's ordinals. This works only after buildIndexJoin, not after buildIndex
        /// alone.
        /// </summary>
        public override Entity.Usuarios_Ativos fillJoin(SqlDataReader dr)
        {
            var r = this.fill(dr);
            r.Funcionario = FuncionarioDR.fill(dr);
            return r;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Funcionario__Codigo = SqlFunction.getIndex(() => Funcionario__Codigo, dr, alias);
            Funcionario__Ide = SqlFunction.getIndex(() => Funcionario__Ide, dr, alias);
            Micro = SqlFunction.getIndex(() => Micro, dr, alias);
            MAC = SqlFunction.getIndex(() => MAC, dr, alias);
            Data_Login = SqlFunction.getIndex(() => Data_Login, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
        }

        /// <summary>
        /// Indexes this record's columns under alias, then the Funcionario columns with alias left
        /// at null.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            FuncionarioDR.buildIndex(dr);
        }

        /// <summary>
        /// SELECT list of this table's own columns only. The Funcionario columns that a joined read
        /// needs are not part of it.
        /// </summary>
        public override string allFields(string alias = null) => $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Funcionario__Codigo, alias)},
                {SqlField.get(() => Funcionario__Ide, alias)},
                {SqlField.get(() => Micro, alias)},
                {SqlField.get(() => MAC, alias)},
                {SqlField.get(() => Data_Login, alias)},
                {SqlField.get(() => Tipo, alias)},
                {SqlField.get(() => Filial__Codigo, alias)}
                ";
        public override string TABLE_NAME { get; } = "Usuarios_Ativos";
        /// <summary>
        /// Table name with the class name as its alias, for use in a FROM clause.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Usuarios_Ativos AS Usuarios_AtivosCoreDR";

    }
}
