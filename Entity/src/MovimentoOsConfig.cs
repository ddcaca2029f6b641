//System:
using System;

namespace Entity
{
    /// <summary>
    /// Groups ten CampoConfigOs slots, one for each CAMPOS value from 1 to 10.
    /// </summary>
    public class MovimentoOsConfig
    {
        /// <summary>
        /// Every slot gets its own new instance, so callers can read any Campo1..Campo10 without a
        /// null check, and a change to one slot never shows in another.
        /// </summary>
        public MovimentoOsConfig()
        {
            this.Campo1 = new CampoConfigOs();
            this.Campo2 = new CampoConfigOs();
            this.Campo3 = new CampoConfigOs();
            this.Campo4 = new CampoConfigOs();
            this.Campo5 = new CampoConfigOs();
            this.Campo6 = new CampoConfigOs();
            this.Campo7 = new CampoConfigOs();
            this.Campo8 = new CampoConfigOs();
            this.Campo9 = new CampoConfigOs();
            this.Campo10 = new CampoConfigOs();
        }



        #region Enumerados

        /// <summary>
        /// Each field has two names, CAMPO_n and CAMPOn, that share the value n and the same
        /// Description text. Either name therefore turns into the same int and the same label. No
        /// member has the value 0, so default(CAMPOS) matches no named field.
        /// </summary>
        public enum CAMPOS : int
        {
            [System.ComponentModel.Description("Campo 1")]
            CAMPO_1 = 1,
            [System.ComponentModel.Description("Campo 2")]
            CAMPO_2 = 2,
            [System.ComponentModel.Description("Campo 3")]
            CAMPO_3 = 3,
            [System.ComponentModel.Description("Campo 4")]
            CAMPO_4 = 4,
            [System.ComponentModel.Description("Campo 5")]
            CAMPO_5 = 5,
            [System.ComponentModel.Description("Campo 6")]
            CAMPO_6 = 6,
            [System.ComponentModel.Description("Campo 7")]
            CAMPO_7 = 7,
            [System.ComponentModel.Description("Campo 8")]
            CAMPO_8 = 8,
            [System.ComponentModel.Description("Campo 9")]
            CAMPO_9 = 9,
            [System.ComponentModel.Description("Campo 10")]
            CAMPO_10 = 10,
            /// <summary>
            /// These aliases add no new values: CAMPO1 == CAMPO_1, and so on through 10.
            /// Enum.GetName or ToString on a value that has two names may return either name.
            /// </summary>
            [System.ComponentModel.Description("Campo 1")] CAMPO1 = CAMPO_1,
            [System.ComponentModel.Description("Campo 2")] CAMPO2 = CAMPO_2,
            [System.ComponentModel.Description("Campo 3")] CAMPO3 = CAMPO_3,
            [System.ComponentModel.Description("Campo 4")] CAMPO4 = CAMPO_4,
            [System.ComponentModel.Description("Campo 5")] CAMPO5 = CAMPO_5,
            [System.ComponentModel.Description("Campo 6")] CAMPO6 = CAMPO_6,
            [System.ComponentModel.Description("Campo 7")] CAMPO7 = CAMPO_7,
            [System.ComponentModel.Description("Campo 8")] CAMPO8 = CAMPO_8,
            [System.ComponentModel.Description("Campo 9")] CAMPO9 = CAMPO_9,
            [System.ComponentModel.Description("Campo 10")] CAMPO10 = CAMPO_10,
        }

        #endregion

        #region Campos

        public CampoConfigOs Campo1 { get; set; }
        public CampoConfigOs Campo2 { get; set; }
        public CampoConfigOs Campo3 { get; set; }
        public CampoConfigOs Campo4 { get; set; }
        public CampoConfigOs Campo5 { get; set; }
        public CampoConfigOs Campo6 { get; set; }
        public CampoConfigOs Campo7 { get; set; }
        public CampoConfigOs Campo8 { get; set; }
        public CampoConfigOs Campo9 { get; set; }
        public CampoConfigOs Campo10 { get; set; }


        /// <summary>
        /// This is a public mutable instance field, not a property, and every new instance starts
        /// with the same text. Anything that reflects only over properties will not see it.
        /// </summary>
        public String TELA = "OS_CONFIG";

        #endregion
    }
}
