/*
 * Records a logged-in session: the Funcionario, the machine name and MAC, the login time, a type
 * code and the branch code. The Funcionario__Codigo and Funcionario__Ide proxies read and write
 * into the nested Funcionario.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Usuarios_Ativos
    {
        public Guid      Ide                { get; set; }

        /// <summary>
        /// Retorna ou define o codigo da entidade funcionario
        /// </summary>
        public Int32     Funcionario__Codigo 
        {
            // The read does not create a Funcionario, so it needs one already present; the setter
            // and both Funcionario__Ide accessors create one when it is null.
            get 
            { 
                return this.Funcionario.Codigo;
            }
            set 
            { 
                if(this.Funcionario == null)
                {
                    this.Funcionario = new Funcionario();
                }
                this.Funcionario.Codigo = value;
            }
        }

        public Guid      Funcionario__Ide
        {
            get
            {
                if(this.Funcionario == null)
                {
                    this.Funcionario = new Funcionario();
                }
                return this.Funcionario.Ide;
            }

            set
            {
                if(this.Funcionario == null)
                {
                    this.Funcionario = new Funcionario();
                }
                this.Funcionario.Ide = value;
            }
        }

        public Funcionario Funcionario { get; set; }

        public string    Micro              { get; set; }
        public string    MAC                { get; set; }
        public DateTime  Data_Login         { get; set; }
        public int       Tipo               { get; set; }
        public int       Filial__Codigo     { get; set; }       

        #region Construtores
        public Usuarios_Ativos() 
        {
            // Each instance gets a fresh Guid at construction, unlike the entities that start at
            // Guid.Empty.
            Ide = Guid.NewGuid();
            Funcionario = new Funcionario();
            Micro      = string.Empty;
            MAC        = string.Empty;
            Data_Login = new DateTime(1900, 1, 1);
            Tipo       = 0;
            // Copies the current login's branch code once, so later changes to the login do not
            // reach this int.
            Filial__Codigo = Login.get.Filial.Codigo;
        }
        #endregion
    }
}
