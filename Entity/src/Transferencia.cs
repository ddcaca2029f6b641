/*
 * Models a transfer of products from an origin Filial to a destination Filial. It also records the
 * staff who put the transfer into effect, received it or reversed it, and the product lines it
 * carries. Int and Guid properties such as Filial_Origem or Recebido_Por__Ide read and write
 * straight into the nested Filial and Funcionario objects, so those objects must exist first; the
 * constructor creates them. Situacao holds a SITUACAO value that drives both the icon path and the
 * label. Lines whose Tipo is "C" count as cancelled and drop out of the filtered product list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Transferencia
    {
        public Guid      Ide                    { get; set; }
        public int           Id                 { get; set; }

        public Filial Origem { get; set; }
        /// <summary>
        /// Reading or writing the code creates an empty Origem when none is set, so even a plain
        /// read can replace a null Origem with a new Filial.
        /// </summary>
        public int Filial_Origem
        {
            get
            {
                if(Origem == null) Origem = new Filial();
                return this.Origem.Codigo;
            }
            set
            {
                if(Origem == null) Origem = new Filial();
                this.Origem.Codigo = value;
            }
        }

        public Filial Destino { get; set; }
        /// <summary>
        /// Mirrors Filial_Origem for the destination side, with the same creation of Destino on
        /// read or write.
        /// </summary>
        public int Filial_Destino
        {
            get
            {
                if(Destino == null) Destino = new Filial();
                return this.Destino.Codigo;
            }
            set
            {
                if(Destino == null) Destino = new Filial();
                this.Destino.Codigo = value;
            }
        }

        public DateTime  Data                   { get; set; }
        public int       Sequencia              { get; set; }
        public bool      Efetivado              { get; set; }
        public DateTime  Efetivado_Data         { get; set; }
        /// <summary>
        /// Proxies the code of FuncionarioEfetivacao and does not create that object itself, so it
        /// relies on the instance the constructor makes.
        /// </summary>
        public int       Efetivado_Por          
        {
            get { return this.FuncionarioEfetivacao.Codigo; }
            set { this.FuncionarioEfetivacao.Codigo = value; }
        }
        public string    Descricao              { get; set; }
        public bool      Confirmacao_Recebimento{ get; set; }
        public bool      Recebido               { get; set; }
        public DateTime  Recebido_Data          { get; set; }
        public int       Recebido_Por           
        {
            get { return this.FuncionarioRecebimento.Codigo; }
            set { this.FuncionarioRecebimento.Codigo = value; }
        }
        public DateTime  Data_Alteracao         { get; set; }
        public int       Situacao               { get; set; }
        public int       Status                 { get; set; }

        /// <summary>
        /// Each Funcionario property backs two proxies, a code and an Ide, so replacing
        /// FuncionarioRecebimento, for example, changes both Recebido_Por and Recebido_Por__Ide at
        /// once.
        /// </summary>
        public Funcionario FuncionarioEfetivacao { get; set; }
        public Guid Efetivado_Por__Ide
        {
            get { return this.FuncionarioEfetivacao.Ide; }
            set { this.FuncionarioEfetivacao.Ide = value; }
        }

        public Funcionario FuncionarioRecebimento { get; set; }
        public Guid Recebido_Por__Ide
        {
            get { return this.FuncionarioRecebimento.Ide; }
            set { this.FuncionarioRecebimento.Ide = value; }
        }
        
        public bool Desefetivado { get; set; }
        public Funcionario FuncionarioDesefetivacao { get; set; }
        public int DesefetivadoPor
        {
            get { return this.FuncionarioDesefetivacao.Codigo; }
            set { this.FuncionarioDesefetivacao.Codigo = value; }
        }
        public Guid DesefetivadoPor__Ide
        {
            get { return this.FuncionarioDesefetivacao.Ide; }
            set { this.FuncionarioDesefetivacao.Ide = value; }
        }
        public DateTime DesefetivadoData { get; set; }
        public string DesefetivadoVersao { get; set; }

        /// <summary>
        /// Assigning Filial_Origem and Filial_Destino here goes through their setters, which is
        /// what creates Origem and Destino; the three Funcionario objects are created so the
        /// Efetivado_Por, Recebido_Por and Desefetivado proxies have a target.
        /// </summary>
        public Transferencia()
        {
            Ide                     = Guid.Empty;
            Id                      = 0;
            Filial_Origem           = 0;
            Filial_Destino          = 0;
            Data                    = Tool.getDefaultDateTime();
            FuncionarioEfetivacao   = new Funcionario();
            FuncionarioRecebimento  = new Funcionario();
            FuncionarioDesefetivacao= new Funcionario();
            Sequencia               = 0;
            Efetivado               = false;
            Efetivado_Data          = Tool.getDefaultDateTime();
            Descricao               = string.Empty;
            Confirmacao_Recebimento = false;
            Recebido                = false;
            Recebido_Data           = Tool.getDefaultDateTime();
            Data_Alteracao          = Tool.getDefaultDateTime();
            // Starts empty rather than null, because the filtered view and
            // delTransferencia_Produto_Conferencia both enumerate it directly.
            Transferencia_Produtos  = new List<Transferencia_Produto>();
            Status                  = Util.Enumerators.Registro.Status.OPERACIONAL.toInt();
            Situacao                = (int)SITUACAO.ANDAMENTO;
            Desefetivado            = false;
            DesefetivadoData        = Tool.getDefaultDateTime();
            DesefetivadoVersao      = string.Empty;
        }

        public List<Transferencia_Produto> Transferencia_Produtos { get; set; }

        /// <summary>
        /// Maps each primary SITUACAO value to an icon path, and any number outside 0 to 5 gives an
        /// empty string. Alias members cannot appear as separate cases because they share values.
        /// The private setter discards whatever it is given.
        /// </summary>
        public string getImageSituacaoSource
        {
            get
            {
                switch (this.Situacao)
                {
                    case (int)   SITUACAO.ANDAMENTO: return "/Resources/img/icons/andamento.png";
                    case (int)   SITUACAO.SEPARACAO: return "/Resources/img/icons/separacao.png";
                    case (int)   SITUACAO.TRANSPORTE: return "/Resources/img/icons/transporte.png";
                    case (int)   SITUACAO.CONFERENCIA: return "/Resources/img/icons/conferencia.png";
                    case (int)   SITUACAO.CONCLUIDA: return "/Resources/img/icons/concluida.png";
                    case (int)   SITUACAO.Cancelada: return "/Resources/img/icons/cart_not.png"; 
                    default: return string.Empty;
                }
            }
            private set { }
        }

        /// <summary>
        /// Casts the stored int back to SITUACAO and formats it with toStringDescription; an alias
        /// and its primary member carry the same Description, so whichever name the value resolves
        /// to gives the same text.
        /// </summary>
        public string getStr_Situacao
        {
            get { return ((SITUACAO)this.Situacao).toStringDescription(); }
        }

        /// <summary>
        /// Falls back to the Guid while no sequence number is assigned: Sequencia 0 yields
        /// Ide.ToString(), Sequencia 12 yields "12".
        /// </summary>
        public string getSeqOrIde
        {
            get
            {
                return this.Sequencia == 0 ? this.Ide.ToString() : this.Sequencia.ToString();
            }
            private set { }
        }

        /// <summary>
        /// Builds a new list on every read, keeping lines whose Tipo is anything but "C". Edits to
        /// that list do not change Transferencia_Produtos, though the line objects inside are
        /// shared.
        /// </summary>
        public List<Transferencia_Produto> TransferenciaProdutoOnlyNaoCancelado => Transferencia_Produtos.Where(i => !i.Tipo.Equals("C")).ToList();

        #region Enums
        /// <summary>
        /// Several members are aliases that reuse a primary value, so comparisons treat them as the
        /// same situation. For example, Enviado equals TRANSPORTE (2), and both FINALIZADA and
        /// Confirmada equal CONCLUIDA (4).
        /// </summary>
        public enum SITUACAO
        {
            [System.ComponentModel.Description("Andamento")]
            ANDAMENTO = 0,

            [System.ComponentModel.Description("Separação")]
            SEPARACAO = 1,

            [System.ComponentModel.Description("Transporte")]
            TRANSPORTE = 2,

            [System.ComponentModel.Description("Conferência")]
            CONFERENCIA = 3,

            [System.ComponentModel.Description("Concluída")]
            CONCLUIDA = 4,

            [System.ComponentModel.Description("Cancelada")]
            Cancelada = 5,
            [System.ComponentModel.Description("Cancelada")] Cancelado = Cancelada,
            [System.ComponentModel.Description("Concluída")] Concluido = CONCLUIDA,
            [System.ComponentModel.Description("Conferência")] Conferencia = CONFERENCIA,
            [System.ComponentModel.Description("Transporte")] Enviado = TRANSPORTE,
            [System.ComponentModel.Description("Concluída")] Confirmada = CONCLUIDA,
            [System.ComponentModel.Description("Cancelada")] CANCELADA = Cancelada,
            [System.ComponentModel.Description("Concluída")] FINALIZADA = CONCLUIDA,
            // The destination is confirming what it received.
            [System.ComponentModel.Description("Conferência")] CONFIRMACAO_EM_ANDAMENTO = CONFERENCIA
        }
        #endregion Enums

        /// <summary>
        /// Clears the counted quantity of the first line whose Ide matches cellIde; an unknown Ide
        /// changes nothing. A Tipo of "C" removes the line from
        /// TransferenciaProdutoOnlyNaoCancelado, but it stays in Transferencia_Produtos.
        /// </summary>
        public void delTransferencia_Produto_Conferencia(Guid cellIde)
        {
            var transProduto = Transferencia_Produtos.FirstOrDefault(i => i.Ide.Equals(cellIde));
            if (transProduto != null)
            {
                transProduto.Qtde_Conferencia = 0;
                if (transProduto.Qtde.Equals(0)) transProduto.Tipo = "C"; //se a quantidade principal for zerada tambem, cancela o item
            }
        }
    }
}
