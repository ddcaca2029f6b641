/*
 * Holds label-printing texts: a success message for scheduled prints and a loading prefix ending
 * in ": " for appended details.
 */
namespace ConstantManager.Messages
{
    public class EtiquetaMessageConstant
    {
        public const string IMPRESSAO_AGENDADA = "As impressões de etiqueta foram agendadas com sucesso!";

        public const string CARREGANDO_MOVIMENTOS = "Carregando movimentos para impressão de etiquetas: ";
    }
}
