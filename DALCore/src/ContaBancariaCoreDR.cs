/*
 * Maps the ContaBancaria entity to its table for the DataRecord<ContaBancaria> base: it supplies
 * the SQL column lists, the SqlParameter values and the conversion of a reader row into an object.
 * Each int field holds a reader column position rather than data. buildIndex (or buildIndexJoin)
 * fills those positions from an open SqlDataReader, and fill or fillJoin must be called
 * afterwards, because they read every column by the stored position. The insert column list,
 * insert values list, update list and parameter array are built from the same members in the same
 * order, so a column added to one must be added to all. Joined rows are handled by delegating to a
 * FilialCoreDR and a BancoCoreDR held by the instance.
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
    /// <summary>
    /// Because the column positions live in instance fields, one instance describes one reader
    /// layout at a time, and calling buildIndex for another reader overwrites them.
    /// </summary>
    public class ContaBancariaCoreDR : DataRecord<ContaBancaria>
    {
        public override string TABLE_NAME => "ContaBancaria";
        /// <summary>
        /// Queries that select through this alias refer to its columns as ContaBancariaCoreDR
        /// rather than ContaBancaria.
        /// </summary>
        public override string TABLE_ALIAS => "ContaBancaria AS ContaBancariaCoreDR";

        /// <summary>
        /// Nested records for the joined Filial and Banco rows; each keeps its own column
        /// positions, which buildIndexJoin sets and fillJoin uses.
        /// </summary>
        public FilialCoreDR FilialDR = new FilialCoreDR();
        public BancoCoreDR BancoDR = new BancoCoreDR();

        /// <summary>
        /// Column positions, not values: every field starts at 0 and only holds a real position
        /// after buildIndex has run on the current reader. The lambdas below pass these fields by
        /// expression to SqlField, SqlFilter and SqlFunction.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected by allFields and read by fill, but no insert, update or parameter list
        /// includes it, so writes through this class never set it.
        /// </summary>
        public int Id;
        public int Codigo;
        public int Filial__Codigo;
        public int Nome;
        public int Banco__Codigo;
        public int BancoDigito;
        public int Agencia;
        public int AgenciaDigito;
        public int Conta;
        public int ContaDigito;
        public int Inativo;
        public int Status;
        public int DataAlteracao;
        
        /// <summary>
        /// The key filter is built from Ide, not Id or Codigo, so rows are identified by the GUID
        /// column.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Each parameter's name comes from the same SqlFilter.get call that allInsertValues uses,
        /// which keeps placeholders and parameters paired. The SqlDbType chosen here must agree
        /// with the reader call in fill, for example UniqueIdentifier with toGuid for Ide and Bit
        /// with toBool for Inativo.
        /// </summary>
        public override SqlParameter[] getParameters(ContaBancaria obj) =>
        new SqlParameter[] {
            SqlDbParameter.create(SqlFilter.get(() => Ide)                     , SqlDbType.UniqueIdentifier   , obj.Ide                    )  ,
            SqlDbParameter.create(SqlFilter.get(() => Codigo)                  , SqlDbType.Int                , obj.Codigo                 )  ,
            SqlDbParameter.create(SqlFilter.get(() => Filial__Codigo)          , SqlDbType.Int                , obj.Filial__Codigo         )  ,
            SqlDbParameter.create(SqlFilter.get(() => Nome)                    , SqlDbType.VarChar            , obj.Nome                   )  ,
            SqlDbParameter.create(SqlFilter.get(() => Banco__Codigo)           , SqlDbType.Int                , obj.Banco__Codigo          )  ,
            SqlDbParameter.create(SqlFilter.get(() => BancoDigito)             , SqlDbType.VarChar            , obj.BancoDigito            )  ,
            SqlDbParameter.create(SqlFilter.get(() => Agencia)                 , SqlDbType.VarChar            , obj.Agencia                )  ,
            SqlDbParameter.create(SqlFilter.get(() => AgenciaDigito)           , SqlDbType.VarChar            , obj.AgenciaDigito          )  ,
            SqlDbParameter.create(SqlFilter.get(() => Conta)                   , SqlDbType.VarChar            , obj.Conta                  )  ,
            SqlDbParameter.create(SqlFilter.get(() => ContaDigito)             , SqlDbType.VarChar            , obj.ContaDigito            )  ,
            SqlDbParameter.create(SqlFilter.get(() => Inativo)                 , SqlDbType.Bit                , obj.Inativo                )  ,
            SqlDbParameter.create(SqlFilter.get(() => Status)                  , SqlDbType.Int                , obj.Status                 )  ,
            SqlDbParameter.create(SqlFilter.get(() => DataAlteracao)           , SqlDbType.DateTime           , obj.DataAlteracao          ) 
            
        };

        /// <summary>
        /// Lists the 13 written columns; allInsertValues must keep the same order, because the nth
        /// column receives the nth value.
        /// </summary>
        public override string allInsert() =>
                    $@"
                    {(SqlField.onlyField(()=>Ide                       ))},
                    {(SqlField.onlyField(()=>Codigo                    ))},
                    {(SqlField.onlyField(()=>Filial__Codigo            ))},
                    {(SqlField.onlyField(()=>Nome                      ))},
                    {(SqlField.onlyField(()=>Banco__Codigo             ))},
                    {(SqlField.onlyField(()=>BancoDigito               ))},
                    {(SqlField.onlyField(()=>Agencia                   ))},
                    {(SqlField.onlyField(()=>AgenciaDigito             ))},
                    {(SqlField.onlyField(()=>Conta                     ))},
                    {(SqlField.onlyField(()=>ContaDigito               ))},
                    {(SqlField.onlyField(()=>Inativo                   ))},
                    {(SqlField.onlyField(()=>Status                    ))},
                    {(SqlField.onlyField(()=>DataAlteracao             ))}
                    ";

        public override string allInsertValues() =>
                    $@"
                    {(SqlFilter.get(()=>Ide                          ))},
                    {(SqlFilter.get(()=>Codigo                       ))},
                    {(SqlFilter.get(()=>Filial__Codigo               ))},
                    {(SqlFilter.get(()=>Nome                         ))},
                    {(SqlFilter.get(()=>Banco__Codigo                ))},
                    {(SqlFilter.get(()=>BancoDigito                  ))},
                    {(SqlFilter.get(()=>Agencia                      ))},
                    {(SqlFilter.get(()=>AgenciaDigito                ))},
                    {(SqlFilter.get(()=>Conta                        ))},
                    {(SqlFilter.get(()=>ContaDigito                  ))},
                    {(SqlFilter.get(()=>Inativo                      ))},
                    {(SqlFilter.get(()=>Status                       ))},
                    {(SqlFilter.get(()=>DataAlteracao                ))}
                    ";
        

        /// <summary>
        /// Assigns every written column from its parameter, including the key column Ide itself; Id
        /// is left out here, as it is in the insert lists.
        /// </summary>
        public override string allUpdateValues() =>
            $@"
                    {(SqlFilter.equalOnlyField(()=>Ide                          ))},
                    {(SqlFilter.equalOnlyField(()=>Codigo                       ))},
                    {(SqlFilter.equalOnlyField(()=>Filial__Codigo               ))},
                    {(SqlFilter.equalOnlyField(()=>Nome                         ))},
                    {(SqlFilter.equalOnlyField(()=>Banco__Codigo                ))},
                    {(SqlFilter.equalOnlyField(()=>BancoDigito                  ))},
                    {(SqlFilter.equalOnlyField(()=>Agencia                      ))},
                    {(SqlFilter.equalOnlyField(()=>AgenciaDigito                ))},
                    {(SqlFilter.equalOnlyField(()=>Conta                        ))},
                    {(SqlFilter.equalOnlyField(()=>ContaDigito                  ))},
                    {(SqlFilter.equalOnlyField(()=>Inativo                      ))},
                    {(SqlFilter.equalOnlyField(()=>Status                       ))},
                    {(SqlFilter.equalOnlyField(()=>DataAlteracao                ))}
                    ";
        
        /// <summary>
        /// Reads the current row by the positions stored by buildIndex. If buildIndex has not run,
        /// every position is still 0 and each reader call receives position 0.
        /// </summary>
        public override ContaBancaria fill(SqlDataReader dr) => new ContaBancaria {
            Ide                         = dr.toGuid(Ide)                      ,
            Id                          = dr.toInt(Id)                      ,
            Codigo                      = dr.toInt(Codigo)                      ,
            Filial__Codigo              = dr.toInt(Filial__Codigo)              ,
            Nome                        = dr.toString(Nome)                        ,
            Banco__Codigo               = dr.toInt(Banco__Codigo)               ,
            BancoDigito                 = dr.toString(BancoDigito)                 ,
            Agencia                     = dr.toString(Agencia)                     ,
            AgenciaDigito               = dr.toString(AgenciaDigito)               ,
            Conta                       = dr.toString(Conta)                       ,
            ContaDigito                 = dr.toString(ContaDigito)                 ,
            Inativo                     = dr.toBool(Inativo)                     ,
            Status                      = dr.toInt(Status)                      ,
            DataAlteracao               = dr.toDateTime(DataAlteracao)               
        };

        /// <summary>
        /// The main, Filial and Banco objects are all filled from the same reader row, so the query
        /// must select the three column sets together and buildIndexJoin must have run first.
        /// </summary>
        public override ContaBancaria fillJoin(SqlDataReader dr) {
            var model = fill(dr);
            model.Filial                      = FilialDR.fill(dr);
            model.Banco                       = BancoDR.fill(dr);

            return model;
        }

        /// <summary>
        /// Resolves all 14 columns, including Id, against the reader, passing the same alias for
        /// each; the results replace any positions from an earlier reader.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null) {
            Ide                         = SqlFunction.getIndex(() => Ide                         , dr, alias);
            Id                          = SqlFunction.getIndex(() => Id                          , dr, alias);
            Codigo                      = SqlFunction.getIndex(() => Codigo                      , dr, alias);
            Filial__Codigo              = SqlFunction.getIndex(() => Filial__Codigo              , dr, alias);
            Nome                        = SqlFunction.getIndex(() => Nome                        , dr, alias);
            Banco__Codigo               = SqlFunction.getIndex(() => Banco__Codigo               , dr, alias);
            BancoDigito                 = SqlFunction.getIndex(() => BancoDigito                 , dr, alias);
            Agencia                     = SqlFunction.getIndex(() => Agencia                     , dr, alias);
            AgenciaDigito               = SqlFunction.getIndex(() => AgenciaDigito               , dr, alias);
            Conta                       = SqlFunction.getIndex(() => Conta                       , dr, alias);
            ContaDigito                 = SqlFunction.getIndex(() => ContaDigito                 , dr, alias);
            Inativo                     = SqlFunction.getIndex(() => Inativo                     , dr, alias);
            Status                      = SqlFunction.getIndex(() => Status                      , dr, alias);
            DataAlteracao               = SqlFunction.getIndex(() => DataAlteracao               , dr, alias);
        }

        /// <summary>
        /// Only the main columns receive alias; FilialDR and BancoDR are indexed without one, so
        /// their columns are looked up with buildIndex's default.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
            buildIndex(dr, alias);
            FilialDR.buildIndex(dr);
            BancoDR.buildIndex(dr);
        }

        /// <summary>
        /// Select list of the same 14 columns that buildIndex looks up, each passed with alias, so
        /// a query built from it supplies every column that fill reads.
        /// </summary>
        public override string allFields(string alias = null) => $@"
                {SqlField.get(()=>Ide                               , alias)},
                {SqlField.get(()=>Id                                , alias)},
                {SqlField.get(()=>Codigo                            , alias)},
                {SqlField.get(()=>Filial__Codigo                    , alias)},
                {SqlField.get(()=>Nome                              , alias)},
                {SqlField.get(()=>Banco__Codigo                     , alias)},
                {SqlField.get(()=>BancoDigito                       , alias)},
                {SqlField.get(()=>Agencia                           , alias)},
                {SqlField.get(()=>AgenciaDigito                     , alias)},
                {SqlField.get(()=>Conta                             , alias)},
                {SqlField.get(()=>ContaDigito                       , alias)},
                {SqlField.get(()=>Inativo                           , alias)},
                {SqlField.get(()=>Status                            , alias)},
                {SqlField.get(()=>DataAlteracao                     , alias)}
                ";
    }
}
