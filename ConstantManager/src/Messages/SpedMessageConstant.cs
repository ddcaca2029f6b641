/*
 * Holds the confirmation question shown before irreversibly clearing the SPED field settings.
 */
namespace ConstantManager.Messages
{
    public class SpedMessageConstant
    {
        public const string ClearAndApplyConfig = "Apagar as configurações de campo do SPED é um processo irreversível, tem certeza que deseja prosseguir?";
        
    }
}
