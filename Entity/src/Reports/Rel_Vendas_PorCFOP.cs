using System;
using Util.Extensions;

namespace Entity.Reports
{
    /// <summary>
    /// Classe para relatorio de vendas por CFOP
    /// </summary>
    public class Rel_Vendas_PorCFOP
    {
        #region Propriedades
        /// <summary>
        /// CFOP
        /// </summary>
        public int CFOP { get; set; }
        /// <summary>
        /// CST do Icms
        /// </summary>
        public string IcmsCst { get; set; }
        /// <summary>
        /// CSOSN
        /// </summary>
        public string Csosn { get; set; }
        /// <summary>
        /// Identificador do movimento
        /// </summary>
        public System.Guid Movimento_Ide { get; set; }
        /// <summary>
        /// Data efetivada na venda
        /// </summary>
        public DateTime Data { get; set; }
        /// <summary>
        /// Data da emissao documento fiscal
        /// </summary>
        public DateTime Data_Emissao { get; set; }
        /// <summary>
        /// Data da autorização da nota
        /// </summary>
        public DateTime Data_Autorizacao { get; set; }
        /// <summary>
        /// Valor do item na venda
        /// </summary>
        public Decimal Valor { get; set; }
        /// <summary>
        /// Sequencia do Item na venda
        /// </summary>
        public int Seq { get; set; }
        /// <summary>
        /// Chave de acesso da nota fiscal
        /// </summary>
        public String Chave_Acesso { get; set; }
        /// <summary>
        /// Número da nota fiscal
        /// </summary>
        public int Numero_Nota { get; set; }
        /// <summary>
        /// Protocolo de autorização na nota fiscal
        /// </summary>
        public String Protocolo_Autorizacao { get; set; }
        /// <summary>
        /// Movimento Tipo
        /// </summary>
        public String MovTipo { get; set; }
        /// <summary>
        /// NF Modelo
        /// </summary>
        public Int32 NFeModelo { get; set; }
        /// <summary>
        /// É Nota Cancelada 
        /// </summary>
        public Boolean NFeCancelado { get; set; }
        /// <summary>
        /// É Nota Inutilizada 
        /// </summary>
        public Boolean NFeInutilizada { get; set; }
        /// <summary>
        /// Código Status 
        /// </summary>
        public Int32 NFeCodigo_Status { get; set; }
        /// <summary>
        /// Tipo Emissão
        /// </summary>
        public Int32 NFeTipo_Emissao { get; set; }
        public Filial Filial { get; set; }
        #endregion

        /// <summary>
        /// Situação da nota fiscal
        /// </summary>
        public string NFe_Situacao
        {
            get
            {
                // Checks run in priority order. Cancelled wins over inutilized, which wins over
                // the status codes, the emission type and the pending check.
                if (NFeCancelado)
                {
                    return 'C'.ToString();
                }
                else if (NFeInutilizada)
                {
                    return 'I'.ToString();
                }
                else if (NFeCodigo_Status == 100 || NFeCodigo_Status == 150 || NFeCodigo_Status == 6000)
                {
                    return 'A'.ToString();
                }
                else if (NFeTipo_Emissao.Equals(9))
                {
                    return 'T'.ToString();
                }
                else if (NFeCodigo_Status.Equals(0) && Numero_Nota > 0)
                {
                    return 'P'.ToString();
                }
                else
                {
                    // Returns empty when no rule matches, for example a fresh row with no number.
                    return string.Empty;
                }
            }
            // Empty private setter, so the constructor's assignment below has no effect.
            private set { }
        }

        #region Construtor

        public Rel_Vendas_PorCFOP()
        {
            this.CFOP = 0;
            this.Data = new DateTime(1900, 1, 1);
            this.Data_Emissao = new DateTime(1900, 1, 1);
            this.Valor = 0;
            this.Seq = 0;
            Chave_Acesso = String.Empty;
            Numero_Nota = 0;
            Protocolo_Autorizacao = String.Empty;
            // Ignored by the empty setter, so the value is still derived from the flags.
            NFe_Situacao = String.Empty;
            MovTipo = String.Empty;
            NFeModelo = 0;
            NFeCancelado = false;
            NFeInutilizada = false;
            NFeCodigo_Status = 0;
            NFeTipo_Emissao = 0;
            this.Filial = new Filial();
        }

        #endregion

        public string getChaveAcesso
        {
            get
            {
                // For the NFSe model the protocol is shown in place of the access key.
                return NFeModelo.Equals((int)Movimento_NFe.MODELO.NFSe) ? Protocolo_Autorizacao : Chave_Acesso;
            }
        }
    }
}
