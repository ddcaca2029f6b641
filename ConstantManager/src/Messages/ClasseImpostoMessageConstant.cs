/*
 * Holds progress texts and a confirmation question for cloning a tax class and its operations; the
 * operation line and the question are the only ones without "...".
 */
namespace ConstantManager.Messages
{
    public class ClasseImpostoMessageConstant
    {
        public const string ClonandoClasseImposto = "Clonando classe de imposto...";
        public const string ClonandoOperacao = "Clonando operação";
        public const string FinalizandoClasseImposto = "Finalizando clone da classe de imposto...";
        public const string TemCertezaClonarClasseImposto = "Tem certeza que deseja clonar a classe de imposto?";
    }
}
