/*
 * Holds display masks: the CPF mask has 11 '#' positions and the CNPJ mask has 14.
 */
namespace ConstantManager.Messages
{
    public class CliForMessageConstant
    {
        public const string MASK_CPF = @"###.###.###-##";
        public const string MASK_CNPJ = @"##.###.###/####-##";
    }
}
