/*
 * Maps the Email_Log table onto Email_Log entities for the shared DataRecord base. Each int field
 * stands for one column and, once buildIndex runs against a SqlDataReader, holds that column's
 * ordinal, which fill then uses to read rows; buildIndex must therefore run on a reader before
 * fill is used with it. The write side builds SqlParameter arrays and SQL fragments for insert and
 * update from the same field selectors. Id is selected and read back but left out of every write
 * path, while the other seventeen columns appear in all of them.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data.SqlClient;
using System.Data;

using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlFunction;
using Util;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Adding or removing a column means changing getParameters, allInsert, allInsertValues,
    /// allUpdateValues, fill, buildIndex and allFields together, so that the lists stay aligned.
    /// </summary>
    public class Email_LogCoreDR : DataRecord<Email_Log>
    {
        /// <summary>
        /// Each of these ints starts at 0 until buildIndex overwrites it with a reader ordinal;
        /// this class always names columns through lambdas over these fields and never as literal
        /// strings.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected by allFields and read by buildIndex and fill, but it has no parameter,
        /// insert entry or update entry, so it is never written from the entity.
        /// </summary>
        public int Id;
        public int Filial;
        public int Relacionado_Tipo;
        public int Relacionado_Ide;
        public int Servico;
        public int Transaction_ID;
        public int Email_Data;
        public int Email_De;
        public int Email_Para;
        public int Assunto;
        public int Mensagem;
        public int Mensagem_TXT;
        public int Data_Envio;
        public int Usuario_Envio;
        public int Usuario_Envio__Ide;
        public int Data_Alteracao;
        public int Status;

        public override string TABLE_NAME { get; } = "Email_Log";
        /// <summary>
        /// A FROM-clause fragment: the table name, then AS and the class name as its alias.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Email_Log AS Email_LogCoreDR";
        /// <summary>
        /// Recomputed on each read from the Ide selector, in the same equalOnlyField form that
        /// allUpdateValues uses for each assignment.
        /// </summary>
        public override string PK { get => equalOnlyField(() => Ide); }

        public override SqlParameter[] getParameters(Email_Log obj)
        {
            return new SqlParameter[]
            {                      
                create(@get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                create(@get(() => Filial), SqlDbType.Int, obj.Filial),
                create(@get(() => Relacionado_Tipo), SqlDbType.Int, obj.Relacionado_Tipo),
                create(@get(() => Relacionado_Ide), SqlDbType.UniqueIdentifier, obj.Relacionado_Ide),
                create(@get(() => Servico), SqlDbType.Int, obj.Servico),
                create(@get(() => Transaction_ID), SqlDbType.UniqueIdentifier, obj.Transaction_ID), 
                create(@get(() => Email_Data), SqlDbType.DateTime, obj.Email_Data),
                create(@get(() => Email_De), SqlDbType.VarChar, obj.Email_De),
                create(@get(() => Email_Para), SqlDbType.VarChar, obj.Email_Para),
                create(@get(() => Assunto), SqlDbType.VarChar, obj.Assunto),
                create(@get(() => Mensagem), SqlDbType.VarChar, obj.Mensagem),
                create(@get(() => Mensagem_TXT), SqlDbType.VarChar, obj.Mensagem_TXT),
                create(@get(() => Data_Envio), SqlDbType.DateTime, obj.Data_Envio), 
                create(@get(() => Usuario_Envio), SqlDbType.Int, obj.Usuario_Envio),
                create(@get(() => Usuario_Envio__Ide), SqlDbType.UniqueIdentifier, obj.Usuario_Envio__Ide), 
                create(@get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                create(@get(() => Status), SqlDbType.Int, obj.Status)
            };
        }

        /// <summary>
        /// The column list for an INSERT. Its 17 entries follow the same order as allInsertValues,
        /// and SQL pairs a column list with its VALUES list by position, so reordering one list
        /// without the other would put values in the wrong columns.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + onlyField(() => Ide) + @",
                    " + onlyField(() => Filial) + @",
                    " + onlyField(() => Relacionado_Tipo) + @",
                    " + onlyField(() => Relacionado_Ide) + @",
                    " + onlyField(() => Servico) + @",
                    " + onlyField(() => Transaction_ID) + @",
                    " + onlyField(() => Email_Data) + @",
                    " + onlyField(() => Email_De) + @",
                    " + onlyField(() => Email_Para) + @",
                    " + onlyField(() => Assunto) + @",
                    " + onlyField(() => Mensagem) + @",
                    " + onlyField(() => Mensagem_TXT) + @",
                    " + onlyField(() => Data_Envio) + @",
                    " + onlyField(() => Usuario_Envio) + @",
                    " + onlyField(() => Usuario_Envio__Ide) + @",
                    " + onlyField(() => Data_Alteracao) + @",
                    " + onlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// The values list that pairs with allInsert. Each get(() =&gt; X) entry is the same call
        /// that names the matching parameter in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + get(() => Ide) + @",
                    " + get(() => Filial) + @",
                    " + get(() => Relacionado_Tipo) + @",
                    " + get(() => Relacionado_Ide) + @",
                    " + get(() => Servico) + @",
                    " + get(() => Transaction_ID) + @",
                    " + get(() => Email_Data) + @",
                    " + get(() => Email_De) + @",
                    " + get(() => Email_Para) + @",
                    " + get(() => Assunto) + @",
                    " + get(() => Mensagem) + @",
                    " + get(() => Mensagem_TXT) + @",
                    " + get(() => Data_Envio) + @",
                    " + get(() => Usuario_Envio) + @",
                    " + get(() => Usuario_Envio__Ide) + @",
                    " + get(() => Data_Alteracao) + @",
                    " + get(() => Status) + @"
                    ";
        }

        /// <summary>
        /// The update assignment list covers the same 17 columns as the insert, with Ide included
        /// and Id excluded, in the equalOnlyField form that PK also uses.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + equalOnlyField(() => Ide) + @",
                    " + equalOnlyField(() => Filial) + @",
                    " + equalOnlyField(() => Relacionado_Tipo) + @",
                    " + equalOnlyField(() => Relacionado_Ide) + @",
                    " + equalOnlyField(() => Servico) + @",
                    " + equalOnlyField(() => Transaction_ID) + @",
                    " + equalOnlyField(() => Email_Data) + @",
                    " + equalOnlyField(() => Email_De) + @",
                    " + equalOnlyField(() => Email_Para) + @",
                    " + equalOnlyField(() => Assunto) + @",
                    " + equalOnlyField(() => Mensagem) + @",
                    " + equalOnlyField(() => Mensagem_TXT) + @",
                    " + equalOnlyField(() => Data_Envio) + @",
                    " + equalOnlyField(() => Usuario_Envio) + @",
                    " + equalOnlyField(() => Usuario_Envio__Ide) + @",
                    " + equalOnlyField(() => Data_Alteracao) + @",
                    " + equalOnlyField(() => Status) + @"
                    ";
        }

        /// <summary>
        /// Creates a new Email_Log on each call and reads all 18 columns, Id included, at the
        /// ordinals that buildIndex stored; it never looks up a column by name, so the reader must
        /// match the one that was indexed. Conversion, including any null handling, is left to the
        /// toGuid, toInt, toDateTime and toString extensions.
        /// </summary>
        public override Email_Log fill(SqlDataReader dr)
        {
            Email_Log obj = new Email_Log();
            
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Filial = dr.toInt(Filial);
            obj.Relacionado_Tipo = dr.toInt(Relacionado_Tipo);
            obj.Relacionado_Ide = dr.toGuid(Relacionado_Ide);
            obj.Servico = dr.toInt(Servico);
            obj.Transaction_ID = dr.toGuid(Transaction_ID);
            obj.Email_Data = dr.toDateTime(Email_Data);
            obj.Email_De = dr.toString(Email_De);
            obj.Email_Para = dr.toString(Email_Para);
            obj.Assunto = dr.toString(Assunto);
            obj.Mensagem = dr.toString(Mensagem);
            obj.Mensagem_TXT = dr.toString(Mensagem_TXT);
            obj.Data_Envio = dr.toDateTime(Data_Envio);
            obj.Usuario_Envio = dr.toInt(Usuario_Envio);
            obj.Usuario_Envio__Ide = dr.toGuid(Usuario_Envio__Ide);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            return obj;
        }
        /// <summary>
        /// No related entities are loaded for this record, so the join variant returns exactly what
        /// fill returns.
        /// </summary>
        public override Email_Log fillJoin(SqlDataReader dr)
        {
            Email_Log obj = fill(dr);
            return obj;
        }
        /// <summary>
        /// Uses getIndex to store the ordinal of each of the 18 columns in its matching field,
        /// passing alias through unchanged. The ordinals are instance state, so a reader with a
        /// different column order needs buildIndex again before fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            this.Ide = getIndex(() => Ide, dr, alias);
            this.Id = getIndex(() => Id, dr, alias);
            this.Filial = getIndex(() => Filial, dr, alias);
            this.Relacionado_Tipo = getIndex(() => Relacionado_Tipo, dr, alias);
            this.Relacionado_Ide = getIndex(() => Relacionado_Ide, dr, alias);
            this.Servico = getIndex(() => Servico, dr, alias);
            this.Transaction_ID = getIndex(() => Transaction_ID, dr, alias);
            this.Email_Data = getIndex(() => Email_Data, dr, alias);
            this.Email_De = getIndex(() => Email_De, dr, alias);
            this.Email_Para = getIndex(() => Email_Para, dr, alias);
            this.Assunto = getIndex(() => Assunto, dr, alias);
            this.Mensagem = getIndex(() => Mensagem, dr, alias);
            this.Mensagem_TXT = getIndex(() => Mensagem_TXT, dr, alias);
            this.Data_Envio = getIndex(() => Data_Envio, dr, alias);
            this.Usuario_Envio = getIndex(() => Usuario_Envio, dr, alias);
            this.Usuario_Envio__Ide = getIndex(() => Usuario_Envio__Ide, dr, alias);
            this.Data_Alteracao = getIndex(() => Data_Alteracao, dr, alias);
            this.Status = getIndex(() => Status, dr, alias);
        }
        /// <summary>
        /// With no joined columns, indexing for a join is the same as plain indexing.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Selects all 18 columns, Id included, each built by get with the optional alias. These
        /// are the same columns that buildIndex resolves, so a reader over this list gives fill an
        /// ordinal for every field.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + get(() => Ide, alias) + @",
                " + get(() => Id, alias) + @",
                " + get(() => Filial, alias) + @",
                " + get(() => Relacionado_Tipo, alias) + @",
                " + get(() => Relacionado_Ide, alias) + @",
                " + get(() => Servico, alias) + @",
                " + get(() => Transaction_ID, alias) + @",
                " + get(() => Email_Data, alias) + @",
                " + get(() => Email_De, alias) + @",
                " + get(() => Email_Para, alias) + @",
                " + get(() => Assunto, alias) + @",
                " + get(() => Mensagem, alias) + @",
                " + get(() => Mensagem_TXT, alias) + @",
                " + get(() => Data_Envio, alias) + @",
                " + get(() => Usuario_Envio, alias) + @",
                " + get(() => Usuario_Envio__Ide, alias) + @",
                " + get(() => Data_Alteracao, alias) + @",
                " + get(() => Status, alias) + @"
                ";
        }
    }
}
