/*
 * Checks two helpers by their outputs: StringBuilder extensions that build a pipe-separated SPED
 * record line, and the totals a CNAB bank return computes, which depend on the bank code.
 */
using System;
using System.Text;
using Entity;
using Entity.Cnab;
using Util.Extensions;
using Xunit;

namespace Entity.Tests
{
    public class ExtensionsTests
    {
        [Fact]
        public void WritesASpedRecordLine()
        {
            var sb = new StringBuilder();
            sb.writeSPEDField("C100", true);
            sb.writeSPEDField("A|B\r\nCDE ", false, 3);
            sb.writeSPEDField((string)null);
            sb.writeSPEDField(7, 3);
            sb.writeSPEDField(1234.5m);
            sb.writeSPEDField((decimal?)null);
            sb.writeSPEDField(new DateTime(2024, 1, 31));
            // Expected fields: the leading pipe comes from the first call, "ABC" loses pipe and
            // line breaks and is cut to 3, nulls leave empty fields, 7 pads to "007", and dates
            // read ddMMyyyy.
            Assert.Equal("|C100|ABC||007|1234,50||31012024|", sb.ToString());
        }

        [Fact]
        public void BankReturnAddsItauFeeBackToTheCredit()
        {
            var retorno = new CnabRetorno { BancoCodigo = CnabRemessa.CnabBancoCodigo.Itau.toInt(), ValTotalRecebido = 100, ValTarifa = 2, ValJurosAtraso = 3, ValAbatimento = 5, ValDesconto = 1 };
            // 102 is the received 100 plus the fee of 2; 6 is abatement 5 plus discount 1.
            Assert.Equal(102m, retorno.getValorCreditadoConta);
            Assert.Equal(6m, retorno.getDesconto);
            Assert.Equal(99m, retorno.ValTotalCalculado);
            retorno.BancoCodigo = CnabRemessa.CnabBancoCodigo.Sicredi.toInt();
            Assert.Equal(100m, retorno.getValorCreditadoConta);
        }
    }
}
