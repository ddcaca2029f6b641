/*
 * Maps rows of the Permissao_Grupo_Filial table to Permissao_Grupo_Filial entities and builds the
 * column lists, parameters and fragments used to write them. The int fields hold no row data.
 * buildIndex stores in each one the reader ordinal of its column, and fill then reads every column
 * by that ordinal, so buildIndex must run on a reader before fill. The join pair does the same and
 * also fills the related Filial through a nested FilialCoreDR that reads the same reader.
 */
using System.Data.SqlClient;
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using System;
using System.Linq.Expressions;

namespace DALCore.DataRecords
{
    public class Permissao_Grupo_FilialCoreDR : DataRecord<Permissao_Grupo_Filial>
    {
        /// <summary>
        /// Each field is handed to the SQL helpers below to stand for its column. After buildIndex
        /// it holds that column's ordinal in the current reader, and until then it is 0.
        /// </summary>
        public int Ide;
        public int Id;
        public int Grupo__Ide;
        public int Filial__Codigo;
        public int Data_Alteracao;
        public int Status;
        public int Apenas_Relatorio;

        /// <summary>
        /// Rows are identified by Ide alone.
        /// </summary>
        public override string PK { get { return SqlFilter.equalOnlyField<int>(() => Ide); } }

        /// <summary>
        /// Id gets no parameter, so fill reads it but insert and update never send it. Each
        /// SqlDbType here must agree with the converter fill uses: for example, Ide and Grupo__Ide
        /// go out as UniqueIdentifier and come back through toGuid.
        /// </summary>
        public override SqlParameter[] getParameters (Permissao_Grupo_Filial obj)
        {
            return new SqlParameter[] {
            SqlDbParameter.create(SqlFilter.get<int>(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Grupo__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Grupo__Ide)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Filial__Codigo), System.Data.SqlDbType.Int, obj.Filial__Codigo)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Data_Alteracao), System.Data.SqlDbType.DateTime, obj.Data_Alteracao)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Status), System.Data.SqlDbType.Int, obj.Status)
            , SqlDbParameter.create(SqlFilter.get<int>(() => Apenas_Relatorio), System.Data.SqlDbType.Bit, obj.Apenas_Relatorio)
            };
        }

        /// <summary>
        /// This is the INSERT column list. Its order and membership match allInsertValues and the
        /// parameters from getParameters, which cover the same six columns.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField<int>(() => Ide) + @",
                    " + SqlField.onlyField<int>(() => Grupo__Ide) + @",
                    " + SqlField.onlyField<int>(() => Filial__Codigo) + @",
                    " + SqlField.onlyField<int>(() => Data_Alteracao) + @",
                    " + SqlField.onlyField<int>(() => Status) + @",
                    " + SqlField.onlyField<int>(() => Apenas_Relatorio) + @"
                    ";
        }

        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get<int>(() => Ide) + @",
                    " + SqlFilter.get<int>(() => Grupo__Ide) + @",
                    " + SqlFilter.get<int>(() => Filial__Codigo) + @",
                    " + SqlFilter.get<int>(() => Data_Alteracao) + @",
                    " + SqlFilter.get<int>(() => Status) + @",
                    " + SqlFilter.get<int>(() => Apenas_Relatorio) + @"
                    ";
        }

        /// <summary>
        /// These are UPDATE assignment fragments, one per written column and comma-joined, and Ide
        /// appears here as well as in PK.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField<int>(() => Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Grupo__Ide) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Filial__Codigo) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Status) + @",
                    " + SqlFilter.equalOnlyField<int>(() => Apenas_Relatorio) + @"
                    ";
        }

        /// <summary>
        /// Every read uses the ordinal stored in the matching field. If buildIndex has not run, all
        /// of them read column 0.
        /// </summary>
        public override  Permissao_Grupo_Filial fill( SqlDataReader dr  )
        {
            var obj = new Permissao_Grupo_Filial();

            obj.Ide = dr.toGuid( Ide );
            obj.Id = dr.toInt( Id );
            obj.Grupo__Ide = dr.toGuid( Grupo__Ide );
            obj.Filial__Codigo = dr.toInt( Filial__Codigo );
            obj.Data_Alteracao = dr.toDateTime( Data_Alteracao );
            obj.Status = dr.toInt( Status );
            obj.Apenas_Relatorio = dr.toBool( Apenas_Relatorio );

            return obj;
        }

        /// <summary>
        /// Call buildIndexJoin first rather than buildIndex, because FilialDR.fill reads by
        /// ordinals that only buildIndexJoin sets on FilialDR.
        /// </summary>
        public override  Permissao_Grupo_Filial fillJoin( SqlDataReader dr  )
        {
            var obj = fill( dr );

            obj.Filial = FilialDR.fill( dr );

            return obj;
        }

        public override void buildIndex( SqlDataReader dr, string alias = null )
        {
            Ide = SqlFunction.getIndex<int>( () => Ide, dr, alias );
            Id = SqlFunction.getIndex<int>( () => Id, dr, alias );
            Grupo__Ide = SqlFunction.getIndex<int>( () => Grupo__Ide, dr, alias );
            Filial__Codigo = SqlFunction.getIndex<int>( () => Filial__Codigo, dr, alias );
            Data_Alteracao = SqlFunction.getIndex<int>( () => Data_Alteracao, dr, alias );
            Status = SqlFunction.getIndex<int>( () => Status, dr, alias );
            Apenas_Relatorio = SqlFunction.getIndex<int>( () => Apenas_Relatorio, dr, alias );
        }

        public override void buildIndexJoin( SqlDataReader dr, string alias = null )
        {
            // The alias is applied to this record's columns only, and FilialDR looks up its
            // ordinals with no alias.
            buildIndex( dr, alias );

            FilialDR.buildIndex( dr );
        }

        /// <summary>
        /// This nested record keeps the Filial ordinals between buildIndexJoin and fillJoin, so an
        /// instance serves one reader at a time.
        /// </summary>
        public FilialCoreDR FilialDR = new FilialCoreDR();

        /// <summary>
        /// The select list covers all seven columns including Id, each optionally qualified by
        /// alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get<int>(() => Ide, alias) + @",
                " + SqlField.get<int>(() => Id, alias) + @",
                " + SqlField.get<int>(() => Grupo__Ide, alias) + @",
                " + SqlField.get<int>(() => Filial__Codigo, alias) + @",
                " + SqlField.get<int>(() => Data_Alteracao, alias) + @",
                " + SqlField.get<int>(() => Status, alias) + @",
                " + SqlField.get<int>(() => Apenas_Relatorio, alias) + @"
                ";
        }

        public override string TABLE_NAME { get; } = "Permissao_Grupo_Filial";
        /// <summary>
        /// The FROM-clause form gives the table the class name as its alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Permissao_Grupo_Filial AS Permissao_Grupo_FilialCoreDR";
    }

}
