/*
 * Starts a card sale through Paygo in two ways. gerarSolicitacao writes a CRT request as
 * "field-index = value" records chained through insertNewLine. efetuarTefPayGoApi instead calls
 * TefBLL.ExecuteApiPayGo directly and turns the returned Info list into a new Movimento_TEF on the
 * same financeiro. Both paths send the amount in whole cents and derive card type and financing
 * type from the card administrator's flags, its Tipo string and the payment form. Version and
 * certification values come from the shared Entity.Login.get session.
 */
using Entity;
using Muxx.Lib.Entities;
using Muxx.Lib.ValueObjects.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Util;
using Util.Extensions;
using static Entity.ArquivoTefSolicitacao;
using static Entity.AdministradoraCartao;

namespace BLL.Tef.Paygo
{
    public class TransacaoVendaPaygoBLL
    {
        public static string gerarSolicitacao(string numIdentificacao, Entity.Movimento_Financeiro financeiro)
        {
            ArquivoTefSolicitacao arquivoTefSolicitacao = new ArquivoTefSolicitacao();
            arquivoTefSolicitacao.Comando_000000 = "000-000 = CRT";
            arquivoTefSolicitacao.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // The amount is in whole cents with truncation: 25.50 becomes 2550.
            arquivoTefSolicitacao.ValorTotal_003000 = string.Format("003-000 = {0}", (int)(financeiro.Valor * 100));
            arquivoTefSolicitacao.Moeda_004000 = string.Format("004-000 = {0}", (TIPO_MOEDA.Real).toInt());
            arquivoTefSolicitacao.QtdeParcelas_018000 = string.Format("018-000 = {0}", financeiro.Cartao_Qtde);
            arquivoTefSolicitacao.CapacidadeAutomacao_706000 = "706-000 = 28";
            arquivoTefSolicitacao.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            arquivoTefSolicitacao.IdiomaCliente_726000 = "726-000 = pt";
            // Both TIPO_CARTAO enums are imported statically, so each reference is qualified. The
            // Voucher flag is checked first, so a voucher card is sent as Voucher whatever its
            // Tipo. Otherwise Tipo is compared with the description of the Credito or Debito enum
            // value, and any other text falls to Outros.
            arquivoTefSolicitacao.TipoCartao_731000 = string.Format("731-000 = {0}", (financeiro.AdministradoraCartao.Voucher ? ArquivoTefSolicitacao.TIPO_CARTAO.Voucher.toInt() : (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Credito.toStringDescription()) ? ArquivoTefSolicitacao.TIPO_CARTAO.Credito.toInt() : (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Debito.toStringDescription()) ? ArquivoTefSolicitacao.TIPO_CARTAO.Debito.toInt() : ArquivoTefSolicitacao.TIPO_CARTAO.Outros.toInt()))));
            // For credit cards, one installment gives AVISTA; more installments give
            // PARCELADO_EMISSOR when FinanciadoAdministradora is set, and
            // PARCELADO_ESTABELECIMENTO otherwise. For example, credit with 3 installments and the
            // flag unset gives PARCELADO_ESTABELECIMENTO. For any other card, a debit with
            // DebitoPreDatado gives PRE_DATADO. Failing that, FinanciadoAdministradora gives
            // NAO_DEFINIDO, and everything else gives AVISTA.
            arquivoTefSolicitacao.TipoFinanciamento_732000 = string.Format("732-000 = {0}", (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Credito.toStringDescription()) ? (financeiro.Cartao_Qtde.Equals(1) ? TIPO_FINANCIAMENTO.AVISTA.toInt() : (financeiro.Forma_Pagamento.FinanciadoAdministradora ? TIPO_FINANCIAMENTO.PARCELADO_EMISSOR.toInt() : TIPO_FINANCIAMENTO.PARCELADO_ESTABELECIMENTO.toInt())) : ((financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Debito.toStringDescription()) && financeiro.AdministradoraCartao.DebitoPreDatado) ? TIPO_FINANCIAMENTO.PRE_DATADO.toInt() : (financeiro.Forma_Pagamento.FinanciadoAdministradora ? TIPO_FINANCIAMENTO.NAO_DEFINIDO.toInt() : TIPO_FINANCIAMENTO.AVISTA.toInt()))));
            // The interface version 210 written here is the same value that efetuarTefPayGoApi
            // stores in Versao_Interface.
            arquivoTefSolicitacao.VersaoInterface_733000 = "733-000 = 210";
            arquivoTefSolicitacao.NomeAutomacao_735000 = "735-000 = E-Trade";
            arquivoTefSolicitacao.VersaoAutomacao_736000 = "736-000 = v" + Entity.Login.get.AppVersion;
            // The certification registration is read from the branch of the logged-in session, so
            // Login.get must be set before this runs.
            arquivoTefSolicitacao.RegistroCertificacao_738000 = "738-000 = " + Entity.Login.get.Filial.Registro_Certificacao;
            arquivoTefSolicitacao.FormaDePagamento_749000 = string.Format("749-000 = {0}", financeiro.AdministradoraCartao.getFormaPagamentoPaygo());
            arquivoTefSolicitacao.RegistroFinalizador_999999 = "999-999 = 0";

            // Records are appended in ascending field-index order, after the 000-000 command and
            // before the 999-999 closing record.
            var comando = arquivoTefSolicitacao.Comando_000000;
            comando = comando.insertNewLine(arquivoTefSolicitacao.Identificacao_001000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.ValorTotal_003000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.Moeda_004000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.QtdeParcelas_018000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.CapacidadeAutomacao_706000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.EmpresaAutomacao_716000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.IdiomaCliente_726000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.TipoCartao_731000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.TipoFinanciamento_732000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.VersaoInterface_733000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.NomeAutomacao_735000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.VersaoAutomacao_736000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.RegistroCertificacao_738000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.FormaDePagamento_749000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.RegistroFinalizador_999999);

            return comando;
        }

        public static void efetuarTefPayGoApi(Entity.Movimento_Financeiro financeiro)
        {
            // Both TEF checks run before any parameter is built or the API is called.
            TefBLL.isValidTEF();
            TefBLL.checkDirectoryTef();

            // The amount is sent in cents, so 25.50 becomes "2550". The network comes from
            // Adquirente in upper case, and INSTALLMENTS carries the raw Cartao_Qtde.
            List<Param> parans = new List<Param>()
            {
                new Param(PWINFO.PPENABLEPROMPTS, "986",true),
                new Param(PWINFO.PPTRANSTYPE, "2",true),
                new Param(PWINFO.PPAMOUNT, ((int)(financeiro.Valor * 100)).ToString(),true),
                new Param(PWINFO.CAP, financeiro.AdministradoraCartao.Adquirente.ToUpper(),true),
                new Param(PWINFO.INSTALLMENTS, financeiro.Cartao_Qtde.ToString(),false),
            };

            // Only the Pix flag selects PIX; every other card, voucher included, is sent as
            // CARTAO.
            if (financeiro.AdministradoraCartao.Pix)
                parans.Add(new Param(PWINFO.paymentType, PWINFO_PAYMNTTYPE.PIX.toStringDescription(), true));
            else
                parans.Add(new Param(PWINFO.paymentType, PWINFO_PAYMNTTYPE.CARTAO.toStringDescription(), true));

            // The Voucher flag takes precedence over Tipo. When the card is neither voucher,
            // credit nor debit, no CARDTYPENC parameter is added at all.
            if (financeiro.AdministradoraCartao.Voucher)
                parans.Add(new Param(PWINFO.CARDTYPENC, PWINFO_CARDTYPE.Voucher.toStringDescription(), false));
            else if (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Credito.toStringDescription()))
                parans.Add(new Param(PWINFO.CARDTYPENC, PWINFO_CARDTYPE.Credito.toStringDescription(), false));//OPTATIVO
            else if (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Debito.toStringDescription()))
                parans.Add(new Param(PWINFO.CARDTYPENC, PWINFO_CARDTYPE.Debito.toStringDescription(), false));//OPTATIVO


            // Exactly one FINTYPE parameter is always added, with credit first split by
            // installment count and FinanciadoAdministradora. Unlike the 732-000 record in
            // gerarSolicitacao, a non-credit card that is not a pre-dated debit is sent as A_Vista
            // even when FinanciadoAdministradora is set.
            if (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Credito.toStringDescription()))
            {
                if (financeiro.Cartao_Qtde.Equals(1))
                    parans.Add(new Param(PWINFO.FINTYPE, PWINFO_FINTYPE.A_Vista.toStringDescription(), false));//OPTATIVO
                else if (financeiro.Forma_Pagamento.FinanciadoAdministradora)
                    parans.Add(new Param(PWINFO.FINTYPE, PWINFO_FINTYPE.Parc_Emissor.toStringDescription(), false));//OPTATIVO
                else
                    parans.Add(new Param(PWINFO.FINTYPE, PWINFO_FINTYPE.Parc_Lojista.toStringDescription(), false));//OPTATIVO
            }
            else if (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Debito.toStringDescription()) && financeiro.AdministradoraCartao.DebitoPreDatado)
                parans.Add(new Param(PWINFO.FINTYPE, PWINFO_FINTYPE.Debito_Pre_Datado.toStringDescription(), false));//OPTATIVO
            else
                parans.Add(new Param(PWINFO.FINTYPE, PWINFO_FINTYPE.A_Vista.toStringDescription(), false));//OPTATIVO

            // The returned Info list is the only source for the Movimento_TEF built below. Both
            // this list and parans are stored as JSON in Arq_Resposta_Venda and
            // Arq_Solicitacao_Venda.
            List<Info> dados = TefBLL.ExecuteApiPayGo(PWOPER.PPCustomSaleEx, parans);

            // dataComprovante is declared outside the initializer so the parsed Data_Comprovante
            // can serve as the fallback for Data_Rede_Original. Initializer assignments run in
            // written order, so it is set before it is read. Timestamps are parsed as
            // yyyyMMddHHmmss with the invariant culture, and the pre-dated date as ddMMyy. A
            // missing or unparsable value falls back to Tool.getDefaultDateTime(), except the
            // original network date, which falls back to the receipt date.
            DateTime dataComprovante;
            // The new Movimento_TEF replaces whatever financeiro held before. Each field takes the
            // first Info whose PwInfo matches. When none matches, the defaults are "REDE" for the
            // network, 0 for transaction and financing type, 1 for installments, and empty strings
            // for NSU and codes. Receipt texts are split on Environment.NewLine with empty lines
            // dropped, and a missing receipt becomes an empty list.
            financeiro.Movimento_TEF = new Entity.Movimento_TEF()
            {
                Ide = Guid.NewGuid(),
                ModeloTEF = Entity.Login.get.Filial.ModeloTEF,
                Movimento_Financeiro__Ide = financeiro.Ide,
                Status_TEF = "1",
                Rede_Adquirente = dados.Where(i => i.PwInfo.Equals(PWINFO.CAP)).FirstOrDefault()?.Value ?? "REDE",
                Tipo_Transacao = dados.Where(i => i.PwInfo.Equals(PWINFO.CARDTYPENC)).FirstOrDefault()?.Value?.toInt() ?? 0,
                Tipo_Parcelamento = dados.Where(i => i.PwInfo.Equals(PWINFO.FINTYPE)).FirstOrDefault()?.Value?.toInt() ?? 0,
                Qtd_Parcelas = dados.Where(i => i.PwInfo.Equals(PWINFO.INSTALLMENTS)).FirstOrDefault()?.Value?.toInt() ?? 1,
                NSU = dados.Where(i => i.PwInfo.Equals(PWINFO.TRNDATA)).FirstOrDefault()?.Value ?? string.Empty,
                NSU_Original = dados.Where(i => i.PwInfo.Equals(PWINFO.ORIGNSU)).FirstOrDefault()?.Value ?? string.Empty,
                Codigo_Autorizacao = dados.Where(i => i.PwInfo.Equals(PWINFO.AUTHCODE)).FirstOrDefault()?.Value ?? string.Empty,
                Codigo_Controle = dados.Where(i => i.PwInfo.Equals(PWINFO.AUTHSYST)).FirstOrDefault()?.Value ?? string.Empty,
                CodigoReferenciaLocal = dados.Where(i => i.PwInfo.Equals(PWINFO.LOCALREF)).FirstOrDefault()?.Value ?? string.Empty,
                Data_Comprovante = dataComprovante = DateTime.TryParseExact(dados.Where(i => i.PwInfo.Equals(PWINFO.TRNDATETIME)).FirstOrDefault()?.Value ?? string.Empty, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime data) ? data : Tool.getDefaultDateTime(),
                Data_Rede_Original = DateTime.TryParseExact(dados.Where(i => i.PwInfo.Equals(PWINFO.ORIGTRNDATETIME)).FirstOrDefault()?.Value ?? string.Empty, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dataRedeOriginal) ? dataRedeOriginal : dataComprovante,
                Data_Pre_Datado = DateTime.TryParseExact(dados.Where(i => i.PwInfo.Equals(PWINFO.PREDATED)).FirstOrDefault()?.Value ?? string.Empty, "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dataPreDatado) ? dataPreDatado : Tool.getDefaultDateTime(),
                Versao_Interface = "210".toInt(),
                Versao_MibeVio = Entity.Login.get.AppVersion,
                Arq_Solicitacao_Venda = JsonConvert.SerializeObject(parans),
                Arq_Resposta_Venda = JsonConvert.SerializeObject(dados),
                Via_Unica_Comprovante = dados.Where(i => i.PwInfo.Equals(PWINFO.PRINT_MERCHANT_0)).FirstOrDefault()?.Value?.Split(new string[] { Environment.NewLine, }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>(),
                Via_Reduzida_Comprovante = dados.Where(i => i.PwInfo.Equals(PWINFO.PRINT_MERCHANT_1)).FirstOrDefault()?.Value?.Split(new string[] { Environment.NewLine, }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>(),
                Via_Cliente_Comprovante = dados.Where(i => i.PwInfo.Equals(PWINFO.PRINT_CUSTOMER_0)).FirstOrDefault()?.Value?.Split(new string[] { Environment.NewLine, }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>(),
                Via_Estabelecimento_Comprovante = dados.Where(i => i.PwInfo.Equals(PWINFO.PRINT_CUSTOMER_1)).FirstOrDefault()?.Value?.Split(new string[] { Environment.NewLine, }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>()
            };
        }
    }

}
