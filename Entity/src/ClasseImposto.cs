/*
 * A serializable tax class with its list of operations, plus static code lists and predicates for
 * classifying tax situation codes. Every static list property builds a new List on each read and
 * has an empty private setter. A caller that adds to or removes from a returned list therefore
 * changes nothing shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class ClasseImposto
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Starts as an empty list, so OperacoesOnlyAtivos can filter a new instance without a null
        /// check.
        /// </summary>
        public List<Entity.ClasseImpostoOperacao> Operacoes { get; set; }

        public ClasseImposto()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Codigo = 0;
            this.Nome = string.Empty;
            this.DataAlteracao = Util.Tool.getDefaultDateTime();
            this.Status = Util.Enumerators.Registro.Status.Ativo.toInt();
            this.Operacoes = new List<ClasseImpostoOperacao>();
        }

        /// <summary>
        /// Returns a new list of the operations whose Status passes isNotApagado, leaving Operacoes
        /// itself untouched.
        /// </summary>
        public List<ClasseImpostoOperacao> OperacoesOnlyAtivos() => this.Operacoes.Where(i => i.Status.isNotApagado()).ToList();
        /// <summary>
        /// Builds a new list on each call, so listIpiCstNtAndAliqZero can extend its result without
        /// affecting other callers.
        /// </summary>
        public static List<string> ipiCstNt() => new List<string> { "01", "02", "03", "04", "51", "52", "53", "54" };
        public static List<string> listCST_Normal { get { return new List<string>() { "00" }; } private set { } }
        public static List<string> listCSOSN_Normal { get { return new List<string>() { "101", "102", "103", "300", "400" }; } private set { } }
        public static List<string> listCST_Isenta_Com_ST { get { return new List<string>() { "30" }; } private set { } }
        public static List<string> listCST_Red { get { return new List<string>() { "20" }; } private set { } }
        public static List<string> listCST_ICMS_10_And_Outros { get { return new List<string>() { "900", "90", "10" }; } private set { } }
        public static List<string> listCST_ICMS_900 { get { return new List<string>() { "900" }; } private set { } }
        public static List<string> listCST_10 { get { return new List<string>() { "10" }; } private set { } }
        public static List<string> listCST_70 { get { return new List<string>() { "70" }; } private set { } }
        public static List<string> listCST_ST { get { return new List<string>() { "201", "202", "203" }; } private set { } }
        public static List<string> listCST_ST_Ret { get { return new List<string>() { "500", "60" }; } private set { } }
        public static List<string> listCST_Isento { get { return new List<string>() { "40", "41", "50" }; } private set { } }
        public static List<string> listCST_Diferido { get { return new List<string>() { "51" }; } private set { } }
        public static List<string> listCST_Perc_Cred { get { return new List<string>() { "101", "201", "900" }; } private set { } }

        /// <summary>
        /// Uses exact ordinal comparison, so " 900" or "0900" do not match.
        /// </summary>
        public static bool isIcms900(string cst) => cst.Equals("900");
        public static bool isNotIcms900(string cst) => !isIcms900(cst);
        /// <summary>
        /// Internal, so only this assembly can call it. Membership is tested against a freshly
        /// built ipiCstNt list on each call.
        /// </summary>
        internal static bool isIpiNt(string ipiCst) => ipiCstNt().Contains(ipiCst);
        internal static bool isNotIpiNt(string ipiCst) => !isIpiNt(ipiCst);
        /// <summary>
        /// Adds "99" to a fresh copy of ipiCstNt, giving nine codes, while the list returned by
        /// ipiCstNt() stays at eight.
        /// </summary>
        public static List<string> listIpiCstNtAndAliqZero
        {
            get
            {
                var lst = ipiCstNt();
                lst.Add("99");
                return lst;
            }
        }
    }
}
