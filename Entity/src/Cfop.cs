/*
 * A serializable CFOP record linked to a tax class, plus a static helper that maps a code for use
 * in an entry movement.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Cfop
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public Entity.ClasseImposto ClasseImposto { get; set; }

        /// <summary>
        /// Creates an empty ClasseImposto when the link is null, so reading or setting the code
        /// never throws, though it replaces a null link.
        /// </summary>
        public int ClasseImposto__Codigo
        {
            get
            {
                if (ClasseImposto == null)
                    ClasseImposto = new Entity.ClasseImposto();

                return ClasseImposto.Codigo;
            }
            set
            {
                if (ClasseImposto == null)
                    ClasseImposto = new Entity.ClasseImposto();

                ClasseImposto.Codigo = value;
            }
        }

        public int Status { get; set; }

        public Cfop()
        {
            this.Codigo = 0;
            this.Nome = string.Empty;
            this.DataAlteracao = DateTime.Now;
            this.ClasseImposto = new ClasseImposto();

            this.Status = Util.Enumerators.Registro.Status.Ativo.toInt();
        }

        public int CfopMov { get; set; }

        /// <summary>
        /// Codes of 5000 and above drop 4000, except 5405, which drops 4002. So 5102 gives 1102,
        /// 6102 gives 2102 and 5405 gives 1403, while 1102 or 4999 stay unchanged.
        /// </summary>
        public static int getCfopForMovimentoEntrada(int Codigo)
        {
            int NewCodigo = (Codigo >= 5000) ? Codigo - (Codigo.Equals(5405) ? 4002 : 4000) : Codigo;
            return NewCodigo;
        }
    }
}
