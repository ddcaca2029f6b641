/*
 * Holds the subject and message text for sending the EmailOrcamento, both empty by default.
 */
namespace Entity.Configs
{
    public class Enviar_EmailOrcamento_Config
    {
        public string Assunto { get; set; }

        public string Mensagem { get; set; }

        public string TELA = "ENVIAR_EMAILORCAMENTO_CONFIG";

        public Enviar_EmailOrcamento_Config()
        {
            Assunto = string.Empty;
            Mensagem = string.Empty;
        }
    }
}
