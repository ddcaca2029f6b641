/*
 * Menu option codes grouped as nested enums with explicit values. MENU_OPCOES_ITEM counts from 1
 * and the other enums from 0, so toInt returns these numbers directly.
 */
namespace ApiDroid.Util
{
    public class Enumerator
    {
        public enum MENU_OPCOES_ITEM
        {
            CANCELAR_ITEM = 1,
            EditarCombinados = 2,
            ComplementoItem = 3
        };

        public enum MENU_OPCOES_ADICIONAL
        {
            CANCELAR_ITEM = 0
        };

        public enum MENU_CONFIG
        {
            CONFIG_DB = 0,
            MANUTENCAO = 1
        }
    }
}
