namespace Entity {
    using System;

    /// <summary>
    /// Classe que representa a entidade de Movimento NFe Evento
    /// </summary>
    [Serializable]
    public class Movimento_NFe_Evento {
        /// <summary>
        /// Chave de Identificação Global da Movimento NFe Evento
        /// </summary>
        public Guid Ide { get; set; }

        /// <summary>
        /// Id de Movimento NFe Evento
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Movimento__Ide Movimento NFe Evento
        /// </summary>
        public Guid Movimento__Ide { get; set; }

        /// <summary>
        /// Data Movimento NFe Evento
        /// </summary>
        public DateTime Data { get; set; }

        /// <summary>
        /// Chave Acesso Movimento NFe Evento
        /// </summary>
        public string Chave_Acesso { get; set; }

        /// <summary>
        /// Lote Movimento NFe Evento
        /// </summary>
        public string Lote { get; set; }

        /// <summary>
        /// Ambiente Movimento NFe Evento
        /// </summary>
        public Int32 Ambiente { get; set; }

        /// <summary>
        /// Tipo de evento da movimento NFe Evento
        /// </summary>
        public string Tipo_Evento { get; set; }

        /// <summary>
        /// Nome de evento Movimento NFe Evento
        /// </summary>
        public string Nome_Evento { get; set; }

        /// <summary>
        /// Numero sequencial Movimento NFe Evento
        /// </summary>
        public Int32 Num_Seq_Evento { get; set; }

        /// <summary>
        /// Data de evento Movimento NFe Evento
        /// </summary>
        public string Data_Evento { get; set; }

        /// <summary>
        /// Protocolo Movimento NFe Evento
        /// </summary>
        public string Protocolo { get; set; }

        /// <summary>
        /// XML de envio da Movimento NFe Evento
        /// </summary>
        public string XML_Envio { get; set; }

        /// <summary>
        /// XML de resposta da Movimento NFe Evento
        /// </summary>
        public string XML_Resposta { get; set; }

        /// <summary>
        /// Data de Alteração Movimento NFe Evento
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        /// <summary>
        /// Status Movimento NFe Evento
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Construtor Default da Entidade Movimento NFe Evento
        /// </summary>
        public Movimento_NFe_Evento() {
            // Every field starts at a non-null default, so a new event can be persisted or
            // serialized without null checks; Guid.Empty in Ide and Movimento__Ide marks a record
            // not yet tied to a stored row or parent movement.
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Movimento__Ide = Guid.Empty;
            // Dates use 1 January 1900 as the "unset" value rather than DateTime.MinValue, so the
            // default stays inside the range a database datetime column accepts.
            this.Data = new DateTime(1900, 1, 1);
            this.Chave_Acesso = string.Empty;
            this.Lote = string.Empty;
            // Ambiente starts at 1, not 0, so an event built without setting it already carries
            // that environment value.
            this.Ambiente = 1;
            this.Tipo_Evento = String.Empty;
            this.Nome_Evento = String.Empty;
            this.Num_Seq_Evento = 0;
            // Data_Evento is kept as text, unlike Data, so the event timestamp is stored exactly
            // as written rather than reparsed into a DateTime.
            this.Data_Evento = string.Empty;
            this.Protocolo = String.Empty;
            this.XML_Envio = String.Empty;
            this.XML_Resposta = String.Empty;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            this.Status = 0;
        }

        /// <summary>
        /// Enum dos nomes de eventos
        /// </summary>
        public enum NOME_EVENTO {
            /// <summary>
            /// The Description text is what gets shown or sent for the event name; changing it
            /// changes that output even if the member name stays the same.
            /// </summary>
            [System.ComponentModel.Description("Confirmacao da Operacao")]
            CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("Ciencia da Operacao")]
            CIENCIA_OPERACAO,
            [System.ComponentModel.Description("Desconhecimento da Operacao")]
            DESCONHECIMENTO_OPERACAO,
            [System.ComponentModel.Description("Operacao nao Realizada")]
            OPERACAO_NAO_REALIZADA,
            // Other spellings that callers use for the names above.
            [System.ComponentModel.Description("Confirmacao da Operacao")]
            CONFIRMACAO_DA_OPERACAO = CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("Confirmacao da Operacao")]
            Confirmacao = CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("Confirmacao da Operacao")]
            ConfimarOperacao = CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("Ciencia da Operacao")]
            CIENCIA_DA_OPERACAO = CIENCIA_OPERACAO,
            [System.ComponentModel.Description("Ciencia da Operacao")]
            Ciencia = CIENCIA_OPERACAO,
            [System.ComponentModel.Description("Ciencia da Operacao")]
            Ciencia_Operacao = CIENCIA_OPERACAO,
            [System.ComponentModel.Description("Desconhecimento da Operacao")]
            DESCONHECIMENTO_DA_OPERACAO = DESCONHECIMENTO_OPERACAO,
            [System.ComponentModel.Description("Desconhecimento da Operacao")]
            Desconhecimento = DESCONHECIMENTO_OPERACAO,
            [System.ComponentModel.Description("Operacao nao Realizada")]
            Operacao_não_Realizada = OPERACAO_NAO_REALIZADA
        };

        /// <summary>
        /// Enum de tipos de eventos
        /// </summary>
        public enum TIPO_EVENTO {
            /// <summary>
            /// Each Description holds the numeric event code as a string; code that reads it as the
            /// event type depends on these exact digits, so keep them unchanged when renaming or
            /// reordering members.
            /// </summary>
            [System.ComponentModel.Description("110111")]
            CANCELAMENTO_NFE,
            [System.ComponentModel.Description("210200")]
            CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("210210")]
            CIENCIA_OPERACAO,
            [System.ComponentModel.Description("210220")]
            DESCONHECIMENTO_OPERACAO,
            [System.ComponentModel.Description("210240")]
            OPERACAO_NAO_REALIZADA,
            // Other spellings that callers use for the events above.
            [System.ComponentModel.Description("110111")]
            Cancelamento = CANCELAMENTO_NFE,
            [System.ComponentModel.Description("210200")]
            CONFIRMACAO_DA_OPERACAO = CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("210200")]
            Confirmacao = CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("210200")]
            Confirmação = CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("210200")]
            ConfimarOperacao = CONFIRMACAO_OPERACAO,
            [System.ComponentModel.Description("210210")]
            CIENCIA_DA_OPERACAO = CIENCIA_OPERACAO,
            [System.ComponentModel.Description("210210")]
            Ciencia = CIENCIA_OPERACAO,
            [System.ComponentModel.Description("210210")]
            Ciência_Operacao = CIENCIA_OPERACAO,
            [System.ComponentModel.Description("210220")]
            DESCONHECIMENTO_DA_OPERACAO = DESCONHECIMENTO_OPERACAO,
            [System.ComponentModel.Description("210220")]
            Desconhecimento = DESCONHECIMENTO_OPERACAO,
            [System.ComponentModel.Description("210220")]
            OperacaoDesconhcido = DESCONHECIMENTO_OPERACAO,
            [System.ComponentModel.Description("210240")]
            OperacaoNaoRealizada = OPERACAO_NAO_REALIZADA,
            [System.ComponentModel.Description("210240")]
            Operacao_nao_realizada = OPERACAO_NAO_REALIZADA,
            [System.ComponentModel.Description("210240")]
            Operação_não_Realizada = OPERACAO_NAO_REALIZADA,
        };
    }
}
