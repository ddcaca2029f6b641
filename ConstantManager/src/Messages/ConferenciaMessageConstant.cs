/*
 * Holds texts for the checking flow: a question about redoing it, and two wait messages for
 * loading and updating the collector.
 */
namespace ConstantManager.Messages
{
    public class ConferenciaMessageConstant
    {
        public const string QuerRefazerConferencia = "Quer refazer a conferência?";

        public const string CarregandoArquivoColetor = "Aguarde, carregando arquivo no coletor...";

        public const string AtualizandoItemsColetor = "Aguarde, atualizando itens no coletor...";
    }
}
