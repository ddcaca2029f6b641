/*
 * Selects movements with fiscal documents (NF-e) for reports and lists pending Multi-NF movement
 * ids. The obsolete method builds a LINQ predicate over MovimentoWrapper step by step and joins
 * each part with And before querying the repository. The newer overload only packs its arguments
 * into a RelNfeParameter and passes it to listNFeBySituacao. listIdeForMultiNf builds a
 * parameterized SQL filter on the NF-e table and returns the distinct movement ids.
 */
using DAL.Repositorys;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Entity.Parameters.Reports.Comercial;
using Util.Collections;

namespace BLL
{
    public partial class MovimentoBLL
    {
        [Obsolete("Método substituído pelo listNFe_BySituacao(). Necessita refatorar as referências.")]
        public static List<Entity.Movimento> old_listNFe_BySituacao(int filial, Movimento.TIPO_MOVIMENTO tipo, int status, DateTime datain, DateTime datafn, Movimento_NFe.MODELO modelo, bool carregaProdutos = true)
        {
            MovimentoRepository rep = new MovimentoRepository();

            System.Linq.Expressions.Expression<Func<MovimentoWrapper, bool>> where = null;
            System.Linq.Expressions.Expression<Func<MovimentoWrapper, bool>> where_loadwithNFe = null;
            System.Linq.Expressions.Expression<Func<MovimentoWrapper, bool>> where_tipoMov = null;
            System.Linq.Expressions.Expression<Func<MovimentoWrapper, bool>> where_status = null;
            System.Linq.Expressions.Expression<Func<MovimentoWrapper, bool>> where_Modelo = null;
            System.Linq.Expressions.Expression<Func<MovimentoWrapper, bool>> where_wrapper = null;

            // For these statuses a document may never have been authorized, so the date range must
            // also be able to match the emission date.
            var status_carregaregistrosemdataaut = new List<int>() { (int)RelNfeParameter.STATUS_NFE.NONE, (int)RelNfeParameter.STATUS_NFE.INUTILIZADA, (int)RelNfeParameter.STATUS_NFE.CONTIGENCIA, (int)RelNfeParameter.STATUS_NFE.PENDENTE };
            // An authorization date equal to this date counts as empty, meaning the document has
            // no authorization.
            var vazio = new DateTime(1900, 01, 01);

            if (status_carregaregistrosemdataaut.Contains(status))
            {
                // Example: with status PENDENTE and a range of 01 to 31, a note emitted on the
                // 10th whose authorization date is 1900-01-01 is included; an authorized note is
                // judged only by its authorization date.
                where_loadwithNFe = i => ((DbFunctions.TruncateTime(i.Dados_NFe.Data_Autorizacao) >= datain.Date && DbFunctions.TruncateTime(i.Dados_NFe.Data_Autorizacao) <= datafn.Date) || ((DbFunctions.TruncateTime(i.Dados_NFe.Data_Emissao) >= datain.Date && DbFunctions.TruncateTime(i.Dados_NFe.Data_Emissao) <= datafn.Date) && DbFunctions.TruncateTime(i.Dados_NFe.Data_Autorizacao) == vazio.Date));
            }
            else
            {
                // Every other status filters only by authorization date, so documents that were
                // never authorized are left out.
                where_loadwithNFe = i => (DbFunctions.TruncateTime(i.Dados_NFe.Data_Autorizacao) >= datain.Date && DbFunctions.TruncateTime(i.Dados_NFe.Data_Autorizacao) <= datafn.Date);
            }

            // The enum value is a character code, and the movement type is stored as a
            // one-character string.
            string strTipo = ((char)tipo).ToString();
            where_wrapper = i => i.Mov.Filial__Codigo == filial;
            where_tipoMov = i => i.Mov.Tipo == strTipo;
            where = where_loadwithNFe;
            where = where.And(where_wrapper);
            where = where.And(where_tipoMov);

            where_Modelo = i => (i.Dados_NFe.Modelo == (int)modelo);
            where = where.And(where_Modelo);

            // A status of zero or less adds no status filter, so all statuses inside the date
            // range are returned.
            if (status > 0)
            {
                switch (status)
                {
                    case (int)RelNfeParameter.STATUS_NFE.CANCELADA:
                        where_status = i => i.Dados_NFe.Cancelado == true;
                        break;

                    case (int)RelNfeParameter.STATUS_NFE.INUTILIZADA:
                        where_status = i => i.Dados_NFe.Inutilizada == true;
                        break;

                    case (int)RelNfeParameter.STATUS_NFE.AUTORIZADA:
                        // A document counts as authorized only with one of these two status codes
                        // and when it is not cancelled.
                        where_status = i =>
                                           (i.Dados_NFe.Codigo_Status == 100 || i.Dados_NFe.Codigo_Status == 150) &&
                                             i.Dados_NFe.Cancelado == false;
                        break;
                    case (int)RelNfeParameter.STATUS_NFE.CONTIGENCIA:
                        // Covers offline contingency documents that have neither an authorized
                        // code nor an inutilization.
                        where_status = i => i.Dados_NFe.Tipo_Emissao == (int)Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine && i.Dados_NFe.Codigo_Status != 100 && i.Dados_NFe.Codigo_Status != 150 && i.Dados_NFe.Inutilizada == false;
                        break;
                    case (int)RelNfeParameter.STATUS_NFE.PENDENTE:
                        // Pending means no status code yet but a note number already given,
                        // outside offline contingency and not inutilized.
                        where_status = i => i.Dados_NFe.Codigo_Status == 0 && i.Dados_NFe.Numero_Nota > 0 && i.Dados_NFe.Tipo_Emissao != (int)Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine && i.Dados_NFe.Inutilizada == false;
                        break;
                }
                where = where.And(where_status);
            }

            IQueryable<MovimentoWrapper> result = null;

            // The repository is chosen by whether the product items must also be loaded; both
            // receive the same predicate and model.
            if (carregaProdutos)
                result = rep.listNFe_BySituacaoWithProdutos(where, modelo);
            else
                result = rep.listNFe_BySituacao(where, modelo);

            // The query runs at the first ToList; unwrapping and sorting by date, then by note
            // number, happen in memory.
            return result.ToList().Select(i => i.Mov).OrderBy(i => i.Data).ThenBy(i => i.NFCe__Numero_Nota).ToList();
        }

