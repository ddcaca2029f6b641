/*
 * Business rules for photo records. Each method builds a fresh FotoDAL, fills its where text and a
 * matching SqlParameter list, and runs one data operation. Saving gives the record an Ide if it
 * has none, validates it and stamps DataAlteracao (both skipped under the sync bridge), then
 * inserts or updates depending on whether that Ide already exists. Deleting is either a physical
 * delete or a soft delete that sets Status to APAGADO and saves again, chosen by
 * Login.get.BridgeOn. Most queries leave out APAGADO rows, while the bridge listing filters only
 * by BridgeBLL.DateRangeToSync.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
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
    public class FotoBLL
    {
        /// <summary>
        /// The first check wins: a record with no image bytes and no URL fails unless it is already
        /// APAGADO, so a soft-deleted photo may be saved empty. Only then must all three Guids be
        /// non-empty and Tabela non-zero.
        /// </summary>
        public static void isValid(Foto obj)
        {
            if (obj.Imagem.isEmpty() && obj.FotoUrl.isEmpty() && obj.Status.isNotApagado())
                throw new ExceptionFP("Por favor, selecione uma foto.");
            else if ((obj.Ide.isEmpty() || obj.RelacionadoIde.isEmpty() || obj.Tabela__Ide.isEmpty()) || obj.Tabela.isZero())
                throw new ExceptionFP("Erro ao salvar.");
        }

        /// <summary>
        /// Returns true when no row has obj.Ide, and save uses that to choose insert or update.
        /// </summary>
        public static bool valNotExists(Foto obj)
        {
            FotoDAL db = new FotoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }

        public static void validImage(System.Windows.Media.Imaging.BitmapImage img)
        {
            // The limit is 1,000,000 bytes, not 1,048,576: a 1,000,000-byte stream passes and a
            // 1,000,001-byte one throws.
            if (img.StreamSource.Length > 1000000)
                throw new ExceptionFP("Imagem muito grande. O tamanho máximo permitido é 1mb.");
        }

        /// <summary>
        /// The same 1,000,000-byte limit for an image given as its bytes.
        /// </summary>
        public static void validImage(byte[] img)
        {
            if (img.Length > 1000000)
                throw new ExceptionFP("Imagem muito grande. O tamanho máximo permitido é 1mb.");
        }

        public static void save(Foto obj)
        {
            // This must come before isValid, which rejects an empty Ide. A new photo gets a fresh
            // Guid here, so valNotExists finds no row and save inserts it.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            // When IsSyncBridge is set, the record is stored as received, with no validation and
            // its DataAlteracao left unchanged.
            if (Login.get.IsSyncBridge == false)
            {
                isValid(obj);
                obj.DataAlteracao = DateTime.Now;
            }

            // URL photos keep an empty byte array rather than the image itself.
            if (obj.isTipoUrl())
                obj.Imagem = new byte[] { };

            FotoDAL db = new FotoDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static void del(Foto obj)
        {
            // With the bridge off, every row sharing RelacionadoIde is removed. With it on, only
            // the photo returned by getByRelacionadoIde is marked APAGADO and saved, so the row
            // stays in the table with its new status.
            if (Login.get.BridgeOn == false)
            {
                FotoDAL db = new FotoDAL();
                db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.RelacionadoIde) + ")";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelacionadoIde), System.Data.SqlDbType.UniqueIdentifier, obj.RelacionadoIde)
                };
                db.del();
            }
            else
            {
                Foto obj2 = getByRelacionadoIde(obj.RelacionadoIde);
                obj2.Status = Registro.Status.APAGADO.toInt();
                save(obj2);
            }
        }

        public static Foto getByRelacionadoIde(Guid pk)
        {
            FotoDAL db = new FotoDAL();
            // The Status parameter carries APAGADO, so the notEqual filter skips soft-deleted
            // photos.
            db.where = "(" + SqlFilter.equal(() => db.tbl.RelacionadoIde) + ") AND\r\n                (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelacionadoIde), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.get();
        }

        public static List<Foto> listAllBridge()
        {
            FotoDAL db = new FotoDAL();
            // The "IN" and "FN" suffixes give the same DataAlteracao column two distinct parameter
            // names for the range bounds. There is no Status filter, so APAGADO rows are returned
            // too.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)

            };

            return db.list();
        }

        public static List<Foto> list(Guid fotoRelacionadoIde)
        {
            FotoDAL db = new FotoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.RelacionadoIde) + ") AND\r\n                (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelacionadoIde), System.Data.SqlDbType.UniqueIdentifier, fotoRelacionadoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.list();
        }

        public static List<Foto> list(List<Guid> relacionadoIdes, bool carregarApagados = false)
        {
            // An empty id list returns an empty list without touching the database.
            if (!relacionadoIdes.Any())
                return new List<Foto>();

            var db = new FotoDAL();
            db.param = new List<SqlParameter>();
            // No parameter is added for the ids, so the IN clause text comes entirely from
            // inForGuid. The ?? "" replaces a null result with empty text.
            db.where = SqlFilter.inForGuid(() => db.tbl.RelacionadoIde, relacionadoIdes) ?? "";

            // Passing carregarApagados as true keeps soft-deleted photos in the result.
            if (!carregarApagados)
            {
                db.where += " AND " + SqlFilter.notEqual(() => db.tbl.Status);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.APAGADO.toInt()));
            }
            
            return db.list();
           
        }

        public static List<Foto> listFotoPrincipal(Guid fotoRelacionadoIde)
        {
            FotoDAL db = new FotoDAL();
            // Returns every non-deleted photo of the relation flagged Principal, so the list can
            // hold more than one entry.
            db.where = SqlFilter.equal(() => db.tbl.RelacionadoIde) + " AND\r\n                          " + SqlFilter.equal(() => db.tbl.Principal) + " AND\r\n                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelacionadoIde), System.Data.SqlDbType.UniqueIdentifier, fotoRelacionadoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Principal), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.list();
        }

        public static List<Foto> listFotoPrincipal(List<Guid> relacionadoIdes)
        {
            if (!relacionadoIdes.Any())
                return new List<Foto>();

            var db = new FotoDAL();
            // Same filter as the single-id overload, but the ids are written into the IN text, so
            // only Principal and Status need parameters.
            db.where = SqlFilter.inForGuid(() => db.tbl.RelacionadoIde, relacionadoIdes) + " AND\r\n                          " + SqlFilter.equal(() => db.tbl.Principal) + " AND\r\n                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Principal), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.list();
        }

        public static void save(Produto obj)
        {
            // Each photo is tied to the product before saving: RelacionadoIde takes the product's
            // Foto__RelacionadoIde and Tabela__Ide takes the product's Ide. This is what isValid
            // checks for non-empty values.
            foreach (var item in obj.Fotos)
            {
                item.RelacionadoIde = obj.Foto__RelacionadoIde;
                item.Tabela__Ide = obj.Ide;
                FotoBLL.save(item);
            }
        }

        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            FotoDAL db = new FotoDAL();
            // Sets Tabela__Ide to ideNovo on every row whose Tabela__Ide equals ideAntigo. The
            // "old" suffix gives the second use of the column its own parameter name.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Tabela__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Tabela__Ide, "old") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tabela__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tabela__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        public static void delByProdutoIde(Guid ideProduto)
        {
            // The product id is matched against RelacionadoIde, not Tabela__Ide. On the bridge
            // path, the save is skipped when the fetched photo has an empty RelacionadoIde.
            if (Login.get.BridgeOn)
            {
                var obj = FotoBLL.getByProdutoIde(ideProduto);
                if (obj.RelacionadoIde.isNotEmpty())
                {
                    obj.Status = Registro.Status.APAGADO.toInt();
                    FotoBLL.save(obj);
                }
            }
            else
            {
                FotoDAL db = new FotoDAL();
                // Without the bridge, all rows with that RelacionadoIde are physically deleted.
                db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.RelacionadoIde) + ")";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelacionadoIde), System.Data.SqlDbType.UniqueIdentifier, ideProduto)
                };

                db.del();
            }
        }

        public static Foto getByProdutoIde(Guid ideProduto)
        {
            FotoDAL db = new FotoDAL();
            // Same filter as getByRelacionadoIde: matching RelacionadoIde, excluding APAGADO rows.
            db.where = "(" + SqlFilter.equal(() => db.tbl.RelacionadoIde) + ") AND \r\n                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelacionadoIde), System.Data.SqlDbType.UniqueIdentifier, ideProduto),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.APAGADO.toInt())
            };

            return db.get();
        }

        public static Foto get(Guid ide)
        {
            Foto obj = new Foto();
            // An empty Guid returns a new, blank Foto without querying. Otherwise the row is read
            // through getJoin rather than get.
            if (ide.isNotEmpty())
            {
                FotoDAL db = new FotoDAL();
                db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide)
                };

                obj = db.getJoin();
            }
            return obj;
        }

        internal static void delByRelacionadoDivergente(Produto obj)
        {
            // This runs without checking any Login flag, so these rows are always physically
            // deleted.
            FotoDAL db = new FotoDAL();
            // Removes the rows whose Tabela__Ide equals the product's Ide when their RelacionadoIde differs
            // from the product's current Foto__RelacionadoIde.
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Tabela__Ide) + " AND\r\n                          " + SqlFilter.notEqualOnlyField(() => db.tbl.RelacionadoIde);
            db.param = new List<SqlParameter> 
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tabela__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.RelacionadoIde), System.Data.SqlDbType.UniqueIdentifier, obj.Foto__RelacionadoIde)
            };
            db.del();
        }

        public static void fillDownloadImagemUrl(List<Foto> fotos)
        {
            // Only URL-type photos get ImagemDownloaded filled from getFotoArray. Photos stored as
            // bytes are left untouched.
            foreach (var item in fotos.Where(i => i.isTipoUrl()))
                item.ImagemDownloaded = item.getFotoArray();
        }
    }
}
