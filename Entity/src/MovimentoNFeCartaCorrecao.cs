/*
 * Holds one correction letter issued against an NF-e movement, linked to its parent by the
 * MovimentoNFe__Ide Guid rather than by an object reference. It keeps the sent XML, the returned
 * XML, the protocol and the correction text. The constructor sets every string to empty and both
 * dates to Util.Tool.getDefaultDateTime(), so no field starts null. Status starts as Ativo.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class MovimentoNFeCartaCorrecao
    {
        public System.Guid Ide { get; set; }

        public int Id { get; set; }

        public System.Guid MovimentoNFe__Ide { get; set; }

        /// <summary>
        /// Tells apart successive letters filed for the same MovimentoNFe__Ide, and starts at 0.
        /// </summary>
        public int SequenciaCartaCorrecao { get; set; }

        public string Protocolo { get; set; }

        public DateTime Data { get; set; }

        public string Xml { get; set; }

        public string XmlRetorno { get; set; }

        public string Texto { get; set; }

        public System.DateTime DataAlteracao { get; set; }

        public int Status { get; set; }

        public MovimentoNFeCartaCorrecao()
        {
            this.Ide = Guid.Empty;
            this.MovimentoNFe__Ide = Guid.Empty;
            this.SequenciaCartaCorrecao = 0;
            this.Protocolo = string.Empty;
            this.Data = Util.Tool.getDefaultDateTime(); ;
            this.Xml = string.Empty;
            this.XmlRetorno = string.Empty;
            this.Texto = string.Empty;
            this.DataAlteracao = Util.Tool.getDefaultDateTime(); ;
            this.Status = Util.Enumerators.Registro.Status.Ativo.toInt();
        }
    }
}
