/*
 * Maps the Cor entity to its table in the same way as ContaBancariaCoreDR: column lists,
 * SqlParameter values and row conversion, all built from four members. The int fields hold reader
 * column positions that buildIndex sets and fill then reads by, so buildIndex must run on a reader
 * before fill is called on its rows. Cor has no related records, so the join variants simply fall
 * back to the plain ones.
 */
using Entity;
using Util;
using Util.Extensions;
using DALCore;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;
using System.Data;
using System.Data.SqlClient;

namespace DALCore.DataRecords
{
    public class CorCoreDR : DataRecord<Cor>
    {
        public override string TABLE_NAME => "Cor";
        public override string TABLE_ALIAS => "Cor AS CorCoreDR";

        
        public int Codigo;
        public int Nome;
        public int DataAlteracao;
        public int Status;
        
        /// <summary>
        /// Rows are keyed by Codigo. Unlike ContaBancariaCoreDR there is no separate GUID column,
        /// and Codigo is also included in the insert and update lists, so the caller supplies it on
        /// insert.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Codigo);

        /// <summary>
        /// Parameter names come from the same SqlFilter.get calls as allInsertValues, and the types
        /// match the reader calls in fill: Int with toInt, VarChar with toString, DateTime with
        /// toDateTime.
        /// </summary>
        public override SqlParameter[] getParameters(Cor obj) =>
        new SqlParameter[] {
            SqlDbParameter.create(SqlFilter.get(() => Codigo)                  , SqlDbType.Int                , obj.Codigo                 )  ,
            SqlDbParameter.create(SqlFilter.get(() => Nome)                    , SqlDbType.VarChar            , obj.Nome                   )  ,
            SqlDbParameter.create(SqlFilter.get(() => DataAlteracao)           , SqlDbType.DateTime           , obj.DataAlteracao          )  ,
            SqlDbParameter.create(SqlFilter.get(() => Status)                  , SqlDbType.Int                , obj.Status                 ) 
            
        };

        /// <summary>
        /// Column order here must match allInsertValues, because the nth listed column takes the
        /// nth value.
        /// </summary>
        public override string allInsert() =>
                    $@"
                    {(SqlField.onlyField(()=>Codigo                    ))},
                    {(SqlField.onlyField(()=>Nome                      ))},
                    {(SqlField.onlyField(()=>DataAlteracao             ))},
                    {(SqlField.onlyField(()=>Status                    ))}
                    ";

        public override string allInsertValues() =>
                    $@"
                    {(SqlFilter.get(()=>Codigo                       ))},
                    {(SqlFilter.get(()=>Nome                         ))},
                    {(SqlFilter.get(()=>DataAlteracao                ))},
                    {(SqlFilter.get(()=>Status                       ))}
                    ";
        

        public override string allUpdateValues() =>
            $@"
                    {(SqlFilter.equalOnlyField(()=>Codigo                       ))},
                    {(SqlFilter.equalOnlyField(()=>Nome                         ))},
                    {(SqlFilter.equalOnlyField(()=>DataAlteracao                ))},
                    {(SqlFilter.equalOnlyField(()=>Status                       ))}
                    ";
        
        /// <summary>
        /// Reads by the positions set in buildIndex; before buildIndex runs, all four are 0.
        /// </summary>
        public override Cor fill(SqlDataReader dr) => new Cor {
            Codigo                      = dr.toInt(Codigo)                      ,
            Nome                        = dr.toString(Nome)                        ,
            DataAlteracao               = dr.toDateTime(DataAlteracao)               ,
            Status                      = dr.toInt(Status)                      
        };

        /// <summary>
        /// There are no joined records, so this returns exactly what fill returns; buildIndexJoin
        /// likewise only calls buildIndex.
        /// </summary>
        public override Cor fillJoin(SqlDataReader dr) {
            var model = fill(dr);

            return model;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null) {
            Codigo                      = SqlFunction.getIndex(() => Codigo                      , dr, alias);
            Nome                        = SqlFunction.getIndex(() => Nome                        , dr, alias);
            DataAlteracao               = SqlFunction.getIndex(() => DataAlteracao               , dr, alias);
            Status                      = SqlFunction.getIndex(() => Status                      , dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Selects the same four columns that buildIndex looks up, each with the given alias.
        /// </summary>
        public override string allFields(string alias = null) => $@"
                {SqlField.get(()=>Codigo                            , alias)},
                {SqlField.get(()=>Nome                              , alias)},
                {SqlField.get(()=>DataAlteracao                     , alias)},
                {SqlField.get(()=>Status                            , alias)}
                ";
    }
}
