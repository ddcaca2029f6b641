using System;

namespace Entity
{
    /// <summary>
    /// A bank wallet with its bank account, as Conta_Corrente_CarteiraRepository.list projects it.
    /// </summary>
    [Serializable]
    public class CarteiraWrapper
    {
        public ContaBancaria Conta_Corrente { get; set; }
        public ContaBancariaCarteira Conta_Corrente_Carteira { get; set; }
    }
}
