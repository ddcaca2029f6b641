/*
 * Builds an administrative request as "code = value" lines: command, identification, capability,
 * company, interface version, software name, application version, the logged-in branch's
 * certification registration and the 999-999 terminator. Every line ends with Environment.NewLine,
 * and the lines appear in that order.
 */
using System;

namespace BLL.Tef.GetCard
{
    public class TransacaoAdministrativaGetCardBLL
    {
        public static String gerarSolicitacao(String numIdentificacao)
        {
            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();

            arquivo.Comando_000000 = "000-000 = ADM";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // The capability and interface-version values are fixed literals and are written
            // exactly as given.
            arquivo.CapacidadeAutomacao_706000 = "706-000 = 31";
            arquivo.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            arquivo.NomeAutomacao_735000 = "735-000 = E-Trade";
            arquivo.VersaoAutomacao_736000 = "736-000 = v" + Entity.Login.get.AppVersion;
            // The version and the certification registration both come from Entity.Login.get at
            // call time, so its Filial must be set.
            arquivo.RegistroCertificacao_738000 = "738-000 = " + Entity.Login.get.Filial.Registro_Certificacao;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String retorno = arquivo.Comando_000000 + System.Environment.NewLine;
            retorno += arquivo.Identificacao_001000 + System.Environment.NewLine;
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
