/*
 * Builds the text of a confirmation (CNF) request for one manager model as a sequence of "NNN-MMM
 * = value" lines joined with insertNewLine. ArquivoConfirmacaoTransacaoTefBLL reaches it when the
 * branch uses this model. ArquivoTefSolicitacao only holds the formatted lines.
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
    /// Builds the confirmation request for a completed transaction.
    /// </summary>
    public class ConfirmacaoTransacaoPaygoBLL
    {
        /// <summary>
        /// Each property receives its complete line, prefix included, and the arguments are
        /// inserted as given without padding or escaping; an empty argument still yields its line
        /// with nothing after "=".
        /// </summary>
        public static string gerarSolicitacao(string numIdentificacao, string redeAdquirente, string codControle)
        {
            ArquivoTefSolicitacao arquivo = new ArquivoTefSolicitacao();
            arquivo.Comando_000000 = "000-000 = CNF";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            arquivo.RedeAdquirente_010000 = "010-000 = " + redeAdquirente;
            // The control code identifies which transaction is being confirmed.
            arquivo.CodControle_027000 = "027-000 = " + codControle;
            // The administrative request of this model sends the same interface version, so a
            // change here would normally go there too.
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            // The certification registration is read from the logged-in branch at call time.
            arquivo.RegistroCertificacao_738000 = "738-000 = " + Login.get.Filial.Registro_Certificacao;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            // Lines follow ascending field number, ending with the "999-999 = 0" line.
            string conteudo = arquivo.Comando_000000;
            conteudo = conteudo.insertNewLine(arquivo.Identificacao_001000);
            conteudo = conteudo.insertNewLine(arquivo.RedeAdquirente_010000);
            conteudo = conteudo.insertNewLine(arquivo.CodControle_027000);
            conteudo = conteudo.insertNewLine(arquivo.VersaoInterface_733000);
            conteudo = conteudo.insertNewLine(arquivo.RegistroCertificacao_738000);
            conteudo = conteudo.insertNewLine(arquivo.RegistroFinalizador_999999);

            return conteudo;
        }
        

        
    }
}
