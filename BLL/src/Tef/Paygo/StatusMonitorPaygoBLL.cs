/*
 * Builds the ATV request for PayGo as text, chaining four fields in order: the command, the
 * identification number passed in, the interface version and the closing 999-999 field.
 */
using System.Windows;
using Entity;
using Util.Extensions;
using Muxx.Lib;
using Muxx.Lib.Entities;
using Muxx.Lib.ValueObjects.Enums;
using Newtonsoft.Json;

namespace BLL.Tef.Paygo
{
    public class StatusMonitorPaygoBLL
    {
        /// <summary>
        /// Only builds and returns the string, and nothing is written or sent here.
        /// </summary>
        public static string gerarSolicitacao(string numIdentificacao)
        {
            ArquivoTefSolicitacao arquivo = new ArquivoTefSolicitacao();
            arquivo.Comando_000000 = "000-000 = ATV";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            string conteudo = arquivo.Comando_000000;
            conteudo = conteudo.insertNewLine(arquivo.Identificacao_001000);
            conteudo = conteudo.insertNewLine(arquivo.VersaoInterface_733000);
            conteudo = conteudo.insertNewLine(arquivo.RegistroFinalizador_999999);

            return conteudo;
        }
       
    }
}
