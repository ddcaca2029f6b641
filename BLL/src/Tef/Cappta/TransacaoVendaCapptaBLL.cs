/*
 * Builds a sale request from a Movimento_Financeiro. It carries the amount in cents, the currency,
 * the transaction type, the instalment mode and count, and a modality derived from the card
 * administrator, then the fixed software fields and the 999-999 terminator. The lines are chained
 * through the insertNewLine extension, starting from the command line. The currency line is placed
 * after the instalment lines, so the output is not in field-code order.
 */
using System;
using Util.Extensions;

namespace BLL.Tef.Cappta
{
    public class TransacaoVendaCapptaBLL
    {
        public static String gerarSolicitacao(String numIdentificacao, Entity.Movimento_Financeiro financeiro)
        {

            Entity.ArquivoTefSolicitacao arquivo = new Entity.ArquivoTefSolicitacao();

            arquivo.Comando_000000 = "000-000 = CRT";
            arquivo.Identificacao_001000 = "001-000 = " + numIdentificacao;
            // Valor times 100, cast to Int32, drops any fraction of a cent, so 99.999 becomes
            // 9999.
            arquivo.ValorTotal_003000 = "003-000 = " + ((Int32)(financeiro.Valor * 100)).ToString();
            arquivo.Moeda_004000 = String.Format("004-000 = {0}", Entity.ArquivoTefSolicitacao.TIPO_MOEDA.REAL.toInt());
            arquivo.TipoTansacao_011000 = "011-000 = " + financeiro.getTipoTransacaoTef;
            // A payment form financed by the administrator gets the Administradora code, and any
            // other gets Lojista; Forma_Pagamento is dereferenced on every call.
            arquivo.TipoParcelamento_017000 = String.Format("017-000 = {0}", financeiro.Forma_Pagamento.FinanciadoAdministradora ? Entity.ArquivoTefSolicitacao.TIPO_PARCELAMENTO.Administradora.toInt() : Entity.ArquivoTefSolicitacao.TIPO_PARCELAMENTO.Lojista.toInt());
            arquivo.QtdeParcelas_018000 = String.Format("018-000 = {0}", financeiro.Cartao_Qtde);
            // Voucher is checked first, so a voucher administrator gets Vouchet even when its Tipo
            // reads debit. Otherwise Tipo is compared with the Débito description, and everything
            // else (credit or an unrecognised type) falls to Credito. Equals is called on Tipo, so
            // a null Tipo on a non-voucher administrator throws.
            arquivo.Modalidade_500000 = "500-000 = " + (
                financeiro.AdministradoraCartao.Voucher ? Entity.ArquivoTefSolicitacao.MODALIDADE_CAPPTA.Vouchet.toInt().ToString() : financeiro.AdministradoraCartao.Tipo.Equals(Entity.AdministradoraCartao.TIPO_CARTAO.Débito.toStringDescription()) ? Entity.ArquivoTefSolicitacao.MODALIDADE_CAPPTA.Debito.toInt().ToString() : Entity.ArquivoTefSolicitacao.MODALIDADE_CAPPTA.Credito.toInt().ToString()
            );
            arquivo.NomeSoftware_701000 = "701-000 = E-Trade";
            arquivo.EmpresaAutomacao_716000 = "716-000 = EXEMPLO SOFTWARE LTDA";
            arquivo.VersaoAutomacao_736000 = "736-000 = v" + Entity.Login.get.AppVersion;
            arquivo.RegistroFinalizador_999999 = "999-999 = 0";

            // The chain order below is exactly the line order of the returned text.
            String retorno = arquivo.Comando_000000;
            retorno = retorno.insertNewLine(arquivo.Identificacao_001000);
            retorno = retorno.insertNewLine(arquivo.ValorTotal_003000);
            retorno = retorno.insertNewLine(arquivo.TipoTansacao_011000);
            retorno = retorno.insertNewLine(arquivo.TipoParcelamento_017000);
            retorno = retorno.insertNewLine(arquivo.QtdeParcelas_018000);
            retorno = retorno.insertNewLine(arquivo.Moeda_004000);
            retorno = retorno.insertNewLine(arquivo.Modalidade_500000);
            retorno = retorno.insertNewLine(arquivo.NomeSoftware_701000);
            retorno = retorno.insertNewLine(arquivo.EmpresaAutomacao_716000);
            retorno = retorno.insertNewLine(arquivo.VersaoAutomacao_736000);
            retorno = retorno.insertNewLine(arquivo.RegistroFinalizador_999999);

            return retorno;
        }
    }
}
