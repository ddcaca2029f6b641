/*
 * Maps rows of the Jazigo table to Jazigo entities and builds the SQL fragments and parameters
 * used to read and write them. Each public int field stands for one column and, once buildIndex
 * has run on a reader, holds that column's ordinal in it; fill then reads typed values at those
 * ordinals. buildIndex (or buildIndexJoin) must therefore run on a reader before fill, since until
 * then every field is 0 and each read would hit the first column. The insert column list, the
 * insert value list, the update list and getParameters cover the same ten columns in the same
 * order, and Id is only read, never written.
 */
using System;
using System.Data.SqlClient;
using Entity;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Overrides DataRecord&lt;Jazigo&gt;'s table name, key filter, parameter builder, column lists
    /// and row mapping for this one table.
    /// </summary>
    public class JazigoCoreDR : DataRecord<Jazigo>
    {

        //##### CAMPOS DA TABELA[PK] Jazigo

        #region Campo Ide

        public int Ide;
        #endregion //Campo Ide
        #region Campo Id

        /// <summary>
        /// Ordinal of the Id column, which is selected by allFields and read by fill but left out
        /// of every insert, update and parameter list, so this record never sets it.
        /// </summary>
        public int Id;
        #endregion //Campo Id
        #region Campo Codigo

        public int Codigo;
        #endregion //Campo Codigo
        #region Campo Data_Construcao

        /// <summary>
        /// Like every field here this is an int ordinal even though the column holds a date; the
        /// DateTime type appears only in getParameters and fill.
        /// </summary>
        public int Data_Construcao;
        #endregion //Campo Data_Construcao
        #region Campo Data_Alteracao

        public int Data_Alteracao;
        #endregion //Campo Data_Alteracao
        #region Campo Valor

        public int Valor;
        #endregion //Campo Valor
        #region Campo Ocupantes

        public int Ocupantes;
        #endregion //Campo Ocupantes
        #region Campo Construcao_Concluida

        public int Construcao_Concluida;
        #endregion //Campo Construcao_Concluida
        #region Campo Liberado_Para_Venda

        public int Liberado_Para_Venda;
        #endregion //Campo Liberado_Para_Venda
        #region Campo Status

        public int Status;
        #endregion //Campo Status
        #region Campo Jardim__Ide

        public int Jardim__Ide;
        #endregion //Campo Jardim__Ide

        public JazigoCoreDR()
        {
        }



        public override string TABLE_NAME { get; } = "Jazigo";
        /// <summary>
        /// Names the table with the class name as its alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Jazigo AS JazigoCoreDR";

        public override string PK
        {
            // The key condition uses Ide alone, in the same equalOnlyField form as each entry of
            // allUpdateValues.
            get { return SqlFilter.equalOnlyField(() => Ide); }
        }

        public override SqlParameter[] getParameters(Jazigo obj)
        {
            // One parameter for each written column, with its SQL type: GUIDs as UniqueIdentifier,
            // Codigo as VarChar, dates as DateTime, Valor as Decimal, the two flags as Bit, and
            // Ocupantes and Status as Int. The lambda passes the field to the helper rather than
            // the ordinal stored in it, and obj supplies the value sent.
            SqlParameter[] parms =
            {
                    SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier,obj.Ide)
                    ,SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.VarChar,obj.Codigo)
                    ,SqlDbParameter.create(SqlFilter.get(() => Data_Construcao), SqlDbType.DateTime,obj.Data_Construcao)
                    ,SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime,obj.Data_Alteracao)
                    ,SqlDbParameter.create(SqlFilter.get(() => Valor), SqlDbType.Decimal,obj.Valor)
                    ,SqlDbParameter.create(SqlFilter.get(() => Ocupantes), SqlDbType.Int,obj.Ocupantes)
                    ,SqlDbParameter.create(SqlFilter.get(() => Construcao_Concluida), SqlDbType.Bit,obj.Construcao_Concluida)
                    ,SqlDbParameter.create(SqlFilter.get(() => Liberado_Para_Venda), SqlDbType.Bit,obj.Liberado_Para_Venda)
                    ,SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int,obj.Status)
                    ,SqlDbParameter.create(SqlFilter.get(() => Jardim__Ide), SqlDbType.UniqueIdentifier,obj.Jardim__Ide)
               };
            return parms;
        }

        public override string allInsert()
        {
            // Ten column names, in the same order as allInsertValues and getParameters; a new
            // column has to be added to all three and to allUpdateValues, or the lists no longer
            // line up by position.
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Codigo)},
                    {SqlField.onlyField(() => Data_Construcao)},
                    {SqlField.onlyField(() => Data_Alteracao)},
                    {SqlField.onlyField(() => Valor)},
                    {SqlField.onlyField(() => Ocupantes)},
                    {SqlField.onlyField(() => Construcao_Concluida)},
                    {SqlField.onlyField(() => Liberado_Para_Venda)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => Jardim__Ide)}
                    ";
        }
        public override string allInsertValues()
        {
            // Placeholders built by the same SqlFilter.get call that names the parameters in
            // getParameters, so each placeholder matches one parameter.
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Data_Construcao)},
                    {SqlFilter.get(() => Data_Alteracao)},
                    {SqlFilter.get(() => Valor)},
                    {SqlFilter.get(() => Ocupantes)},
                    {SqlFilter.get(() => Construcao_Concluida)},
                    {SqlFilter.get(() => Liberado_Para_Venda)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => Jardim__Ide)}
                    ";
        }

        public override string allUpdateValues()
        {
            // Assignment entries for all ten written columns, Ide included, with Id left out as in
            // the insert lists.
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Codigo)},
                    {SqlFilter.equalOnlyField(() => Data_Construcao)},
                    {SqlFilter.equalOnlyField(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField(() => Valor)},
                    {SqlFilter.equalOnlyField(() => Ocupantes)},
                    {SqlFilter.equalOnlyField(() => Construcao_Concluida)},
                    {SqlFilter.equalOnlyField(() => Liberado_Para_Venda)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => Jardim__Ide)}
                    ";
        }

        public override Jazigo fill(SqlDataReader dr)
        {
            // Each column is read at the ordinal buildIndex stored and converted by the extension
            // for its type: toGuid, toInt, toString, toDateTime, toDecimal or toBool.
            Jazigo obj = new Jazigo();

            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toString(Codigo);
            obj.Data_Construcao = dr.toDateTime(Data_Construcao);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Valor = dr.toDecimal(Valor);
            obj.Ocupantes = dr.toInt(Ocupantes);
            obj.Construcao_Concluida = dr.toBool(Construcao_Concluida);
            obj.Liberado_Para_Venda = dr.toBool(Liberado_Para_Venda);
            obj.Status = dr.toInt(Status);
            obj.Jardim__Ide = dr.toGuid(Jardim__Ide);
            return obj;
        }
        public override Jazigo fillJoin(SqlDataReader dr)
        {
            // No joined columns are mapped, so a joined row yields the same object as fill.
            var obj = fill(dr);
            
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Records where each column sits in dr, looked up by field and optional alias; these
            // are the ordinals fill later reads.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Data_Construcao = SqlFunction.getIndex(() => Data_Construcao, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Ocupantes = SqlFunction.getIndex(() => Ocupantes, dr, alias);
            Construcao_Concluida = SqlFunction.getIndex(() => Construcao_Concluida, dr, alias);
            Liberado_Para_Venda = SqlFunction.getIndex(() => Liberado_Para_Venda, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Jardim__Ide = SqlFunction.getIndex(() => Jardim__Ide, dr, alias);
        }
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Joins add no columns of their own here, so the plain index build covers them.
            buildIndex(dr, alias);
        }


        public override string allFields(string alias = null)
        {
            // Select list of all eleven columns, Id included, each optionally qualified by alias;
            // buildIndex looks up exactly this set.
            return $@"
                {SqlField.get(() => Ide,alias)},
                {SqlField.get(() => Id,alias)},
                {SqlField.get(() => Codigo,alias)},
                {SqlField.get(() => Data_Construcao,alias)},
                {SqlField.get(() => Data_Alteracao,alias)},
                {SqlField.get(() => Valor,alias)},
                {SqlField.get(() => Ocupantes,alias)},
                {SqlField.get(() => Construcao_Concluida,alias)},
                {SqlField.get(() => Liberado_Para_Venda,alias)},
                {SqlField.get(() => Status,alias)},
                {SqlField.get(() => Jardim__Ide,alias)}
                ";
        }

    }
}
