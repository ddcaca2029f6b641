/*
 * Tests the customer credit barcode: a code built from a customer number and a value decodes back
 * to both, and validation then accepts or refuses it. The constructor sets the pt-BR culture on
 * the thread, and xUnit builds a new instance for each test, so every test runs under that
 * culture. Validation checks the owner, the list of codes already used, and the value against the
 * amount, where the last argument decides whether a different amount is an error.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Entity;
using Util.Exceptions;
using Xunit;

namespace Entity.Tests
{
    /// <summary>
    /// Customer credit barcode: written for a change credit, read back at the checkout.
    /// </summary>
    public class FinanceiroContaTests
    {
        public FinanceiroContaTests() => Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");

        [Fact]
        public void CreditBarcodeCarriesCustomerAndValue()
        {
            string code = Financeiro_Conta.getCodeBar_CreditoCliente(123, 45.67m);
            // The generated code is always 22 characters for these inputs, and the customer and
            // value are read back from it unchanged.
            Assert.Equal(22, code.Length);
            Assert.Equal(123, Financeiro_Conta.getCliente_Codebar_Credito(code));
            Assert.Equal(45.67m, Financeiro_Conta.getValor_Codebar_Credito(code));
            // With an empty list of used codes and the right customer and amount, the duplicate
            // check passes without throwing.
            Financeiro_Conta.validCreditoClienteDuplicidadeCodigoBarra(code, new Cli_For { Codigo = 123 }, new List<string>(), 45.67m, true);
        }

        [Fact]
        public void CreditBarcodeIsRefused()
        {
            string code = Financeiro_Conta.getCodeBar_CreditoCliente(123, 45.67m);
            var cliente = new Cli_For { Codigo = 123 };
            var ex = Assert.Throws<ExceptionFP>(() => Financeiro_Conta.validCreditoCliente(code, new Cli_For { Codigo = 7 }, new List<string>(), 45.67m, true));
            Assert.Equal("Crédito não pertence a este cliente", ex.Message);
            // A code already in the used list is refused even though customer and value match.
            Assert.Throws<ExceptionFP>(() => Financeiro_Conta.validCreditoClienteDuplicidadeCodigoBarra(code, cliente, new List<string> { code }, 45.67m, true));
            // A 50.00 amount against a 45.67 credit throws when the last flag is true, and the
            // next line shows it passes when the flag is false.
            Assert.Throws<ExceptionFP>(() => Financeiro_Conta.validCreditoCliente(code, cliente, new List<string>(), 50m, true));
            Financeiro_Conta.validCreditoCliente(code, cliente, new List<string>(), 50m, false);

            // Dropping the first character breaks the code, and that is refused even with the flag
            // off.
            Assert.Throws<ExceptionFP>(() => Financeiro_Conta.validCreditoCliente(code.Substring(1), cliente, new List<string>(), 45.67m, false));
            // A credit of zero cannot be turned into a barcode.
            Assert.Throws<ExceptionFP>(() => Financeiro_Conta.getCodeBar_CreditoCliente(123, 0));
        }
    }
}
