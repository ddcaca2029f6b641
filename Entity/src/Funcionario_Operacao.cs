/*
 * Links an employee to an operation, with a status. Both nested objects are reached through
 * flattened Codigo and Ide accessors. Each accessor creates the missing Operacao or Funcionario on
 * read as well as on write, so reading them can change the object.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Funcionario_Operacao
    {
        public Guid Ide { get; set; }
        public int Operacao__Codigo 
        { 
            get 
            { 
                // Reading on a null Operacao creates one and returns that new object's code.
                if (Operacao == null) 
                    Operacao = new Operacao();
                return Operacao.Codigo; 
            } 
            set 
            { 
                if (Operacao == null) 
                    Operacao = new Operacao();
                Operacao.Codigo = value;
            } 
        }
        public Operacao Operacao { get; set; }
        public int Status { get; set; }

        public Funcionario Funcionario { get; set; }
        public Guid Funcionario__Ide
        {
            get
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                return Funcionario.Ide;
            }
            set
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                Funcionario.Ide = value;
            }
        }
        public int Funcionario__Codigo
        {
            get
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                return Funcionario.Codigo;
            }
            set
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                Funcionario.Codigo = value;
            }
        }

        public Funcionario_Operacao()
        {
            Ide = Guid.Empty;
            Operacao = new Operacao();
            // Status starts at plain 0 here, not through Registro.Status.Ativo as other entities
            // do.
            Status = 0;
            Funcionario = new Funcionario();
        }
    }
}
