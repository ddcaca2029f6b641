/*
 * Holds one event recorded against a manifested NF-e, including its NSU, access key, type,
 * sequence, name, dates and XML. ManifestoDestinatario__Ide links it to its parent record. The
 * constructor sets every string to empty, the numbers to zero and both Guids to Guid.Empty through
 * new Guid().
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class ManifestoDestinatarioEvento
    {
        public Guid Ide { get; set; }
        public Int32 Id { get; set; }

        public Guid ManifestoDestinatario__Ide { get; set; }

        public String Nsu { get; set; }
        public String ChaveAcesso { get; set; }
        public DateTime DataEvento { get; set; }
        public String TipoEvento { get; set; }
        public Int32 Sequencia { get; set; }
        public String NomeEvento { get; set; }
        public DateTime DataAutorizacao { get; set; }

        public String XmlEvento { get; set; }


        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public ManifestoDestinatarioEvento()
        {
            Ide = new Guid();
            Id = 0;
            ManifestoDestinatario__Ide = new Guid();
            Nsu = String.Empty;
            ChaveAcesso = String.Empty;
            DataEvento = Tool.getDefaultDateTime();
            TipoEvento = String.Empty;
            Sequencia = 0;
            NomeEvento = String.Empty;
            DataAutorizacao = Tool.getDefaultDateTime();
            XmlEvento = String.Empty;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = 0;
        }
    }
}
