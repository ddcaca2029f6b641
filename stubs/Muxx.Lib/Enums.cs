// Stand-in for the PayGo TEF library's enumerations (not served by any registry); members as BLL/Tef names them, other spellings of one field as aliases.
using System.ComponentModel;

namespace Muxx.Lib.ValueObjects.Enums
{
    /// <summary>Operations the terminal library runs.</summary>
    public enum PWOPER
    {
        PWOPER_ADM = 1,
        PWOPER_INSTALL,
        PWOPER_RPTTRUNC,
        PWOPER_RPTDETAIL,
        PWOPER_RPTSUMMARY,
        PWOPER_RPTCONFIG,
        PWOPER_RPTPENDING,
        PWOPER_TSTKEY,
        PWOPER_COMMTEST,
        PWOPER_CONFIG,
        PWOPER_PREAUTH,
        PWOPER_PREAUTVOID,
        PWOPER_SHOWPDC,
        PWOPER_VERSION,
        PWOPER_MAINTENANCE,
        PWOPER_REPRINT,
        PWOPER_SALEVOID,
        PWOPER_VOID,
        PPCustomSaleEx,
        REVERSAO_PENDENTE
    }

    /// <summary>
    /// Fields exchanged with the library. The sale, cancellation and administrative paths spell
    /// the same field differently; those spellings share one value, so a response stored by one
    /// path is read back by another (receipts rebuilt from the stored JSON).
    /// </summary>
    public enum PWINFO
    {
        AUTFACILITADOR = 1,
        VERSAOFACILITADOR,
        AUTRAZAOSOCIAL,
        TOPMENUDISPLAY,
        DSPQRPREF,
        DSPMSG,
        CONFIRMACAOTRANSACAO,
        PWINFO_OPERATION,
        PWINFO_RESULTMSG,

        PPAMOUNT,
        TRANSACAO_VALOR = PPAMOUNT,
        PPENABLEPROMPTS,
        TRANSACAO_MOEDA = PPENABLEPROMPTS,
        PPTRANSTYPE,
        TRANSACAO_TIPO_PARCELAMENTO = PPTRANSTYPE,
        CAP,
        AUTOMACAO_COMERCIAL_NOME = CAP,
        CARDTYPENC,
        TRANSACAO_TIPO_CARTAO = CARDTYPENC,
        TRNDATA,
        TRANSACAO_CODIGO_AUTORIZACAO_NSU = TRNDATA,
        ORIGNSU,
        TRANSACAO_CODIGO_AUTORIZACAO_NSUORIG = ORIGNSU,
        AUTHCODE,
        TRANSACAO_REDE_AUTORIZACAO = AUTHCODE,
        AUTHSYST,
        TRANSACAO_AUTCODIGO_CONTROLE = AUTHSYST,
        LOCALREF,
        TRANSACAO_CODIGO_INTERNO_AUTOMACAO = LOCALREF,
        INSTALLMENTS,
        FINTYPE,
        paymentType,
        TRNDATETIME,
        ORIGTRNDATETIME,
        PREDATED,
        TRANSACAO_DATAHORALOCAL,
        TRANSACAO_HORALOCAL,
        TRANSACAO_REDE_VALOR,

        // Receipt copies: full (single) copy, short cardholder copy, cardholder copy, merchant copy.
        PRINT_MERCHANT_0,
        CNF_COMPROVANTE_VIAUNICA = PRINT_MERCHANT_0,
        PWINFO_RCPTFULL = PRINT_MERCHANT_0,
        PRINT_MERCHANT_1,
        CNF_COMPROVANTE_VIACLIENTE_REDUZIDA = PRINT_MERCHANT_1,
        PWINFO_RCPTCHSHORT = PRINT_MERCHANT_1,
        PRINT_CUSTOMER_0,
        CNF_COMPROVANTE_VIACLIENTE = PRINT_CUSTOMER_0,
        PWINFO_RCPTCHOLDER = PRINT_CUSTOMER_0,
        PRINT_CUSTOMER_1,
        CNF_COMPROVANTE_VIAESTABELECIMENTO = PRINT_CUSTOMER_1,
        PWINFO_RCPTMERCH = PRINT_CUSTOMER_1
    }

    /// <summary>Card type; the description is the value sent (the callers note 1, 2 and 4).</summary>
    public enum PWINFO_CARDTYPE
    {
        [Description("1")] CREDITO = 1,
        [Description("1")] Credito = CREDITO,
        [Description("2")] DEBITO = 2,
        [Description("2")] Debito = DEBITO,
        [Description("4")] ALIMENTACAO = 4,
        [Description("4")] Voucher = ALIMENTACAO
    }

    /// <summary>Financing type, numbered as the file-exchange request numbers it (Entity's TIPO_FINANCIAMENTO).</summary>
    public enum PWINFO_FINTYPE
    {
        [Description("1")] A_Vista = 1,
        [Description("2")] Parc_Emissor = 2,
        [Description("3")] Parc_Lojista = 3,
        [Description("4")] Debito_Pre_Datado = 4
    }

    /// <summary>Payment type, numbered as Entity's FormaDePagamento (card 1, digital wallet 8).</summary>
    public enum PWINFO_PAYMNTTYPE
    {
        [Description("1")] CARTAO = 1,
        [Description("8")] PIX = 8
    }

    /// <summary>QR code display preference.</summary>
    public enum PWINFO_DSPQRPREF
    {
        [Description("1")] FRIDENT = 1
    }

    /// <summary>How a transaction is closed.</summary>
    public enum PWCNF
    {
        CONFIRMACAORALLENOR = 1,
        MANTERPENDENTE,
        CANCELAMANUAL
    }

    /// <summary>Where the library writes its trace.</summary>
    public enum DebugType
    {
        FileSession = 1
    }
}
