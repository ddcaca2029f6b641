/*
 * Holds a stored label layout as bytes, with a name, a preview flag and a Tipo kept as an int from
 * TIPO. Each isTipo method compares that int with one TIPO value, and ORDEM_ETIQUETA lists the
 * label sort orders.
 */
using Util;
using Util.Enumerators;
using Util.Extensions;
using System;

namespace Entity
{
    [Serializable]
    public class EtiquetaReport
    {
        public Guid Ide { get; set; }
        public string Nome { get; set; }
        public byte[] Report { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public int Tipo { get; set; }
        public bool PreVisualizar { get; set; }

        public EtiquetaReport()
        {
            Ide = Guid.Empty;
            Nome = string.Empty;
            Report = new byte[] { };
            DataAlteracao = Tool.getDefaultDateTime();
            Status = Registro.Status.ATIVO.toInt();
            Tipo = EtiquetaReport.TIPO.NONE.toInt();
            PreVisualizar = false;
        }

        public bool isTipoNfe()
        {
            // The comparison is on the int value, so a Tipo set from the alias Nfe matches as
            // well.
            return Tipo.Equals(EtiquetaReport.TIPO.NFe.toInt());
        }

        public bool isTipoEntrega()
        {
            // Also true when Tipo was set from Entrega, DELIVERY or Pecas, since all of them share
            // the value 2.
            return Tipo.Equals(EtiquetaReport.TIPO.ENTREGA.toInt());
        }

        public bool isTipoProduto()
        {
            return Tipo.Equals(EtiquetaReport.TIPO.PRODUTO.toInt());
        }

        public bool isTipoCarne()
        {
            return Tipo.Equals(EtiquetaReport.TIPO.Carne.toInt());
        }
 

       public enum ORDEM_ETIQUETA
        {
            CODIGO = 1,
            ALFABETICA = 2,
            LANCAMENTO = 3,
            /// <summary>
            /// ORDEM_CODIGO and ORDEM_NOME are aliases that compare equal to CODIGO and ALFABETICA.
            /// </summary>
            ORDEM_CODIGO = CODIGO, ORDEM_NOME = ALFABETICA,
        }
        public enum TIPO
        {
            NONE = 0,
            PRODUTO = 1,
            ENTREGA = 2,
            NFe = 3,
            Carne = 4,
            /// <summary>
            /// PADRAO shares 0 with NONE, so a report built by the constructor is both NONE and
            /// PADRAO and matches none of the isTipo methods.
            /// </summary>
            PADRAO = NONE,
            // The label windows' names; a delivery label is the delivery's.
            Produto = PRODUTO, ETIQUETA = PRODUTO, Entrega = ENTREGA, DELIVERY = ENTREGA, Nfe = NFe, CARNE = Carne,
            // The delivery window's labels of the pieces sent.
            Pecas = ENTREGA,
        }
    }
}
