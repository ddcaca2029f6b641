/*
 * Builds a sale request from a Movimento_Financeiro. After the amount, currency and transaction
 * type come a group of 800-series lines: card kind, payment form, interest mode, instalment count,
 * the branch's CNPJ and a fixed receiving-equipment value. The 999-999 terminator closes the
 * request, and the lines are chained through the insertNewLine extension in the order shown.
 */
using System;
using Util.Extensions;

namespace BLL.Tef.Multiplus
{
    public class TransacaoVendaMultiplusBLL
    {
        public static String gerarSolicitacao(String numIdentificacao, Entity.Movimento_Financeiro financeiro)
        {


            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();

            arquivo.Comando_000000 = "000-000 = CRT";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // The cast drops fractions of a cent before formatting, so 7.125 becomes 712.
            arquivo.ValorTotal_003000 = String.Format("003-000 = {0}", (int)(financeiro.Valor * 100));
            arquivo.Moeda_004000 = String.Format("004-000 = {0}", Entity.ArquivoTefSolicitacao.TIPO_MOEDA.REAL.toInt());
            arquivo.TipoTansacao_011000 = "011-000 = " + financeiro.getTipoTransacaoTef;
            // A voucher administrator gives 2, a Tipo equal to the debit description gives 0, a
            // Tipo equal to the credit description gives 1, and any other Tipo also gives 0.
            // Equals is called on Tipo, so a null Tipo on a non-voucher administrator throws.
            arquivo.TipoTransacao_800001 = String.Format("800-001 = {0}", financeiro.AdministradoraCartao.Voucher ? 2 : financeiro.AdministradoraCartao.Tipo.Equals(Entity.AdministradoraCartao.TIPO_CARTAO.Débito.toStringDescription()) ? 0 : financeiro.AdministradoraCartao.Tipo.Equals(Entity.AdministradoraCartao.TIPO_CARTAO.Credito.toStringDescription()) ? 1 : 0);
            // Only the instalment count decides this line, whatever the card kind: above 1 gives
            // Parcelado_Cartao, otherwise Credito_Avista, so a single debit sale also gets
            // Credito_Avista.
            arquivo.FormaPagamento_800002 = String.Format("800-002 = {0}", financeiro.Cartao_Qtde > 1 ? Entity.ArquivoTefSolicitacao.TIPO_FINANCIAMENTO_MULTIPLUS.Parcelado_Cartao.toInt() : Entity.ArquivoTefSolicitacao.TIPO_FINANCIAMENTO_MULTIPLUS.Credito_Avista.toInt());
            // Forma_Pagamento is dereferenced on every call here, so it must not be null even for
            // single-instalment sales.
            arquivo.JurosTransacao_800003 = String.Format("800-003 = {0}", financeiro.Forma_Pagamento.FinanciadoAdministradora ? Entity.ArquivoTefSolicitacao.TIPO_PARCELAMENTO_MULTIPLUS.Administradora.toInt() : Entity.ArquivoTefSolicitacao.TIPO_PARCELAMENTO_MULTIPLUS.LojistaSemJuros.toInt());
            arquivo.QtdeParcelas_800004 = String.Format("800-004 = {0}", financeiro.Cartao_Qtde);
            // The CNPJ is sent in whatever form getFormatCNPJ on the logged-in branch returns.
            arquivo.CNPJEstabelecimento_800005 = "800-005 = " + Entity.Login.get.Filial.getFormatCNPJ();
            arquivo.EquipamentoRecebimento_800006 = "800-006 = 1";
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            String conteudo = arquivo.Comando_000000;
            conteudo = conteudo.insertNewLine(arquivo.Identificacao_001000);
            conteudo = conteudo.insertNewLine(arquivo.ValorTotal_003000);
            conteudo = conteudo.insertNewLine(arquivo.Moeda_004000);
            conteudo = conteudo.insertNewLine(arquivo.TipoTansacao_011000);
            conteudo = conteudo.insertNewLine(arquivo.TipoTransacao_800001);
            conteudo = conteudo.insertNewLine(arquivo.FormaPagamento_800002);
            conteudo = conteudo.insertNewLine(arquivo.JurosTransacao_800003);
            conteudo = conteudo.insertNewLine(arquivo.QtdeParcelas_800004);
            conteudo = conteudo.insertNewLine(arquivo.CNPJEstabelecimento_800005);
            conteudo = conteudo.insertNewLine(arquivo.EquipamentoRecebimento_800006);
            conteudo = conteudo.insertNewLine(arquivo.RegistroFinalizador_999999);

            return conteudo;
        }


    }
}
