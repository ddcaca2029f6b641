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
    /// Maps the Grupo table to Grupo entities; the Int32 fields hold column ordinals in the current
    /// reader, not row values, and are only valid after buildIndex.
    /// </summary>
    public class GrupoCoreDR : DataRecord<Grupo>
    {
        // Declare Columns

        #region DECLARACAO DOS CAMPOS
        public Int32 Codigo;
        /// <summary>
        /// Each field's name is the column name used in SQL text and parameters, so renaming a
        /// field renames the column it points at.
        /// </summary>
        public Int32 Nome;
        public Int32 DataAlteracao;
        public Int32 Status;
        public Int32 IdNuvemShop;
        #endregion


        
        // Declare bind or table alias: @alias.

        #region DECLARACAO DE ALIAS
        public Classificacao_MercadologicaCoreDR Classificacao_MercadologicaCoreDR;
        /// <summary>
        /// Created eagerly so fillJoin and buildIndexJoin can read the photo columns without a null
        /// check.
        /// </summary>
        public Grupo_FotoCoreDR Grupo_FotoDR = new Grupo_FotoCoreDR();
        #endregion


        // Returns a string that represents the table name.

        public override string TABLE_NAME { get; } = "Grupo";


        // Returns a string that represents the alias table name.

        public override string TABLE_ALIAS { get; } = "Grupo AS GrupoCoreDR";


        // Default constructor.

        public GrupoCoreDR()
        {

        }


        // Returns a parameters with value of the field.

        public override SqlParameter[] getParameters(Grupo obj)
        {
            // Parameter order here does not have to match allInsertValues, because the parameters
            // are matched by name.
            SqlParameter[] sqlParameters = new SqlParameter[] {
                        #region DECLARACAO DOS PARAMETERS
                        SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                        SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                        SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                        SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                        SqlDbParameter.create(SqlFilter.get(() => IdNuvemShop), SqlDbType.Int, obj.IdNuvemShop)
                        #endregion
                    };
            return sqlParameters;
        }


        // Returns a string with all fields of primary key and foreign key with alias of record bind.

        public override string PK => SqlFilter.equalOnlyField(() => Codigo);

        
        // Returns a string with all fields without alias of record bind.

        public override string allInsert()
        {
            // Column order must match allInsertValues one for one, or values land in the wrong
            // columns.
            string strAllInsert = @"

                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => IdNuvemShop) + @"
                    ";
            return strAllInsert;
        }


        // Returns a string with all @parameters.

        public override string allInsertValues()
        {
            string strAllInsertValues = @"

                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => IdNuvemShop) + @"
                    ";
            return strAllInsertValues;
        }


        // Returns a string with all fields with @parameters.

        public override string allUpdateValues()
        {
            // The key column is set again on update; its value comes from the same Codigo
            // parameter that the PK filter uses.
            string strAllUpdateValues = @"

                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => IdNuvemShop) + @"
                    ";
            return strAllUpdateValues;
        }


        // Reads the current row from the SqlDataReader.

        public override Grupo fill(SqlDataReader dr)
        {
            Grupo entity = new Grupo();
            #region DESERIALIZACAO DO SQL
            // Each read uses the ordinal stored by buildIndex, so buildIndex must run on this same
            // reader first.
            entity.Codigo = dr.toInt(Codigo);
            entity.Nome = dr.toString(Nome);
            entity.DataAlteracao = dr.toDateTime(DataAlteracao);
            entity.Status = dr.toInt(Status);
            entity.IdNuvemShop = dr.toInt(IdNuvemShop);
            #endregion
            return entity;
        }


        // Reads the current row from the SqlDataReader.

        public override Grupo fillJoin(SqlDataReader dr)
        {
            // The group and its photo are read from one joined row, so both records must already
            // have their ordinals set.
            Grupo entity = this.fill(dr);
            // Without buildIndexJoin, the photo record keeps its default ordinals and reads the
            // wrong columns.
            entity.Grupo_Foto = this.Grupo_FotoDR.fill(dr);
            return entity;
        }


        // It will be maped the index SQL.

        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            #region DECLARACAO DO MAP INDEX
            // The alias is passed through so the ordinal lookup can match columns selected with
            // allFields under the same alias.
            this.Codigo = SqlFunction.getIndex(() => this.Codigo, dr, alias);
            this.Nome = SqlFunction.getIndex(() => this.Nome, dr, alias);
            this.DataAlteracao = SqlFunction.getIndex(() => this.DataAlteracao, dr, alias);
            this.Status = SqlFunction.getIndex(() => this.Status, dr, alias);
            this.IdNuvemShop = SqlFunction.getIndex(() => this.IdNuvemShop, dr, alias);
            #endregion
        }


        // It will be maped the index SQL in JOIN Clause.

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            // The group's own columns keep the caller's alias.
            this.buildIndex(dr, alias);
            // The photo columns are looked up with no alias, so the join query must select them
            // without a prefix for these ordinals to resolve.
            this.Grupo_FotoDR.buildIndex(dr, null);
        }


        // Return columns with alias of record.

        public override string allFields(String alias = null)
        {
            // Shares the alias given to buildIndex so the selected names and the index lookup
            // agree.
            string strAllFields = @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => IdNuvemShop, alias) + @"
                ";
            return strAllFields;
        }
    }
}
