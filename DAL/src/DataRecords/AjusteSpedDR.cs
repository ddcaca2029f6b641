/*
 * Reads a single column, located by its position in the reader, into a FromToCollection. The
 * column's text is stored as From, whether the column holds a string or an Int32. buildIndex must
 * run on the reader before fill, because fill uses the ordinal that buildIndex stores in From.
 * Write members throw NotImplementedException, and fillJoin and buildIndexJoin just forward to
 * fill and buildIndex.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Collections;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
   public class AjusteSpedDR : DataRecord<FromToCollection>
   {
      public override string TABLE_NAME { get; } = "FromToCollection";
      public override string TABLE_ALIAS { get; } = "FromToCollection AS FromToCollectionCoreDR";

      /// <summary>
      /// Holds a column ordinal, not a value. buildIndex sets it and fill reads it.
      /// </summary>
      public int From;

      public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
      public MovimentoDR MovimentoDR = new MovimentoDR();

      public override string PK { get { return SqlFilter.equalOnlyField(() => From); } }

      public override SqlParameter[] getParameters(FromToCollection obj) { throw new NotImplementedException(); }
      public override string allInsert() { throw new NotImplementedException(); }
      public override string allInsertValues() { throw new NotImplementedException(); }
      public override string allUpdateValues() { throw new NotImplementedException(); }

      public override FromToCollection fill(SqlDataReader dr)
      {
         FromToCollection fromTo = new FromToCollection();

         // The column type picks the branch. A string column is copied as is, and an Int32 such as
         // 42 becomes "42". Any other type leaves fromTo.From unassigned.
         var type = dr.GetFieldType(From);

         if (type.Equals(typeof(String)))
         {
            fromTo.From = dr.toString(From);
         }
         else if (type.Equals(typeof(Int32)))
         {
            fromTo.From = dr.toInt(From).ToString();
         }

         return fromTo;
      }

      public override FromToCollection fillJoin(SqlDataReader dr)
      {
         FromToCollection obj = fill(dr);

         return obj;
      }

      public override void buildIndex(SqlDataReader dr, string alias = null)
      {
         From = SqlFunction.getIndex(() => From, dr, alias);
      }

      public override void buildIndexJoin(SqlDataReader dr, string alias = null)
      {
         buildIndex(dr, alias);
      }

      public override string allFields(string alias = null) { throw new NotImplementedException(); }
   }
}
