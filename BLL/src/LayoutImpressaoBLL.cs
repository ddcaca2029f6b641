using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the print layouts (tickets, kitchen, receivables) and their fields.
    /// </summary>
    public class LayoutImpressaoBLL
    {
        public static void isValid(LayoutImpressao o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.Nome.isEmpty()) throw new ExceptionFP("Nome é obrigatório.");
        }

        public static bool valNotExists(Guid ide)
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        public static void save(LayoutImpressao obj)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);

            foreach (LayoutImpressaoField field in obj.Fields)
            {
                field.LayoutImpressao__Ide = obj.Ide;
                LayoutImpressaoFieldBLL.save(field);
            }
        }

        /// <summary>
        /// Saves the layout with its fields in one transaction.
        /// </summary>
        public static void saveTransaction(LayoutImpressao obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The layout with its fields, or an empty layout.
        /// </summary>
        public static LayoutImpressao get(Guid ide)
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            LayoutImpressao obj = db.get();
            if (obj.Ide.isNotEmpty())
                obj.Fields = LayoutImpressaoFieldBLL.listByLayoutImpressao__Ide(obj.Ide);
            return obj;
        }

        public static byte[] getImgCabecalho(Guid ide) => get(ide).FotoCabecalho ?? new byte[0];

        public static byte[] getImgRodape(Guid ide) => get(ide).FotoRodape ?? new byte[0];

        /// <summary>
        /// The layouts changed in the sync window, with all their fields.
        /// </summary>
        public static List<LayoutImpressao> listAllBridge()
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            List<LayoutImpressao> lista = db.list();
            if (lista.Any()) LayoutImpressaoFieldBLL.fillListByBridge(lista);
            return lista;
        }

        /// <summary>
        /// The layout type a print kind uses: the NFC-e, CF-e and kitchen prints have their own
        /// layouts, every other ticket prints on a ticket layout.
        /// </summary>
        static LayoutImpressao.TIPO tipoDoTicket(LayoutImpressao.TIPO_IMPRESSAO_TICKET tipo)
        {
            switch (tipo)
            {
                case LayoutImpressao.TIPO_IMPRESSAO_TICKET.NFCE: return LayoutImpressao.TIPO.NFCE;
                case LayoutImpressao.TIPO_IMPRESSAO_TICKET.CFE: return LayoutImpressao.TIPO.CFE;
                case LayoutImpressao.TIPO_IMPRESSAO_TICKET.COZINHA:
                case LayoutImpressao.TIPO_IMPRESSAO_TICKET.COZINHA_CANCELAMENTO: return LayoutImpressao.TIPO.COZINHA;
                default: return LayoutImpressao.TIPO.TICKET;
            }
        }

        /// <summary>
        /// The layouts not deleted that a print kind can use, by name; NA lists every layout.
        /// </summary>
        public static List<LayoutImpressao> listTicket(LayoutImpressao.TIPO_IMPRESSAO_TICKET tipo)
        {
            if (tipo.Equals(LayoutImpressao.TIPO_IMPRESSAO_TICKET.NA))
            {
                LayoutImpressaoDAL db = new LayoutImpressaoDAL();
                db.where = SqlFilter.notEqual(() => db.tbl.Status);
                db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome);
                db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()) };
                return db.list();
            }
            return listByTipo(tipoDoTicket(tipo));
        }

        /// <summary>
        /// The layouts not deleted of one type, by name.
        /// </summary>
        public static List<LayoutImpressao> listByTipo(LayoutImpressao.TIPO tipo)
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status) + " AND " + SqlFilter.equal(() => db.tbl.Tipo);
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome);
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, tipo.toInt())
            };
            return db.list();
        }

        /// <summary>
        /// One page (the user's row count) of the layouts not deleted whose name holds nome; by
        /// name when no order is given.
        /// </summary>
        public static List<LayoutImpressao> listPagination(string nome, string orderBy, int skip)
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status);
            db.orderby = orderBy.isNotEmpty() ? orderBy : SqlOrderBy.ascending(() => db.tbl.Nome);
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()) };
            if (nome.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.like(() => db.tbl.Nome);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, "%" + nome + "%"));
            }
            db.skip = skip;
            db.take = Login.get.User.Linhas;
            return db.list();
        }

        /// <summary>
        /// The column a grid property sorts by; an unknown one sorts by name.
        /// </summary>
        public static string getCustomOrderByName(string field)
        {
            LayoutImpressaoDAL db = new LayoutImpressaoDAL();
            LayoutImpressao obj = new LayoutImpressao();
            if (field.Equals(SqlField.onlyField<int>(() => obj.Id))) return SqlField.tableAndField(() => db.tbl.Id) + "";
            if (field.Equals(SqlField.onlyField<int>(() => obj.Tipo))) return SqlField.tableAndField(() => db.tbl.Tipo) + "";
            if (field.Equals(SqlField.onlyField<DateTime>(() => obj.DataAlteracao))) return SqlField.tableAndField(() => db.tbl.DataAlteracao) + "";
            return SqlField.tableAndField(() => db.tbl.Nome) + "";
        }

        /// <summary>
        /// Prints, with preview, the ticket of this branch's movement with the sequence number on the
        /// layout given.
        /// </summary>
        public static void callTicketPrintPreview(LayoutImpressao layout, int sequencia)
        {
            Movimento mov = MovimentoBLL.get(Login.get.Filial.Codigo, sequencia);
            if (mov.Ide.isEmpty()) throw new ExceptionFP("Movimento não encontrado.");
            mov.Operacao.Layout_Ticket = layout;
            TicketBLL.printTermica_Ticket(mov, "", LayoutImpressao.TIPO_IMPRESSAO_TICKET.Normal, visualizarImpressao: true);
        }

        /// <summary>
        /// Marks the layout deleted (saved with a new DataAlteracao, so the bridge carries it).
        /// </summary>
        public static void del(Guid ide)
        {
            LayoutImpressao obj = get(ide);
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Layout não encontrado.");
            obj.Status = Util.Enumerators.Registro.Status.Apagado.toInt();
            saveTransaction(obj);
        }
    
        /// <summary>
        /// Writes the layout with its active fields as JSON to "Nome.etx" in the program's folder.
        /// </summary>
        public static void export(LayoutImpressao obj)
        {
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Selecione um layout para exportar.");
            LayoutImpressao copia = new LayoutImpressao
            {
                Nome = obj.Nome, TicketOS = obj.TicketOS, OrdenacaoItens = obj.OrdenacaoItens, FotoCabecalho = obj.FotoCabecalho,
                FotoRodape = obj.FotoRodape, Tipo = obj.Tipo, Impressora = obj.Impressora, Fields = obj.FieldsOnlyAtivo()
            };
            string fullName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, obj.Nome + ".etx");
            System.IO.File.WriteAllText(fullName, Newtonsoft.Json.JsonConvert.SerializeObject(copia));
        }

        /// <summary>
        /// Reads an exported layout into obj: obj keeps its Ide and Id, its current fields are marked
        /// deleted and the file's fields are added as new ones.
        /// </summary>
        public static void import(LayoutImpressao obj, string fullPath)
        {
            LayoutImpressao arq = Newtonsoft.Json.JsonConvert.DeserializeObject<LayoutImpressao>(System.IO.File.ReadAllText(fullPath));
            if (arq == null) throw new ExceptionFP("Arquivo de layout inválido.");
            obj.Nome = arq.Nome;
            obj.TicketOS = arq.TicketOS;
            obj.OrdenacaoItens = arq.OrdenacaoItens;
            obj.FotoCabecalho = arq.FotoCabecalho;
            obj.FotoRodape = arq.FotoRodape;
            obj.Tipo = arq.Tipo;
            obj.Impressora = arq.Impressora;
            obj.Fields.ForEach(i => i.Status = Util.Enumerators.Registro.Status.Apagado.toInt());
            foreach (LayoutImpressaoField field in arq.Fields)
            {
                field.Ide = Guid.NewGuid();
                field.Id = 0;
                field.LayoutImpressao__Ide = obj.Ide;
                obj.Fields.Add(field);
            }
        }
    }
}
