/*
 * Builds the text of an administrative (ADM) request for one manager model, which
 * ArquivoTransacaoAdministrativaTefBLL selects from the branch setting. Beyond the identification,
 * it sends fixed automation data: capabilities, company, language, name and version. The lines are
 * joined into the returned string in field-number order.
 */
using System.Windows;
using Util.Extensions;
using Entity;
using Muxx.Lib;
using Muxx.Lib.Entities;
using Muxx.Lib.ValueObjects.Enums;
using Newtonsoft.Json;

namespace BLL.Tef.Paygo
{
    /// <summary>
    /// Builds the request for an administrative operation at the terminal.
    /// </summary>
    public class TransacaoAdministrativaPaygoBLL
    {
        /// <summary>
        /// The only caller-supplied value is the identification; the remaining fields come from
        /// constants, the running application and the logged-in branch.
        /// </summary>
        public static string gerarSolicitacao(string numIdentificacao)
        {
            ArquivoTefSolicitacao arquivo = new ArquivoTefSolicitacao();
            arquivo.Comando_000000 = "000-000 = ADM";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // These fixed values match the cancellation request, so change both together.
            arquivo.CapacidadeAutomacao_706000 = "706-000 = 28";
            arquivo.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            // Field 726 carries the two-letter language code "pt".
            arquivo.IdiomaCliente_726000 = "726-000 = pt";
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            arquivo.NomeAutomacao_735000 = "735-000 = E-Trade";
            // The automation version is the running application's version prefixed with "v".
            arquivo.VersaoAutomacao_736000 = "736-000 = v" + Login.get.AppVersion;
            arquivo.RegistroCertificacao_738000 = "738-000 = " + Login.get.Filial.Registro_Certificacao;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            // Fields are written in ascending field-number order, and the "999-999 = 0" terminator
            // must stay last.
            string conteudo = arquivo.Comando_000000;
            conteudo = conteudo.insertNewLine(arquivo.Identificacao_001000);
            conteudo = conteudo.insertNewLine(arquivo.CapacidadeAutomacao_706000);
            conteudo = conteudo.insertNewLine(arquivo.EmpresaAutomacao_716000);
            conteudo = conteudo.insertNewLine(arquivo.IdiomaCliente_726000);
            conteudo = conteudo.insertNewLine(arquivo.VersaoInterface_733000);
            conteudo = conteudo.insertNewLine(arquivo.NomeAutomacao_735000);
            conteudo = conteudo.insertNewLine(arquivo.VersaoAutomacao_736000);
            conteudo = conteudo.insertNewLine(arquivo.RegistroCertificacao_738000);
            conteudo = conteudo.insertNewLine(arquivo.RegistroFinalizador_999999);

            return conteudo;
        }
        
    }
}
