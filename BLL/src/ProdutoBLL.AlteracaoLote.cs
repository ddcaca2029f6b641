/*
 * Performs batch and single-record updates on the product table. Each update builds a ProdutoDAL,
 * puts the SET list in field, the row filter in where and the matching SqlParameter list in param,
 * then calls updateField. The batch path takes a field selector and one new value, maps the
 * selector to one or two columns plus a last-change timestamp, and applies them to every listed
 * product whose status is not deleted. Names are updated with one statement per product, because
 * each product carries its own new name. The validator checks that the from and to values have the
 * expected type and differ, and that some fields are filled in.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using Google.Authenticator;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class ProdutoBLL
    {
        /// <summary>
        /// Writes one new value to a chosen column for a whole list of products in a single UPDATE.
        /// The check call runs before any DAL is built, so an exception from it leaves the table
        /// untouched. newCampo must be of the type the matching branch casts it to; any other type
        /// fails with an InvalidCastException at that cast.
        /// </summary>
        private static void updateCamposEmLote(Produto.CAMPOS_FOR_ALTERACAO_LOTE campo,List<Produto> produtos, object newCampo)
        {
            isValidUpdateCampos(campo, newCampo);
            
            var db = new DAL.ProdutoDAL();
            // Rows are limited to the ids of the given products and to those whose Status differs
            // from the deleted status bound below. Deleted products are therefore skipped even
            // when they are in the list.
            db.where = SqlFilter.inForGuidOnlyField<int>(() => db.tbl.Ide, produtos.Select(i=>i.Ide).ToList())+" AND\r\n                              " +
                  SqlFilter.notEqualOnlyField<int>(() => db.tbl.Status);
            // param starts here with only the Status value. The branch below and the timestamp
            // step append to this same list, so every placeholder in field and where has its value
            // in one collection.
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt()) };

            // Classe, Subclasse, Grupo and Familia are written by their integer Codigo. The later
            // entity branches write the Guid Ide of the chosen entity as a UniqueIdentifier.
            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CLASSE))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Classe) ?? "";                
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(()=> db.tbl.Classe), System.Data.SqlDbType.Int, ((Classe)newCampo).Codigo));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.SUBCLASSE))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Subclasse) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Subclasse), System.Data.SqlDbType.Int, ((Subclasse)newCampo).Codigo));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.GRUPO))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Grupo) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Grupo), System.Data.SqlDbType.Int, ((Grupo)newCampo).Codigo));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.FAMILIA))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Familia) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Familia), System.Data.SqlDbType.Int, ((Familia)newCampo).Codigo));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.MARCA))
            {
                // Marca is bound by its Ide as a UniqueIdentifier, although the validator compares
                // Marca values by Codigo.
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Marca) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Marca), System.Data.SqlDbType.UniqueIdentifier, ((Marca)newCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.AREADEIMPRESSAO))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Area_Impressao__Ide) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Area_Impressao__Ide), System.Data.SqlDbType.UniqueIdentifier, ((Area_Impressao)newCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CLASSIFICACAOMERCADOLOGICA))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Classificacao_Mercadologica__Ide) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Classificacao_Mercadologica__Ide), System.Data.SqlDbType.UniqueIdentifier, ((Classificacao_Mercadologica)newCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CLASSEIMPOSTO))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.ClasseImposto__Ide) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.ClasseImposto__Ide), System.Data.SqlDbType.UniqueIdentifier, ((ClasseImposto)newCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.UNIDADEVENDA))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Unidade_Venda__Ide) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Unidade_Venda__Ide), System.Data.SqlDbType.UniqueIdentifier, ((Unidades)newCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CEST))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.CEST) ?? "";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CEST), System.Data.SqlDbType.UniqueIdentifier, ((CEST)newCampo).Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.NCM))
            {
                // The CEST is looked up from the new NCM code, and both columns are set in the
                // same statement so they change together. For the update to run, the lookup must
                // return an object whose Ide can be read.
                var cest = CESTBLL.getByNCM(newCampo.ToString());

                // Two assignments are joined with a comma, so this one UPDATE sets both NCM and
                // CEST.
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.NCM) + ",\r\n                              " +
                              SqlFilter.equalOnlyField<int>(() => db.tbl.CEST) + " ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NCM), System.Data.SqlDbType.VarChar, newCampo.ToString()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CEST), System.Data.SqlDbType.UniqueIdentifier, cest.Ide));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.FRACIONADO_E_QTD_DECIMAIS))
            {
                // Here newCampo is a Produto used only to carry values. Its Fracionado flag and
                // Qtde_Decimal count are both copied, so a carrier with Fracionado true and
                // Qtde_Decimal 3 sets both columns on every target row.
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Fracionado) + ", \r\n                                  " +
                                  SqlFilter.equalOnlyField<int>(() => db.tbl.Qtde_Decimal) + " ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Fracionado), System.Data.SqlDbType.Bit, ((Produto)newCampo).Fracionado));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Qtde_Decimal), System.Data.SqlDbType.Int, ((Produto)newCampo).Qtde_Decimal));
            }
            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.EXPORTAR_BALANCA))
            {
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Exportar_Balanca) ?? "";
                // newCampo is converted with toBoolObject before it is bound as a Bit, so the
                // caller may pass the flag in a form other than a typed bool.
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Exportar_Balanca), System.Data.SqlDbType.Bit, newCampo.toBoolObject()));
            }

            // Ultima_Alteracao is appended after the field-specific assignments, so a batch change
            // always marks the rows as changed. It uses the server's local DateTime.Now.
            db.field +=", "+SqlFilter.equalOnlyField<int>(() => db.tbl.Ultima_Alteracao);
            db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ultima_Alteracao), System.Data.SqlDbType.DateTime, DateTime.Now));
         

            // The update runs only when a real field was chosen. The INVALIDO selector builds the
            // statement but never executes it.
            if (!campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.INVALIDO))
                db.updateField();
        }

        /// <summary>
        /// Renames each product to its own NomeAlterar value, so one UPDATE is issued per product
        /// instead of one for the whole list. The check call comes first, so if it throws, no
        /// product is renamed.
        /// </summary>
        private static void updateNomeEmLote(List<Produto> produtos)
        {
            isValidUpdateCampos(Produto.CAMPOS_FOR_ALTERACAO_LOTE.NOME, produtos);

            foreach (var p in produtos)
            {
                // A fresh DAL is created for each product, and field, where and param are all set
                // anew before its updateField call.
                var db = new DAL.ProdutoDAL();
                db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.Nome) + ",\r\n                              " +
                              SqlFilter.equalOnlyField<int>(() => db.tbl.Ultima_Alteracao);
                // Matches a single product by Ide and, as in the batch path, leaves rows with the
                // deleted status unchanged.
                db.where = SqlFilter.equalOnlyField<int>(() => db.tbl.Ide) + " AND\r\n                              " +
                              SqlFilter.notEqualOnlyField<int>(() => db.tbl.Status);
                // The parameter list holds the SET values first (name and timestamp), then the
                // filter values (Ide and the deleted status).
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, p.NomeAlterar),
                                                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ultima_Alteracao), System.Data.SqlDbType.DateTime, DateTime.Now),
                                                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, p.Ide),
                                                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
                                                   };

                db.updateField();
            }
        }

        /// <summary>
        /// Sets NCM on every product whose Codigo equals the given code; if several rows share that
        /// code, all of them change. Unlike the NCM branch of the batch path, it does not change
        /// CEST, does not stamp Ultima_Alteracao and does not filter on Status.
        /// </summary>
        public static void updateNcmByProduto(string codigo, string novoNcm)
        {
            var db = new DAL.ProdutoDAL();
            db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.NCM) ?? "";
            // The filter is wrapped in parentheses and holds only the Codigo equality.
            db.where = $"({SqlFilter.equalOnlyField<int>(() => db.tbl.Codigo)})";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NCM), System.Data.SqlDbType.VarChar, novoNcm),
                                                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, codigo)
                                                   };

            db.updateField();
        }

        /// <summary>
        /// Writes the product's tax class Ide and a new Ultima_Alteracao, matching by Ide only with
        /// no Status filter. produto.ClasseImposto must be set, because its Ide is read directly.
        /// </summary>
        public static void updateClasseImpostoByProduto(Entity.Produto produto)
        {
            var db = new DAL.ProdutoDAL();
            db.field = SqlFilter.equalOnlyField<int>(() => db.tbl.ClasseImposto__Ide) + ",\r\n                          " +
                          SqlFilter.equalOnlyField<int>(() => db.tbl.Ultima_Alteracao);
            db.where = $"({SqlFilter.equalOnlyField<int>(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.ClasseImposto__Ide), System.Data.SqlDbType.UniqueIdentifier, produto.ClasseImposto.Ide),
                                                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ultima_Alteracao), System.Data.SqlDbType.DateTime, DateTime.Now),
                                                    SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, produto.Ide)
                                                   };

            db.updateField();
        }

        /// <summary>
        /// Checks a from/to pair for one field before a batch change. In each type-checked branch,
        /// a null or wrongly typed value on either side fails the is test and raises "Objeto
        /// inválido.", and equal values raise the "must differ" message. Selectors with no branch
        /// here, such as FRACIONADO_E_QTD_DECIMAIS, EXPORTAR_BALANCA and NOME, pass without checks.
        /// </summary>
        private static void isValidUpdateCampos(Produto.CAMPOS_FOR_ALTERACAO_LOTE campo,object oldCampo, object newCampo)
        {
            // Choosing no field is rejected first, whatever values are passed.
            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.INVALIDO))
                throw new ExceptionFP("Informe o campo que deseja alterar.");

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CLASSE))
            {
                if (!(oldCampo is Classe) || !(newCampo is Classe))
                    throw new ExceptionFP("Objeto inválido.");
                // Classe, Subclasse, Grupo, Familia, Marca, Area_Impressao and ClasseImposto are
                // compared by Codigo. Classificacao_Mercadologica, Unidades and CEST are compared
                // by Ide.
                if ((oldCampo as Classe).Codigo.Equals((newCampo as Classe).Codigo))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.SUBCLASSE))
            {
                if (!(oldCampo is Subclasse) || !(newCampo is Subclasse))
                    throw new ExceptionFP("Objeto inválido.");
                if ((oldCampo as Subclasse).Codigo.Equals((newCampo as Subclasse).Codigo))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.GRUPO))
            {
                if (!(oldCampo is Grupo) || !(newCampo is Grupo))
                    throw new ExceptionFP("Objeto inválido.");
                if ((oldCampo as Grupo).Codigo.Equals((newCampo as Grupo).Codigo))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.FAMILIA))
            {
                if (!(oldCampo is Familia) || !(newCampo is Familia))
                    throw new ExceptionFP("Objeto inválido.");
                if ((oldCampo as Familia).Codigo.Equals((newCampo as Familia).Codigo))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.MARCA))
            {
                if (!(oldCampo is Marca) || !(newCampo is Marca))
                    throw new ExceptionFP("Objeto inválido.");
                if ((oldCampo as Marca).Codigo.Equals((newCampo as Marca).Codigo))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.AREADEIMPRESSAO))
            {
                if (!(oldCampo is Area_Impressao) || !(newCampo is Area_Impressao))
                    throw new ExceptionFP("Objeto inválido.");
                if ((oldCampo as Area_Impressao).Codigo.Equals((newCampo as Area_Impressao).Codigo))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CLASSIFICACAOMERCADOLOGICA))
            {
                if (!(oldCampo is Classificacao_Mercadologica) || !(newCampo is Classificacao_Mercadologica))
                    throw new ExceptionFP("Objeto inválido.");
                // This branch has no mandatory check, so moving products to a
                // Classificacao_Mercadologica with an empty Ide is accepted here.
                if ((oldCampo as Classificacao_Mercadologica).Ide.Equals((newCampo as Classificacao_Mercadologica).Ide))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CLASSEIMPOSTO))
            {
                if (!(oldCampo is ClasseImposto) || !(newCampo is ClasseImposto))
                    throw new ExceptionFP("Objeto inválido.");
                if ((oldCampo as ClasseImposto).Codigo.Equals((newCampo as ClasseImposto).Codigo))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
                // A freshly constructed ClasseImposto supplies the default Codigo. A new value
                // still carrying that default counts as not chosen and is rejected, because the
                // tax class is mandatory.
                if ((newCampo as ClasseImposto).Codigo.Equals(new ClasseImposto().Codigo))
                    throw new ExceptionFP("Informe uma Classe de Imposto. Esse campo é obrigatório");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.UNIDADEVENDA))
            {
                if (!(oldCampo is Unidades) || !(newCampo is Unidades))
                    throw new ExceptionFP("Objeto inválido.");
                if ((oldCampo as Unidades).Ide.Equals((newCampo as Unidades).Ide))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
                // The sales unit is mandatory, so an empty Ide is rejected. This check runs after
                // the equality test.
                if ((newCampo as Unidades).Ide.isEmpty())
                    throw new ExceptionFP("Informe uma unidade de venda. Esse campo é obrigatório");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CEST))
            {
                if (!(oldCampo is CEST) || !(newCampo is CEST))
                    throw new ExceptionFP("Objeto inválido.");
                // CEST has no mandatory check here; only the type and a change of Ide are
                // required.
                if ((oldCampo as CEST).Ide.Equals((newCampo as CEST).Ide))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
            }

            else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.NCM))
            {
                // NCM values are passed as plain strings, not entities, and are compared by their
                // text.
                if (!(oldCampo is string) || !(newCampo is string))
                    throw new ExceptionFP("Objeto inválido.");
                // Equality is tested before emptiness, so an unchanged value always gets the "must
                // differ" message before the mandatory-NCM check is reached.
                if (oldCampo.ToString().Equals(newCampo.ToString()))
                    throw new ExceptionFP("Os campos de e para devem ser diferentes.");
                if (newCampo.ToString().isEmpty())
                    throw new ExceptionFP("Informe um NCM. Esse campo é obrigatório");
            }

        }

    }
}
