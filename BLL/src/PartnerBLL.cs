/*
 * Validates, saves and reads the partner record through PartnerDAL. save supplies a Guid and an
 * empty logo when they are missing, then validates with isValid. Outside a bridge sync it also
 * stamps the change time, checks the write permission and writes a log entry. A partner whose Ide
 * is not yet stored causes delAll to run before the insert. get reads the row whose Status differs
 * from NENHUM, and the logo and default helpers build on it. listAllBridge returns the rows
 * changed within the bridge sync date range.
 */
using Util;
using Entity;
using DAL;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Util.Exceptions;
using DAL.DataRecords;
using Util.Enumerators;
using System;
using System.Drawing;
using Util.Extensions;
using ConstantManager;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class PartnerBLL
    {
        /// <summary>
        /// Reports failure by throwing ExceptionFP with the message for the first missing field, so
        /// a call either returns true or throws. Fields are checked in order, so only the first gap
        /// is reported.
        /// </summary>
        public static bool isValid(Partner o)
        {

            if (o.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Ide não gerado.");

            if (string.IsNullOrEmpty(o.Nome))
                throw new ExceptionFP("Nome é obrigatório.");

            if (string.IsNullOrEmpty(o.Endereco))
                throw new ExceptionFP("Endereço é obrigatório.");

            if (string.IsNullOrEmpty(o.Numero))
                throw new ExceptionFP("Numero é obrigatório.");

            if (string.IsNullOrEmpty(o.Bairro))
                throw new ExceptionFP("Bairro é obrigatório.");

            if (string.IsNullOrEmpty(o.Cidade))
                throw new ExceptionFP("Cidade é obrigatório.");

            if (string.IsNullOrEmpty(o.UF))
                throw new ExceptionFP("UF é obrigatório.");

            if (string.IsNullOrEmpty(o.CEP))
                throw new ExceptionFP("CEP é obrigatório.");

            if (string.IsNullOrEmpty(o.CNPJ))
                throw new ExceptionFP("CNPJ é obrigatório.");

            if (string.IsNullOrEmpty(o.Fone1))
                throw new ExceptionFP("Fone é obrigatório.");

            if (string.IsNullOrEmpty(o.Email))
                throw new ExceptionFP("E-mail é obrigatório.");

            // Checked after the fields: in bridge mode, any save made outside a bridge sync is
            // refused.
            if (Login.get.ModoBridge && !Login.get.IsSyncBridge) throw new ExceptionFP("Operação bloqueada no modo Bridge.");

            return true;
        }

        public static bool valNotExists(Partner obj)
        {
            var db = new PartnerDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide));

            return db.notExists();
        }

        public static void save(Partner obj)
        {
            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
            // A missing logo becomes an empty byte array before validation and storage, which
            // gives getLogoForTicket an array to convert.
            if (obj.Logo == null) obj.Logo = new byte[] { };

            PartnerBLL.isValid(obj);

            // During a bridge sync, the incoming Data_Alteracao is kept, and the permission check
            // and the log entry are skipped.
            if (!Login.get.IsSyncBridge)
            {
                obj.Data_Alteracao = DateTime.Now;
                CommonBLL.valPermissao(Tela.Partner, Tipo.Gravar);
                LogBLL.save(Tipo.Gravar, Tela.Partner.logGravou(obj.Nome.ToString()), Tela.Partner);
            }

            var db = new PartnerDAL();
            // A new Ide runs delAll before the insert, so the new partner takes the place of
            // whatever rows were stored.
            if (valNotExists(obj)) { delAll(); db.insert(obj); }
            else { db.update(obj); }
        }
        public static void delAll()
        {
            new PartnerDAL().delAll();
        }
        /// <summary>
        /// Excludes rows whose Status equals NENHUM, and that status is passed as its int value.
        /// </summary>
        public static Partner get()
        {
            var db = new PartnerDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.NENHUM.toInt()));
            return db.get();
        }

        public static Image getLogoForTicket() => get().Logo.toImage();
        /// <summary>
        /// When get yields a partner with an empty Ide, the name, e-mail and phone are filled with
        /// fixed placeholder values. Otherwise the stored partner is returned unchanged.
        /// </summary>
        public static Partner getOrDefaultVr()
        {
            var obj = get();
            if (obj.Ide.isEmpty())
            {
                obj.Nome = "EXAMPLE SOFTWARE";
                obj.Email = "xml@software-vendor.example";
                obj.Fone1 = "00 0000-0000";
            }
            return obj;
        }
        public static List<Partner> listAllBridge()
        {
            var db = new PartnerDAL();
            // The "IN" and "FN" suffixes give the start and end parameters distinct names on the
            // same Data_Alteracao column, bound to StartDate and EndDate below.
            db.where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") + ")";

            db.param = new List<SqlParameter>();
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"),
                                               SqlDbType.DateTime,
                                               BridgeBLL.DateRangeToSync.StartDate));

            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"),
                                               SqlDbType.DateTime,
                                               BridgeBLL.DateRangeToSync.EndDate));

            return db.list();
        }
    }
}
