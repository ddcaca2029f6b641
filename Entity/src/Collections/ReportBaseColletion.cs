/*
 * Holds the branch and the optional date range a report runs on, and validates them. isValid
 * checks the branch, then the user's report access to that branch, then the dates; the two
 * isValidOnly methods each run just one side.
 */
using Entity.Enumerators.ConfiguracaoEnumerators;
using Entity.Interfaces;
using Util.Collections;
using FuncionarioEnumerators = Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators;

namespace Entity.Collections
{ 
    public class ReportBaseColletion : IBaseCollection
    {
        public Filial Filial { get; set; }
        public DateRange DateRange { get; set; }

        public ReportBaseColletion(Filial filial, DateRange dateRange)
        {
            this.Filial = filial;
            this.DateRange = dateRange;
        }

        /// <summary>
        /// Leaves DateRange null, so instances built this way fit isValidOnlyFilial only, since
        /// isValid and isValidOnlyDate both call DateRange.isValid.
        /// </summary>
        public ReportBaseColletion(Filial filial)
        {
            this.Filial = filial;
        }

        public void isValid()
        {
            this.isValidOnlyFilial();
            DateRange.isValid();

        }

        public void isValidOnlyFilial()
        {
            this.Filial.isValid();
            // Runs after Filial.isValid and checks, through the logged-in user, this branch
            // against the Relatorio access permission.
            Login.get.User.checkFilial(FuncionarioEnumerators.PermissaoAcessoFilial.Relatorio, this.Filial);
        }


        public void isValidOnlyDate()
        {
            DateRange.isValid();
        }
    }
}
