/*
 * Business rules for documents referenced by a movement: validation, save, and lookups that go
 * through MovimentoDocumentoReferenciadoDAL. Both createDocumentoReferenciado overloads build the
 * entity in memory and run isValidAdd, which has no movement check. save runs the stricter
 * isValid, then inserts or updates depending on whether the Ide already exists.
 * fillDocumentosReferenciadosInMovimento loads the documents of many movements in one query.
 * listAllBridge and countMovimentoDocumentoReferenciado share the same DataAlteracao range taken
 * from BridgeBLL.DateRangeToSync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using DAL;
using DAL.DataRecords;
using System.Data;
using System.Data.SqlClient;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using static Entity.MovimentoDocumentoReferenciado;

using DALCore.Databases.SqlRecords;
using StringExtension = Util.Extensions.StringExtension;
using EnumExtension = Util.Extensions.EnumExtension;
using IntExtension = Util.Extensions.IntExtension;
using DecimalExtension = Util.Extensions.DecimalExtensions;
using DateTimeExtension = Util.Extensions.DateTimeExtension;
using BoolExtension = Util.Extensions.BoolExtension;
using GuidExtension = Util.Extensions.GuidExtension;

namespace BLL
{
public class MovimentoDocumentoReferenciadoBLL
{
    #region Rules

    /// <summary>
    /// Runs every isValidAdd rule first, then also requires the owning movement, so a document can
    /// be built before it is attached but not saved unattached.
    /// </summary>
    public static void isValid(MovimentoDocumentoReferenciado obj)
    {
        MovimentoDocumentoReferenciadoBLL.isValidAdd(obj);

        if (obj.Movimento__Ide.isEmpty()) throw new ExceptionFP("O movimento à receber a nota referenciada não foi informado.");
    }

    /// <summary>
    /// Which fields are required depends on the model: 1A and rural notes need the full
    /// printed-note identity, fiscal coupons need ECF order and COO, and every other model only
    /// needs the access key.
    /// </summary>
    public static void isValidAdd(MovimentoDocumentoReferenciado obj)
    {
        if (obj.Modelo.isEmpty()) throw new ExceptionFP("O modelo da nota referenciada não foi informado.");

        if (obj.isModelo1A() || obj.isNotaRural())
        {
            if (obj.UF.isEmpty()) throw new ExceptionFP("A UF não foi informada.");

            // Only the last two characters are read as the month and must be 1 to 12. For example
            // "2312" and "23/12" pass, while "2313" or "2300" throw.
            if (obj.AnoMes.isEmpty() || (obj.AnoMes.right(2).toInt()).isLessThanEqualToZero() || obj.AnoMes.right(2).toInt() > 12) throw new ExceptionFP("O Ano/Mês é inválido.");

            if (obj.CNPJ.isEmpty()) throw new ExceptionFP("O CPF/CNPJ não foi informado.");

            if (!Tool.valCPF_CNPJ(obj.CNPJ)) throw new ExceptionFP("O CPF/CNPJ é inválido.");

            if (obj.Serie.isZero()) throw new ExceptionFP("A Série não foi informada.");

            if (obj.Numero.isZero()) throw new ExceptionFP("O número da NF não foi informado.");

            // The state registration is required only for rural notes, not for model 1A.
            if (obj.isNotaRural() && (obj.Inscricao).isEmpty()) throw new ExceptionFP("A Inscrição Estadual não foi informada.");
        }
        else if (obj.isCupomFiscal())
        {
            if(obj.OrdemECF.isZero()) throw new ExceptionFP("A ordem do ECF não foi informada.");
            if(obj.COO.isZero()) throw new ExceptionFP("O COO do cupom não foi informado.");
        }
        else if (obj.ChaveAcesso.isEmpty()) throw new ExceptionFP("A chave da nota referenciada não foi informada.");
    }


    /// <summary>
    /// True when no stored row has this object's Ide, so the result depends on Ide being set before
    /// the call.
    /// </summary>
    public static bool valNotExists(MovimentoDocumentoReferenciado obj)
    {
        var db = new MovimentoDocumentoReferenciadoDAL();
        db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
        db.param = new List<SqlParameter>()
        {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
        };
        return db.notExists();
    }

    #endregion Rules

    #region CRUD

    public static void save(MovimentoDocumentoReferenciado obj)
    {
        // Validation runs before any field is changed, so an invalid object reaches the DAL
        // untouched.
        MovimentoDocumentoReferenciadoBLL.isValid(obj);

        // During a bridge sync the incoming DataAlteracao is kept, so the sync range filters see
        // the value that came with the record.
        if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
        // The Ide is filled before the existence check, so a new object always goes to the insert
        // branch with a fresh Guid.
        obj.Ide = obj.Ide.genGuidIfEmpty();

        var db = new MovimentoDocumentoReferenciadoDAL();
        if (MovimentoDocumentoReferenciadoBLL.valNotExists(obj))
            db.insert(obj);
        else
            db.update(obj);
    }

	/// <summary>
	/// Returns the documents of one movement by Movimento__Ide, with no status filter.
	/// </summary>
	public static List<MovimentoDocumentoReferenciado> list(Guid ideMovimento)
	{
		var db = new MovimentoDocumentoReferenciadoDAL();
		db.where += " "
            + SqlFilter.equal(() => db.tbl.Movimento__Ide);
		db.param = new List<SqlParameter>()
		{
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, ideMovimento)
		};
		return db.list();
	}

	public static List<MovimentoDocumentoReferenciado> listAllBridge()
    {
        var db = new MovimentoDocumentoReferenciadoDAL();

        // Only rows changed within the sync date range, both ends inclusive, are returned, paged by the bridge
        // skip and take values. The ascending DataAlteracao order keeps the pages stable between
        // calls.
        db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN") + ")";
        db.param = new List<SqlParameter>
        {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
        };
        // The ?? "" turns a null order clause into an empty string.
        db.orderby = SqlOrderBy.ascending(() => db.tbl.DataAlteracao) ?? "";
        db.skip = BridgeBLL.SKIP;
        db.take = BridgeBLL.TAKE;
        return db.listPagination();
    }
    #endregion CRUD

    //Métodos para trabalhar com os documentos referenciados em lote

    public static List<Movimento> fillDocumentosReferenciadosInMovimento(List<Movimento> lo)
    {
        var db = new MovimentoDocumentoReferenciadoDAL();
        // A single IN query covers all the given movements, and rows whose Status equals EXCLUIDO
        // are left out.
        db.where = SqlFilter.inForGuid(()=>db.tbl.Movimento__Ide, lo.Select(i=> i.Ide).ToList()) + @"
                        AND " + SqlFilter.notEqual(()=>db.tbl.Status);

        db.param = new List<SqlParameter>{
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
        };
        List<MovimentoDocumentoReferenciado> docs = db.list();
        // Documents are matched to their movement in memory, so a movement with no documents gets
        // an empty list instead of keeping its old value. The same list instances are changed and
        // returned.
        foreach (Movimento obj in lo)
            obj.DocumentosReferenciados = docs.Where(j => j.Movimento__Ide.Equals(obj.Ide)).ToList();
        return lo;
    }

    /// <summary>
    /// Counts rows in the same inclusive DataAlteracao sync range that listAllBridge pages through.
    /// </summary>
    public static int countMovimentoDocumentoReferenciado()
    {
        var db = new MovimentoDocumentoReferenciadoDAL();
        db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN") + ")";
        db.param = new List<SqlParameter>()
        {
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
            SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
        };
        return db.count();
    }

    // Uso para os movimentos de entrada, esta criação faz algumas transformações para manter, o leitor pode deixar em Branco se informar a chave
    public static MovimentoDocumentoReferenciado createDocumentoReferenciado(int tipo, string chaveAcesso, int uf, string anoMes, 
        string cnpj, string inscricao, string modelo, int serie, int numero, decimal funrural, int ordemEcf, int coo)
    {
        MovimentoDocumentoReferenciado obj;

        obj = new MovimentoDocumentoReferenciado
        {
            Tipo = tipo,
            ChaveAcesso = chaveAcesso,
            UF = ((UF)uf).toStringDescription(),
            AnoMes = anoMes,
            CNPJ = cnpj,
            Inscricao = inscricao,
            Modelo = modelo,
            Serie = serie,
            Numero = numero,
            FunRural = funrural,
            OrdemECF = ordemEcf,
            COO = coo
        };

        // When a 44-character key is given without a model, the model is read from key positions
        // 20–21. A model passed by the caller is never overwritten.
        if (chaveAcesso.Length.Equals(44) && modelo.isEmpty()) 
            obj.Modelo = chaveAcesso.Substring(20, 2);

        //Valida o documento
        MovimentoDocumentoReferenciadoBLL.isValidAdd(obj);

        return obj;
    }

    // Uso para os movimentos de saída, apenas para a nota referenciada de nota de devolução
    public static MovimentoDocumentoReferenciado createDocumentoReferenciado(string chaveAcesso)
    {
        // Builds a model F5 reference from an access key alone, starting with the NFe model as the
        // default.
        MovimentoDocumentoReferenciado obj;

        obj = new MovimentoDocumentoReferenciado
        {
            Tipo = (int)TIPO_MODELO_REFERENCIADO.MODELO_F5,
            ChaveAcesso = chaveAcesso,
            Modelo = ((int)Movimento_NFe.MODELO.NFe).ToString()
        };

        // Keys of any other length keep only the default model and the raw key, and isValidAdd
        // then accepts them as long as the key is not empty.
        if (chaveAcesso.Length.Equals(44))
        {
            obj.UF = ((UF)StringExtension.toInt(chaveAcesso.formatMaxLenght(2))).toStringDescription();
            // Positions 2–3 and 4–5 are joined with a slash. For example "2312" becomes "23/12",
            // which the month check in isValidAdd reads as 12.
            obj.AnoMes = chaveAcesso.Substring(2, 2) + "/" + chaveAcesso.Substring(4, 2);
            // Positions 6–19 hold the 14-digit issuer document and are passed through
            // Cli_ForBLL.setFormatCNPJ.
            obj.CNPJ = Cli_ForBLL.setFormatCNPJ(chaveAcesso.Substring(6, 14));
            obj.Modelo = chaveAcesso.Substring(20, 2);
            // Series is read from positions 22–24 and the number from 25–33, so "001" becomes 1
            // and "000001234" becomes 1234.
            obj.Serie = StringExtension.toInt(chaveAcesso.Substring(22, 3));
            obj.Numero = StringExtension.toInt(chaveAcesso.Substring(25, 9));
        }
        //Valida o documento
        MovimentoDocumentoReferenciadoBLL.isValidAdd(obj);

        return obj;
    }
}
}
