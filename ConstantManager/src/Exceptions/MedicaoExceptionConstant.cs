/*
 * Holds the validation messages for a measurement (medição) tied to a loan movement: quantity,
 * days, unit and total value must be above zero, and the loan movement, product movement and start
 * and end dates are required.
 */
namespace ConstantManager.Exceptions
{
    public class MedicaoExceptionConstant
    {
        public const string QuantidadeMaiorQueZero = "Quantidade precisa ser maior que zero.";
        public const string DiasMaiorQueZero = "Quantidade de dias precisa ser maior que zero.";
        public const string MovimentoEmprestimoIde = "Movimento emprestimo precisa ser informado.";
        public const string MovimentoProdutoIde = "Movimento produto precisa ser informado.";
        public const string ValorUnitarioMaiorQueZero = "Valor unitário precisa ser maior que zero.";
        public const string ValorTotalMaiorQueZero = "Valor total precisa ser maior que zero.";
        public const string DataInicialObrigatorio = "Data inicial obrigatória.";
        public const string DataFinalObrigatorio = "Data final obrigatória.";

    }

}
