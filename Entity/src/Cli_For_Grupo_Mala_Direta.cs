/*
 * Links a client/supplier to a mailing group. The group is held as the Grupo_Mala_DiretaObj
 * object, and the int Grupo_Mala_Direta property is a view onto its Codigo with no field of its
 * own: writing the int stores it in the object, creating the object if it is missing, and reading
 * returns the object's code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using static Util.Enumerators.Registro;
using static Util.Extensions.EnumExtension;

namespace Entity
{
    [Serializable]
    public class Cli_For_Grupo_Mala_Direta
    {
        [Key]
        public Guid Ide { get; set; }
        public long Cli_For { get; set; }
        public Guid Cli_For__Ide { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int Grupo_Mala_Direta
        {
            get
            {
                return Grupo_Mala_DiretaObj.Codigo;
            }
            set
            {
                // Creates the group object on first write, so a code can be set even after the
                // object was cleared.
                if (Grupo_Mala_DiretaObj == null)
                    Grupo_Mala_DiretaObj = new Grupo_Mala_Direta();

                Grupo_Mala_DiretaObj.Codigo = value;
            }
        }

        public Grupo_Mala_Direta Grupo_Mala_DiretaObj { get; set; }

        public int Status { get; set; }

        public Cli_For_Grupo_Mala_Direta()
        {
            Ide = Guid.Empty;
            Cli_For = 0;
            Cli_For__Ide = Guid.Empty;
            // The object must exist before Grupo_Mala_Direta is assigned, because that setter
            // writes into it.
            Grupo_Mala_DiretaObj = new Grupo_Mala_Direta();
            Grupo_Mala_Direta = 0;
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
            DataAlteracao = default(DateTime);
        }
    }
}
