/*
 * Stores and loads the Assunto and Mensagem text of Enviar_EmailOrcamento_Config as two
 * Configuracao rows under the config's TELA. Rows are matched by the key Util.Tool.GETNAME
 * produces for each property.
 */
namespace BLL.Configs
{
    public class Enviar_EmailOrcamento_ConfigBLL
    {
        public static Entity.Configs.Enviar_EmailOrcamento_Config get()
        {
            var obj = new Entity.Configs.Enviar_EmailOrcamento_Config();
            var lstConfig = ConfiguracaoBLL.listByTela(obj.TELA);
            foreach (var c in lstConfig)
            {
                // Values are copied as raw text, and a setting with no row keeps the value of the
                // new object.
                if (c.Config.Equals(Util.Tool.GETNAME<string>(x => obj.Assunto))) obj.Assunto = c.Valor;
                else if (c.Config.Equals(Util.Tool.GETNAME<string>(x => obj.Mensagem))) obj.Mensagem = c.Valor;
            }
            return obj;
        }

        /// <summary>
        /// Assunto and Mensagem must not be null, since ToString is called on each before saving.
        /// </summary>
        public static void save(Entity.Configs.Enviar_EmailOrcamento_Config obj)
        {
            var c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<string>(x => obj.Assunto);
            c.Valor = obj.Assunto.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<string>(x => obj.Mensagem);
            c.Valor = obj.Mensagem.ToString();
            ConfiguracaoBLL.save(c, true);
        }
    }
}
