/*
 * Aggregates one remessa: file header, batch header, a list of SegmentoP records, batch trailer
 * and file trailer. Each SegmentoP owns its Q, which owns R, so only P items are listed. The list
 * starts empty.
 */
using System;
using System.Collections.Generic;

namespace Entity.Cnab.Cnab240
{
    [Serializable]
    public class Cnab240LayoutRemessa
    {
        public Cnab240Header Header { get; set; }
        public Cnab240HeaderLote HeaderLote { get; set; }
        public List<Cnab240SegmentoP> Cnab240SegmentoP { get; set; }
        public Cnab240TraillerLote TraillerLote { get; set; }
        public Cnab240Trailler Trailler { get; set; }

        public Cnab240LayoutRemessa()
        {
            Header = new Cnab240Header();
            HeaderLote = new Cnab240HeaderLote();
            Cnab240SegmentoP = new List<Cnab240SegmentoP>();
            TraillerLote = new Cnab240TraillerLote();
            Trailler = new Cnab240Trailler();
        }
    }
}
