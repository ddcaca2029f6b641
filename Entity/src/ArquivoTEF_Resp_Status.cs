using System;

namespace Entity
{
    /// <summary>
    /// Short status reply: command, echoed identification and end marker only.
    /// </summary>
    [Serializable]
    public class ArquivoTEF_Resp_Status
    {
        public String Comando_000000 { get; set; } //Informa o Código da Transação (Pergunta) a ser realizada. 0. 1 n
        public String Identificacao_001000 { get; set; }// Identificador único para cada solicitação de operação. Este campo é Ecoado da Operação. 0. 1 an20
        public String RegistroFinalizador_999999 { get; set; }

        public String Arquivo { get; set; }

        /// <summary>
        /// All fields start empty so absent tags read as "".
        /// </summary>
        public ArquivoTEF_Resp_Status()
        {
            Comando_000000 = String.Empty;
            Identificacao_001000 = String.Empty;
            RegistroFinalizador_999999 = String.Empty;
            Arquivo = String.Empty;
        }
    }
}
