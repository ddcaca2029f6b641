/*
 * Maps MedicaoItem entities to and from the MedicaoItem table through the DataRecord base. The int
 * fields named after the columns do not hold row values. buildIndex stores in each one a column
 * position taken from a SqlDataReader, and fill then reads every column of the current row at
 * those positions into a new MedicaoItem. On the write side, getParameters builds typed
 * SqlParameters from an entity, and allInsert, allInsertValues and allUpdateValues build
 * comma-separated fragments from the same field names. buildIndex has to run on a reader before
 * fill is used on it.
 */
using System;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data;
using System.Data.SqlClient;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Each instance keeps the column positions of the last reader passed to buildIndex, so one
    /// buildIndex call serves every row of that reader.
    /// </summary>
    public class MedicaoItemCoreDR : DataRecord<MedicaoItem>
    {
        /// <summary>
        /// Column positions, set by buildIndex. Until then each one is 0, so fill would read column
        /// 0 for all thirteen properties.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected by allFields and read by fill. It appears in none of getParameters,
        /// allInsert, allInsertValues or allUpdateValues, so it is never written from the entity.
        /// </summary>
        public int Id;
        public int MovimentoEmprestimo__Ide;
        public int MovimentoProduto__Ide;
        public int Periodo;
        public int DataInicial;
        public int DataFinal;
        public int Qtde;
        public int Dias;
        public int ValorUnitario;
        public int ValorTotal;
        public int DataAlteracao;
        public int Status;
        /// <summary>
        /// Key condition built from Ide alone, in the same equalOnlyField form used for each entry
        /// of allUpdateValues.
        /// </summary>
        public override string PK { get { return SqlFilter.equalOnlyField(() => this.Ide); } }


        /// <summary>
        /// Builds one parameter per written column, twelve in all with Id excluded. The SqlDbType
        /// given to each must agree with the reader call in fill: UniqueIdentifier with toGuid,
        /// VarChar with toString, Decimal with toDecimal, Int with toInt, and DateTime with
        /// toDateTime.
        /// </summary>
        public override SqlParameter[] getParameters(MedicaoItem obj)
        {
            SqlParameter[] parameters = new SqlParameter[]
            { 
                SqlDbParameter.create(SqlFilter.get(() => this.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.MovimentoEmprestimo__Ide), SqlDbType.UniqueIdentifier, obj.MovimentoEmprestimo__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.MovimentoProduto__Ide), SqlDbType.UniqueIdentifier, obj.MovimentoProduto__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Periodo), SqlDbType.VarChar, obj.Periodo),
                SqlDbParameter.create(SqlFilter.get(() => this.DataInicial), SqlDbType.DateTime, obj.DataInicial),
                SqlDbParameter.create(SqlFilter.get(() => this.DataFinal), SqlDbType.DateTime, obj.DataFinal),
                SqlDbParameter.create(SqlFilter.get(() => this.Qtde), SqlDbType.Decimal, obj.Qtde),
                SqlDbParameter.create(SqlFilter.get(() => this.Dias), SqlDbType.Int, obj.Dias),
                SqlDbParameter.create(SqlFilter.get(() => this.ValorUnitario), SqlDbType.Decimal, obj.ValorUnitario),
                SqlDbParameter.create(SqlFilter.get(() => this.ValorTotal), SqlDbType.Decimal, obj.ValorTotal),
                SqlDbParameter.create(SqlFilter.get(() => this.DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => this.Status), SqlDbType.Int, obj.Status) 
                    
            };
            return parameters;
        }

        /// <summary>
        /// Column list for an insert. Its twelve entries must stay in the same order as
        /// allInsertValues, because the two lists are paired by position.
        /// </summary>
        public override string allInsert()
        {
            return
                   $@"
                    {SqlField.onlyField(() => this.Ide)},
                    {SqlField.onlyField(() => this.MovimentoEmprestimo__Ide)},
                    {SqlField.onlyField(() => this.MovimentoProduto__Ide)},
                    {SqlField.onlyField(() => this.Periodo)},
                    {SqlField.onlyField(() => this.DataInicial)},
                    {SqlField.onlyField(() => this.DataFinal)},
                    {SqlField.onlyField(() => this.Qtde)},
                    {SqlField.onlyField(() => this.Dias)},
                    {SqlField.onlyField(() => this.ValorUnitario)},
                    {SqlField.onlyField(() => this.ValorTotal)},
                    {SqlField.onlyField(() => this.DataAlteracao)},
                    {SqlField.onlyField(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Values list paired by position with allInsert. It is built with SqlFilter.get, like the
        /// parameter names in getParameters, so adding a column means adding it to all three.
        /// </summary>
        public override string allInsertValues()
        {
            return
                    $@"
                    {SqlFilter.get(() => this.Ide)},
                    {SqlFilter.get(() => this.MovimentoEmprestimo__Ide)},
                    {SqlFilter.get(() => this.MovimentoProduto__Ide)},
                    {SqlFilter.get(() => this.Periodo)},
                    {SqlFilter.get(() => this.DataInicial)},
                    {SqlFilter.get(() => this.DataFinal)},
                    {SqlFilter.get(() => this.Qtde)},
                    {SqlFilter.get(() => this.Dias)},
                    {SqlFilter.get(() => this.ValorUnitario)},
                    {SqlFilter.get(() => this.ValorTotal)},
                    {SqlFilter.get(() => this.DataAlteracao)},
                    {SqlFilter.get(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Assignment list for an update. It includes Ide together with the eleven other written
        /// columns and leaves Id out.
        /// </summary>
        public override string allUpdateValues()
        {
            return
                    $@"
                    {SqlFilter.equalOnlyField(() => this.Ide)},
                    {SqlFilter.equalOnlyField(() => this.MovimentoEmprestimo__Ide)},
                    {SqlFilter.equalOnlyField(() => this.MovimentoProduto__Ide)},
                    {SqlFilter.equalOnlyField(() => this.Periodo)},
                    {SqlFilter.equalOnlyField(() => this.DataInicial)},
                    {SqlFilter.equalOnlyField(() => this.DataFinal)},
                    {SqlFilter.equalOnlyField(() => this.Qtde)},
                    {SqlFilter.equalOnlyField(() => this.Dias)},
                    {SqlFilter.equalOnlyField(() => this.ValorUnitario)},
                    {SqlFilter.equalOnlyField(() => this.ValorTotal)},
                    {SqlFilter.equalOnlyField(() => this.DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => this.Status)}
                    ";
        }

        /// <summary>
        /// Reads only the row the reader is on and never advances it, so dr must already be
        /// positioned on a row. For example, if buildIndex found Qtde at position 7, obj.Qtde comes
        /// from dr.toDecimal(7).
        /// </summary>
        public override MedicaoItem fill(SqlDataReader dr)
        {
            MedicaoItem obj = new MedicaoItem();
            obj.Ide = dr.toGuid(this.Ide);
            obj.Id = dr.toInt(this.Id);
            obj.MovimentoEmprestimo__Ide = dr.toGuid(this.MovimentoEmprestimo__Ide);
            obj.MovimentoProduto__Ide = dr.toGuid(this.MovimentoProduto__Ide);
            obj.Periodo = dr.toString(this.Periodo);
            obj.DataInicial = dr.toDateTime(this.DataInicial);
            obj.DataFinal = dr.toDateTime(this.DataFinal);
            obj.Qtde = dr.toDecimal(this.Qtde);
            obj.Dias = dr.toInt(this.Dias);
            obj.ValorUnitario = dr.toDecimal(this.ValorUnitario);
            obj.ValorTotal = dr.toDecimal(this.ValorTotal);
            obj.DataAlteracao = dr.toDateTime(this.DataAlteracao);
            obj.Status = dr.toInt(this.Status);
            return obj;
        }

        /// <summary>
        /// No related records are read here, and the result is exactly what fill returns.
        /// </summary>
        public override MedicaoItem fillJoin(SqlDataReader dr)
        {
            MedicaoItem obj = this.fill(dr);
            return obj;
        }
    

        /// <summary>
        /// Looks up each column's position in dr once, so fill can read by position for every row.
        /// alias is forwarded to each getIndex call, just as allFields forwards it to each
        /// SqlField.get.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Ide = SqlFunction.getIndex(() => this.Ide, dr, alias);
            this.Id = SqlFunction.getIndex(() => this.Id, dr, alias);
            this.MovimentoEmprestimo__Ide = SqlFunction.getIndex(() => this.MovimentoEmprestimo__Ide, dr, alias);
            this.MovimentoProduto__Ide = SqlFunction.getIndex(() => this.MovimentoProduto__Ide, dr, alias);
            this.Periodo = SqlFunction.getIndex(() => this.Periodo, dr, alias);
            this.DataInicial = SqlFunction.getIndex(() => this.DataInicial, dr, alias);
            this.DataFinal = SqlFunction.getIndex(() => this.DataFinal, dr, alias);
            this.Qtde = SqlFunction.getIndex(() => this.Qtde, dr, alias);
            this.Dias = SqlFunction.getIndex(() => this.Dias, dr, alias);
            this.ValorUnitario = SqlFunction.getIndex(() => this.ValorUnitario, dr, alias);
            this.ValorTotal = SqlFunction.getIndex(() => this.ValorTotal, dr, alias);
            this.DataAlteracao = SqlFunction.getIndex(() => this.DataAlteracao, dr, alias);
            this.Status = SqlFunction.getIndex(() => this.Status, dr, alias);
        }

        /// <summary>
        /// Gives the same positions as buildIndex. Nothing extra is indexed for joined tables.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
        }
    

        /// <summary>
        /// Select list of all thirteen columns, Id included, with each one passed through
        /// SqlField.get along with the optional alias.
        /// </summary>
        public override string allFields(string alias = null)
        {


            return $@"
                {SqlField.get(() => this.Ide, alias)},
                {SqlField.get(() => this.Id, alias)},
                {SqlField.get(() => this.MovimentoEmprestimo__Ide, alias)},
                {SqlField.get(() => this.MovimentoProduto__Ide, alias)},
                {SqlField.get(() => this.Periodo, alias)},
                {SqlField.get(() => this.DataInicial, alias)},
                {SqlField.get(() => this.DataFinal, alias)},
                {SqlField.get(() => this.Qtde, alias)},
                {SqlField.get(() => this.Dias, alias)},
                {SqlField.get(() => this.ValorUnitario, alias)},
                {SqlField.get(() => this.ValorTotal, alias)},
                {SqlField.get(() => this.DataAlteracao, alias)},
                {SqlField.get(() => this.Status, alias)}
                ";
        }
    

        /// <summary>
        /// Plain table name with no alias.
        /// </summary>
        public override string TABLE_NAME { get; } = "MedicaoItem";

        /// <summary>
        /// Table reference aliased to the class name, for queries that refer to MedicaoItemCoreDR
        /// as the alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "MedicaoItem AS MedicaoItemCoreDR";



        /// <summary>
        /// Created per instance, so each MedicaoItemCoreDR holds its own MovimentoEmprestimoCoreDR
        /// and Movimento_ProdutoCoreDR.
        /// </summary>
        public MovimentoEmprestimoCoreDR MovimentoEmprestimoDR = new MovimentoEmprestimoCoreDR();
        public Movimento_ProdutoCoreDR Movimento_ProdutoDR = new Movimento_ProdutoCoreDR();
        
    }

}
