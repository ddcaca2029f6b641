/*
 * Builds a cancellation request for a recorded card sale. The amount comes from
 * Movimento_Financeiro; the original network, transaction type, NSU, instalments, receipt
 * timestamp and control code come from its Movimento_TEF. Fixed capability, company, interface,
 * name, version and certification lines follow, appended in the order below. Every line ends with
 * Environment.NewLine, closing with the 999-999 terminator. Movimento_TEF is dereferenced for each
 * of these fields, so it must not be null.
 */
using System;
using Util.Extensions;

namespace BLL.Tef.GetCard
{
    public class CancelamentoVendaGetCardBLL
    {
        public static String gerarSolicitacao(String numIdentificacao, Entity.Movimento_Financeiro financeiro)
        {

            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();
            arquivo.Comando_000000 = "000-000 = CNC";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // The amount is in cents and truncated: 25.507 times 100 is 2550.7, sent as 2550.
            arquivo.ValorTotal_003000 = "003-000 = " + ((Int32)(financeiro.Valor * 100)).ToString();
            arquivo.Moeda_004000 = String.Format("004-000 = {0}", Entity.ArquivoTefSolicitacao.TIPO_MOEDA.REAL.toInt());

            // String.Format renders a null argument as an empty string, so a missing network, type
            // or NSU produces the key with an empty value rather than an exception.
            arquivo.RedeAdquirente_010000 = String.Format("010-000 = {0}", financeiro.Movimento_TEF.Rede_Adquirente);
            arquivo.TipoTansacao_011000 = String.Format("011-000 = {0}", financeiro.Movimento_TEF.Tipo_Transacao);
            arquivo.NSU_012000 = String.Format("012-000 = {0}", financeiro.Movimento_TEF.NSU);
            arquivo.CodAutorizacao_013000 = String.Format("013-000 = {0}", financeiro.Movimento_TEF.Codigo_Autorizacao);
            arquivo.QtdeParcelas_018000 = String.Format("018-000 = {0}", financeiro.Movimento_TEF.Qtd_Parcelas);
            // Date and time both come from the single Data_Comprovante value, so they always
            // describe the same instant: ddMMyyyy gives day, month and four-digit year without
            // separators, and HHmmss gives the 24-hour time.
            arquivo.DataComprovante_022000 = String.Format("022-000 = {0}", financeiro.Movimento_TEF.Data_Comprovante.ToString("ddMMyyyy"));
            arquivo.HoraComprovante_023000 = String.Format("023-000 = {0}", financeiro.Movimento_TEF.Data_Comprovante.ToString("HHmmss"));
            arquivo.CodControle_027000 = String.Format("027-000 = {0}", financeiro.Movimento_TEF.Codigo_Controle.right(11));
            arquivo.CapacidadeAutomacao_706000 = "706-000 = 31";
            arquivo.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            arquivo.NomeAutomacao_735000 = "735-000 = E-Trade";
            arquivo.VersaoAutomacao_736000 = "736-000 = v" + Entity.Login.get.AppVersion;
            // The certification registration is taken from the logged-in branch at call time, so
            // Entity.Login.get.Filial must be set.
            arquivo.RegistroCertificacao_738000 = "738-000 = " + Entity.Login.get.Filial.Registro_Certificacao;

            // The 999-999 record is appended last and closes the request text.
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String retorno = arquivo.Comando_000000 + System.Environment.NewLine;
            retorno += arquivo.Identificacao_001000 + System.Environment.NewLine;
            retorno += arquivo.ValorTotal_003000 + System.Environment.NewLine;
            retorno += arquivo.Moeda_004000 + System.Environment.NewLine;
            retorno += arquivo.RedeAdquirente_010000 + System.Environment.NewLine;
            retorno += arquivo.TipoTansacao_011000 + System.Environment.NewLine;
            retorno += arquivo.NSU_012000 + System.Environment.NewLine;
            retorno += arquivo.QtdeParcelas_018000 + System.Environment.NewLine;
            retorno += arquivo.DataComprovante_022000 + System.Environment.NewLine;
            retorno += arquivo.HoraComprovante_023000 + System.Environment.NewLine;
            retorno += arquivo.CodControle_027000 + System.Environment.NewLine;
            retorno += arquivo.CapacidadeAutomacao_706000 + System.Environment.NewLine;
            retorno += arquivo.EmpresaAutomacao_716000 + System.Environment.NewLine;
            retorno += arquivo.VersaoInterface_733000 + System.Environment.NewLine;
            retorno += arquivo.NomeAutomacao_735000 + System.Environment.NewLine;
            retorno += arquivo.VersaoAutomacao_736000 + System.Environment.NewLine;
            retorno += arquivo.RegistroCertificacao_738000 + System.Environment.NewLine;
            retorno += arquivo.RegistroFinalizador_999999 + System.Environment.NewLine;

            return retorno;
        }
    }
}
