/*
 * Business rules for NF-e style fiscal documents tied to a movement, run through static methods
 * over DAL contexts configured with a where text, a field list and SqlParameters. Saving and
 * bridge sync decide between insert and update by first checking whether the Ide already exists.
 * Bridge sync also compares situation priorities against the stored copy. Export reads movements
 * through MovimentoBLL, builds a target folder, then writes one UTF-8 XML file per document, plus
 * a second file for cancelled ones. The other methods validate whether an emission is allowed,
 * track the PendenteMultiNf flag and enforce a monthly NFS-e quota derived from license keys.
 */
namespace BLL;

using DALCore.Databases;
using DAL;
using DevExpress.XtraReports.UI;
using Entity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Util.Extensions;
using Util.Exceptions;
using DAL.Repositorys;
using Util.Enumerators;
using DALCore.Databases.SqlRecords;
using System.Text;
using System.Windows;

public class Movimento_NFeBLL
{
    /// <summary>
    /// Static initializer, so the date is fixed when the type is first used, not when the name is
    /// read; a process started on one day keeps that day's name.
    /// </summary>
    static string ZipFileName = $"xml{DateTime.Now:yyyyMMdd}.zip";
    /// <summary>
    /// Shared repository used only by upLiberarMovimento and delAll; the other methods create a
    /// fresh DAL context per call.
    /// </summary>
    private static Movimento_NFeRepository db = new Movimento_NFeRepository();

