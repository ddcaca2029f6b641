/*
 * Builds the shortest request, three newline-terminated lines: the command, the caller's
 * identification and the 999-999 terminator, with no amount or software fields. A null
 * identification leaves an empty value after its key.
 */
using System;

namespace BLL.Tef.Cappta
{
    public class StatusMonitorCapptaBLL
    {
        public static String gerarSolicitacao(String numIdentificacao)
        {
            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();

            arquivo.Comando_000000 = "000-000 = ATV";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String retorno = arquivo.Comando_000000 + System.Environment.NewLine;
            retorno += arquivo.Identificacao_001000 + System.Environment.NewLine;
            retorno += arquivo.RegistroFinalizador_999999 + System.Environment.NewLine;

            return retorno;

        }
    }
}
