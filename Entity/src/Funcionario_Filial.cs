/*
 * Links an employee to a branch, with flags for report-only access and for whether the link is
 * active. Employee and branch are nested objects reached through flattened Ide and Codigo
 * accessors. The employee accessors create a missing Funcionario on both read and write.
 */
using System;
using Util;

namespace Entity
{
    [Serializable]
    public class Funcionario_Filial
    {
        public Guid Ide { get; set; }
        public int Filial__Codigo 
        { 
            // Only the setter creates a missing Filial; the getter needs Filial to be set.
            get { return Filial.Codigo; } 
            set 
            {
                if (Filial == null)
                    Filial = new Filial();
                Filial.Codigo = value;
            } 
        }
        public Filial Filial { get; set; }
        public bool Apenas_Relatorio { get; set; }
        public bool Ativo { get; set; }
        public DateTime Data_Alteracao { get; set; }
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

        public Funcionario_Filial()
        {
            Ide = Guid.Empty;
            // New links start with Ativo true and Apenas_Relatorio false. Status is 0, and
            // Data_Alteracao keeps DateTime.MinValue because it is not assigned.
            Apenas_Relatorio = false;
            Ativo = true;
            Filial = new Filial();
            Funcionario = new Funcionario();
            Status = 0;
        }
    }
}
