/*
 * Builds a confirmation request as newline-terminated "code = value" lines. It uses the
 * identification, acquirer network and control code passed in by the caller, adds the fixed
 * interface version and the logged-in branch's certification registration, and ends with the
 * 999-999 terminator. Null caller strings become empty values after their keys.
 */
using System;
using Util.Extensions;

namespace BLL.Tef.GetCard
{
    public class ConfirmacaoTransacaoGetCardBLL
    {
        public static String gerarSolicitacao(String numIdentificacao, String redeAdquirente, String codControle)
        {

            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();
            arquivo.Comando_000000 = "000-000 = CNF";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            arquivo.RedeAdquirente_010000 = "010-000 = " + redeAdquirente;
            arquivo.CodControle_027000 = "027-000 = " + codControle;
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            // Filial is read from Entity.Login.get on each call, so the login state must hold a
            // branch before this runs.
            arquivo.RegistroCertificacao_738000 = "738-000 = " + Entity.Login.get.Filial.Registro_Certificacao;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String retorno = arquivo.Comando_000000 + System.Environment.NewLine;
            retorno += arquivo.Identificacao_001000 + System.Environment.NewLine;
            retorno += arquivo.DocumentoFiscal_002000 + System.Environment.NewLine;
            retorno += arquivo.RedeAdquirente_010000 + System.Environment.NewLine;
            retorno += arquivo.CodControle_027000 + System.Environment.NewLine;
            retorno += arquivo.IndiceEstabelecimento_702000 + System.Environment.NewLine;
            retorno += arquivo.DataHoraFiscal_717000 + System.Environment.NewLine;
            retorno += arquivo.VersaoInterface_733000 + System.Environment.NewLine;
            retorno += arquivo.RegistroCertificacao_738000 + System.Environment.NewLine;
            retorno += arquivo.RegistroFinalizador_999999 + System.Environment.NewLine;

            return retorno;

        }


    }
}
