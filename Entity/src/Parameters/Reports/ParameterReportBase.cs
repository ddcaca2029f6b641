/*
 * Abstract base for report parameters. Its three checks delegate to the ReportBase collection, so
 * ReportBase must be set before any check or the branch label is used.
 */
using Entity.Collections;
using System;

namespace Entity.Parameters.Reports
{
    [Serializable]
    public abstract class ParameterReportBase
    {
        public ReportBaseColletion ReportBase { get; set; }

        public virtual void isValid()
        {
            this.ReportBase.isValid();
        }

        public virtual void isValidOnlyFilial()
        {
            this.ReportBase.isValidOnlyFilial();
        }

        /// <summary>
        /// Joins branch code and name with " - ", so code 12 and name "Centro" give "12 - Centro".
        /// </summary>
        public string getFilialNomeCompletoForReport() => $"{this.ReportBase.Filial.Codigo} - {this.ReportBase.Filial.Nome}";


        public virtual void isValidOnlyDate()
        {
            this.ReportBase.isValidOnlyDate();
        }
    }
}
