/*
 * Holds one loan or measurement record. It links a user who settled it, three Movimento records
 * (return, sale and measurement) and a list of settlement lines in ListAcertos. The constructor
 * fills every reference with an empty object so that the __Ide pass-through properties and the
 * helper getters can read through them. The helper properties build the record's state from
 * ListAcertos and from whether the sale and return movements still have an empty Ide: whether it
 * can be edited, what is still pending and which customer name to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Util;
using Util.Extensions;

namespace Entity
{
    public class MovimentoEmprestimo
    {
        /// <summary>
        /// Medicao is an alias of MEDICAO, so both have the value 1 and the description "M". Tipo
        /// keeps only the int, and reading it back gives "M" whichever of the two names was used.
        /// </summary>
        public enum TIPO
        {
            [Description("E")]
            EMPRESTIMO = 0,

            [Description("M")]
            MEDICAO = 1,
            [Description("M")]
            Medicao = MEDICAO,
        }

		/// <summary>
		/// DATA is an alias of EMISSAO, the value 0, and has the same description.
		/// </summary>
		public enum DATA_FILTRO
        {
            [Description("Emissão")]
            EMISSAO = 0,

            [Description("Acerto")]
            ACERTO = 1,
            [Description("Emissão")]
            DATA = EMISSAO,
        }

        public Guid Ide { get; set; }
        public Int32 Id { get; set; }
        public Int32 Sequencia { get; set; }
        public DateTime DataAcerto { get; set; }

        public Funcionario UsuarioAcerto { get; set; }
        /// <summary>
        /// Reads and writes go straight through UsuarioAcerto, so they throw NullReferenceException
        /// if that reference is set to null. The same holds for the other __Ide properties.
        /// </summary>
        public Guid UsuarioAcerto__Ide { get { return UsuarioAcerto.Ide; } set { UsuarioAcerto.Ide = value; } }

        public Movimento MovimentoDevolvido { get; set; }
        public Guid MovimentoDevolvido__Ide { get { return MovimentoDevolvido.Ide; } set { MovimentoDevolvido.Ide = value; } }

        public Movimento MovimentoVenda { get; set; }
        public Guid MovimentoVenda__Ide { get { return MovimentoVenda.Ide; } set { MovimentoVenda.Ide = value; } }

        public Boolean Efetivado { get; set; }
        public DateTime DataAlteracao { get; set; }

        public Int32 Status { get; set; }

        /// <summary>
        /// Stores a TIPO value as an int, and the constructor sets it to EMPRESTIMO (0).
        /// </summary>
        public Int32 Tipo { get; set; }

        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public String Obra { get; set; }

        public String Observacao { get; set; }

        public Decimal TotalFinal { get; set; }

        public Decimal Desconto { get; set; }

        public String OutroTexto { get; set; }

        public Decimal OutroValor { get; set; }

        public Boolean AVista { get; set; }

        public DateTime DataVencimento { get; set; }

        public DateTime DataEmissao { get; set; }

        public Movimento MovimentoMedicao { get; set; }
        public Guid MovimentoMedicao__Ide { get { return MovimentoMedicao.Ide; } set { MovimentoMedicao.Ide = value; } }

        #region "ClassZero"
        public MovimentoEmprestimo()
        {
            Ide = Guid.Empty;
            Id = 0;
            Sequencia = 0;
            UsuarioAcerto = new Funcionario();
            MovimentoDevolvido = new Movimento();
            MovimentoVenda = new Movimento();
            MovimentoMedicao = new Movimento();
            DataAcerto = Tool.getDefaultDateTime();
            DataAlteracao = Tool.getDefaultDateTime();
            Efetivado = false;
            ListAcertos = new List<MovimentoEmprestimoAcerto>();
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
            Tipo = TIPO.EMPRESTIMO.toInt();
            DataInicial = Tool.getDefaultDateTime();
            DataFinal = Tool.getDefaultDateTime();
            Obra = string.Empty;
            Observacao = string.Empty;
            TotalFinal = Decimal.Zero;
            Desconto = Decimal.Zero;
            OutroTexto = string.Empty;
            OutroValor = Decimal.Zero;
            AVista = true;
            DataVencimento = Tool.getDefaultDateTime();
            DataEmissao = Tool.getDefaultDateTime();
            // This setter writes into the Movimento created just above, so it must run after
            // MovimentoMedicao is assigned.
            MovimentoMedicao__Ide = Guid.Empty;
        }
        #endregion

        #region "Helper"
        public List<MovimentoEmprestimoAcerto> ListAcertos { get; set; }
        public List<MovimentoEmprestimoAcerto> ListAcertosVendidos
        {
            // Builds a new list on every read, so adding to or removing from the result leaves
            // ListAcertos unchanged.
            get { return ListAcertos.Where(i => i.Vendido > 0).ToList(); }
        }
        public List<MovimentoEmprestimoAcerto> ListAcertosDevolvidos
        {
            get { return ListAcertos.Where(i => i.Devolvido > 0).ToList(); }
        }

        public Boolean CanEdit
        {
            // Editing is allowed only while the record is not effected and neither a sale nor a
            // return movement has been linked, which means both Ides are still empty.
            get { return !Efetivado && MovimentoVenda.Ide.isEmpty() && MovimentoDevolvido.Ide.isEmpty(); }
        }
        public Boolean NaoEfetivado
        {
            // Is true only when at least one line was sold or returned and the record is not yet
            // effected. A record with no settled lines gives false.
            get { return !Efetivado && hasAnyAcerto; }
        }
        public String getSequenciaMovDevolucao
        {
            // A Sequencia of zero counts as no linked movement and is shown as an empty string.
            get { return MovimentoDevolvido.Sequencia.isZero() ? string.Empty : MovimentoDevolvido.Sequencia.ToString(); }
        }
        public String getSequenciaMovVenda
        {
            get { return MovimentoVenda.Sequencia.isZero() ? string.Empty : MovimentoVenda.Sequencia.ToString(); }
        }

        public Boolean hasAnyAcerto
        {
            // Each call runs both filters, and each filter builds its own list.
            get { return ListAcertosVendidos.Any() || ListAcertosDevolvidos.Any(); }
        }

        public Boolean hasAnyPendente
        {
            get { return ListAcertos.Any(i => i.TotalPendente.isNotZero()); }
        }

        public Boolean hasVendaPendente
        {
            // Sold lines exist but no sale movement has been linked yet. hasDevolucaoPendente
            // below applies the same rule to returns.
            get { return ListAcertosVendidos.Any() && MovimentoVenda.Ide.isEmpty(); }
        }
        public Boolean hasDevolucaoPendente
        {
            get { return ListAcertosDevolvidos.Any() && MovimentoDevolvido.Ide.isEmpty(); }
        }

        public String getCliForNome
        {
            // The customer name comes from the return movement if that name is non-empty,
            // otherwise from the sale movement. Failing both, it takes the measurement movement's
            // name, even when that one is empty too.
            get { return MovimentoDevolvido.Cli_For.Nome.isEmpty() ? (MovimentoVenda.Cli_For.Nome.isEmpty() ? MovimentoMedicao.Cli_For.Nome : MovimentoVenda.Cli_For.Nome) : MovimentoDevolvido.Cli_For.Nome; }
        }

        public String getTipoVerbose { get { return ((MovimentoEmprestimo.TIPO)Tipo).toStringDescription(); } }
        #endregion
    }
}
