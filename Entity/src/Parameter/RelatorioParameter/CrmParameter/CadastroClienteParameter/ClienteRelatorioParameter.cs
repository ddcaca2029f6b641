/*
 * Abstract base for the customer registry reports; each subclass only forwards the customer type
 * and the ordering. The constructor gives every filter a non-null default: empty related entities,
 * empty date ranges, the default date from Util.Tool, and ShowOnlyAtivos set to false.
 */
using System;
using System.ComponentModel;
using Util.Collections;
using Util.Extensions;

namespace Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter
{
    public abstract class ClienteRelatorioParameter
    {
        /// <summary>
        /// Several names are aliases: CIDADE_BAIRRO equals BAIRRO (4), DIA equals DIA_NASCIMENTO
        /// (3), and LEMBRETE_DATA and DATA both equal LEMBRETE (6). Because an aliased pair stores
        /// the same number, a comparison against BAIRRO also matches CIDADE_BAIRRO.
        /// </summary>
        public enum ORDEM
        {
            [Description("Código")] CODIGO = 1,
            [Description("Nome")] NOME = 2,
            [Description("Dia nascimento")] DIA_NASCIMENTO = 3,
            [Description("Bairro")] BAIRRO = 4,
            [Description("Total")] TOTAL = 5,
            [Description("Lembrete")] LEMBRETE = 6,
            [Description("Bairro")]
            CIDADE_BAIRRO = BAIRRO,
            [Description("Dia nascimento")]
            DIA = DIA_NASCIMENTO,
            [Description("Lembrete")]
            LEMBRETE_DATA = LEMBRETE,
            // The start page's reminders, in reminder date order.
            [Description("Lembrete")] DATA = LEMBRETE,
        }
        public Cli_For.TIPO TipoCliente { get; set; }
        public DateTime DataNascimento { get; set; }
        public Grupo_Mala_Direta Grupo { get; set; }
        public Cidades Cidade { get; set; }
        public ORDEM Ordem { get; set; }
        public DateRange DataLembrete { get; set; }
        public DateRange DataMovimentacao { get; set; }
        public Funcionario Funcionario { get; set; }
        public bool ShowOnlyAtivos { get; set; }

        public ClienteRelatorioParameter(Cli_For.TIPO tipo, ORDEM ordem)
        {
            this.TipoCliente = tipo;
            this.DataNascimento = Util.Tool.getDefaultDateTime();
            this.Grupo = new Grupo_Mala_Direta();
            this.Cidade = new Cidades();
            this.Ordem = ordem;
            // Both ranges are created here so that isValid has a range to call on, unless a caller
            // later sets one to null.
            this.DataLembrete = new DateRange();
            this.DataMovimentacao = new DateRange();
            this.Funcionario = new Funcionario();
            this.ShowOnlyAtivos = false;
        }


      /// <summary>
      /// Checks both date ranges, the reminder one before the movement one. This method returns
      /// nothing, so any failure has to come from isValid itself.
      /// </summary>
      public void isValid()
        {
            DataLembrete.isValid();
            DataMovimentacao.isValid();
        }
    }
}
