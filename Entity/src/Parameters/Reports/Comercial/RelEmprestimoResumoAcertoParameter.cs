/*
 * Loan-report parameter that adds an Ide identifier, starting as Guid.Empty, to the inherited
 * filters.
 */
using System;
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelEmprestimoResumoAcertoParameter : RelEmprestimoParameter
    {
        public Guid Ide { get; set; }

        public RelEmprestimoResumoAcertoParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) 
        {
            this.Ide = Guid.Empty;
        }
    }
}
