/*
 * Pushes local products and add-ons to the remote catalog, then writes remote ids and sync flags
 * back to the local database. A product with no remote id is created; one that has an id gets
 * either a full update or an availability-only update, depending on its sync flag. Products that
 * are not add-ons are then placed under their category. The write-back step fetches the menu and
 * the option groups of its SKUs, matches local products by code, and stores ids and flags through
 * updateSyncIfood. Both public batch methods log their start and end.
 */
using ApiIfood.Providers;
using System.Collections.Generic;
using ApiIfood.Responses;
using Entity;
using System.Linq;
using ApiIfood.Requests;
using System;
using DAL;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace BLL.Ifood
{
    public class ProdutoIfoodBLL
    {
        public static void syncProdutos(List<Produto> listProdutos)
        {
            IfoodBLL.insertLog("> Iniciando sincronia Produtos e Adicionais...", true);

            // An empty list returns before the menu is fetched.
            if (!listProdutos.Any())
            {
                IfoodBLL.insertLog(">------ Não foram encontrados registros para serem sincronizados.");
                return;
            }

            // The menu is fetched once and shared by every product's category link.
            var listCategorias = CategoriaIfoodBLL.listCardapio();

            foreach (Produto produto in listProdutos)
            {
                syncProduto(produto, false);
                // Add-ons are synced but never linked to a category.
                if (!produto.Adicional)
                    CategoriaLinkIfoodBLL.syncCategoriaLink(listCategorias, produto);
            }

            IfoodBLL.insertLog(string.Format(">------ Produtos e Adicionais sincronizados com sucesso! ({0} registros)", listProdutos.Count));
        }

        public static void syncProduto(Produto produto, bool isAdicional = false)
        {
            try
            {
                if (produto.IdIfood.isEmpty())
                {

                    insertProdutoIfood(new ProdutoRequest().createRequestForInsert(produto));

                    // When the product has a main photo, an update built from the same product
                    // follows the insert.
                    if (produto.FotoPrincipal.Ide.isNotEmpty())
                        updateProdutoIfood(new ProdutoRequest().createRequestForUpdate(produto), produto.Codigo);
                }
                else
                {
                    ProdutoRequest requestAvailability = new ProdutoRequest().createRequestForUpdate(produto);

                    // With the ATIVAR_PRODUTO flag the whole product is patched. With any other
                    // flag only the availability, taken from the full update request, is sent.
                    if (produto.SincronizarIfood.Equals(Produto.SINCRONIZAR_IFOOD.ATIVAR_PRODUTO.toInt()))
                        updateProdutoIfood(requestAvailability, produto.Codigo);
                    else
                        updateStatusProdutoIfood(new ProdutoRequest().createRequestForAvailabilityUpdate(requestAvailability.availability), produto.Codigo);
                }
            }
            catch (Exception ex)
            {
                // A conflict is detected by "409" or "Conflict" in the message, for example when
                // an insert hits a product that already exists remotely. It falls back to the
                // update path. If that update also throws, the error propagates.
                if (ex.getExceptionMessage().Contains("409") || ex.getExceptionMessage().Contains("Conflict"))
                {
                    ProdutoRequest requestAvailability = new ProdutoRequest().createRequestForUpdate(produto);

                    if (produto.SincronizarIfood.Equals(Produto.SINCRONIZAR_IFOOD.ATIVAR_PRODUTO.toInt()))
                        updateProdutoIfood(requestAvailability, produto.Codigo);
                    else
                        updateStatusProdutoIfood(new ProdutoRequest().createRequestForAvailabilityUpdate(requestAvailability.availability), produto.Codigo);
                }
                else
                    throw;
            }
        }

        public static void updateProdutoFields(List<Produto> listProdutos, List<Adicional> listAdicionais)
        {
            IfoodBLL.insertLog("> Atualizando campos no banco de dados local...", true);

            // The method returns only when both lists are empty; one empty list still proceeds.
            if (!listProdutos.Any() && !listAdicionais.Any())
            {
                IfoodBLL.insertLog(">------ Não foram encontrados registros para serem sincronizados.");
                return;
            }

            var listCategorias = CategoriaIfoodBLL.listCardapio();
            // Collects the distinct SKU ids across all categories. For example, SKUs a, b, a give
            // a and b.
            var listCodigo = listCategorias.SelectMany(i => i.skus).Select(i => i.id).Select(i => i).GroupBy(i => i).Select(i => i.FirstOrDefault()).ToList();
            var listOptionGroupAdicional = OptionGroupIfoodBLL.listAllOptionGroupsFromCodList(listCodigo);
            // Add-on products are the options of those SKUs' option groups, flattened into one
            // list.
            var listProdAdicional = listOptionGroupAdicional.SelectMany(i => i.options).ToList();

            foreach (Produto produto in listProdutos)
            {
                var categoria = listCategorias.FirstOrDefault(i => i.externalCode.Equals(produto.Classificacao_Mercadologica__Ide.ToString())) ?? new CategoriaResponse();
                var produtoIfood = categoria.skus.FirstOrDefault(i => i.externalCode.Equals(produto.Codigo)) ?? new ProdutoResponse();
                if (produto.Adicional)
                {
                    // Add-ons are matched by code among the options instead of the category SKUs,
                    // and an empty response stands in when none matches.
                    var produtoIfoodAdicional = listProdAdicional.FirstOrDefault(i => i.externalCode.Equals(produto.Codigo)) ?? new ProdutoResponse();
                    if ((produto.IdIfood.isEmpty() && produtoIfoodAdicional.id.isNotEmpty()) || produto.SincronizarIfood.Equals(Produto.SINCRONIZAR_IFOOD.ATUALIZADO.toInt()))
                        updateSyncIfood(produto, produtoIfoodAdicional.id);
                }
                else
                {
                    // The write happens when the local id is missing but a remote one was found,
                    // or when the product is flagged ATUALIZADO.
                    if ((produto.IdIfood.isEmpty() && produtoIfood.id.isNotEmpty()) || produto.SincronizarIfood.Equals(Produto.SINCRONIZAR_IFOOD.ATUALIZADO.toInt()))
                        updateSyncIfood(produto, produtoIfood.id);
                }
            }

            IfoodBLL.insertLog(">------ Registros atualizados com sucesso!");
        }

        private static void updateSyncIfood(Produto produto, string idIfood)
        {
            // This guard repeats the callers' condition: a product that already has an id and is
            // not flagged ATUALIZADO is left untouched.
            if (produto.IdIfood.isNotEmpty() && !produto.SincronizarIfood.Equals(Produto.SINCRONIZAR_IFOOD.ATUALIZADO.toInt()))
                return;

            ProdutoDAL db = new ProdutoDAL();
            // The update is keyed on Codigo. IdIfood is set only when empty, and the flag moves
            // from ATUALIZADO to SINCRONIZANDO. For example, an empty id with the ATUALIZADO flag
            // sets both fields using three parameters.
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, produto.Codigo)
            };

            if (produto.IdIfood.isEmpty())
            {
                db.field = (SqlFilter.equalOnlyField(() => db.tbl.IdIfood) ?? "");
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdIfood), System.Data.SqlDbType.UniqueIdentifier, idIfood.toGuid()));
            }

            if (produto.SincronizarIfood.Equals(Produto.SINCRONIZAR_IFOOD.ATUALIZADO.toInt()))
            {
                // The comma is added only when IdIfood was already placed in the field list.
                db.field = db.field + (db.field.isNotEmpty() ? ", " : string.Empty) + " " + SqlFilter.equalOnlyField(() => db.tbl.SincronizarIfood);
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(SqlFilter.get(() => db.tbl.SincronizarIfood), System.Data.SqlDbType.Int, Produto.SINCRONIZAR_IFOOD.SINCRONIZANDO.toInt()));
            }

            db.updateField();
        }

        private static void insertProdutoIfood(ProdutoRequest produtoRequest)
        { 
            new ProdutoProvider().postProduto(produtoRequest);
        }

        private static void updateProdutoIfood(ProdutoRequest produtoRequest, string codigoProduto)
        {
            new ProdutoProvider().patchProduto(produtoRequest, codigoProduto);
        }

        /// <summary>
        /// Sends only the status request built from availability, not the full product.
        /// </summary>
        private static void updateStatusProdutoIfood(ProdutoRequest produtoRequest, string codigoProduto)
        {
            new ProdutoProvider().patchStatusProduto(produtoRequest, codigoProduto);
        }
    }
}
