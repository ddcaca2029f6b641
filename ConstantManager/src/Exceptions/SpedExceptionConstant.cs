/*
 * Holds Portuguese texts for a tax file export: an invalid contributions layout and invalid date
 * filters for entries and exits.
 */
namespace ConstantManager.Exceptions
{
    public class SpedExceptionConstant
    {
        public const string LAYOUT_CONTRIBUICOES_INVALIDO = "Layout do SPED Contribuições inválido.";
        public const string FiltroDataEntradaInvalido = "Filtro de data para as entradas inválido.";
        public const string FiltroDataSaidaInvalido = "Filtro de data para as saídas inválido.";
    }
}
