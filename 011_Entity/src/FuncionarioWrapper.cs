using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [System.Serializable]
    public class FuncionarioWrapper
    {
        /// <summary>
        /// The getter reads Funcionario without checking it, so it throws when Funcionario is null.
        /// Only the setter creates it.
        /// </summary>
        public Veiculo Veiculo
        {
            get
            {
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
