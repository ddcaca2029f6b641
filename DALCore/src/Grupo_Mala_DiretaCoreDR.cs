/*
 * Maps Grupo_Mala_Direta rows to and from SQL text, typed parameters and entity objects. The int
 * fields hold column ordinals, not data: buildIndex sets them from a reader, and fill then reads
 * each column at those ordinals, so buildIndex must run on the same result set first. The string
 * builders give the column list, value list and assignment list for insert, update and select.
 * getParameters supplies the matching typed values.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity;


namespace DALCore.DataRecords
{
    public class Grupo_Mala_DiretaCoreDR : DALCore.Databases.DataRecord<Grupo_Mala_Direta>
    {

        /// <summary>
        /// Ordinal of the Codigo column in the current reader, not a data value; it stays 0 until
        /// buildIndex sets it.
        /// </summary>
        public int Codigo;
        
        public int Nome;
        
        public int Data_Alteracao;
        

        
        /// <summary>
        /// Key condition on Codigo alone, in the same single-field equality form that
        /// allUpdateValues uses for each column.
        /// </summary>
        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField(() => Codigo);                   
            }
        }


        /// <summary>
        /// Each parameter is named through SqlFilter.get on the same field that allInsertValues
        /// refers to, so these three columns must stay in step across getParameters, allInsert,
        /// allInsertValues and allUpdateValues.
        /// </summary>
        public override SqlParameter[] getParameters(Grupo_Mala_Direta obj)
        {
            SqlParameter[] p =
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao)
                
             };
            return p;
        }

        public override string TABLE_NAME { get; } = "Grupo_Mala_Direta";
        /// <summary>
        /// With this class name the alias reads "Grupo_Mala_Direta AS Grupo_Mala_DiretaCoreDR", so
        /// renaming the class changes the alias in the generated SQL.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Grupo_Mala_Direta AS " + typeof(Grupo_Mala_DiretaCoreDR).Name;

        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @"
                    ";
        }

        /// <summary>
        /// Codigo is assigned along with the other columns, so an update also writes the key value
        /// back.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @"
                    ";
        }

        /// <summary>
        /// Each read uses the ordinal stored by buildIndex; if the ordinals were never set, every
        /// property would be read from column 0.
        /// </summary>
        public override Grupo_Mala_Direta fill(SqlDataReader dr)
        {
            Grupo_Mala_Direta obj = new Grupo_Mala_Direta();
            
            obj.Codigo = dr.toInt(Codigo);
            
	        obj.Nome = dr.toString(Nome);

	        
	        obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
	        
            
            return obj;
        }
        /// <summary>
        /// No joined record is attached, so this returns the same object that fill builds.
        /// </summary>
        public override Grupo_Mala_Direta fillJoin(SqlDataReader dr)
        {
            Grupo_Mala_Direta obj = fill(dr);
            

            return obj;
        }
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            
                Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            
                Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            
                Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            
        }

        /// <summary>
        /// Column list for a select, qualified by alias when one is given; fill finds columns
        /// through the ordinals from buildIndex, not through this order.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @"
                ";
        }
    }
}
