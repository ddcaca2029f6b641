/*
 * Pushes changed products from one price table to the NuvemShop store and stores the returned
 * remote ids back in the local database. sendProducts loads candidates through
 * listJoinForNuvemShop, skips kits, and passes each product to sendProduct. sendProduct creates,
 * updates or deletes the remote product, its variant and its photos through the API providers.
 * After each remote change, updateFieldsProdutoNuvemShop or updateFieldsFotoNuvemShop writes the
 * new id, or zero, to the row. Progress and errors go to the static logHistory, errorHistory and
 * worker shared on NuvemShopBLL.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using ApiNuvemShop.Exceptions;
using ApiNuvemShop.Provider;
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace BLL.NuvemShop
{
    public class ProductNuvemShopBLL
    {
        public static void sendProducts(Guid ideTabelaPreco)
        {
            // Holds the code of the product being sent, and is declared outside the try so the
            // catch blocks can say which product failed.
            string codigo = string.Empty;
            // One try wraps the whole loop, so the first exception stops the batch and later
            // products are not sent; products sent before it keep their saved ids.
            try
            {
                List<Produto> objs = listJoinForNuvemShop(ideTabelaPreco);
                // Kits are never sent, but the success message below reports objs.Count, which
                // still includes them.
                objs.Where(i => !i.Tipo.Equals(Produto.TIPO.kit.toStringDescription())).ToList().ForEach(i =>
                {
                    codigo = i.getCodigo_PadraoFilial;
                    sendProduct(i);
                });

                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}>------ Produtos enviados para NuvemShop com sucesso! ({objs.Count} registros) {Environment.NewLine}";
            }
            catch (ApiRequestException ex)
            {
                // ApiRequestException carries the HTTP status returned by the API; logHistory gets
                // it with the product code, while errorHistory gets only the status and message.
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step} - Produto:{codigo} - {ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
                NuvemShopBLL.errorHistory += $"{ex.HTTPStatusCode} {ex.Message} {Environment.NewLine}";
            }
            catch (Exception ex)
            {
                NuvemShopBLL.logHistory += $"{NuvemShopBLL.step}>------ Erro: Falha no produto (código):  {codigo} - {ex.getExceptionMessage()} {Environment.NewLine}";
                NuvemShopBLL.errorHistory += "Erro: Falha no produto (código):  " + codigo + " - "+ ex.getExceptionMessage() + " " + Environment.NewLine;
            }
            finally
            {
                // Runs on success and on failure alike, reporting 10 percent progress on the
                // shared worker.
                NuvemShopBLL.worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Three outcomes: create or update when the product is active and synced; delete remotely
        /// when sync is off or the product was deleted but still has a remote id; otherwise do nothing.
        /// </summary>
        private static void sendProduct(Produto obj)
        {
            ProductResponse response = new ProductResponse();
            if (obj.Status.isNotApagado() && obj.SincronizarNuvemShop)
            {
                // A zero IdNuvemShop means the product was never created remotely, so it is
                // POSTed; otherwise it is PUT. Both calls send the same request built by
                // fillForSave.
                response = obj.IdNuvemShop.isZero() ? (new ProductProvider().postProduct(ProductRequest.fillForSave(obj))) : (new ProductProvider().putProduct(ProductRequest.fillForSave(obj)));
                obj.IdNuvemShop = response.Id.toInt();
                // Only the first variant's id is stored.
                obj.IdVariantNuvemShop = response.Variants[0].Id.toInt();                
                // The ids are saved before the variant and photo calls, so if one of those throws,
                // the next run PUTs this product instead of posting it again.
                updateFieldsProdutoNuvemShop(obj);

                ProductVariantResponse variant = new ProductVariantResponse();
                // The variant is always PUT, using the IdVariantNuvemShop just stored; the
                // response is not used.
                variant = new ProductVariantProvider().putVariant(ProductVariantRequest.fillForSave(obj));

                foreach (var foto in obj.Fotos)
                {
                    ProductImageResponse responseFoto = new ProductImageResponse();
                    // SincronizarNuvemShop is already true in this branch, so only the photo's own
                    // status decides between upload and removal.
                    if (foto.Status.isNotApagado() && obj.SincronizarNuvemShop)
                    {
                        // Same zero-id rule as the product: a new image is POSTed and an existing
                        // one is PUT, both under the product's remote id.
                        responseFoto = foto.IdNuvemShop.isZero() ? (new ProductImageProvider().postImage(ProductImageRequest.fillForSave(foto, obj.IdNuvemShop))) : (new ProductImageProvider().putImage(ProductImageRequest.fillForSave(foto, obj.IdNuvemShop)));
                        foto.IdNuvemShop = responseFoto.Id.toInt();
                        updateFieldsFotoNuvemShop(foto);
                    }
                    else if (foto.IdNuvemShop.isNotZero())
                    {              
                        try
                        {
                            new ProductImageProvider().deleteImage(ProductImageRequest.fillForSave(foto, obj.IdNuvemShop));
                        }
                        catch (ApiRequestException ex)
                        {
                            // A 404 means the image is already gone remotely and counts as
                            // deleted; any other status is rethrown and ends the batch.
                            if (!ex.HTTPStatusCode.Equals(HttpStatusCode.NotFound.toInt()))
                                throw ex;
                        }
                        // With the id reset to zero, a photo that becomes active again is posted
                        // as a new image.
                        foto.IdNuvemShop = 0;
                        updateFieldsFotoNuvemShop(foto);
                    }

                }
            }
            else if (!obj.SincronizarNuvemShop || obj.IdNuvemShop.isNotZero())
            {
                // With sync off, the delete is sent even when IdNuvemShop is zero. A deleted
                // product that still has sync on and id 0 skips both branches.
                try
                {
                    new ProductProvider().deleteProduct(ProductRequest.fillForSave(obj));
                }
                catch (ApiRequestException ex)
                {
                    // Same 404 rule as for images: already missing remotely counts as deleted.
                    if (!ex.HTTPStatusCode.Equals(HttpStatusCode.NotFound.toInt()))
                        throw ex;
                }
                // Clearing both ids means that turning sync back on later posts the product as
                // new.
                obj.IdNuvemShop = 0;
                obj.IdVariantNuvemShop = 0;
                updateFieldsProdutoNuvemShop(obj);

                // Photo ids are only cleared locally; no image delete call is made in this branch.
                foreach (var foto in obj.Fotos)
                {
                    foto.IdNuvemShop = 0;
                    updateFieldsFotoNuvemShop(foto);
                }
            }
        }

        private static void updateFieldsProdutoNuvemShop(Produto obj)
        {
            var db = new DAL.ProdutoDAL();
            // Writes only these three columns on the row matched by Ide. The parameter names come
            // from the same field expressions, so the field list and the parameters must change
            // together.
            db.field = $@"{SqlFilter.equalOnlyField(()=> db.tbl.IdNuvemShop)},
                          {SqlFilter.equalOnlyField(() => db.tbl.IdVariantNuvemShop)},
                          {SqlFilter.equalOnlyField(() => db.tbl.Ultima_Alteracao)}";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), System.Data.SqlDbType.Int, obj.IdNuvemShop),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdVariantNuvemShop), System.Data.SqlDbType.Int, obj.IdVariantNuvemShop),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultima_Alteracao), System.Data.SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            db.updateField();
        }

        private static void updateFieldsFotoNuvemShop(Foto obj)
        {
            var db = new DAL.FotoDAL();
            // Same pattern for a photo: only IdNuvemShop and DataAlteracao are written, on the row
            // matched by Ide.
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.IdNuvemShop)},
                          {SqlFilter.equalOnlyField(() => db.tbl.DataAlteracao)}";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), System.Data.SqlDbType.Int, obj.IdNuvemShop),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao), System.Data.SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            db.updateField();
        }

        public static List<Produto> listJoinForNuvemShop(Guid ideTabelaPreco)
        {
            var db = new DAL.ProdutoDAL();
            // Estoque_AtualDR is created first so the select, join and filters below can use its
            // alias and fields.
            db.tbl.Estoque_AtualDR = new DALCore.DataRecords.Estoque_AtualCoreDR();
            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.Classificacao_MercadologicaDR.allFields()},
                           {db.tbl.MarcaDR.allFields()},
                           {db.tbl.ProdutoPrecoDR.allFields()},
                           {SqlField.get(()=> db.tbl.Estoque_AtualDR.Qtde)}";
            // Every join is INNER, so a product with no classification, brand, price in this table
            // or stock row for the branch is not returned and never synced.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Classificacao_MercadologicaDR.TABLE_ALIAS, 
                          () => db.tbl.Classificacao_Mercadologica__Ide, () => db.tbl.Classificacao_MercadologicaDR.Ide, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MarcaDR.TABLE_ALIAS,
                          () => db.tbl.Marca, () => db.tbl.MarcaDR.Ide)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoPrecoDR.TABLE_ALIAS,
                          () => db.tbl.Ide, () => db.tbl.ProdutoPrecoDR.Produto__Ide)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Estoque_AtualDR.TABLE_ALIAS,
                          () => db.tbl.Ide, () => db.tbl.Estoque_AtualDR.Produto__Ide)} AND {SqlFilter.equal(() => db.tbl.Estoque_AtualDR.ProdutoGrade__Ide)}";
            // Selects products that are marked for sync or already have a remote id above zero,
            // changed on or after DateToSync, priced in the given table and stocked in the
            // logged-in branch. For example, a product with sync off and IdNuvemShop 0 is not
            // loaded at all.
            db.where = $@"({SqlFilter.equal(() => db.tbl.SincronizarNuvemShop)} OR 
                          {SqlFilter.greater(() => db.tbl.IdNuvemShop)}) AND 
                          {SqlFilter.greaterEqual(() => db.tbl.Ultima_Alteracao)} AND
                          {SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide)} AND
                          {SqlFilter.equal(() => db.tbl.Estoque_AtualDR.Filial)}";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SincronizarNuvemShop), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdNuvemShop), System.Data.SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ultima_Alteracao), System.Data.SqlDbType.DateTime, NuvemShopBLL.DateToSync),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoPrecoDR.TabelaPreco__Ide), System.Data.SqlDbType.UniqueIdentifier, ideTabelaPreco),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Estoque_AtualDR.ProdutoGrade__Ide), System.Data.SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Estoque_AtualDR.Filial), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo),
            };

            List<Produto> objs = db.listJoinForNuvemShop();
            // When no product is found, the photo query is skipped and the empty list is returned.
            if (objs.Any())
            {
                // All photos are fetched in one call for the non-empty relation ids, then each
                // product gets the ones whose RelacionadoIde equals its Foto__RelacionadoIde.
                var fotos = FotoBLL.list(objs.Where(i => i.Foto__RelacionadoIde.isNotEmpty()).Select(i => i.Foto__RelacionadoIde).ToList(), true);
                objs.ForEach(i => i.Fotos = fotos.Where(j => j.RelacionadoIde.Equals(i.Foto__RelacionadoIde)).ToList());
            }
            return objs;
        }
    }
}