    /// <summary>
    /// Precondition for writes: both identifiers must be non-empty Guids, otherwise an ExceptionFP
    /// with a user-facing message is thrown.
    /// </summary>
    public static void isValid(Movimento_NFe o)
    {
        if (o.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Não foi gerado o identificador para a NFe");
        if (o.Movimento__Ide.Equals(Guid.Empty)) throw new ExceptionFP("Não possui identificador para o movimento");
    }

    /// <summary>
    /// Builds an equality filter on Ide with a UniqueIdentifier parameter and returns true when no
    /// row matches.
    /// </summary>
    public static bool valNotExists(Movimento_NFe obj)
    {
        var ctx = new Movimento_NFeDAL();
        ctx.where = $"({SqlFilter.equal((() => ctx.tbl.Ide))})";
        ctx.param = new List<SqlParameter>
        {
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
        };
        return ctx.notExists();
    }

    /// <summary>
    /// Order matters: save properties are set and an Ide is generated if empty before isValid runs,
    /// so a new object passes the Ide check and only a missing Movimento__Ide can fail it.
    /// </summary>
    public static void save(Movimento_NFe obj)
    {
        obj.setSaveProperties();

        obj.Ide = obj.Ide.genGuidIfEmpty();

        isValid(obj);

        var ctx = new Movimento_NFeDAL();
        // Calls the Guid overload, which queries through MovimentoNFeDAL, to choose insert for a
        // new Ide and update for an existing one.
        if (valNotExists(obj.Ide))
            ctx.insert(obj);
        else
            ctx.update(obj);

        // Child correction letters are saved after the parent and get the parent's Ide first, so a
        // freshly generated Ide propagates to them.
        foreach (var i in obj.CartasCorrecao)
        {
            i.MovimentoNFe__Ide = obj.Ide;
            MovimentoNFeCartaCorrecaoBLL.save(i);
        }
    }

    /// <summary>
    /// Returns an empty Movimento_NFe when the incoming record was written, or the stored server
    /// copy when it was rejected, so callers can tell which side won.
    /// </summary>
    public static Movimento_NFe saveToBridge(Movimento_NFe o, bool fromServerBridge = false)
    {
        var retorno = new Movimento_NFe();
        var ctx = new Movimento_NFeDAL();
        // When this login syncs through the bridge, a TOSEND record is switched to SENDING on the
        // incoming object itself before it is stored.
        if (Login.get.IsSyncBridge && o.Liberar_Movimento.Equals((int)Movimento.LIBERAR_MOVIMENTO.TOSEND)) o.Liberar_Movimento = (int)Movimento.LIBERAR_MOVIMENTO.SENDING;
        var oServer = get(o.Ide);
        // Decision order: insert if absent; update if the server copy is pending multi-NF and the
        // incoming one has higher priority; update if the release states allow it and priority is
        // higher; otherwise keep the server copy.
        if (oServer.Ide.isEmpty())
            ctx.insert(o);
        else if (oServer.PendenteMultiNf && valPrioridade(o, oServer))
            ctx.update(o);
        else if (MovimentoBLL.checkLiberacaoMovimento(o.Liberar_Movimento, oServer.Liberar_Movimento, fromServerBridge) && valPrioridade(o, oServer))
            ctx.update(o);
        else
            retorno = oServer;

        return retorno;
    }

    public static void upLiberarMovimento(Movimento_NFe obj)
    {
        db.upLiberarMovimento(obj);
    }

    /// <summary>
    /// True when any row is still pending multi-NF and its Protocolo_Autorizacao equals the empty
    /// string.
    /// </summary>
    public static bool hasAnyPendenteMultiNf()
    {

        var ctx = new MovimentoNFeDAL();
        ctx.where = $@"
                         ({SqlFilter.equal((() => ctx.tbl.PendenteMultiNf))}) AND
                         ({SqlFilter.equal((() => ctx.tbl.Protocolo_Autorizacao))})
                         ";
        ctx.param = new List<SqlParameter>
        {
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.PendenteMultiNf), System.Data.SqlDbType.Bit, true),
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Protocolo_Autorizacao), System.Data.SqlDbType.VarChar, string.Empty),
        };
        return ctx.exists();
    }

    public static void updateAllPendenteMultiNfAutorizadas()
    {
        var ctx = new MovimentoNFeDAL();
        // Same column appears in SET and WHERE, so the filter parameter uses the "Filter" suffix
        // to stay distinct: it sets false where the flag is true and Tipo_Emissao is Autorizadora.
        ctx.field = $"{SqlFilter.equalOnlyField((() => ctx.tbl.PendenteMultiNf))}";
        ctx.where = $@"
                         {SqlFilter.equalOnlyField((() => ctx.tbl.PendenteMultiNf), "Filter")} AND
                         {SqlFilter.equalOnlyField((() => ctx.tbl.Tipo_Emissao))}
                         ";
        ctx.param = new List<SqlParameter>
        {
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.PendenteMultiNf), System.Data.SqlDbType.Bit, false),
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.PendenteMultiNf, "Filter"), System.Data.SqlDbType.Bit, true),
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Tipo_Emissao), System.Data.SqlDbType.Int,(int)Movimento_NFe.TIPO_EMISSAO.Autorizadora)
        };
        ctx.updateField();

    }

    /// <summary>
    /// Side effect: mov.Dados_NFe is replaced by the stored record before the status check, so
    /// callers see the reloaded data.
    /// </summary>
    public static bool checkDfeIsAutorizado(Movimento mov)
    {
        mov.Dados_NFe = get(mov.Dados_NFe.Ide);
        var status = new[] { 100, 150, 6000 };
        return status.Contains(mov.Dados_NFe.Codigo_Status);
    }

    /// <summary>
    /// Always writes PendenteMultiNf for the row with this Ide.
    /// </summary>
    public static void updatePendenteMultiNf(Movimento_NFe dfe)
    {
        var ctx = new MovimentoNFeDAL();
        ctx.field = $@"{SqlFilter.equalOnlyField((() => ctx.tbl.PendenteMultiNf))}";
        ctx.where = $@"{SqlFilter.equalOnlyField((() => ctx.tbl.Ide))}";
        ctx.param = new List<SqlParameter>
        {
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.PendenteMultiNf), System.Data.SqlDbType.Bit, dfe.PendenteMultiNf),
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, dfe.Ide),
        };

        // Status, description and XML_Documento are written only when the code is outside the same
        // three codes checkDfeIsAutorizado accepts; a row with one of those codes keeps its stored
        // values.
        if (!new[] { 100, 150, 6000 }.Contains(dfe.Codigo_Status))
        {
            ctx.field += $@", {SqlFilter.equalOnlyField((() => ctx.tbl.Codigo_Status))}
                               , {SqlFilter.equalOnlyField((() => ctx.tbl.Descricao_Status))}
                               , {SqlFilter.equalOnlyField((() => ctx.tbl.XML_Documento))}";
            ctx.param.Add(SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Codigo_Status), System.Data.SqlDbType.Int, dfe.Codigo_Status));
            ctx.param.Add(SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Descricao_Status), System.Data.SqlDbType.VarChar, dfe.Descricao_Status));
            ctx.param.Add(SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.XML_Documento), System.Data.SqlDbType.VarChar, dfe.XML_Documento));
        }

        ctx.updateField();
    }

    /// <summary>
    /// Strictly greater: equal priorities never count as newer, so saveToBridge keeps the server
    /// copy on a tie.
    /// </summary>
    public static bool valPrioridade(Movimento_NFe nf, Movimento_NFe nfServer)
    {
        return nf.getNFe_Situacao_Prioridade > nfServer.getNFe_Situacao_Prioridade;
    }

    /// <summary>
    /// Used by save to pick insert versus update.
    /// </summary>
    public static bool valNotExists(Guid ideMovimentoNfe)
    {
        var ctx = new MovimentoNFeDAL();
        ctx.where = $"{SqlFilter.equalOnlyField((() => ctx.tbl.Ide))}";
        ctx.param = new List<SqlParameter>
        {
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ideMovimentoNfe)
        };
        return ctx.notExists();
    }

    /// <summary>
    /// True if the movement already has a document of the given model number, so one movement can
    /// hold one row per model.
    /// </summary>
    public static bool valExists(Guid ideMovimento, int modeloNfe)
    {
        var ctx = new MovimentoNFeDAL();
        ctx.where = $@"{SqlFilter.equalOnlyField((() => ctx.tbl.Movimento__Ide))} AND
                          {SqlFilter.equalOnlyField((() => ctx.tbl.Modelo))}";
        ctx.param = new List<SqlParameter>
        {
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, ideMovimento),
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Modelo), System.Data.SqlDbType.Int, modeloNfe)
        };
        return ctx.exists();
    }

    /// <summary>
    /// Soft delete: every row of the movement gets Status Excluido through a field update; no row
    /// is physically removed.
    /// </summary>
    public static void delByMovimento(Guid ideMovimento)
    {
        var ctx = new Movimento_NFeDAL();
        ctx.field = $"{SqlFilter.equalOnlyField((() => ctx.tbl.Status))}";
        ctx.where = $"{SqlFilter.equalOnlyField((() => ctx.tbl.Movimento__Ide))}";
        ctx.param = new List<SqlParameter> {
                 SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Status), System.Data.SqlDbType.Int, ((int)Registro.Status.Excluido)),
                 SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, ideMovimento)
             };
        ctx.updateField();

    }

    /// <summary>
    /// Physically deletes every row whose Ide is not the empty Guid, then commits through the
    /// shared repository.
    /// </summary>
    public static void delAll()
    {
        db.Delete("Movimento_NFe", string.Format("Ide <> '{0}'", Guid.Empty));
        db.Commit();
    }

    /// <summary>
    /// Lookup by Ide; saveToBridge treats a result with an empty Ide as "not stored".
    /// </summary>
    public static Movimento_NFe get(Guid identificador)
    {
        var ctx = new Movimento_NFeDAL();
        ctx.where = SqlFilter.equal((() => ctx.tbl.Ide));
        ctx.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, identificador) };
        return ctx.get();
    }

    /// <summary>
    /// Counts rows whose Data_Alteracao falls in the bridge sync window; the "IN" and "FN" suffixes
    /// give the lower and upper bound parameters.
    /// </summary>
    public static int countMovimentoNFe(bool returnNFe = false)
    {

        var ctx = new Movimento_NFeDAL();
        ctx.where = $@"({SqlFilter.between((() => ctx.tbl.Data_Alteracao))})";
        ctx.param = new[]
        {
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
        }.ToList();

        if (returnNFe)
        {
            // With returnNFe the count is restricted to rows carrying this login's TokenBridge.
            ctx.where += $" AND ({SqlFilter.equal((() => ctx.tbl.TokenBridge))})";
            ctx.param.Add(SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.TokenBridge), System.Data.SqlDbType.UniqueIdentifier, Login.get.TokenBridge));
        }

        return ctx.count();
    }

    /// <summary>
    /// Same date window as countMovimentoNFe, returned one page at a time.
    /// </summary>
    public static List<Movimento_NFe> listByBridge(bool returnNFe = false)
    {

        var ctx = new Movimento_NFeDAL();
        ctx.where = $"({SqlFilter.between((() => ctx.tbl.Data_Alteracao))})";
        ctx.param = new[]
        {
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
            SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
        }.ToList();

        if (returnNFe)
        {
            // With returnNFe the list keeps only rows saved from this machine's MAC that are not
            // pending multi-NF.
            ctx.where += $@" AND ({SqlFilter.equal((() => ctx.tbl.Save_Machine_Mac))}) AND 
                                    ({SqlFilter.equal((() => ctx.tbl.PendenteMultiNf))})";
            ctx.param.AddRange(new[]
            {
                SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Save_Machine_Mac), System.Data.SqlDbType.VarChar, Login.get.Machine_Mac),
                SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.PendenteMultiNf), System.Data.SqlDbType.Bit, false),
            });
        }

        // Ordering by Id keeps the skip/take pages from BridgeBLL stable between calls.
        ctx.orderby = SqlField.onlyField((() => ctx.tbl.Id));
        ctx.skip = BridgeBLL.SKIP;
        ctx.take = BridgeBLL.TAKE;
        return ctx.listPagination();
    }

    /// <summary>
    /// Exports files into a folder derived from model, destination and, for the bot, the year and
    /// month of datain.
    /// </summary>
    public static IEnumerable<Movimento> genXML(Filial selFilial
                                                , Movimento.TIPO_MOVIMENTO tipo
                                                , int status
                                                , DateTime datain
                                                , DateTime datafn
                                                , string strDestino
                                                , Movimento_NFe.MODELO modelo
                                                , Movimento_NFe.TIPO_DATA_RELATORIO tipoData
                                                , bool forBot = false)
    {
        var list = MovimentoBLL.listNFe_BySituacao(selFilial, tipo, status, datain, datafn, modelo, tipoData, false);
        // For the bot only AUTORIZADA and CANCELADA situations are exported, matched by their
        // description text.
        exportXML(forBot ? list.Where(i => i.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()) || i.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.CANCELADA.toStringDescription())) : list, createDirectoryExportXML(modelo, strDestino, forBot, datain));

        // Returns the full unfiltered list even when the bot filter skipped some entries during
        // export.
        return list;
    }

    /// <summary>
    /// cam must already end with a separator, since file paths are built by plain concatenation, as
    /// createDirectoryExportXML returns them.
    /// </summary>
    public static void exportXML(IEnumerable<Movimento> list, string cam)
    {
        foreach (var i in list)
        {
            var prefix = string.Empty;
            var prefixCanc = string.Empty;
            var xmlFile = string.Empty;

            xmlFile = i.Dados_NFe.getXML_Full;

            //Seta os Prefixos para CFe
            if (i.Dados_NFe.isCfe())
            {
                prefix = $"AD";
                
            }

            // An NFS-e with no XML is skipped entirely, including the cancellation branch below.
            if (i.Dados_NFe.isNFSe() && xmlFile.isEmpty()){
                continue;
            }

            var byteArray = Encoding.UTF8.GetBytes(xmlFile);
            MemoryStream stream = new MemoryStream(byteArray);
            var camminho = cam
                           + prefix
                           + i.getNomeXmlFileExport()
                           + ".xml";

            // FileMode.Create overwrites an existing file of the same name, so re-exporting into
            // the same folder replaces earlier files.
            using (FileStream outStream = new FileStream(camminho, FileMode.Create, FileAccess.Write))
            {
                Byte[] buffer = new byte[stream.Length];

                stream.Read(buffer, 0, (int)stream.Length);

                outStream.Write(buffer, 0, buffer.Length);

                stream.Close();
            }

            // Cancelled non-NFS-e documents get a second file built from the cancellation XML,
            // with a prefix that differs for CF-e.
            if (i.Dados_NFe.Cancelado && i.Dados_NFe.isNotNfse())
            {
                prefixCanc = $"Cancelamento_Digest_";
                if (i.Dados_NFe.isCfe())
                    prefixCanc = $"ADC";

                xmlFile = i.Dados_NFe.getXML_Full_Canc;

                byteArray = Encoding.UTF8.GetBytes(xmlFile);
                stream = new MemoryStream(byteArray);

                using (FileStream outStream = new FileStream(cam + prefixCanc + i.getNomeXmlFileExport() + ".xml", FileMode.Create, FileAccess.Write))
                {
                    Byte[] buffer = new byte[stream.Length];

                    stream.Read(buffer, 0, (int)stream.Length);

                    outStream.Write(buffer, 0, buffer.Length);

                    stream.Close();
                    
                }

            }
        }
    }

    /// <summary>
    /// Example: path "C:\out", modelo NFe gives "C:\out\NFe\"; with forBot and datain in March
    /// 2024, GetFullPath collapses the doubled separator to "C:\out\NFe\2024-3\" (month not
    /// zero-padded).
    /// </summary>
    public static string createDirectoryExportXML(Movimento_NFe.MODELO modelo, string path, bool forBot, DateTime datain)
    {
        if (!path.EndsWith(@"\")) path += @"\";
        path = path + (modelo) + @"\";

        if (forBot) path = Path.GetFullPath($"{path}\\{datain.Year}-{datain.Month}\\");

        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        return path;
    }
    /// <summary>
    /// Applies only to entry movements: if a trade movement references this one and it is not yet
    /// effected, emission is refused.
    /// </summary>
    public static void isValidNfeOnlyForEntrada(Movimento movimento)
    {
        if (movimento.isEntrada())
        {
            var troca = MovimentoBLL.getOnlyMovimentoByTrocaIde(movimento.Ide);
            if (troca.Ide.isNotEmpty() && movimento.isNotEfetivado()) throw new ExceptionFP("Não permitimos enviar DFe de movimento gerado de troca e com Saída não efetivada. Efetive a Saída antes!");
        }
    }

    public static void isValidEmissao(Movimento movimento)
    {
        // Each model requires its own permission flag on the operation; for example, an NFCe
        // movement whose operation lacks CupomFiscal is rejected.
        if ((movimento.Dados_NFe.Modelo.Equals((int)Movimento_NFe.MODELO.NFCe) && !movimento.Operacao.CupomFiscal) ||
            (movimento.Dados_NFe.Modelo.Equals((int)Movimento_NFe.MODELO.NFe) && !movimento.Operacao.Nota) ||
            (movimento.Dados_NFe.Modelo.Equals((int)Movimento_NFe.MODELO.CFe) && !movimento.Operacao.PermiteEmitirCfe) ||
            (movimento.Dados_NFe.Modelo.Equals((int)Movimento_NFe.MODELO.NFSe) && !movimento.Operacao.PermiteEmitirNFSe))
            throw new ExceptionFP("Operação não permite a emissão de " + movimento.Dados_NFe.getModelo.toStringDescription());

        // Checks the database, not the in-memory object, so a movement undone or deleted elsewhere
        // is also caught.
        if (MovimentoBLL.isDesefetivadoOrApagadoDb(movimento.Ide))
            throw new ExceptionFP("Movimento desefetivado ou apagado!");
    }

    /// <summary>
    /// XML source by priority: the xmlFinal argument, then XML_Autorizacao, then XML_Documento; if
    /// all are empty an ExceptionFP is thrown.
    /// </summary>
    public static string copiarXmlParaValidador(Movimento movimento, string xmlFinal)
    {
        var xml = string.Empty;

        if (xmlFinal.isNotEmpty())
            xml = xmlFinal;
        else if (movimento.Dados_NFe.XML_Autorizacao.isNotEmpty())
            xml = movimento.Dados_NFe.XML_Autorizacao;
        else if (movimento.Dados_NFe.XML_Documento.isNotEmpty())
            xml = movimento.Dados_NFe.XML_Documento;
        else
            throw new ExceptionFP("Não conseguimos nem gerar o XML, nada para copiar!");

        // WPF clipboard call; it needs to run on an STA thread such as the UI thread.
        Clipboard.SetDataObject(xml);

        return xml;
    }

    /// <summary>
    /// Quota is 100 NFS-e per key counted for EnvNfseMes. Example: 2 keys give 200; 120 issued is
    /// above half, so a warning says 80 notes remain; 201 throws. Exactly 200 only warns, with 0
    /// remaining.
    /// </summary>
    public static string calcQuantNFSeMensal()
    {
        var usu = KeysBLL.countRedes(Keys.TIPO.EnvNfseMes, 0) * 100;
        var nfesMes = countNfseMensal();

        // The zero check comes after the count query, so the count still runs when no key is
        // found.
        if (usu.isZero()) throw new ExceptionFP("Não encontramos serial de NFSe válido");

        if (nfesMes > usu)
            throw new ExceptionFP("O número de NFS-e mensais foi excedido para essa filial. Entre em contato com o comercial para solicitar um upgrade de licença. Lembre-se que depois não é possível voltar para o limite de emissão atual.");
        else if (nfesMes > (usu.toDecimal() / 2))
            return $"Você já atingiu +{nfesMes.toDecimal().calcPercByValor(usu, 2).ToString("n0")}% da sua franquia no mês, restam {usu - nfesMes} notas";
        return string.Empty;
    }

    /// <summary>
    /// Counts NFS-e authorized in the current month and year of the local clock; the "year" suffix
    /// keeps the year parameter apart from the month parameter on the same column.
    /// </summary>
    public static int countNfseMensal()
    {
        var ctx = new Movimento_NFeDAL();
        ctx.where = $@"{SqlFilter.equal((() => ctx.tbl.Modelo))} AND
                          {SqlFilter.monthEqual((() => ctx.tbl.Data_Autorizacao))} AND
                          {SqlFilter.yearEqual((() => ctx.tbl.Data_Autorizacao), null, "year")}";
        ctx.param = new[] {SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Modelo), System.Data.SqlDbType.Int, (int)Movimento_NFe.MODELO.NFSe),
                           SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Data_Autorizacao), System.Data.SqlDbType.Int, DateTime.Now.Month),
                           SqlDbParameter.create(SqlFilter.get(() => ctx.tbl.Data_Autorizacao, null, "year"), System.Data.SqlDbType.Int, DateTime.Now.Year)}.ToList();
        return ctx.count();
    }

    /// <summary>
    /// CF-e cannot be sent in contingency, and the movement must still be effected and present in
    /// the database.
    /// </summary>
    public static void validEnviarNotaContingencia(Movimento movimento)
    {
        if (movimento.setTipo_NFe_Emissao.Equals(Movimento_NFe.MODELO.CFe))
            throw new ExceptionFP("Não é possível emissão de CF-e-SAT em contingência.");

        if (MovimentoBLL.isDesefetivadoOrApagadoDb(movimento.Ide))
            throw new ExceptionFP("Movimento desefetivado ou apagado!");
    }
}
