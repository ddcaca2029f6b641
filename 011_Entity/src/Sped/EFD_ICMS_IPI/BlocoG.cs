namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Block G holds only its opening line and its trailer.
    /// </summary>
    public class BlocoG
    {
        public RegistroG001 Header { get; set; }
        public RegistroG990 Trailer { get; set; }

        public BlocoG()
        {
            Header = new RegistroG001();
            Trailer = new RegistroG990();
        }

        public int QuantRegistros
        {
            get
            {
                // Each part adds 0 or 1, so the total runs from 0 to 2.
                return Header.QuantRegistroUnico
                    + Trailer.QuantRegistroUnico;
            }
        }
    }
}
