/*
 * Texts for maintaining opening hours: one notice that no hours were found, four confirmations of
 * save, update or removal, and two prompts asking for a module or a weekday.
 */
namespace ConstantManager.Messages
{
    public class HorarioFuncionamentoMessageConstant
    {
        public const string HorarioFuncionamentoNaoLocalizado = "Não foi possível localizar o horário de funcionamento.";
        public const string Removido = "Horário de funcionamento removido.";
        public const string Salvo = "Horário de funcionamento salvo.";
        public const string Atualizado = "Horário de funcionamento atualizado.";
        public const string SelecioneModulo = "Selecione um módulo.";
        public const string SelecioneDiaSemana = "Selecione um dia da semana.";
        public const string ExcluidoHorariosFuncionamento = "Horarios de funcionamento deletados com sucesso.";
    }
}
