/*
 * Cancels a TEF card payment through PayGo in two ways. One path builds a CNC request as text
 * fields tagged with numeric codes. The other sends the REVERSAO_PENDENTE operation through
 * TefBLL.ExecuteApiPayGo and copies identifiers and receipt copies from the reply onto the
 * movement. It then stores request and reply as JSON, saves the financial record and queues the
 * movement for printing. ArquivoRetornoPaygoBLL later reloads receipts from that stored reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Extensions;
using Entity;
using Muxx.Lib;
using Muxx.Lib.Entities;
using Muxx.Lib.ValueObjects.Enums;
using Newtonsoft.Json;

namespace BLL.Tef.Paygo
{
    public class CancelamentoVendaPaygoBLL
    {
        /// <summary>
        /// Returns the request as one string, and nothing is written or sent here. financeiro, its
        /// Movimento_TEF and its AdministradoraCartao must be set, since each is dereferenced
        /// without checks.
        /// </summary>
        public static string gerarSolicitacao(string numIdentificacao, Movimento_Financeiro financeiro)
        {
            ArquivoTefSolicitacao arquivo = new ArquivoTefSolicitacao();
            arquivo.Comando_000000 = "000-000 = CNC";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // The total goes in cents and the cast truncates, so a value of 12.345 is sent as
            // 1234.
            arquivo.ValorTotal_003000 = string.Format("003-000 = {0}", (int)(financeiro.Valor * 100));
            arquivo.Moeda_004000 = string.Format("004-000 = {0}", ArquivoTefSolicitacao.TIPO_MOEDA.MOEDA_CORRENTE.toInt());
            arquivo.RedeAdquirente_010000 = "010-000 = " + financeiro.Movimento_TEF.Rede_Adquirente;
            arquivo.NSU_012000 = "012-000 = " + financeiro.Movimento_TEF.NSU;
            arquivo.CodAutorizacao_013000 = "013-000 = " + financeiro.Movimento_TEF.Codigo_Autorizacao;
            arquivo.QtdeParcelas_018000 = string.Format("018-000 = {0}", financeiro.Movimento_TEF.Qtd_Parcelas);
            // Date and time of the original receipt go in separate fields: day, month and
            // four-digit year, then hours on the 24-hour clock, minutes and seconds.
            arquivo.DataComprovante_022000 = "022-000 = " + financeiro.Movimento_TEF.Data_Comprovante.ToString("ddMMyyyy");
            arquivo.HoraComprovante_023000 = "023-000 = " + financeiro.Movimento_TEF.Data_Comprovante.ToString("HHmmss");
            arquivo.CapacidadeAutomacao_706000 = "706-000 = 28";
            arquivo.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            arquivo.IdiomaCliente_726000 = "726-000 = pt";
            // Card type code is 1 when the administrator type matches the credit description, 2
            // for debit, and 0 for anything else.
            arquivo.TipoCartao_731000 = string.Format("731-000 = {0}", financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription()) ? 1 : (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription()) ? 2 : 0));
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            arquivo.NomeAutomacao_735000 = "735-000 = E-Trade";
            arquivo.VersaoAutomacao_736000 = "736-000 = v" + Login.get.AppVersion;
            arquivo.RegistroCertificacao_738000 = "738-000 = " + Login.get.Filial.Registro_Certificacao;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            // Fields are chained in ascending code order, opening with the 000-000 command and
            // closing with the 999-999 field.
            string conteudo = arquivo.Comando_000000;
            conteudo = conteudo.insertNewLine(arquivo.Identificacao_001000);
            conteudo = conteudo.insertNewLine(arquivo.ValorTotal_003000);
            conteudo = conteudo.insertNewLine(arquivo.Moeda_004000);
            conteudo = conteudo.insertNewLine(arquivo.RedeAdquirente_010000);
            conteudo = conteudo.insertNewLine(arquivo.NSU_012000);
            conteudo = conteudo.insertNewLine(arquivo.CodAutorizacao_013000);
            conteudo = conteudo.insertNewLine(arquivo.QtdeParcelas_018000);
            conteudo = conteudo.insertNewLine(arquivo.DataComprovante_022000);
            conteudo = conteudo.insertNewLine(arquivo.HoraComprovante_023000);
            conteudo = conteudo.insertNewLine(arquivo.CapacidadeAutomacao_706000);
            conteudo = conteudo.insertNewLine(arquivo.EmpresaAutomacao_716000);
            conteudo = conteudo.insertNewLine(arquivo.IdiomaCliente_726000);
            conteudo = conteudo.insertNewLine(arquivo.TipoCartao_731000);
            conteudo = conteudo.insertNewLine(arquivo.VersaoInterface_733000);
            conteudo = conteudo.insertNewLine(arquivo.NomeAutomacao_735000);
            conteudo = conteudo.insertNewLine(arquivo.VersaoAutomacao_736000);
            conteudo = conteudo.insertNewLine(arquivo.RegistroCertificacao_738000);
            conteudo = conteudo.insertNewLine(arquivo.RegistroFinalizador_999999);

            return conteudo;
        }

        /// <summary>
        /// Runs the cancellation against the PayGo API and updates financeiro in place. It returns
        /// nothing, so results are read back from financeiro.Movimento_TEF and the print queue.
        /// </summary>
        public static void cancelarTefApiPayGo(Movimento_Financeiro financeiro)
        {
            TefBLL.isValidTEF();
            //Verifica se existe a pasta da TEF
            TefBLL.checkDirectoryTef();
              
            // The request identifies the original sale. The amount goes in cents, truncated, both
            // as transaction value and network value. It also carries the sale's NSU and
            // authorization code, plus the receipt date as day, month and two-digit year, with the
            // time in a separate entry. Only the local reference code is passed with false as the
            // third argument.
            List<Param> param = new List<Param>()
               {
               new Param(PWINFO.AUTOMACAO_COMERCIAL_NOME, financeiro.AdministradoraCartao.Adquirente.ToUpper(), true),
               new Param(PWINFO.TRANSACAO_VALOR, ((int)(financeiro.Valor * 100)).ToString(), true),
               new Param(PWINFO.TRANSACAO_MOEDA, "986", true),
               new Param(PWINFO.TRANSACAO_TIPO_PARCELAMENTO, "2", true),
               new Param(PWINFO.TRANSACAO_DATAHORALOCAL, financeiro.Movimento_TEF.Data_Comprovante.ToString("ddMMyy"), true),
               new Param(PWINFO.TRANSACAO_CODIGO_AUTORIZACAO_NSUORIG, financeiro.Movimento_TEF.NSU, true),
               new Param(PWINFO.TRANSACAO_REDE_VALOR, ((int)(financeiro.Valor * 100)).ToString(), true),
               new Param(PWINFO.TRANSACAO_REDE_AUTORIZACAO, financeiro.Movimento_TEF.Codigo_Autorizacao, true),
               new Param(PWINFO.TRANSACAO_HORALOCAL, financeiro.Movimento_TEF.Data_Comprovante.ToString("HHmmss"), true),
               new Param(PWINFO.TRANSACAO_CODIGO_INTERNO_AUTOMACAO, financeiro.Movimento_TEF.CodigoReferenciaLocal, false)
            };
            // Voucher is checked first, so a voucher administrator is sent as ALIMENTACAO even
            // when its Tipo says credit or debit. When no branch matches, no card type entry is
            // added.
            if (financeiro.AdministradoraCartao.Voucher)
                param.Add(new Param(PWINFO.TRANSACAO_TIPO_CARTAO, PWINFO_CARDTYPE.ALIMENTACAO.toStringDescription(), false)); // 4
            else if (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription()))
                param.Add(new Param(PWINFO.TRANSACAO_TIPO_CARTAO, PWINFO_CARDTYPE.CREDITO.toStringDescription(), false)); // 1
            else if (financeiro.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription()))
                param.Add(new Param(PWINFO.TRANSACAO_TIPO_CARTAO, PWINFO_CARDTYPE.DEBITO.toStringDescription(), false));  // 2

            // The reply is a list of Info entries keyed by PwInfo, and the lookups below take the
            // first entry for each code.
            List<Info> retorno = TefBLL.ExecuteApiPayGo(PWOPER.REVERSAO_PENDENTE, param);

            // The movement's NSU is replaced by the one in the reply, after the earlier NSU was
            // already placed in the request. Missing codes become empty strings.
            financeiro.Movimento_TEF.NSU = retorno.Where(i => i.PwInfo.Equals(PWINFO.TRANSACAO_CODIGO_AUTORIZACAO_NSU))?.FirstOrDefault()?.Value ?? string.Empty;
            financeiro.Movimento_TEF.NSU_Original = retorno.Where(i => i.PwInfo.Equals(PWINFO.TRANSACAO_CODIGO_AUTORIZACAO_NSUORIG))?.FirstOrDefault()?.Value ?? string.Empty;
            financeiro.Movimento_TEF.Codigo_Controle = retorno.Where(i => i.PwInfo.Equals(PWINFO.TRANSACAO_AUTCODIGO_CONTROLE))?.FirstOrDefault()?.Value ?? string.Empty;

            // The cancellation reply is stored here so carregarComprovantesTefApi can rebuild
            // receipts later, and it prefers this field over the sale reply.
            financeiro.Movimento_TEF.Arq_Solicitacao_Cancelamento = JsonConvert.SerializeObject(param);
            financeiro.Movimento_TEF.Arq_Resposta_Cancelamento = JsonConvert.SerializeObject(retorno);

            // Splitting matches the reload path: lines are split on Environment.NewLine, blanks
            // are dropped, and an absent code gives an empty list.
            financeiro.Movimento_TEF.Via_Unica_Comprovante = retorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIAUNICA))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
            financeiro.Movimento_TEF.Via_Reduzida_Comprovante = retorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIACLIENTE_REDUZIDA))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
            financeiro.Movimento_TEF.Via_Cliente_Comprovante = retorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIACLIENTE))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
            financeiro.Movimento_TEF.Via_Estabelecimento_Comprovante = retorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIAESTABELECIMENTO))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();

            // Saving happens after every field above is filled, so the stored record already holds
            // the reply and the receipts.
            Movimento_FinanceiroBLL.save(financeiro, false, false);

            // The movement is queued for printing only after the save, so an exception from the
            // save skips the queueing.
            PrintTefBLL.cancelamentosImprimir.Add(financeiro.Movimento_TEF);
        }

    }
}
