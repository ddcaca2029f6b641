/*
 * Serializable code and description pair for a table action. OPCOES_MESA lists five actions
 * numbered 1 to 5 with dash-prefixed Portuguese labels. Codigo starts at 0, which matches none of
 * them, and Descricao starts empty.
 */
using System;
using System.ComponentModel;

namespace EntityDroid
{
    [Serializable]
    public class OpcaoMesaDroid
    {
        public enum OPCOES_MESA
        {
            [Description("- Colocar em conferência")]
            MESA_CONFERENCIA = 1,
            [Description("- Associar à mesa")]
            ASSOCIAR_MESA = 2,
            [Description("- Desassociar comanda")]
            DESASSOCIAR_COMANDA = 3,
            [Description("- Verificar totais")]
            VERIFICAR_TOTAIS = 4,
            [Description("- Enviar mensagem")]
            EnviarMensagem = 5
        }

        public int Codigo { get; set; }
        public string Descricao { get; set; }

        public OpcaoMesaDroid()
        {
            Codigo = 0;
            Descricao = string.Empty;
        }
    }
}
