// The layout of the CCe_Report report, whose designer file is missing: a blank report whose data is the movement's correction letters of the given sequence (MovimentoNFeCartaCorrecaoBLL.list).
using System.Linq;
using DevExpress.XtraReports.UI;
using BLL;

namespace MibeVio.Comercial
{
    public class CCe_Report : XtraReport
    {
        public CCe_Report(Entity.Movimento movimento, int sequenciaCartaCorrecao)
        {
            this.DataSource = MovimentoNFeCartaCorrecaoBLL.list(movimento.Dados_NFe.Ide).Where(i => i.SequenciaCartaCorrecao.Equals(sequenciaCartaCorrecao)).ToList();
        }
    }
}
