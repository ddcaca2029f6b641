/*
 * Maps rows of the LayoutImpressao table to LayoutImpressao entities and builds the SQL fragments
 * and parameters used to read and write them. Each public int field holds the ordinal of one
 * column in the current reader, set by buildIndex, and fill reads typed values at those ordinals,
 * so buildIndex must run on a reader before fill. getParameters, allInsert, allInsertValues and
 * allUpdateValues cover the same ten columns in the same order, while allFields, buildIndex and
 * fill also handle Id. Two columns carry binary image data as byte arrays.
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
    /// Overrides DataRecord&lt;LayoutImpressao&gt;'s table name, key filter, parameter builder,
    /// column lists and row mapping for this table.
    /// </summary>
    public class LayoutImpressaoCoreDR : DataRecord<LayoutImpressao>
    {

        //##### CAMPOS DA TABELA[PK] LayoutImpressao

        #region Campo Ide

        public int Ide;
        #endregion //Campo Ide
        #region Campo Id

        /// <summary>
        /// Ordinal of the Id column, which is selected and read but never included in the insert,
        /// update or parameter lists.
        /// </summary>
        public int Id;
        #endregion //Campo Id
        #region Campo Nome

        public int Nome;
        #endregion //Campo Nome
        #region Campo DataAlteracao

        public int DataAlteracao;
        #endregion //Campo DataAlteracao
        #region Campo Status

        public int Status;
        #endregion //Campo Status
        #region Campo TicketOS

        /// <summary>
        /// Ordinal of a column that getParameters sends as Bit and fill reads with toBool.
        /// </summary>
        public int TicketOS;
        #endregion //Campo TicketOS
        #region Campo OrdenacaoItens

        public int OrdenacaoItens;
        #endregion //Campo OrdenacaoItens
        #region Campo FotoCabecalho

        /// <summary>
        /// Ordinal of a binary column, sent as VarBinary and read with toByteArray; FotoRodape
        /// below is handled the same way.
        /// </summary>
        public int FotoCabecalho;
        #endregion //Campo FotoCabecalho
        #region Campo FotoRodape

        public int FotoRodape;
        #endregion //Campo FotoRodape
        #region Campo Tipo

        public int Tipo;
        #endregion //Campo Tipo
        #region Campo Impressora

        public int Impressora;
        #endregion //Campo Impressora

        public LayoutImpressaoCoreDR()
        {
        }



        public override string TABLE_NAME { get; } = "LayoutImpressao";
        public override string TABLE_ALIAS { get; } = "LayoutImpressao AS LayoutImpressaoCoreDR";

        /// <summary>
        /// The key condition uses Ide alone, in the equalOnlyField form also used by
        /// allUpdateValues.
        /// </summary>
        public override string PK=>SqlFilter.equalOnlyField(() => Ide);

        public override SqlParameter[] getParameters(LayoutImpressao obj)
        {
            // One parameter for each written column: Ide as UniqueIdentifier, Nome and Impressora
            // as VarChar, DataAlteracao as DateTime, TicketOS as Bit, the two image columns as
            // VarBinary, and Status, OrdenacaoItens and Tipo as Int. The value always comes from
            // obj, never from the ordinal held in the field.
            SqlParameter[] parms =
            {
                    SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier,obj.Ide)
                    ,SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar,obj.Nome)
                    ,SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime,obj.DataAlteracao)
                    ,SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int,obj.Status)
                    ,SqlDbParameter.create(SqlFilter.get(() => TicketOS), SqlDbType.Bit,obj.TicketOS)
                    ,SqlDbParameter.create(SqlFilter.get(() => OrdenacaoItens), SqlDbType.Int,obj.OrdenacaoItens)
                    ,SqlDbParameter.create(SqlFilter.get(() => FotoCabecalho), SqlDbType.VarBinary,obj.FotoCabecalho)
                    ,SqlDbParameter.create(SqlFilter.get(() => FotoRodape), SqlDbType.VarBinary,obj.FotoRodape)
                    ,SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.Int,obj.Tipo)
                    ,SqlDbParameter.create(SqlFilter.get(() => Impressora), SqlDbType.VarChar,obj.Impressora)
               };
            return parms;
        }

        public override string allInsert()
        {
            // Column names in the same order as allInsertValues and getParameters; any column
            // added later has to appear in all three and in allUpdateValues so the lists stay
            // aligned.
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Nome)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => TicketOS)},
                    {SqlField.onlyField(() => OrdenacaoItens)},
                    {SqlField.onlyField(() => FotoCabecalho)},
                    {SqlField.onlyField(() => FotoRodape)},
                    {SqlField.onlyField(() => Tipo)},
                    {SqlField.onlyField(() => Impressora)}
                    ";
        }
        public override string allInsertValues()
        {
            // Placeholders built by the same SqlFilter.get call that names the parameters, so each
            // one matches a parameter from getParameters.
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => TicketOS)},
                    {SqlFilter.get(() => OrdenacaoItens)},
                    {SqlFilter.get(() => FotoCabecalho)},
                    {SqlFilter.get(() => FotoRodape)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => Impressora)}
                    ";
        }

        public override string allUpdateValues()
        {
            // Assignments for the same ten columns, Ide included and Id left out.
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Nome)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => TicketOS)},
                    {SqlFilter.equalOnlyField(() => OrdenacaoItens)},
                    {SqlFilter.equalOnlyField(() => FotoCabecalho)},
                    {SqlFilter.equalOnlyField(() => FotoRodape)},
                    {SqlFilter.equalOnlyField(() => Tipo)},
                    {SqlFilter.equalOnlyField(() => Impressora)}
                    ";
        }

        public override LayoutImpressao fill(SqlDataReader dr)
        {
            // Reads each column at the ordinal stored by buildIndex, converting it with the
            // extension for its type.
            LayoutImpressao obj = new LayoutImpressao();

            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Nome = dr.toString(Nome);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            obj.TicketOS = dr.toBool(TicketOS);
            obj.OrdenacaoItens = dr.toInt(OrdenacaoItens);
            // The two image columns come back as byte arrays from toByteArray.
            obj.FotoCabecalho = dr.toByteArray(FotoCabecalho);
            obj.FotoRodape = dr.toByteArray(FotoRodape);
            obj.Tipo = dr.toInt(Tipo);
            obj.Impressora = dr.toString(Impressora);
            return obj;
        }
        public override LayoutImpressao fillJoin(SqlDataReader dr)
        {
            // No joined columns are mapped, so a joined row produces the same object as fill.
            var obj = fill(dr);
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Stores the position of each column in dr, looked up by field and optional alias;
            // fill depends on these values.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            TicketOS = SqlFunction.getIndex(() => TicketOS, dr, alias);
            OrdenacaoItens = SqlFunction.getIndex(() => OrdenacaoItens, dr, alias);
            FotoCabecalho = SqlFunction.getIndex(() => FotoCabecalho, dr, alias);
            FotoRodape = SqlFunction.getIndex(() => FotoRodape, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Impressora = SqlFunction.getIndex(() => Impressora, dr, alias);
        }
        /// <summary>
        /// Joins add no columns here, so buildIndex alone is enough.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => buildIndex(dr, alias);
        

        /// <summary>
        /// Select list of all eleven columns, each optionally qualified by alias, matching the set
        /// buildIndex looks up.
        /// </summary>
        public override string allFields(string alias = null) =>
            $@"
                {SqlField.get(() => Ide,alias)},
                {SqlField.get(() => Id,alias)},
                {SqlField.get(() => Nome,alias)},
                {SqlField.get(() => DataAlteracao,alias)},
                {SqlField.get(() => Status,alias)},
                {SqlField.get(() => TicketOS,alias)},
                {SqlField.get(() => OrdenacaoItens,alias)},
                {SqlField.get(() => FotoCabecalho,alias)},
                {SqlField.get(() => FotoRodape,alias)},
                {SqlField.get(() => Tipo,alias)},
                {SqlField.get(() => Impressora,alias)}
                "
            ;

    }
}