        /// <summary>
        /// Obtém a lista de NFs de acordo com os parametros
        /// </summary>
        public static List<Movimento> listNFe_BySituacao(Entity.Filial filial, Movimento.TIPO_MOVIMENTO tipo, int status, DateTime datain, DateTime datafn, Movimento_NFe.MODELO modelo, Movimento_NFe.TIPO_DATA_RELATORIO tipoData, bool forBot = false)
        {
            // The date pair becomes a DateRange, and tipoData decides which document date the
            // range is applied to.
            RelNfeParameter relnfeParameter = new RelNfeParameter(filial, new DateRange(datain, datafn), tipo, modelo, status, tipoData);
            relnfeParameter.ForBot = forBot;
            return listNFeBySituacao(relnfeParameter);
        }

        /// <summary>
        /// Movements of the branch whose fiscal document still waits to be sent by Multi-NF (marked
        /// pending and with no authorization protocol).
        /// </summary>
        public static List<Guid> listIdeForMultiNf(int filial)
        {
            var db = new DAL.MovimentoNFeDAL();
            // All three conditions must hold together, and each column is compared against a named
            // parameter bound below.
            db.where = $@"({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.PendenteMultiNf)}) AND
                          ({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Protocolo_Autorizacao)}) AND
                          ({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Filial)})";
            // The pending flag is bound to true, the authorization protocol to an empty string,
            // and the branch to the given code.
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.PendenteMultiNf), System.Data.SqlDbType.Bit, true),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Protocolo_Autorizacao), System.Data.SqlDbType.VarChar, string.Empty),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Filial), System.Data.SqlDbType.Int, filial)
            };
            // Distinct keeps a movement only once even when several NF-e rows point to it.
            return db.list().Select(i => i.Movimento__Ide).Distinct().ToList();
        }
    }
}
