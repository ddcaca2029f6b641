namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Block K holds only its opening line and its trailer.
    /// </summary>
    public class BlocoK
    {
        public RegistroK001 Header { get; set; }
        public RegistroK990 Trailer { get; set; }

        public BlocoK()
        {
            Header = new RegistroK001();
            Trailer = new RegistroK990();
        }

        public int QuantRegistros
        {
            get
            {
                // Uses QuantRegistroUnico, the only count these records have. A block left unset
                // adds 0.
                return Header.QuantRegistroUnico
                    + Trailer.QuantRegistroUnico;
            }
        }
    }
}
