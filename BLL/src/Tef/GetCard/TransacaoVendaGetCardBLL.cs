/*
 * Builds a sale request from a Movimento_Financeiro. It carries the amount in cents, the currency,
 * the transaction type and instalment count, and a financing type derived from the instalment
 * count and payment form. Fixed capability, company, fee, interface, name, version and
 * certification lines follow, and the 999-999 terminator closes the request. The lines are
 * appended in field-code order, and each one ends with Environment.NewLine.
 */
using System;
using Util.Extensions;

namespace BLL.Tef.GetCard
{
    public class TransacaoVendaGetCardBLL
    {
        public static String gerarSolicitacao(String numIdentificacao, Entity.Movimento_Financeiro financeiro)
        {


            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();

            arquivo.Comando_000000 = "000-000 = CRT";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // The cents value is truncated: 10.999 times 100 is 1099.9, sent as 1099.
            arquivo.ValorTotal_003000 = "003-000 = " + ((Int32)(financeiro.Valor * 100)).ToString();
            arquivo.Moeda_004000 = String.Format("004-000 = {0}", Entity.ArquivoTefSolicitacao.TIPO_MOEDA.REAL.toInt());
            arquivo.TipoTansacao_011000 = "011-000 = " + financeiro.getTipoTransacaoTef;
            arquivo.QtdeParcelas_018000 = String.Format("018-000 = {0}", financeiro.Cartao_Qtde);
            arquivo.CapacidadeAutomacao_706000 = "706-000 = 31";
            arquivo.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            // Both fee keys are sent with an empty value.
            arquivo.TaxaServico_727000 = "727-000 = ";
            arquivo.TaxaEmbarque_728000 = "728-000 = ";
            // With more than one instalment, an administrator-financed payment form gives
            // Parcelado_Adm and any other gives Parcelado_Loja. One instalment, zero or a negative
            // count gives A_vista. For example, Cartao_Qtde 3 with FinanciadoAdministradora false
            // yields Parcelado_Loja. Forma_Pagamento is only dereferenced when the count exceeds
            // 1.
            arquivo.TipoFinanciamento_732000 = String.Format("732-000 = {0}", financeiro.Cartao_Qtde > 1 ? financeiro.Forma_Pagamento.FinanciadoAdministradora ? Entity.ArquivoTefSolicitacao.TIPO_FINANCIAMENTO.Parcelado_Adm.toInt() : Entity.ArquivoTefSolicitacao.TIPO_FINANCIAMENTO.Parcelado_Loja.toInt() : Entity.ArquivoTefSolicitacao.TIPO_FINANCIAMENTO.A_vista.toInt());
            arquivo.VersaoInterface_733000 = "733-000 = 210";
            arquivo.NomeAutomacao_735000 = "735-000 = E-Trade";
            arquivo.VersaoAutomacao_736000 = "736-000 = v" + Entity.Login.get.AppVersion;
            arquivo.RegistroCertificacao_738000 = "738-000 = " + Entity.Login.get.Filial.Registro_Certificacao;

            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String retorno = arquivo.Comando_000000 + System.Environment.NewLine;
            retorno += arquivo.Identificacao_001000 + System.Environment.NewLine;
            retorno += arquivo.ValorTotal_003000 + System.Environment.NewLine;
            retorno += arquivo.Moeda_004000 + System.Environment.NewLine;
            retorno += arquivo.TipoTansacao_011000 + System.Environment.NewLine;
            retorno += arquivo.QtdeParcelas_018000 + System.Environment.NewLine;
            retorno += arquivo.CapacidadeAutomacao_706000 + System.Environment.NewLine;
            retorno += arquivo.EmpresaAutomacao_716000 + System.Environment.NewLine;
            retorno += arquivo.TaxaServico_727000 + System.Environment.NewLine;
            retorno += arquivo.TaxaEmbarque_728000 + System.Environment.NewLine;
            retorno += arquivo.TipoFinanciamento_732000 + System.Environment.NewLine;
            retorno += arquivo.VersaoInterface_733000 + System.Environment.NewLine;
            retorno += arquivo.NomeAutomacao_735000 + System.Environment.NewLine;
            retorno += arquivo.VersaoAutomacao_736000 + System.Environment.NewLine;
            retorno += arquivo.RegistroCertificacao_738000 + System.Environment.NewLine;
            retorno += arquivo.RegistroFinalizador_999999 + System.Environment.NewLine;

            return retorno;
        }
    }
}
