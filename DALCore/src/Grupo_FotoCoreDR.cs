using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Maps the Grupo_Foto table, one photo per group keyed by CodigoGrupo; as in GrupoCoreDR, the
    /// fields hold reader ordinals.
    /// </summary>
    public class Grupo_FotoCoreDR : DataRecord<Grupo_Foto>
    {
        // Declare Columns

        #region DECLARACAO DOS CAMPOS
        public Int32 CodigoGrupo;
        /// <summary>
        /// The ordinal of the binary photo column, read as a byte array in fill.
        /// </summary>
        public Int32 Foto;
        #endregion


        // Returns a string that represents the table name.

        public override string TABLE_NAME { get; } = "Grupo_Foto";


        // Returns a string that represents the alias table name.

        public override string TABLE_ALIAS { get; } = "Grupo_Foto AS Grupo_FotoCoreDR";


        // Default constructor.

        public Grupo_FotoCoreDR()
        {

        }


        // Returns a parameters with value of the field.

        public override SqlParameter[] getParameters(Grupo_Foto obj)
        {
            // Foto is sent as VarBinary, so the whole image travels as one parameter value.
            SqlParameter[] sqlParameters = new SqlParameter[] {
                        #region DECLARACAO DOS PARAMETERS
                        SqlDbParameter.create(SqlFilter.get(() => CodigoGrupo), SqlDbType.Int, obj.CodigoGrupo),
                        SqlDbParameter.create(SqlFilter.get(() => Foto), SqlDbType.VarBinary, obj.Foto)
                        #endregion
                    };
            return sqlParameters;
        }


        // Returns a string with all fields of primary key and foreign key with alias of record bind.

        public override string PK => SqlFilter.equalOnlyField(() => CodigoGrupo);

        
        // Returns a string with all fields without alias of record bind.

        public override string allInsert()
        {
            // Column order must match allInsertValues.
            string strAllInsert = @"

                    " + SqlField.onlyField(() => CodigoGrupo) + @",
                    " + SqlField.onlyField(() => Foto) + @"
                    ";
            return strAllInsert;
        }


        // Returns a string with all @parameters.

        public override string allInsertValues()
        {
            string strAllInsertValues = @"

                    " + SqlFilter.get(() => CodigoGrupo) + @",
                    " + SqlFilter.get(() => Foto) + @"
                    ";
            return strAllInsertValues;
        }


        // Returns a string with all fields with @parameters.

        public override string allUpdateValues()
        {
            // Rewriting CodigoGrupo on update keeps the same value, because the PK filter uses the
            // same parameter.
            string strAllUpdateValues = @"

                    " + SqlFilter.equalOnlyField(() => CodigoGrupo) + @",
                    " + SqlFilter.equalOnlyField(() => Foto) + @"
                    ";
            return strAllUpdateValues;
        }


        // Reads the current row from the SqlDataReader.

        public override Grupo_Foto fill(SqlDataReader dr)
        {
            Grupo_Foto entity = new Grupo_Foto();
            #region DESERIALIZACAO DO SQL
            entity.CodigoGrupo = dr.toInt(CodigoGrupo);
            // The photo bytes are read from the stored ordinal, so buildIndex must run on this
            // reader first.
            entity.Foto = dr.toByteArray(Foto);
            #endregion
            return entity;
        }


        // Reads the current row from the SqlDataReader.

        public override Grupo_Foto fillJoin(SqlDataReader dr)
        {
            // This record has no child records, so a join read is the same as a plain fill.
            Grupo_Foto entity = this.fill(dr);
            return entity;
        }


        // It will be maped the index SQL.

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            #region DECLARACAO DO MAP INDEX
            // When GrupoCoreDR joins this record it passes a null alias, so these lookups use the
            // bare column names.
            this.CodigoGrupo = SqlFunction.getIndex(() => this.CodigoGrupo, dr, alias);
            this.Foto = SqlFunction.getIndex(() => this.Foto, dr, alias);
            #endregion
        }


        // It will be maped the index SQL in JOIN Clause.

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            this.buildIndex(dr, alias);
        }


        // Return columns with alias of record.

        public override string allFields(String alias = null)
        {
            string strAllFields = @"
                " + SqlField.get(() => CodigoGrupo, alias) + @",
                " + SqlField.get(() => Foto, alias) + @"
                ";
            return strAllFields;
        }
    }
}
