/*
 * Response listing FuncionarioDroid records; Funcionarios starts as an empty list, so an unfilled
 * response reads as zero entries.
 */
using EntityDroid;
using System.Collections.Generic;

namespace ApiDroid.Responses
{
    [System.Serializable()]
    public class FuncionarioResponseDroid : BaseResponseDroid
    {
        public List<FuncionarioDroid> Funcionarios { get; set; }

        public FuncionarioResponseDroid()
        {
            Funcionarios = new List<FuncionarioDroid>();
        }
    }
}
