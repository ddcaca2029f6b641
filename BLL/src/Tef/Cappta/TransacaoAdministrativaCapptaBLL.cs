/*
 * Builds an administrative request as "code = value" lines: command, caller identification,
 * software name, automation company, application version and the 999-999 terminator, each ending
 * with Environment.NewLine. Apart from the command, the layout is the same as the cancellation
 * request.
 */
using System;

namespace BLL.Tef.Cappta
{
    public class TransacaoAdministrativaCapptaBLL
    {
        public static String gerarSolicitacao(String numIdentificacao)
        {
            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();

            arquivo.Comando_000000 = "000-000 = ADM";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;

            arquivo.NomeSoftware_701000 = "701-000 = E-Trade";
            arquivo.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            // The version is read from Entity.Login.get on every call and is prefixed with "v".
            arquivo.VersaoAutomacao_736000 = "736-000 = v" + Entity.Login.get.AppVersion;

            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String retorno = arquivo.Comando_000000 + System.Environment.NewLine;
            retorno += arquivo.Identificacao_001000 + System.Environment.NewLine;
            retorno += arquivo.NomeSoftware_701000 + System.Environment.NewLine;
            retorno += arquivo.EmpresaAutomacao_716000 + System.Environment.NewLine;
            retorno += arquivo.VersaoAutomacao_736000 + System.Environment.NewLine;
            retorno += arquivo.RegistroFinalizador_999999 + System.Environment.NewLine;

            return retorno;
        }
    }
}
