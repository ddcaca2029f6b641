/*
 * Builds the shortest request: an ATV command carrying only the identification record, followed by
 * the closing 999-999 record.
 */
using Entity;
using Util.Extensions;

namespace BLL.Tef.Multiplus
{
    public class StatusMonitorMultiplusBLL
    {
        public static string gerarSolicitacao(string numIdentificacao)
        {
            ArquivoTefSolicitacao arquivoTefSolicitacao = new ArquivoTefSolicitacao();
            arquivoTefSolicitacao.Comando_000000 = "000-000 = ATV";
            arquivoTefSolicitacao.Identificacao_001000 = "001-000 = " + numIdentificacao;
            arquivoTefSolicitacao.RegistroFinalizador_999999 = "999-999 = 0";

            // The command record must come first and the 999-999 record last, with the
            // identification between them.
            var comando = arquivoTefSolicitacao.Comando_000000;
            comando = comando.insertNewLine(arquivoTefSolicitacao.Identificacao_001000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.RegistroFinalizador_999999);

            return comando;
        }
    }
}
