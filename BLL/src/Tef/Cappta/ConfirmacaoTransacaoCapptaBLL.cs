/*
 * Builds a confirmation request as "code = value" lines carrying the identification, the total in
 * cents, the acquirer network, the control code and the fixed software fields, ending with the
 * 999-999 terminator. Every line ends with Environment.NewLine. The caller's strings are
 * concatenated unchecked, so a null network or control code leaves an empty value after its key.
 */
using System;

namespace BLL.Tef.Cappta
{
    public class ConfirmacaoTransacaoCapptaBLL
    {
        public static String gerarSolicitacao(String numIdentificacao, String redeAdquirente, String codControle, decimal valorTotal)
        {
            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();

            arquivo.Comando_000000 = "000-000 = CNF";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // The decimal total times 100, cast to Int32, truncates toward zero, so 12.345 is sent
            // as 1234; a total above Int32.MaxValue / 100 (21474836.47) makes the cast throw
            // OverflowException.
            arquivo.ValorTotal_003000 = "003-000 = " + ((Int32)(valorTotal * 100)).ToString();
            arquivo.RedeAdquirente_010000 = "010-000 = " + redeAdquirente;
            arquivo.CodControle_027000 = "027-000 = " + codControle;
            arquivo.NomeSoftware_701000 = "701-000 = E-Trade";
            arquivo.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            arquivo.VersaoAutomacao_736000 = "736-000 = v" + Entity.Login.get.AppVersion;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String retorno = arquivo.Comando_000000 + System.Environment.NewLine;
            retorno += arquivo.Identificacao_001000 + System.Environment.NewLine;
            retorno += arquivo.ValorTotal_003000 + System.Environment.NewLine;
            retorno += arquivo.RedeAdquirente_010000 + System.Environment.NewLine;
            retorno += arquivo.CodControle_027000 + System.Environment.NewLine;
            retorno += arquivo.NomeSoftware_701000 + System.Environment.NewLine;
            retorno += arquivo.EmpresaAutomacao_716000 + System.Environment.NewLine;
            retorno += arquivo.VersaoAutomacao_736000 + System.Environment.NewLine;
            retorno += arquivo.RegistroFinalizador_999999 + System.Environment.NewLine;

            return retorno;

        }
    }
}
