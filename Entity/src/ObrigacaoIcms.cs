/*
 * Stores three ICMS obligation code strings for one branch (Filial__Codigo) and one UF: the plain
 * ICMS code, the code for ICMS ST on outgoing operations in the same UF, and the code for
 * operations to another UF. The constructor sets the strings to empty, the branch to 0 and the
 * date to its default. Status starts at the literal 0, not at the Registro.Status enum value that
 * sibling entities use.
 */
using System;

namespace Entity
{
    [Serializable()]
    public class ObrigacaoIcms
    {
        #region Constructor

        public ObrigacaoIcms()
        {
            this.Ide = Guid.Empty;
            this.Filial__Codigo = 0;
            this.UF = String.Empty;
            this.IcmsCodObrigacao = String.Empty;
            this.IcmsStSaidaUfCodObrigacao = String.Empty;
            this.IcmsStSaidaOutraUfCodObrigacao = String.Empty;
            this.DataAlteracao = Util.Tool.getDefaultDateTime(); ;
            this.Status = 0;
        }

        #endregion

        #region Properties public

        public System.Guid Ide { get; set; }

        public int Filial__Codigo { get; set; }

        public String UF { get; set; }

        public String IcmsCodObrigacao { get; set; }

        public String IcmsStSaidaUfCodObrigacao { get; set; }

        public String IcmsStSaidaOutraUfCodObrigacao { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int Status { get; set; }

        #endregion
    }
}
