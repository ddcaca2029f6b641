using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [System.Serializable]
    public class FuncionarioWrapper
    {
        /// <summary>
        /// The getter and the setter both create Funcionario when it is null.
        /// The getter also creates the Veiculo when it is null.
        /// </summary>
        public Veiculo Veiculo
        {
            get
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                if (Funcionario.Veiculo == null)
                    Funcionario.Veiculo = new Veiculo();
                return Funcionario.Veiculo;
            }
            set
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                Funcionario.Veiculo = value;
            }
        }
        
        public Funcionario Funcionario { get; set; }
    }
}
