/*
 * Two levels of a chart of accounts: PlanoConta3 is the upper level and carries the Tipo, and
 * PlanoConta2 points to its PlanoConta3 parent and lists PlanoConta1 children. PlanoConta2 exposes
 * the parent's code, name and the first letter of its type through forwarding properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Util;
using Util.Extensions;
using Util.Enumerators;

namespace Entity
{
    [Serializable]
    public class PlanoConta2
    {
        public int Codigo { get; set; }
        /// <summary>
        /// The setter creates a PlanoConta3 when none is set, so a loader can assign the parent
        /// code before any parent object exists.
        /// </summary>
        public int PlanoConta3__Codigo { get { return this.PlanoConta3.Codigo; } set { if (this.PlanoConta3 == null) this.PlanoConta3 = new PlanoConta3(); this.PlanoConta3.Codigo = value; } }
        public PlanoConta3 PlanoConta3 { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Left null by the constructor, unlike PlanoConta3, which is always created.
        /// </summary>
        public List<PlanoConta1> Filhos { get; set; }
        public bool Fixo { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public PlanoConta2()
        {
            this.PlanoConta3 = new PlanoConta3();
            Codigo = 0;
            Nome = string.Empty;
            Fixo = false;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = Registro.Status.Ativo.toInt();
        }

        public string PlanoConta3__Nome
        {
            get { return this.PlanoConta3.Nome; }
        }

        public string PlanoConta3__getTipoShort
        {
            // Takes the first character of the parent's getTipo text; a parent whose type text is
            // "Despesa" gives "D".
            get { return PlanoConta3.getTipo.Substring(0, 1); }
        }
    }

    [Serializable]
    public class PlanoConta3
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public int Tipo { get; set; }
        public List<PlanoConta2> Filhos { get; set; }
        public bool Fixo { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public PlanoConta3()
        {
            Codigo = 0;
            Nome = string.Empty;
            // A new account starts as NONE (0), so both isDespesa and isReceita return false until
            // Tipo is set.
            Tipo = PlanoConta3.TIPO.NONE.toInt();
            Fixo = false;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = Registro.Status.Ativo.toInt();
            
        }

        public string getTipo
        {
            // Casts the stored int back to TIPO; a value outside 0 to 2 yields an enum value with
            // no declared name.
            get { return ((TIPO)Tipo).toStringDescription(); }
        }

        public bool isDespesa()
        {
            // Any alias sharing the value of DESPESA, such as Despesa or REDUZIDO, also makes this
            // true, since only the number is compared.
            return Tipo.Equals((int)PlanoConta3.TIPO.DESPESA);
        }

        public bool isReceita()
        {
            return Tipo.Equals((int)PlanoConta3.TIPO.RECEITA);
        }

        /// <summary>
        /// Names here share three numbers, 0, 1 and 2, and every alias carries the same Description
        /// as the value it shares, so the text for a stored number is the same whichever name a
        /// cast resolves to.
        /// </summary>
        public enum TIPO
        { 
            [Description("None")]
            NONE = 0, 
            [Description("Despesa")]
            DESPESA = 1, 
            [Description("Receita")]
            RECEITA = 2,
            [Description("Receita")]
            Receita = RECEITA,
            [Description("Despesa")]
            Despesa = DESPESA,
            [Description("None")]
            PorNivel = NONE,
            // Gourmet's account search: every active plan, with no type filter.
            [Description("None")]
            PLANO_CONTA_OUTROS = NONE,
            // The PDV's till withdrawal that books a supplier's paid bill: an expense plan.
            [Description("Despesa")]
            REDUZIDO = DESPESA,
            [Description("None")] ANALITICO = NONE,
            [Description("None")] ANALITICA = NONE,
            [Description("None")] A = NONE,
            [Description("None")] INTERMEDIARIA = NONE,
            [Description("None")] PLANO = NONE,
            [Description("None")] SINTETICO = NONE,
            [Description("None")] Secundário = NONE,
            // The entry config's account search: either kind.
            [Description("None")] ENTRADA_SAIDA = NONE,
        }

       

    }
}
