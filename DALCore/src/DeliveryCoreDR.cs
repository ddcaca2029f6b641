/*
 * Maps the Delivery table to Delivery objects, and can also read the linked Entregador record and
 * its Veiculo from the same reader row. The int fields hold column positions: buildIndex finds
 * them in a SqlDataReader, and fill uses them to copy a row into a new Delivery. getParameters,
 * allInsert, allInsertValues and allUpdateValues cover the write side, keyed on Ide through PK.
 * The join paths come in matched pairs. buildIndexJoinOnlyEntregador sets positions for this
 * record and EntregadorDR before fillJoinOnlyEntregador reads them, and buildIndexJoin also
 * indexes EntregadorDR.VeiculoDR before fillJoin reads the Veiculo.
 */
using System;
using System.Data.SqlClient;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DALCore.DataRecords
{
   public class DeliveryCoreDR : DataRecord<Delivery>
   {      
      public override string TABLE_NAME { get; } = "Delivery";
      public override string TABLE_ALIAS { get; } = "Delivery AS DeliveryCoreDR";
      /// <summary>
      /// The key condition is equality on Ide alone; Id is a separate column and takes no part in
      /// it.
      /// </summary>
      public override string PK => SqlFilter.equalOnlyField(() => Ide); 

      #region COLUMNS POSITIONS 
      
      /// <summary>
      /// Column positions, all 0 until buildIndex sets them. Id is found and read like the others
      /// but is missing from getParameters and from the insert and update lists, so this class only
      /// reads it back and never writes it.
      /// </summary>
      public  int Ide;
      public  int Id;
      public  int Entregador__Codigo;
      public  int Entregador__Ide;
      public  int Data;
      public  int Data_Alteracao;
      public  int Status;
      public  int Retorno_Data;
      public  int Retorno_Por;
      public  int Retorno_Por__Ide;
      public  int Responsavel;
      public  int Responsavel__Ide;
      
    #endregion
    #region OBJECT RELATIONS
         /// <summary>
         /// The Entregador positions live in this separate FuncionarioCoreDR instance, which keeps
         /// its own position state apart from this class's; buildIndexJoinOnlyEntregador fills them
         /// and fillJoinOnlyEntregador reads through them.
         /// </summary>
         public FuncionarioCoreDR EntregadorDR = new FuncionarioCoreDR();    
         public FuncionarioCoreDR Retorno_PorObjDR = new FuncionarioCoreDR();    
         public FuncionarioCoreDR ResponsavelObjDR = new FuncionarioCoreDR();    
      #endregion

      public override SqlParameter[] getParameters(Delivery obj)
      {
         // One parameter for each of the eleven written columns. The __Ide columns go as
         // UniqueIdentifier and are read with toGuid, while Entregador__Codigo, Retorno_Por and
         // Responsavel go as Int and are read with toInt, so a type change has to be made here and
         // in fill together.
         SqlParameter[] ps = 
         {
            SqlDbParameter.create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            SqlDbParameter.create(SqlFilter.get(() => Entregador__Codigo), System.Data.SqlDbType.Int, obj.Entregador__Codigo),
            SqlDbParameter.create(SqlFilter.get(() => Entregador__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Entregador__Ide),
            SqlDbParameter.create(SqlFilter.get(() => Data), System.Data.SqlDbType.DateTime, obj.Data),
            SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), System.Data.SqlDbType.DateTime, obj.Data_Alteracao),
            SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int, obj.Status),
            SqlDbParameter.create(SqlFilter.get(() => Retorno_Data), System.Data.SqlDbType.DateTime, obj.Retorno_Data),
            SqlDbParameter.create(SqlFilter.get(() => Retorno_Por), System.Data.SqlDbType.Int, obj.Retorno_Por),
            SqlDbParameter.create(SqlFilter.get(() => Retorno_Por__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Retorno_Por__Ide),
            SqlDbParameter.create(SqlFilter.get(() => Responsavel), System.Data.SqlDbType.Int, obj.Responsavel),
            SqlDbParameter.create(SqlFilter.get(() => Responsavel__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Responsavel__Ide),
         };
         return ps;     
      }

      #region SQL SENTENCES

      public override string allInsert()
      {
         // The same eleven columns, in the same order as allInsertValues, which pairs them by
         // position; Id is left out here as it is in getParameters.
         return
         $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Entregador__Codigo)},
                    {SqlField.onlyField(() => Entregador__Ide)},
                    {SqlField.onlyField(() => Data)},
                    {SqlField.onlyField(() => Data_Alteracao)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => Retorno_Data)},
                    {SqlField.onlyField(() => Retorno_Por)},
                    {SqlField.onlyField(() => Retorno_Por__Ide)},
                    {SqlField.onlyField(() => Responsavel)},
                    {SqlField.onlyField(() => Responsavel__Ide)}
                    ";
      }
      
      public override string allInsertValues()
      {
         // Each entry is the parameter name that SqlFilter.get gives for the field, the same call
         // getParameters uses, so every placeholder has a parameter with a matching name.
         return
         $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Entregador__Codigo)},
                    {SqlFilter.get(() => Entregador__Ide)},
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => Data_Alteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => Retorno_Data)},
                    {SqlFilter.get(() => Retorno_Por)},
                    {SqlFilter.get(() => Retorno_Por__Ide)},
                    {SqlFilter.get(() => Responsavel)},
                    {SqlFilter.get(() => Responsavel__Ide)}
                    ";
      }
      public override string allUpdateValues()
      {
         // Ide is assigned along with the other columns, so the key value in the parameters is
         // written back too; Id again does not appear.
         return
         $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Entregador__Codigo)},
                    {SqlFilter.equalOnlyField(() => Entregador__Ide)},
                    {SqlFilter.equalOnlyField(() => Data)},
                    {SqlFilter.equalOnlyField(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => Retorno_Data)},
                    {SqlFilter.equalOnlyField(() => Retorno_Por)},
                    {SqlFilter.equalOnlyField(() => Retorno_Por__Ide)},
                    {SqlFilter.equalOnlyField(() => Responsavel)},
                    {SqlFilter.equalOnlyField(() => Responsavel__Ide)}
                    ";
      }
        #endregion SQL SENTENCES

        #region FILL OBJECT WITH DATAREADER

        public override Delivery fill(SqlDataReader dr){
            // Twelve reads, Id included; no null checks happen here, so each conversion is left to
            // the dr extension that is called.
            Delivery obj = new Delivery();
                        obj.Ide                  = dr.toGuid(this.Ide);                       
                        obj.Id                   = dr.toInt(this.Id);                       
                        obj.Entregador__Codigo   = dr.toInt(this.Entregador__Codigo);                       
                        obj.Entregador__Ide      = dr.toGuid(this.Entregador__Ide);                       
                        obj.Data                 = dr.toDateTime(this.Data);                       
                        obj.Data_Alteracao       = dr.toDateTime(this.Data_Alteracao);                       
                        obj.Status               = dr.toInt(this.Status);                       
                        obj.Retorno_Data         = dr.toDateTime(this.Retorno_Data);                       
                        obj.Retorno_Por          = dr.toInt(this.Retorno_Por);                       
                        obj.Retorno_Por__Ide     = dr.toGuid(this.Retorno_Por__Ide);                       
                        obj.Responsavel          = dr.toInt(this.Responsavel);                       
                        obj.Responsavel__Ide     = dr.toGuid(this.Responsavel__Ide);                           
            return obj;                
        }
        public override Delivery fillJoin(SqlDataReader dr)
        {
            // The Veiculo is stored on the Entregador object that fillJoinOnlyEntregador has just
            // created from this same row, so that call has to come first.
            Delivery obj = fillJoinOnlyEntregador(dr);
          
            // VeiculoDR belongs to EntregadorDR, so its positions come from the
            // EntregadorDR.VeiculoDR.buildIndex call in buildIndexJoin.
            obj.Entregador.Veiculo = this.EntregadorDR.VeiculoDR.fill(dr);

            return obj;
        }
           public Delivery fillJoinOnlyEntregador(SqlDataReader dr)
        {           
            // The Delivery columns and the Entregador columns come from the same current row of
            // dr, each read through its own set of positions.
            Delivery obj = fill(dr);
            obj.Entregador = this.EntregadorDR.fill(dr);
            
            return obj;
        }
        /// <summary>
        /// run this function IMEDIATELY after read the dr
        /// </summary>

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
           // The alias applies only to this record's lookups; buildIndexJoin and
           // buildIndexJoinOnlyEntregador call the related buildIndex methods without one.
           this.Ide                    = SqlFunction.getIndex(()=>Ide, dr, alias);   
           this.Id                     = SqlFunction.getIndex(()=>Id, dr, alias);   
           this.Entregador__Codigo     = SqlFunction.getIndex(()=>Entregador__Codigo, dr, alias);   
           this.Entregador__Ide        = SqlFunction.getIndex(()=>Entregador__Ide, dr, alias);   
           this.Data                   = SqlFunction.getIndex(()=>Data, dr, alias);   
           this.Data_Alteracao         = SqlFunction.getIndex(()=>Data_Alteracao, dr, alias);   
           this.Status                 = SqlFunction.getIndex(()=>Status, dr, alias);   
           this.Retorno_Data           = SqlFunction.getIndex(()=>Retorno_Data, dr, alias);   
           this.Retorno_Por            = SqlFunction.getIndex(()=>Retorno_Por, dr, alias);   
           this.Retorno_Por__Ide       = SqlFunction.getIndex(()=>Retorno_Por__Ide, dr, alias);   
           this.Responsavel            = SqlFunction.getIndex(()=>Responsavel, dr, alias);   
           this.Responsavel__Ide       = SqlFunction.getIndex(()=>Responsavel__Ide, dr, alias);   
        }

        /// <summary>
        /// run this function IMEDIATELY after read the dr
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
             // Indexing mirrors fillJoin: the Delivery and Entregador positions come first through
             // buildIndexJoinOnlyEntregador, then VeiculoDR's. Without the second call, fillJoin
             // reads Veiculo with positions from an earlier reader, or with 0.
             buildIndexJoinOnlyEntregador(dr, alias);     
             EntregadorDR.VeiculoDR.buildIndex(dr);
        }
        
        public void buildIndexJoinOnlyEntregador(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);     
            // EntregadorDR is indexed with no alias, so its lookups use the default null alias
            // even when this record was given one.
            EntregadorDR.buildIndex(dr);
        }   
        
       #endregion
        /// <summary>
        /// Here you recieve a simple .dot and add the main alias on every column, put 
        /// </summary>
      public override string allFields (string alias = null)
      {
         // The list covers only Delivery's twelve columns, Id included, and none from Entregador
         // or Veiculo, even though fillJoin reads those from the same row.
         return $@"
                {SqlField.get(()=>Ide, alias)},
                {SqlField.get(()=>Id, alias)},
                {SqlField.get(()=>Entregador__Codigo, alias)},
                {SqlField.get(()=>Entregador__Ide, alias)},
                {SqlField.get(()=>Data, alias)},
                {SqlField.get(()=>Data_Alteracao, alias)},
                {SqlField.get(()=>Status, alias)},
                {SqlField.get(()=>Retorno_Data, alias)},
                {SqlField.get(()=>Retorno_Por, alias)},
                {SqlField.get(()=>Retorno_Por__Ide, alias)},
                {SqlField.get(()=>Responsavel, alias)},
                {SqlField.get(()=>Responsavel__Ide, alias)}
                "; 
      }
     }
}
