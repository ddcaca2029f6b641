/*
 * Builds the text of a CNF request that confirms a transaction. It takes the identification,
 * network, NSU and control code as plain strings rather than reading a Movimento_Financeiro. The
 * records are "field-index = value" strings chained through insertNewLine, starting at 000-000 and
 * ending with the 999-999 record.
 */
using Entity;
using Util.Extensions;
using static Entity.ArquivoTefSolicitacao;
using static Entity.AdministradoraCartao;

namespace BLL.Tef.Multiplus
{
    public class ConfirmacaoTransacaoMultiplusBLL
    {
        public static string gerarSolicitacao(string numIdentificacao, string redeAdquirente, string nsu, string codControle)
        {
            ArquivoTefSolicitacao arquivoTefSolicitacao = new ArquivoTefSolicitacao();
            arquivoTefSolicitacao.Comando_000000 = "000-000 = CNF";
            arquivoTefSolicitacao.Identificacao_001000 = "001-000 = " + numIdentificacao;
            arquivoTefSolicitacao.RedeAdquirente_010000 = "010-000 = " + redeAdquirente;
            arquivoTefSolicitacao.NSU_012000 = "012-000 = " + nsu;
            // The control code goes into record 027-000 exactly as given, with no length
            // formatting, unlike the 800-007 record that the cancellation request builds.
            arquivoTefSolicitacao.CodControle_027000 = "027-000 = " + codControle;
            arquivoTefSolicitacao.RegistroFinalizador_999999 = "999-999 = 0";

            var comando = arquivoTefSolicitacao.Comando_000000;
            comando = comando.insertNewLine(arquivoTefSolicitacao.Identificacao_001000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.RedeAdquirente_010000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.NSU_012000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.CodControle_027000);
            comando = comando.insertNewLine(arquivoTefSolicitacao.RegistroFinalizador_999999);

            return comando;
        }
    }
}
