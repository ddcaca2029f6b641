/*
 * Maps between Partner objects and rows of the Partner table. It builds the column lists and
 * parameter names for INSERT and UPDATE text, makes the SqlParameter array that binds an object's
 * values to those names, and reads rows back into new Partner objects. Reading takes two steps:
 * buildIndex finds each column's ordinal in the current SqlDataReader and stores it in the int
 * field of the same name, then fill reads by those ordinals. So buildIndex must run on a reader
 * before fill is called for its rows. The write builders and getParameters cover the same fifteen
 * columns, while Id appears only in the select and read paths.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Maps Partner rows to objects. The int fields hold reader column ordinals, set by buildIndex
    /// before fill; their names are the column names.
    /// </summary>
    public class PartnerCoreDR : DataRecord<Partner>
    {
        /// <summary>
        /// Every field is zero until buildIndex runs, so an unindexed field reads column 0. The
        /// lambdas below turn each field's name into a column or parameter name, so renaming a
        /// field also renames the SQL column it maps.
        /// </summary>
        public int Ide, Id, Nome, Endereco, Numero, Complemento, Bairro, Cidade, UF, CEP, CNPJ, Fone1, Email, Data_Alteracao, Status, Bloquear_Boleto;

        public override string TABLE_NAME { get; } = "Partner";
        /// <summary>
        /// The alias is the class name, so SQL built from TABLE_ALIAS can qualify Partner columns
        /// with it; TABLE_NAME is the bare name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Partner AS PartnerCoreDR";

        /// <summary>
        /// The key is Ide alone, built by the same helper as each entry of allUpdateValues, so the
        /// Guid, not the integer Id, identifies a Partner row here.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Id is read back only; the database sets it.
        /// </summary>
        public override SqlParameter[] getParameters(Partner obj)
        {
            // Strings are cast to object so that ?? can fall back to DBNull.Value, because
            // SqlClient treats a parameter whose Value is null as not supplied. Guid, DateTime,
            // int and bool values can't be null and pass as they are. Each name comes from
            // SqlFilter.get on the same field that allInsertValues uses, which keeps placeholders
            // and parameters matched.
            return new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, (object)obj.Nome ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Endereco), SqlDbType.VarChar, (object)obj.Endereco ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Numero), SqlDbType.VarChar, (object)obj.Numero ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Complemento), SqlDbType.VarChar, (object)obj.Complemento ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Bairro), SqlDbType.VarChar, (object)obj.Bairro ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Cidade), SqlDbType.VarChar, (object)obj.Cidade ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => UF), SqlDbType.VarChar, (object)obj.UF ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => CEP), SqlDbType.VarChar, (object)obj.CEP ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => CNPJ), SqlDbType.VarChar, (object)obj.CNPJ ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Fone1), SqlDbType.VarChar, (object)obj.Fone1 ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Email), SqlDbType.VarChar, (object)obj.Email ?? DBNull.Value),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Bloquear_Boleto), SqlDbType.Bit, obj.Bloquear_Boleto)
            };
        }

        /// <summary>
        /// INSERT column list. Its order must match allInsertValues entry for entry, since SQL
        /// pairs columns and values by position. Adding a column means adding it here, at the same
        /// position in allInsertValues, and in getParameters.
        /// </summary>
        public override string allInsert()
        {
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Endereco) + @",
                    " + SqlField.onlyField(() => Numero) + @",
                    " + SqlField.onlyField(() => Complemento) + @",
                    " + SqlField.onlyField(() => Bairro) + @",
                    " + SqlField.onlyField(() => Cidade) + @",
                    " + SqlField.onlyField(() => UF) + @",
                    " + SqlField.onlyField(() => CEP) + @",
                    " + SqlField.onlyField(() => CNPJ) + @",
                    " + SqlField.onlyField(() => Fone1) + @",
                    " + SqlField.onlyField(() => Email) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Bloquear_Boleto) + @"
                    ";
        }

        /// <summary>
        /// VALUES placeholders built from the same fields, in the same order, as allInsert. Each
        /// entry needs a parameter of that name in getParameters, or SQL Server rejects the command
        /// as using an undeclared variable.
        /// </summary>
        public override string allInsertValues()
        {
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Endereco) + @",
                    " + SqlFilter.get(() => Numero) + @",
                    " + SqlFilter.get(() => Complemento) + @",
                    " + SqlFilter.get(() => Bairro) + @",
                    " + SqlFilter.get(() => Cidade) + @",
                    " + SqlFilter.get(() => UF) + @",
                    " + SqlFilter.get(() => CEP) + @",
                    " + SqlFilter.get(() => CNPJ) + @",
                    " + SqlFilter.get(() => Fone1) + @",
                    " + SqlFilter.get(() => Email) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Bloquear_Boleto) + @"
                    ";
        }

        /// <summary>
        /// UPDATE SET list with one assignment per written column, the key Ide included. Each is
        /// bound to the parameter of the same name from getParameters. Id stays out, so an update
        /// never writes it.
        /// </summary>
        public override string allUpdateValues()
        {
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Endereco) + @",
                    " + SqlFilter.equalOnlyField(() => Numero) + @",
                    " + SqlFilter.equalOnlyField(() => Complemento) + @",
                    " + SqlFilter.equalOnlyField(() => Bairro) + @",
                    " + SqlFilter.equalOnlyField(() => Cidade) + @",
                    " + SqlFilter.equalOnlyField(() => UF) + @",
                    " + SqlFilter.equalOnlyField(() => CEP) + @",
                    " + SqlFilter.equalOnlyField(() => CNPJ) + @",
                    " + SqlFilter.equalOnlyField(() => Fone1) + @",
                    " + SqlFilter.equalOnlyField(() => Email) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Bloquear_Boleto) + @"
                    ";
        }

        /// <summary>
        /// Reads one row by the ordinals buildIndex stored, and each extension converts the value
        /// at that ordinal to the property's type. Call it only after buildIndex on the same
        /// reader, because ordinals taken from another query's column order would read the wrong
        /// columns.
        /// </summary>
        public override Partner fill(SqlDataReader dr)
        {
            Partner obj = new Partner();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Nome = dr.toString(Nome);
            obj.Endereco = dr.toString(Endereco);
            obj.Numero = dr.toString(Numero);
            obj.Complemento = dr.toString(Complemento);
            obj.Bairro = dr.toString(Bairro);
            obj.Cidade = dr.toString(Cidade);
            obj.UF = dr.toString(UF);
            obj.CEP = dr.toString(CEP);
            obj.CNPJ = dr.toString(CNPJ);
            obj.Fone1 = dr.toString(Fone1);
            obj.Email = dr.toString(Email);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            obj.Bloquear_Boleto = dr.toBool(Bloquear_Boleto);
            return obj;
        }

        /// <summary>
        /// Partner has no nested records, so both join methods forward to their plain counterparts
        /// and the two read paths give the same object.
        /// </summary>
        public override Partner fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        /// <summary>
        /// Looks up every column's ordinal once per reader through SqlFunction.getIndex, passing
        /// the alias so that names qualified by allFields can be found. The results stay in this
        /// instance's fields, so one instance serves one reader at a time.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Endereco = SqlFunction.getIndex(() => Endereco, dr, alias);
            Numero = SqlFunction.getIndex(() => Numero, dr, alias);
            Complemento = SqlFunction.getIndex(() => Complemento, dr, alias);
            Bairro = SqlFunction.getIndex(() => Bairro, dr, alias);
            Cidade = SqlFunction.getIndex(() => Cidade, dr, alias);
            UF = SqlFunction.getIndex(() => UF, dr, alias);
            CEP = SqlFunction.getIndex(() => CEP, dr, alias);
            CNPJ = SqlFunction.getIndex(() => CNPJ, dr, alias);
            Fone1 = SqlFunction.getIndex(() => Fone1, dr, alias);
            Email = SqlFunction.getIndex(() => Email, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Bloquear_Boleto = SqlFunction.getIndex(() => Bloquear_Boleto, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Select list for every mapped column, Id included, with each name built by SqlField.get
        /// and the optional alias. Pass the same alias here and to buildIndex so the ordinal lookup
        /// finds the columns this list produced.
        /// </summary>
        public override string allFields(String alias = null)
        {
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Endereco, alias) + @",
                " + SqlField.get(() => Numero, alias) + @",
                " + SqlField.get(() => Complemento, alias) + @",
                " + SqlField.get(() => Bairro, alias) + @",
                " + SqlField.get(() => Cidade, alias) + @",
                " + SqlField.get(() => UF, alias) + @",
                " + SqlField.get(() => CEP, alias) + @",
                " + SqlField.get(() => CNPJ, alias) + @",
                " + SqlField.get(() => Fone1, alias) + @",
                " + SqlField.get(() => Email, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Bloquear_Boleto, alias) + @"
                ";
        }
    }
}
