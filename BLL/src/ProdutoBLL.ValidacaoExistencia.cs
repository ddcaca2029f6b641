/*
 * Validation for products: it checks the value passed to a batch field change, finds another
 * product with the same priority code, and asks the product table whether rows exist for a given
 * key. Most existence checks build a fresh ProdutoDAL, set a where string and a parameter list,
 * then call exists or notExists. The parameter names come from the same column selectors as the
 * filter, so each filter term needs a matching parameter. The stock check throws when removing a
 * quantity would leave stock below zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DAL;
using Entity;
using static Entity.Login;
using Util.Exceptions;
using static Util.Enumerators.Registro;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using System.Linq;
using Util.Extensions;

namespace BLL {
    public partial class ProdutoBLL {

        /// <summary>
        /// Returns normally when newCampo has the runtime type the chosen field expects, and throws
        /// ExceptionFP otherwise. A null newCampo fails every `is` test, so it is rejected for any
        /// field that is type-checked. A field with no branch below passes without checks.
        /// </summary>
        private static void isValidUpdateCampos(Produto.CAMPOS_FOR_ALTERACAO_LOTE campo, object newCampo) {
            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.Selecione))
                throw new ExceptionFP("Informe o campo que deseja alterar.");

            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.Classe) && !(newCampo is Classe))
                throw new ExceptionFP("Objeto inválido.");

            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.Subclasse) && !(newCampo is Subclasse))
                throw new ExceptionFP("Objeto inválido.");

            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.Grupo) && !(newCampo is Grupo))
                throw new ExceptionFP("Objeto inválido.");

            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.Familia) && !(newCampo is Familia))
                throw new ExceptionFP("Objeto inválido.");

            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.Marca) && !(newCampo is Marca))
                throw new ExceptionFP("Objeto inválido.");

            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.AreaImpressao) && !(newCampo is Area_Impressao))
                throw new ExceptionFP("Objeto inválido.");

            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.ClassificacaoMercadologica) && !(newCampo is Classificacao_Mercadologica))
                throw new ExceptionFP("Objeto inválido.");

            // Tax class and sale unit get a second, required-value check after the type test. Each
            // cast is reached only when the type test has passed.
            if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.ClasseImposto)) {
                if (!(newCampo is ClasseImposto))
                    throw new ExceptionFP("Objeto inválido.");
                // A tax class whose Codigo equals that of a newly constructed ClasseImposto is
                // rejected as not chosen.
                if (((ClasseImposto)newCampo).Codigo.Equals(new ClasseImposto().Codigo))
                    throw new ExceptionFP("Informe uma Classe de Imposto. Esse campo é obrigatório");
            } else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.UnidadeVenda)) {
                if (!(newCampo is Unidades))
                    throw new ExceptionFP("Objeto inválido.");
                // A unit whose Ide gives true for isEmpty counts as not chosen.
                if (((Unidades)newCampo).Ide.isEmpty())
                    throw new ExceptionFP("Informe uma unidade de venda. Esse campo é obrigatório");
            } else {
                if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.CEST) && !(newCampo is CEST))
                    throw new ExceptionFP("Objeto inválido.");
                if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.NCM)) {
                    if (!(newCampo is string))
                        throw new ExceptionFP("Objeto inválido.");
                    if (newCampo.ToString().isEmpty())
                        throw new ExceptionFP("Informe um NCM. Esse campo é obrigatório");
                } else if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.Nome)) {
                    if (!(newCampo is List<Produto>))
                        throw new ExceptionFP("Objeto inválido.");
                    // For Nome, newCampo carries the whole list of products being renamed. One
                    // empty NomeAlterar rejects the whole batch, while an empty list passes.
                    if (((List<Produto>)newCampo).Where(i => i.NomeAlterar.isEmpty()).Any())
                        throw new ExceptionFP("Nome é obrigatório");
                } else {
                    if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.Preco) && !(newCampo is ProdutoPreco))
                        throw new ExceptionFP("Objeto inválido.");

                    if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.RateioDespesa) && !(newCampo is Produto))
                        throw new ExceptionFP("Objeto inválido.");

                    if (campo.Equals(Produto.CAMPOS_FOR_ALTERACAO_LOTE.ControlarEstoque) && !(newCampo is bool))
                        throw new ExceptionFP("Objeto inválido.");
                }
            }
        }

        /// <summary>
        /// Picks the code column to compare from the logged-in branch's PriorizarCodigo. It leaves
        /// out the product itself (same Codigo) and rows whose Status is Apagado. It returns the
        /// first match found.
        /// </summary>
        public static Produto valCodigoPrioritarioExists(Produto obj) {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();

            System.Linq.Expressions.Expression<Func<Produto, bool>> exprPesq = null;
            switch (Login.get.Filial.PriorizarCodigo) {
                case "Codigo_Fabricante1":
                    // With Codigo_Fabricante1 prioritized, a product whose Codigo_Fabricante1
                    // equals obj's but whose Codigo differs counts as a clash.
                    exprPesq = e => e.Codigo_Fabricante1.Equals(obj.Codigo_Fabricante1)
                       && !e.Codigo.Equals(obj.Codigo)
                       && !e.Status.Equals(apagado);
                    break;
                case "Codigo_Fabricante2":
                    exprPesq = e => e.Codigo_Fabricante2.Equals(obj.Codigo_Fabricante2)
                       && !e.Codigo.Equals(obj.Codigo)
                       && !e.Status.Equals(apagado);
                    break;
                case "Codigo_EAN":
                    exprPesq = e => e.Codigo_EAN.Equals(obj.Codigo_EAN)
                       && !e.Codigo.Equals(obj.Codigo)
                       && !e.Status.Equals(apagado);
                    break;
                default:
                    exprPesq = e => e.Codigo.Equals(obj.Codigo)
                       && !e.Codigo.Equals(obj.Codigo)
                       && !e.Status.Equals(apagado);
                    break;
            }

            // When no row matches, callers get an empty Produto instead of null.
            return db.First(exprPesq) ?? new Produto();
        }

        #region Clasificação Mercadológica
        /// <summary>
        /// True when at least one product whose Status is not Apagado refers to class pk.
        /// </summary>
        public static bool valExistsClasse(int pk) {
            var db = new DAL.ProdutoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Classe)
                + ") AND " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classe), SqlDbType.Int, pk), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()) };
            return db.exists();
        }
        /// <summary>
        /// Same check as valExistsClasse, applied to the Subclasse column.
        /// </summary>
        public static bool valExistsSubclasse(int pk) {
            var db = new DAL.ProdutoDAL();

            db.where = SqlFilter.equal(() => db.tbl.Subclasse) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Subclasse), SqlDbType.Int, pk), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()) };
            return db.exists();
        }
        /// <summary>
        /// Same check as valExistsClasse, applied to the Grupo column.
        /// </summary>
        public static bool valExistsGrupo(int pk) {
            var db = new DAL.ProdutoDAL();

            db.where = SqlFilter.equal(() => db.tbl.Grupo) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Grupo), SqlDbType.Int, pk), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()) };
            return db.exists();
        }
        /// <summary>
        /// Same check as valExistsClasse, applied to the Familia column.
        /// </summary>
        public static bool valExistsFamilia(int pk) {
            var db = new DAL.ProdutoDAL();

            db.where = SqlFilter.equal(() => db.tbl.Familia) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Familia), SqlDbType.Int, pk), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()) };
            return db.exists();
        }
        #endregion


        /// <summary>
        /// True when a product whose Status is not Apagado uses sale unit pk. The key is passed as
        /// UniqueIdentifier, not Int.
        /// </summary>
        public static bool ValExistsUnidade(Guid pk) {

            var db = new DAL.ProdutoDAL();

            db.where = SqlFilter.equal(() => db.tbl.Unidade_Venda__Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Unidade_Venda__Ide), SqlDbType.UniqueIdentifier, pk), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()) };
            return db.exists();
        }

        /// <summary>
        /// True when a product other than this one, with a different Ide and a Status other than
        /// Apagado, already has this Codigo. Leaving out its own Ide means an update that keeps the
        /// same code does not clash with itself.
        /// </summary>
        public static bool valExistsCodigo(Produto produto) {
            var db = new DAL.ProdutoDAL();

            db.where = SqlFilter.equal(() => db.tbl.Codigo) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Ide) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>
         {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, produto.Codigo.ToUpper())
           ,SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, produto.Ide)
           ,SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
         };
            return db.exists();
        }

        /// <summary>
        /// Like valExistsCodigo but without excluding any Ide, so this suits a code that is not yet
        /// tied to a saved product. A null codigo throws at ToUpper.
        /// </summary>
        public static bool valExists(string codigo) {
            var db = new DAL.ProdutoDAL();

            db.where = SqlFilter.equal(() => db.tbl.Codigo) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigo.ToUpper()), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()) };
            return db.exists();
        }

        /// <summary>
        /// Matches by Ide alone with no Status filter, so rows whose Status is Apagado still count
        /// as existing.
        /// </summary>
        public static bool valExists(Produto obj) {
            var db = new DAL.ProdutoDAL();

            // If SqlFilter.equal returns null, the where becomes an empty string instead of null.
            db.where = SqlFilter.equal(() => db.tbl.Ide) ?? "";

            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.exists();
        }

        /// <summary>
        /// The same Ide-only lookup as valExists(Produto), but the result comes from notExists.
        /// </summary>
        public static bool valNotExists(Produto obj) {
            var db = new DAL.ProdutoDAL();

            db.where = SqlFilter.equal(() => db.tbl.Ide) ?? "";

            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.notExists();
        }

        /// <summary>
        /// Only stock-controlled products are checked. When no exception is thrown, the caller may
        /// remove qtde from estoqueAtual.
        /// </summary>
        public static void validBaixarEstoque(Produto produto, decimal estoqueAtual, decimal qtde, ProdutoComposicao composicao,
            decimal valorFinalFixado = 0, decimal valorUnitItem = 0) {
            if (produto.Controlar_Estoque) {
                // A fixed total replaces the quantity, for example 30.00 / 7.50 = 4 units. This
                // happens only when both values are above zero, so the default zeros keep the qtde
                // passed in.
                if (valorFinalFixado.isGreaterThanZero() && valorUnitItem.isGreaterThanZero())
                    qtde = valorFinalFixado / valorUnitItem;

                // Products that are not manufactured are always checked. Manufactured ones are
                // checked only when their composition lowers stock. Because `||` short-circuits,
                // composicao is read only for manufactured products.
                if (
                    !produto.Fabricado || (produto.Fabricado && composicao.BaixarEstoque)
                   ) {
                    // Reaching exactly zero is allowed: stock 4 with qtde 4 passes, while qtde 5
                    // leaves -1 and throws.
                    if ((estoqueAtual - qtde).isLessThanZero())
                        throw new ExceptionFP("Produto não possui estoque suficiente");
                }
            }
        }
    }
}
