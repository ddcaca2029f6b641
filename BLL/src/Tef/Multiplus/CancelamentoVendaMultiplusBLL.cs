/*
 * Builds the text of a CNC request that cancels an earlier card sale. Each record is a
 * "field-index = value" string filled from the Movimento_Financeiro and its Movimento_TEF, and the
 * records are chained through insertNewLine in a fixed order from 000-000 to the closing 999-999
 * record. Movimento_TEF must already be populated, because its network, NSU, receipt timestamp and
 * control code are read directly.
 */
using Entity;
using System;
using Util.Extensions;
using static Entity.ArquivoTefSolicitacao;
using static Entity.AdministradoraCartao;

namespace BLL.Tef.Multiplus
{
    public class CancelamentoVendaMultiplusBLL
    {
        public static string gerarSolicitacao(string numIdentificacao, Entity.Movimento_Financeiro financeiro)
        {
            ArquivoTefSolicitacao arquivoTefSolicitacao = new ArquivoTefSolicitacao();
            arquivoTefSolicitacao.Comando_000000 = "000-000 = CNC";
            arquivoTefSolicitacao.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // The amount is written in whole cents, and the cast truncates instead of rounding:
            // 19.99 becomes 1999, and 10.005 becomes 1000.
            arquivoTefSolicitacao.ValorTotal_003000 = string.Format("003-000 = {0}", (int)(financeiro.Valor * 100));
            arquivoTefSolicitacao.RedeAdquirente_010000 = "010-000 = " + financeiro.Movimento_TEF.Rede_Adquirente;
            arquivoTefSolicitacao.NSU_012000 = "012-000 = " + financeiro.Movimento_TEF.NSU;
            // The original receipt timestamp is split across two records from the same
            // Data_Comprovante: the date as ddMMyyyy here, and the time as HHmmss in 023-000.
            arquivoTefSolicitacao.DataComprovante_022000 = "022-000 = " + financeiro.Movimento_TEF.Data_Comprovante.ToString("ddMMyyyy");
            arquivoTefSolicitacao.HoraComprovante_023000 = "023-000 = " + financeiro.Movimento_TEF.Data_Comprovante.ToString("HHmmss");
            arquivoTefSolicitacao.CodigoControle_800007 = "800-007 = " + financeiro.Movimento_TEF.Codigo_Controle.formatMaxLenght(11);
            arquivoTefSolicitacao.RegistroFinalizador_999999 = "999-999 = 0";

            var comando = arquivoTefSolicitacao.Comando_000000;
            comando = comando.insertNewLine(arquivoTefSolicitacao.Identificacao_001000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.ValorTotal_003000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.RedeAdquirente_010000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.NSU_012000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.DataComprovante_022000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.HoraComprovante_023000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.CodigoControle_800007);
            comando = comando.insertNewLine(arquivoTefSolicitacao.RegistroFinalizador_999999);

            return comando;
        }
    }
}
