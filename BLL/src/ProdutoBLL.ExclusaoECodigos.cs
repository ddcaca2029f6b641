/*
 * Handles deleting products, moving a product's references to a new Ide, finding products by
 * linked records, and generating the next internal, manufacturer and EAN codes. Deletion runs in
 * three steps. isValidDelete blocks products that other records still use. delTransaction then
 * logs and removes the product and its dependent rows inside one DbHelper transaction.
 * delOnlyProduto picks a physical delete or a soft delete through isValidDeleteDefinitivo. The EAN
 * generator and isValidEan both rely on digitoEan to compute the check digit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL;
using Entity;
using System.Text.RegularExpressions;
using DALCore.Databases.SqlRecords;
using System.Linq;
using Util.Extensions;

namespace BLL
{
    public partial class ProdutoBLL
    {
        /// <summary>
        /// Runs only while a sync bridge is active and no product with this Ide exists yet. It
        /// finds the stored product with the same Codigo and rewrites every listed table from that
        /// product's old Ide to the incoming one.
        /// </summary>
        internal static void upRelacionadosByNewIde(Entity.Produto produto)
        {
            if (!Login.get.IsSyncBridge || valExists(produto)) return;
            if (valExists(produto)) return;
            var prodReal = getOnlyProduto(produto.Codigo);
            // Nothing to move when no stored product has the code (empty Ide) or both Ides
            // already agree.
            if (prodReal.Ide.isEmpty() || prodReal.Ide.Equals(produto.Ide)) return;

            // The product row is rewritten first, and then each related table is moved from the
            // old Ide to the new one. A table left out of this list would keep rows pointing at an
            // Ide that no longer exists.
            updateProdutoIde(prodReal.Ide, produto.Ide);
            AdicionalBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            Estoque_AtualBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            EtiquetaBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            Favorito_ProdutoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            Movimento_ProdutoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            ProducaoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            ProducaoProdutoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            Produto_ComissaoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            Produto_FornecedoresBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            FotoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            ProdutoPromocaoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            Produto_RemarcaPrecoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            ProdutoComposicaoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            ProdutoInsumoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            ProdutoPrecoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            ProdutoGradeBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            ProdutoValidadeBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
            Transferencia_ProdutoBLL.updateProdutoIde(prodReal.Ide, produto.Ide);
        }


        /// <summary>
        /// Returns the single product that db.get() yields among non-deleted products with this tax
        /// class.
        /// </summary>
        internal static Entity.Produto getByClasseImposto(Guid ideClasseImposto)
        {
            try
            {
                var db = new DAL.ProdutoDAL();
                // Rows whose Status equals Apagado are excluded, so soft-deleted products never
                // count as a match.
                db.where = SqlFilter.equal(() => db.tbl.ClasseImposto__Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, ideClasseImposto),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                };
                return db.get();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gives each adicional the product's Codigo and Ide before saving it, so the rows link to
        /// this product. All saves and the log entry share one transaction.
        /// </summary>
        public static void saveAdicionais(Entity.Produto obj)
        {
            try
            {
                DALCore.Databases.DbHelper.get.BeginTransaction();
                foreach (var adicional in obj.Adicionais)
                {
                    adicional.Produto__Codigo = obj.Codigo;
                    adicional.Produto__Ide = obj.Ide;

                    AdicionalBLL.save(adicional, Tela.Adicional_Produto);
                }
                LogBLL.save(Tipo.Gravar, Tela.Adicional_Produto.logGravou("Gravados adicionais para o produto: " + obj.Codigo), Tela.Adicional_Produto);
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch (Exception)
            {
                // Any failed save or log write rolls back every adicional saved so far, then
                // rethrows the exception.
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Same lookup pattern as getByClasseImposto, filtered by mercadological classification
        /// instead of tax class.
        /// </summary>
        internal static Entity.Produto existeJoinProdutoClassificacao(Guid classificacaoIde)
        {
            var db = new DAL.ProdutoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Classificacao_Mercadologica__Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, classificacaoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Looks up a non-deleted product by the Marca column, passing the brand Guid as a
        /// UniqueIdentifier parameter.
        /// </summary>
        public static Entity.Produto getProdutoOnlyByMarca(Guid ideMarca)
        {
            var db = new DAL.ProdutoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Marca) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Marca), SqlDbType.UniqueIdentifier, ideMarca),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };
            return db.get();
        }

        /// <summary>
        /// Looks up a non-deleted product by CEST. The parameter is the CEST record's Guid, not the
        /// CEST number.
        /// </summary>
        public static Entity.Produto getProdutobyCEST(Guid ide)
        {
            try
            {
                var db = new DAL.ProdutoDAL();
                db.where = SqlFilter.equal(() => db.tbl.CEST) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.CEST), SqlDbType.UniqueIdentifier, ide),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                };
                return db.get();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Throws an ExceptionFP with a user-facing message at the first dependency found. Product
        /// "0" is always refused. Returning normally means none of the checked relations exist for
        /// this code.
        /// </summary>
        public static void isValidDelete(string codigo)
        {
            if (codigo == "0")
                throw new Util.Exceptions.ExceptionFP("O produto 0 não pode ser apagado.");

            if (AdicionalBLL.hasAnyByProduto(codigo))
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar o produto pois existe adicional relacionado");
            if (Movimento_ProdutoBLL.hasAnyByProduto__Codigo(codigo))
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar o produto pois existem um ou mais movimentos relacionados a ele");
            if (ProdutoGradeBLL.countByProduto(codigo) > 0)
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar o produto. Ele está presente em uma ou mais grades.");
            if (ProducaoBLL.hasAnyByProduto__Codigo(codigo))
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar o produto pois existem uma ou mais fabricações relacionados a ele");
            if (ProducaoProdutoBLL.hasAnyByProduto__Codigo(codigo))
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar o produto. Ele é insumo de uma ou mais fabricações");
            if (ProdutoComposicaoBLL.hasAnyByProduto__Codigo(codigo))
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar o produto pois existe uma composição relacionada a ele");
            if (ProdutoInsumoBLL.hasAnyByProduto__Codigo(codigo))
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar o produto. Ele é insumo de uma ou mais composições");
            if (Produto_RemarcaPrecoBLL.hasAnyByProduto(codigo))
                throw new Util.Exceptions.ExceptionFP("Não é possível apagar o produto. Ele possui remarcações de preço em aberto");
        }

        /// <summary>
        /// Removes the row physically when isValidDeleteDefinitivo allows it. Otherwise it marks
        /// the row Apagado and stamps Ultima_Alteracao, so the other queries in this class stop
        /// returning it.
        /// </summary>
        public static void delOnlyProduto(Produto produto)
        {
            var db = new DAL.ProdutoDAL();
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, produto.Ide),
            };

            if (isValidDeleteDefinitivo(produto))
                db.del();
            else
            {
                // The update reuses the Ide filter and its parameter built above, and only adds
                // the two SET values.
                db.field = SqlFilter.equalOnlyField(() => db.tbl.Status) + ", " + SqlFilter.equalOnlyField(() => db.tbl.Ultima_Alteracao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultima_Alteracao), SqlDbType.DateTime, DateTime.Now));
                db.updateField();
            }
        }

        /// <summary>
        /// A physical delete is allowed only when the bridge is off and the product has no
        /// NuvemShop or Mercos id. Otherwise the row stays as a soft-deleted record.
        /// </summary>
        static bool isValidDeleteDefinitivo(Produto produto) =>
            (
                !Login.get.BridgeOn &&
                produto.IdNuvemShop.isZero() &&
                produto.IdMercos.isZero()
            );

        public static void delTransaction(Produto produto)
        {
            // Validation runs before the transaction starts, so a refused delete leaves nothing to
            // roll back.
            isValidDelete(produto.Codigo);

            // When the product does not exist, the method returns silently without logging or
            // deleting anything.
            if (valExists(produto))
            {
                try
                {
                    DALCore.Databases.DbHelper.get.BeginTransaction();
                    // The log entry is written inside the transaction, so it is discarded if any
                    // later delete fails.
                    LogBLL.save(Tipo.Apagar, Tela.Produto.logApagou(produto.Codigo), Tela.Produto);
                    delOnlyProduto(produto);
                    ProdutoGradeBLL.delByProdutoIde(produto.Ide);
                    FotoBLL.delByProdutoIde(produto.Ide);
                    ProdutoPrecoBLL.delByProdutoIde(produto.Ide);
                    Estoque_AtualBLL.delByProdutoIde(produto.Ide);
                    Produto_FornecedoresBLL.delByProdutoIde(produto.Ide);
                    Produto_ComissaoBLL.delByProdutoIde(produto.Ide);
                    ProdutoPromocaoBLL.delByProdutoIde(produto.Ide);

                    DALCore.Databases.DbHelper.get.Commit();
                }
                catch
                {
                    DALCore.Databases.DbHelper.get.Rollback();
                    throw;
                }
            }
        }

        public static void delAll()
        {
            db.Delete("Produtos", "Codigo <> ''");
            db.Commit();
        }

        /// <summary>
        /// Refuses products without a Codigo, since only a stored product can be updated.
        /// </summary>
        static void updateOnlyProduto(Entity.Produto p)
        {
            try
            {
                if (string.IsNullOrEmpty(p.Codigo))
                    throw new Util.Exceptions.ExceptionFP("O produto precisa estar gravado para ser atualizado");
                new DAL.ProdutoDAL().update(p);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Rejects the list when any CST entry has an empty tax-class Ide.
        /// </summary>
        static void validCadastrarTodos(List<Entity.Cst> listCst)
        {
            if (listCst.Any(i => i.ClasseImposto.Ide.isEmpty()))
                throw new Util.Exceptions.ExceptionFP("Preencha as classes de imposto nas informações de CST");
        }

        /// <summary>
        /// Returns an empty Produto instead of null when no non-deleted product uses this sales
        /// unit, so callers can test Ide.isEmpty().
        /// </summary>
        internal static Entity.Produto getByUnidade(Guid guid)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();
            return db.First(i => i.Unidade_Venda__Ide.Equals(guid) &&
                                 !i.Status.Equals(apagado)) ?? new Produto();
        }

        public static List<Produto> getListByCombinado(Guid guid)
        {
            int apagado = Util.Enumerators.Registro.Status.Apagado.toInt();
            return db.Get(i => i.Classificacao_Mercadologica__Ide.Equals(guid) && !i.Status.Equals(apagado)).ToList() ?? new List<Produto>();
        }

        /// <summary>
        /// The filter keeps only non-deleted rows whose Codigo parses as a bigint, so alphanumeric
        /// codes never affect the result. The value getLastLong reads from the numeric projection
        /// is then incremented by one.
        /// </summary>
        public static long nextCodigo()
        {
            var db = new DAL.ProdutoDAL();
            db.where = "((" + SqlFilter.tryParseBigInt(() => db.tbl.Codigo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + "))";
            db.field = SqlFunction.tryParseBigInt(() => db.tbl.Codigo) + "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };

            return db.getLastLong() + 1;
        }

        /// <summary>
        /// Same scheme as nextCodigo, applied to Codigo_Fabricante1.
        /// </summary>
        public static long nextCodigo_Fabricante1()
        {
            var db = new DAL.ProdutoDAL();
            db.where = "((" + SqlFilter.tryParseBigInt(() => db.tbl.Codigo_Fabricante1) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + "))";
            db.field = SqlFunction.tryParseBigInt(() => db.tbl.Codigo_Fabricante1) + "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };

            return db.getLastLong() + 1;
        }

        /// <summary>
        /// Same scheme as nextCodigo, applied to Codigo_Fabricante2.
        /// </summary>
        public static long nextCodigo_Fabricante2()
        {
            var db = new DAL.ProdutoDAL();
            db.where = "((" + SqlFilter.tryParseBigInt(() => db.tbl.Codigo_Fabricante2) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + "))";
            db.field = SqlFunction.tryParseBigInt(() => db.tbl.Codigo_Fabricante2) + "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };

            return db.getLastLong() + 1;
        }

        /// <summary>
        /// Builds the next EAN of the requested length. It takes the stored numeric EAN of that
        /// length, drops its check digit, adds one, and appends a new check digit from digitoEan.
        /// </summary>
        public static string nextCodigo_EAN(Entity.Produto.TIPO_CODIGO_EAN tipoCodigo)
        {
            int qtd = 0;

            long maxEan = 0;

            string ean = string.Empty;

            var db = new DAL.ProdutoDAL();

            // qtd is the total EAN length including the check digit. It restricts the query to
            // codes of exactly that length.
            if (tipoCodigo.Equals(Produto.TIPO_CODIGO_EAN.EAN_8))
                qtd = 8;
            else if (tipoCodigo.Equals(Produto.TIPO_CODIGO_EAN.EAN_13))
                qtd = 13;

            db.where = SqlFilter.tryParseBigInt(() => db.tbl.Codigo_EAN) + @" 
                      AND " + SqlFilter.lenEqual(() => db.tbl.Codigo_EAN, qtd) + $@"
                      AND " + SqlFilter.notEqual(() => db.tbl.Status);

            db.field = SqlFunction.tryParseBigInt(() => db.tbl.Codigo_EAN) + "";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };

            maxEan = db.getLastLong();

            // A value shorter than qtd is forced to full length with a leading 1. For example, a
            // maximum of 0 with qtd 8 becomes "10000000".
            ean = maxEan.ToString().Length < qtd ? "1" + maxEan.ToString().PadLeft(qtd - 1, '0') : maxEan.ToString();

            // Drops the last character (the check digit), increments, and pads to qtd - 1 digits.
            // For example, "7891234567895" becomes 789123456789 + 1 = "789123456790", and
            // "10000000" becomes "1000001".
            ean = (ean.Substring(0, ean.Length - 1).toLong() + 1).ToString().PadLeft(qtd - 1, '0');
            // The check digit completes the code. "789123456790" gets 1 and becomes
            // "7891234567901", and "1000001" gets 4 and becomes "10000014".
            ean = $"{ean}{digitoEan(ean)}";

            return ean;
        }

        /// <summary>
        /// Accepts only 8, 12, 13 or 14 digits. The code is left-padded to 14 so that every length
        /// puts its check digit at index 13, and the digit computed from the first 13 characters
        /// must match it.
        /// </summary>
        public static bool isValidEan(string codigo)
        {
            var regex = new Regex(@"^(\d{8}|\d{12,14})$");
            var result = regex.IsMatch(codigo);
            if (result)
            {
                // For example, "7891234567901" becomes "07891234567901".
                // digitoEan("0789123456790") returns 1, which equals codigo[13], so the code is
                // valid.
                codigo = codigo.PadLeft(14, '0');
                var digito = digitoEan(codigo.Substring(0, 13));
                result = codigo[13].ToString().toInt().Equals(digito);
            }
            return result;
        }

        /// <summary>
        /// Throws when no code was read or when the looked-up product is empty, which is what
        /// getByUnidade-style lookups return when nothing matches.
        /// </summary>
        public static void isValidProdutoTotem(string codigo, Produto selectedProduto)
        {
            if (codigo.isEmpty())
                throw new Exception("Código do produto não identificado");

            if (selectedProduto.Ide.isEmpty())
                throw new Exception("Código inválido");
        }

        /// <summary>
        /// Left-pads to 13 so that the rightmost data digit always lands on an even index, which
        /// gets weight 3. The same routine therefore serves 7-digit (EAN-8) and 12-digit (EAN-13)
        /// inputs.
        /// </summary>
        public static int digitoEan(string codigo)
        {
            codigo = codigo.PadLeft(13, '0');
            // Subtracting 48 turns each ASCII digit into its value. Even indexes are weighted 3
            // and odd ones 1. For "0789123456790" the weighted sum is 109.
            var array = Enumerable.Range(0, 13).Select(i => (codigo[i] - 48) * ((i % 2).isZero() ? 3 : 1)).ToArray();
            int soma = array.Sum();
            // This gives the distance to the next multiple of 10, with the outer % 10 turning 10
            // into 0. A sum of 109 gives (10 - 9) % 10 = 1, and a sum of 110 gives 0.
            return (10 - (soma % 10)) % 10;
        }

    }
}
