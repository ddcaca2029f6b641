/*
 * Records one TEF card transaction for a financial movement, linked by Movimento_Financeiro__Ide.
 * It holds the acquirer data, NSU, authorization code, installment details and
 * original-transaction references. It also holds the text of the request, status, response,
 * confirmation and confirmation-status files, once for the sale and once for its cancellation. The
 * constructor sets strings to empty, dates to Util.Tool.getDefaultDateTime(), Status to Ativo and
 * ModeloTEF to None. setSaveProperties must run before a save to stamp the time and the machine.
 * The receipt lists in the Not EF region are not set by the constructor.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable()]
    public class Movimento_TEF
    {
        #region Constructor
        public Movimento_TEF()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Movimento_Financeiro__Ide = Guid.Empty;
            this.Status_TEF = String.Empty;
            this.Rede_Adquirente = String.Empty;
            this.Tipo_Transacao = 0;
            this.NSU = String.Empty;
            this.Codigo_Autorizacao = String.Empty;
            this.Tipo_Parcelamento = 0;
            this.Qtd_Parcelas = 0;
            this.Data_Comprovante = Util.Tool.getDefaultDateTime(); ;
            this.Data_Pre_Datado = Util.Tool.getDefaultDateTime(); ;
            this.NSU_Original = String.Empty;
            this.Data_Rede_Original = Util.Tool.getDefaultDateTime(); ;
            this.Codigo_Controle = String.Empty;
            this.Versao_Interface = 0;
            this.Versao_MibeVio = String.Empty;
            this.Arq_Solicitacao_Venda = String.Empty;
            this.Arq_Status_Venda = String.Empty;
            this.Arq_Resposta_Venda = String.Empty;
            this.Arq_Confirmacao_Venda = String.Empty;
            this.Arq_Status_Confirmacao_Venda = String.Empty;
            this.Arq_Solicitacao_Cancelamento = String.Empty;
            this.Arq_Status_Cancelamento = String.Empty;
            this.Arq_Resposta_Cancelamento = String.Empty;
            this.Arq_Confirmacao_Cancelamento = String.Empty;
            this.Arq_Status_Confirmacao_Cancelamento = String.Empty;
            this.Save_Machine_Name = String.Empty;
            this.Save_Machine_Mac = String.Empty;
            this.Machine_Name_Alteracao = String.Empty;
            this.Machine_Mac_Alteracao = String.Empty;
            this.Data_Alteracao = Util.Tool.getDefaultDateTime(); ;
            this.Status = Util.Enumerators.Registro.Status.Ativo.toInt();
            this.TokenBridge = Guid.Empty;
            this.ModeloTEF = Enumerators.Tef.ModeloTef.None.toInt();
            this.CodigoReferenciaLocal = String.Empty;
        }
        #endregion

        #region Variables
        /// <summary>
        /// This constant is a string, while Versao_Interface is an int that the constructor sets to
        /// 0 and never derives from this constant. Any code that copies the constant into the
        /// property has to convert it.
        /// </summary>
        public const String VersaoInterface = "210";
        #endregion

        #region Properties

        public Guid Ide { get; set; }

        public int Id { get; set; }

        public Guid Movimento_Financeiro__Ide { get; set; }

        public String Status_TEF { get; set; }

        public String Rede_Adquirente { get; set; }

        public int Tipo_Transacao { get; set; }

        public String NSU { get; set; }

        public String Codigo_Autorizacao { get; set; }

        public int Tipo_Parcelamento { get; set; }

        public int Qtd_Parcelas { get; set; }

        public DateTime Data_Comprovante { get; set; }

        public DateTime Data_Pre_Datado { get; set; }

        public String NSU_Original { get; set; }

        public DateTime Data_Rede_Original { get; set; }

        public String Codigo_Controle { get; set; }

        public int Versao_Interface { get; set; }

        public String Versao_MibeVio { get; set; }

        /// <summary>
        /// Five Arq_ strings follow the sale through request, status, response, confirmation and
        /// confirmation status. Five more, starting at Arq_Solicitacao_Cancelamento, follow the
        /// same stages for the cancellation.
        /// </summary>
        public String Arq_Solicitacao_Venda { get; set; }

        public String Arq_Status_Venda { get; set; }

        public String Arq_Resposta_Venda { get; set; }

        public String Arq_Confirmacao_Venda { get; set; }

        public String Arq_Status_Confirmacao_Venda { get; set; }

        public String Arq_Solicitacao_Cancelamento { get; set; }

        public String Arq_Status_Cancelamento { get; set; }

        public String Arq_Resposta_Cancelamento { get; set; }

        public String Arq_Confirmacao_Cancelamento { get; set; }

        public String Arq_Status_Confirmacao_Cancelamento { get; set; }

        public String Save_Machine_Name { get; set; }

        public String Save_Machine_Mac { get; set; }

        public String Machine_Name_Alteracao { get; set; }

        public String Machine_Mac_Alteracao { get; set; }

        public DateTime Data_Alteracao { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// Starts as Guid.Empty. setSaveProperties fills it from Login.get only while it is still
        /// empty.
        /// </summary>
        public Guid TokenBridge { get; set; }

        public int ModeloTEF { get; set; }

        public String CodigoReferenciaLocal { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// When Login.get.IsSyncBridge is true, nothing is changed, so a record that arrives
        /// through sync keeps the timestamp, machine and token it carried. Otherwise Data_Alteracao
        /// takes the local DateTime.Now, and the Save_Machine_ fields take the current login's
        /// machine. This method never touches Machine_Name_Alteracao or Machine_Mac_Alteracao.
        /// </summary>
        public void setSaveProperties()
        {
            if (!Login.get.IsSyncBridge)
            {
                this.Data_Alteracao = DateTime.Now;
                this.Save_Machine_Name = Login.get.Machine_Name;
                this.Save_Machine_Mac = Login.get.Machine_Mac;

                // The guard keeps a token that is already set. A second save does not replace the
                // record's TokenBridge with the current login's token.
                if (this.TokenBridge.isEmpty()) this.TokenBridge = Login.get.TokenBridge;
            }
        }

        #endregion

        #region Not EF

        /// <summary>
        /// These members sit outside the constructor's defaults. Impresso starts false, and all
        /// four receipt lists stay null until something assigns them, so readers must check for
        /// null before iterating.
        /// </summary>
        public bool Impresso { get; set; }

        public System.Collections.Generic.List<String> Via_Unica_Comprovante { get; set; }

        public System.Collections.Generic.List<String> Via_Reduzida_Comprovante { get; set; }

        public System.Collections.Generic.List<String> Via_Cliente_Comprovante { get; set; }

        public System.Collections.Generic.List<String> Via_Estabelecimento_Comprovante { get; set; }

        #endregion
    }
}
