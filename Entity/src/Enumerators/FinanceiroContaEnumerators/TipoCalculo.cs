/*
 * Two calculation kinds; Desconto is an alias sharing Descontos's value 0.
 */
namespace Entity.Enumerators.FinanceiroContaEnumerators {
    public enum TipoCalculo {
        Descontos,
        Juros,
        Desconto = Descontos,
    }
}
