/*
 * Maps budget rows between SQL Server and Entity.Budget objects by building column lists,
 * parameters and row readers for one table. Its int fields hold column positions. buildIndex or
 * buildIndexJoin stores them from a reader, and fill or fillJoin then reads rows through them, so
 * indexing must come first for each reader. Inserts, updates and parameters cover seven columns,
 * while Id is only selected and read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DALCore.DataRecords
{
    public class BudgetCoreDR : Databases.DataRecord<Entity.Budget>
    {

        /// <summary>
        /// Key filter built from Ide alone, in the same equality form allUpdateValues uses for each
        /// column.
        /// </summary>
        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField<int>(() => Ide);
            }
        }

        /// <summary>
        /// One parameter per written column, named by the helper allInsertValues uses so the names
        /// line up. Id gets none, and Ide is sent as UniqueIdentifier to match fill reading it with
        /// toGuid.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.Budget obj)
        {
            SqlParameter[] parameters = new SqlParameter[]{                
                 SqlDbParameter.create(SqlFilter.get<int>(() => Ide),SqlDbType.UniqueIdentifier, obj.Ide),
 SqlDbParameter.create(SqlFilter.get<int>(() => PlanoConta__Codigo),SqlDbType.Int, obj.PlanoConta__Codigo),
 SqlDbParameter.create(SqlFilter.get<int>(() => MesBase),SqlDbType.DateTime, obj.MesBase),
 SqlDbParameter.create(SqlFilter.get<int>(() => ValorBase),SqlDbType.Decimal, obj.ValorBase),
 SqlDbParameter.create(SqlFilter.get<int>(() => Nota),SqlDbType.VarChar, obj.Nota),
 SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao),SqlDbType.DateTime, obj.DataAlteracao),
 SqlDbParameter.create(SqlFilter.get<int>(() => Status),SqlDbType.Int, obj.Status)
            };
            return parameters;
        }        

        /// <summary>
        /// Column order here must stay in step with allInsertValues so each value lands in its
        /// column.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField<int>(() => Ide) + @",
                    " + SqlField.onlyField<int>(() => PlanoConta__Codigo) + @",
                    " + SqlField.onlyField<int>(() => MesBase) + @",
                    " + SqlField.onlyField<int>(() => ValorBase) + @",
                    " + SqlField.onlyField<int>(() => Nota) + @",
                    " + SqlField.onlyField<int>(() => DataAlteracao) + @",
                    " + SqlField.onlyField<int>(() => Status) + @"
                    ";            
        }

        public override string allInsertValues()
        {           
            return @"
                    " + SqlFilter.get<int>(() => Ide) + @",
                    " + SqlFilter.get<int>(() => PlanoConta__Codigo) + @",
                    " + SqlFilter.get<int>(() => MesBase) + @",
                    " + SqlFilter.get<int>(() => ValorBase) + @",
                    " + SqlFilter.get<int>(() => Nota) + @",
                    " + SqlFilter.get<int>(() => DataAlteracao) + @",
                    " + SqlFilter.get<int>(() => Status) + @"
                    ";            
        }

        /// <summary>
        /// Update list for the seven written columns, Ide included, with Id left out as in inserts.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField<int>(() => Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => PlanoConta__Codigo) + @",
                    " + SqlFilter.equalOnlyField<int>(() => MesBase) + @",
                    " + SqlFilter.equalOnlyField<int>(() => ValorBase) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Nota) + @",
                    " + SqlFilter.equalOnlyField<int>(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Status) + @"
                    ";            
        }

        /// <summary>
        /// Reads the current row through the positions stored by buildIndex, so that call must
        /// already have run on this reader. PlanoConta is left unset.
        /// </summary>
        public override Entity.Budget fill(SqlDataReader dr)
        {
            Entity.Budget obj = new Entity.Budget();            
            obj.Ide = dr.toGuid(Ide);
obj.Id = dr.toInt(Id);
obj.PlanoConta__Codigo = dr.toInt(PlanoConta__Codigo);
obj.MesBase = dr.toDateTime(MesBase);
obj.ValorBase = dr.toDecimal(ValorBase);
obj.Nota = dr.toString(Nota);
obj.DataAlteracao = dr.toDateTime(DataAlteracao);
obj.Status = dr.toInt(Status);
            
            return obj;
        }

        /// <summary>
        /// Fills the budget and then its PlanoConta from the same current row. This relies on
        /// buildIndexJoin having indexed both record types.
        /// </summary>
        public override Entity.Budget fillJoin(SqlDataReader dr)
        {
            Entity.Budget obj = fill(dr);
            obj.PlanoConta = PlanoContaDR.fill(dr);
            
            return obj;
        }

        /// <summary>
        /// Replaces every stored position with the one getIndex finds in dr, qualified by alias
        /// when one is given.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {            
Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
PlanoConta__Codigo = SqlFunction.getIndex<int>(() => PlanoConta__Codigo, dr, alias);
MesBase = SqlFunction.getIndex<int>(() => MesBase, dr, alias);
ValorBase = SqlFunction.getIndex<int>(() => ValorBase, dr, alias);
Nota = SqlFunction.getIndex<int>(() => Nota, dr, alias);
DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
Status = SqlFunction.getIndex<int>(() => Status, dr, alias);            
        }

        /// <summary>
        /// The alias applies only to budget columns. The joined PlanoConta columns are always
        /// located with a null alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {                                    
            buildIndex(dr, alias);            
            PlanoContaDR.buildIndex(dr,null);            
        }

        /// <summary>
        /// Selects all eight columns, Id included, so a query built with an alias can then be
        /// indexed by buildIndex using that same alias.
        /// </summary>
        public override string allFields(string alias = null)
        {       
            return @"
                " + SqlField.get<int>(()=> Ide,alias) + @",
                " + SqlField.get<int>(()=> Id,alias) + @",
                " + SqlField.get<int>(()=> PlanoConta__Codigo,alias) + @",
                " + SqlField.get<int>(()=> MesBase,alias) + @",
                " + SqlField.get<int>(()=> ValorBase,alias) + @",
                " + SqlField.get<int>(()=> Nota,alias) + @",
                " + SqlField.get<int>(()=> DataAlteracao,alias) + @",
                " + SqlField.get<int>(()=> Status,alias) + @"
                ";
        }

        /// <summary>
        /// These fields hold column positions, not values. The lambdas above pass the fields
        /// themselves to the SQL helpers.
        /// </summary>
        public int Ide;    
        public int Id;    
        public int PlanoConta__Codigo;    
        public int MesBase;    
        public int ValorBase;    
        public int Nota;    
        public int DataAlteracao;    
        public int Status;

        /// <summary>
        /// Record for the joined PlanoConta columns, created with this instance and reused across
        /// joins.
        /// </summary>
        public PlanoConta1CoreDR PlanoContaDR = new PlanoConta1CoreDR();

        public override string TABLE_NAME { get;} = "Budget";
        public override string TABLE_ALIAS { get;} = "Budget AS BudgetCoreDR";
    }
}
