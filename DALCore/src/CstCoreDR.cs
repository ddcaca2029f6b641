/*
 * Maps the Cst table to Cst objects. The int fields hold reader column positions rather than data:
 * buildIndex finds them in a SqlDataReader, and fill then uses them to copy one row into a new
 * Cst. The write side works from the same eight columns. getParameters builds typed SqlParameters
 * from a Cst, allInsert and allInsertValues give matching column and parameter lists, and
 * allUpdateValues gives the assignment list, with PK as the key condition on Ide. The positions
 * are instance state used by every later read through this object, so buildIndex has to run on a
 * reader before fill reads from it.
 */
using System;
using System.Data.SqlClient;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DALCore.DataRecords
{
   public class CstCoreDR : DataRecord<Cst>
   {      
      /// <summary>
      /// TABLE_NAME is the bare table and TABLE_ALIAS names it CstCoreDR, for SQL that must refer
      /// to the table by an alias rather than by its name.
      /// </summary>
      public override string TABLE_NAME { get; } = "Cst";
      public override string TABLE_ALIAS { get; } = "Cst AS CstCoreDR";
      /// <summary>
      /// The key condition is equality on the Ide column alone; Ide is sent as a uniqueidentifier
      /// and read back with toGuid.
      /// </summary>
      public override string PK => SqlFilter.equalOnlyField(() => Ide); 

      #region COLUMNS POSITIONS 
      
      /// <summary>
      /// Each int below is a column position in the current SqlDataReader, not a column value; they
      /// stay 0 until buildIndex runs, so calling fill first would read every property from column
      /// 0.
      /// </summary>
      public  int Ide;
      public  int Codigo;
      public  int Descricao;
      public  int Tipo;
      public  int ClasseImposto__Ide;
      public  int DataAlteracao;
      public  int Status;
      public  int CstMov;
      
    #endregion
    #region OBJECT RELATIONS
         public ClasseImpostoCoreDR ClasseImpostoDR = new ClasseImpostoCoreDR();    
      #endregion

      public override SqlParameter[] getParameters(Cst obj)
      {
         // Parameter names come from SqlFilter.get on the same fields that allInsertValues and
         // allUpdateValues use, so they match those placeholders; each SqlDbType must agree with
         // the reader call in fill (UniqueIdentifier with toGuid, Int with toInt, DateTime with
         // toDateTime, VarChar with toString).
         SqlParameter[] ps = 
         {
            SqlDbParameter.create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            SqlDbParameter.create(SqlFilter.get(() => Codigo), System.Data.SqlDbType.VarChar, obj.Codigo),
            SqlDbParameter.create(SqlFilter.get(() => Descricao), System.Data.SqlDbType.VarChar, obj.Descricao),
            SqlDbParameter.create(SqlFilter.get(() => Tipo), System.Data.SqlDbType.Int, obj.Tipo),
            SqlDbParameter.create(SqlFilter.get(() => ClasseImposto__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.ClasseImposto__Ide),
            SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
            SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int, obj.Status),
            SqlDbParameter.create(SqlFilter.get(() => CstMov), System.Data.SqlDbType.VarChar, obj.CstMov),
         };
         return ps;     
      }

      #region SQL SENTENCES

      public override string allInsert()
      {
         // The column order here must stay the same as in allInsertValues, since the two lists
         // pair by position; adding a column means adding it to both lists, to getParameters, and
         // to fill and buildIndex.
         return
         $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Codigo)},
                    {SqlField.onlyField(() => Descricao)},
                    {SqlField.onlyField(() => Tipo)},
                    {SqlField.onlyField(() => ClasseImposto__Ide)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => CstMov)}
                    ";
      }
      
      public override string allInsertValues()
      {
         return
         $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Descricao)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => ClasseImposto__Ide)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => CstMov)}
                    ";
      }
      public override string allUpdateValues()
      {
         // Ide is among the assignments, so an update also writes the key value held in the
         // parameters.
         return
         $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Codigo)},
                    {SqlFilter.equalOnlyField(() => Descricao)},
                    {SqlFilter.equalOnlyField(() => Tipo)},
                    {SqlFilter.equalOnlyField(() => ClasseImposto__Ide)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => CstMov)}
                    ";
      }
        #endregion SQL SENTENCES

        #region FILL OBJECT WITH DATAREADER

        public override Cst fill(SqlDataReader dr){
            // A fresh Cst is built on each call, so every row read gives a separate object;
            // positions left over from another reader's buildIndex would make it read the wrong
            // columns.
            Cst obj = new Cst();
                        obj.Ide                    = dr.toGuid(this.Ide);                       
                        obj.Codigo                 = dr.toString(this.Codigo);                       
                        obj.Descricao              = dr.toString(this.Descricao);                       
                        obj.Tipo                   = dr.toInt(this.Tipo);                       
                        obj.ClasseImposto__Ide     = dr.toGuid(this.ClasseImposto__Ide);                       
                        obj.DataAlteracao          = dr.toDateTime(this.DataAlteracao);                       
                        obj.Status                 = dr.toInt(this.Status);                       
                        obj.CstMov                 = dr.toString(this.CstMov);                           
            return obj;                
        }
        public override Cst fillJoin(SqlDataReader dr)
        {
            // No related record is read here; fillJoin returns exactly what fill returns, so it
            // only needs buildIndexJoin, which forwards to buildIndex, to have run first.
            Cst obj = fill(dr);
          
            return obj;
        }
        /// <summary>
        /// run this function IMEDIATELY after read the dr
        /// </summary>

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
           // Each field is looked up in dr with the optional alias; calling this again on another
           // reader overwrites all eight positions, and later fill calls use the new ones.
           this.Ide                  = SqlFunction.getIndex(()=>Ide, dr, alias);   
           this.Codigo               = SqlFunction.getIndex(()=>Codigo, dr, alias);   
           this.Descricao            = SqlFunction.getIndex(()=>Descricao, dr, alias);   
           this.Tipo                 = SqlFunction.getIndex(()=>Tipo, dr, alias);   
           this.ClasseImposto__Ide   = SqlFunction.getIndex(()=>ClasseImposto__Ide, dr, alias);   
           this.DataAlteracao        = SqlFunction.getIndex(()=>DataAlteracao, dr, alias);   
           this.Status               = SqlFunction.getIndex(()=>Status, dr, alias);   
           this.CstMov               = SqlFunction.getIndex(()=>CstMov, dr, alias);   
        }

        /// <summary>
        /// run this function IMEDIATELY after read the dr
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
             // Cst has no joined record to index, so this only forwards to buildIndex with the
             // same alias.
             buildIndex(dr, alias);     
        }
        
       #endregion
        /// <summary>
        /// Here you recieve a simple .dot and add the main alias on every column, put 
        /// </summary>
      public override string allFields (string alias = null)
      {
         // Lists the same eight columns that buildIndex looks up and fill reads, each passed
         // through SqlField.get with the optional alias; a column added there must be added here
         // too.
         return $@"
                {SqlField.get(()=>Ide, alias)},
                {SqlField.get(()=>Codigo, alias)},
                {SqlField.get(()=>Descricao, alias)},
                {SqlField.get(()=>Tipo, alias)},
                {SqlField.get(()=>ClasseImposto__Ide, alias)},
                {SqlField.get(()=>DataAlteracao, alias)},
                {SqlField.get(()=>Status, alias)},
                {SqlField.get(()=>CstMov, alias)}
                "; 
      }
     }
}
