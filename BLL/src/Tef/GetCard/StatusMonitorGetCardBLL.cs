/*
 * Builds a status request that contains only three lines, each ending with Environment.NewLine:
 * the command, the caller's identification and the 999-999 terminator. It carries no amount or
 * sale data, and a null identification leaves an empty value after its key.
 */
using System;

namespace BLL.Tef.GetCard
{
    public class StatusMonitorGetCardBLL
    {
        public static String gerarSolicitacao(String numIdentificacao)
        {
            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();

            arquivo.Comando_000000 = "000-000 = ATV";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            arquivo.RegistroCertificacao_738000 = "738-000 = " + Entity.Login.get.Filial.Registro_Certificacao;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String retorno = arquivo.Comando_000000 + System.Environment.NewLine;
            retorno += arquivo.Identificacao_001000 + System.Environment.NewLine;
            retorno += arquivo.RegistroFinalizador_999999 + System.Environment.NewLine;

            return retorno;

        }
    }
}
