/*
 * Maps rows of the Financeiro_Caixa_Link table to Financeiro_Caixa_Link entities and produces the
 * SQL fragments and parameters used to write them. buildIndex first resolves each column's ordinal
 * in a SqlDataReader and stores it in the matching int field. fill then reads one row through
 * those stored ordinals. The insert, update and parameter members name the same five columns, Ide,
 * Ide_Filho, Ide_Pai, DataAlteracao and Status. Id is only read, never written.
 */
using DALCore.Databases;
using Entity;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using static Util.Extensions.SqlDataReaderExtension;

namespace DALCore.DataRecords
{
    public class Financeiro_Caixa_LinkCoreDR : DataRecord<Financeiro_Caixa_Link>
    {

        /// <summary>
        /// Each int field holds a column ordinal set by buildIndex, not a row value. The lambdas
        /// such as () =&gt; Ide name the field itself, so the same member also identifies its
        /// column to the Sql helpers.
        /// </summary>
        public int Ide;
        public int Ide_Filho;
        public int Ide_Pai;
        public int Id;
        public int DataAlteracao;
        public int Status;
        public override string TABLE_NAME { get; } = "Financeiro_Caixa_Link";
        public override string TABLE_ALIAS { get; } = "Financeiro_Caixa_Link AS Financeiro_Caixa_LinkCoreDR";
        /// <summary>
        /// The key filter is built on Ide with the same SqlFilter.equalOnlyField helper that
        /// produces each update assignment.
        /// </summary>
        public override string PK { get => SqlFilter.equalOnlyField(() => Ide); }

        public override SqlParameter[] getParameters( Financeiro_Caixa_Link obj )
        {
            // Parameter names come from SqlFilter.get, the helper that also writes the
            // placeholders in allInsertValues. The three Ide columns are sent as UniqueIdentifier,
            // DataAlteracao as DateTime and Status as Int. Id has no parameter.
            SqlParameter[] p = {
                SqlDbParameter.create( SqlFilter.get( () => Ide ), System.Data.SqlDbType.UniqueIdentifier, obj.Ide ),                                
                SqlDbParameter.create( SqlFilter.get( () => Ide_Filho ), System.Data.SqlDbType.UniqueIdentifier, obj.Ide_Filho ),                                
                SqlDbParameter.create( SqlFilter.get( () => Ide_Pai ), System.Data.SqlDbType.UniqueIdentifier, obj.Ide_Pai ),                                
                SqlDbParameter.create( SqlFilter.get( () => DataAlteracao ), System.Data.SqlDbType.DateTime, obj.DataAlteracao ),                                
                SqlDbParameter.create( SqlFilter.get( () => Status ), System.Data.SqlDbType.Int, obj.Status )                                
            };
            return p;
        }
        /// <summary>
        /// The column list must stay in the same order and count as allInsertValues, because each
        /// column lines up with its placeholder by position.
        /// </summary>
        public override string allInsert()
        => $@"
                    {SqlField.onlyField(()=>Ide)},
                    {SqlField.onlyField(()=>Ide_Filho)},
                    {SqlField.onlyField(()=>Ide_Pai)},
                    {SqlField.onlyField(()=>DataAlteracao)},
                    {SqlField.onlyField(()=>Status)}
                    ";
        public override string allInsertValues()
        => $@"
                    {SqlFilter.get(()=>Ide )},
                    {SqlFilter.get(()=>Ide_Filho )},
                    {SqlFilter.get(()=>Ide_Pai )},
                    {SqlFilter.get(()=>DataAlteracao )},
                    {SqlFilter.get(()=>Status )}
                    ";
        /// <summary>
        /// Ide is assigned along with the other four columns, so an update also writes the key
        /// column.
        /// </summary>
        public override string allUpdateValues()
        => $@"
                    {SqlFilter.equalOnlyField(()=>Ide)},
                    {SqlFilter.equalOnlyField(()=>Ide_Filho)},
                    {SqlFilter.equalOnlyField(()=>Ide_Pai)},
                    {SqlFilter.equalOnlyField(()=>DataAlteracao)},
                    {SqlFilter.equalOnlyField(()=>Status)}
                    ";
        /// <summary>
        /// This relies on buildIndex having run on a reader with the same columns and alias.
        /// Otherwise every field is still 0 and each value is read from the first column.
        /// </summary>
        public override Financeiro_Caixa_Link fill( SqlDataReader dr )
        {
            Financeiro_Caixa_Link obj = new Financeiro_Caixa_Link();
            obj.Ide = dr.toGuid(this.Ide);
            obj.Ide_Filho = dr.toGuid(this.Ide_Filho);
            obj.Ide_Pai = dr.toGuid(this.Ide_Pai);
            obj.Id = dr.toInt(this.Id);
            obj.DataAlteracao = dr.toDateTime(this.DataAlteracao);
            obj.Status = dr.toInt(this.Status);
            return obj;
        }
        /// <summary>
        /// There are no joined entities, so a join row is read exactly like a plain row.
        /// </summary>
        public override Financeiro_Caixa_Link fillJoin( SqlDataReader dr )
        {
            Financeiro_Caixa_Link obj = fill( dr );
            return obj;
        }
        /// <summary>
        /// The alias is passed to SqlFunction.getIndex for each column. Calling this again with
        /// another reader or alias overwrites the ordinals that fill uses.
        /// </summary>
        public override void buildIndex( SqlDataReader dr, string alias = null )
        {
            Ide = SqlFunction.getIndex( () => Ide, dr, alias );
            Ide_Filho = SqlFunction.getIndex( () => Ide_Filho, dr, alias );
            Ide_Pai = SqlFunction.getIndex( () => Ide_Pai, dr, alias );
            Id = SqlFunction.getIndex( () => Id, dr, alias );
            DataAlteracao = SqlFunction.getIndex( () => DataAlteracao, dr, alias );
            Status = SqlFunction.getIndex( () => Status, dr, alias );
        }
        public override void buildIndexJoin( SqlDataReader dr, string alias = null )
        {
            buildIndex( dr, alias );
        }
        /// <summary>
        /// Unlike the insert and update lists, this select list includes Id, so fill can read it.
        /// </summary>
        public override string allFields( string alias = null )
        => $@"
                {SqlField.get(()=>Ide, alias )},
                {SqlField.get(()=>Ide_Filho, alias )},
                {SqlField.get(()=>Ide_Pai, alias )},
                {SqlField.get(()=>Id, alias )},
                {SqlField.get(()=>DataAlteracao, alias )},
                {SqlField.get(()=>Status, alias )}
                ";
    }

}
