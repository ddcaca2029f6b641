/*
 * Maps DesagregacaoConfig, three int operation settings plus a Cliente and a Fornecedor Guid, to
 * one Configuracao row per property and back. save writes each row under the config's TELA and the
 * Filial code from Entity.Login.get, keyed by Util.Tool.GETNAME of the property expression. get
 * matches rows against the same keys and turns the text back into values with int.Parse or
 * Guid.Parse.
 */
using System;

namespace BLL.Configs
{
    public class DesagregacaoConfigBLL
    {
        public static Entity.Configs.DesagregacaoConfig get()
        {
            var obj = new Entity.Configs.DesagregacaoConfig();
            // Rows are selected through listByTela, and this call takes no Filial argument.
            var lstConfig = ConfiguracaoBLL.listByTela(obj.TELA);
            foreach (var c in lstConfig)
            {
                // int.Parse and Guid.Parse throw on a malformed or null Valor, which aborts the
                // whole load. For example, OperacaoPadraoPerdas saved as 12 is stored as "12" and
                // parsed back to 12. Unmatched rows are skipped, and a later row with the same key
                // overwrites an earlier one.
                if (c.Config.Equals(Util.Tool.GETNAME<int>(i => obj.OperacaoPadraoDesagregacao))) obj.OperacaoPadraoDesagregacao = int.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<int>(i => obj.OperacaoPadraoProdutoFinal))) obj.OperacaoPadraoProdutoFinal = int.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<int>(i => obj.OperacaoPadraoPerdas))) obj.OperacaoPadraoPerdas = int.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(i => obj.Cliente))) obj.Cliente = Guid.Parse(c.Valor);
                else if (c.Config.Equals(Util.Tool.GETNAME<Guid>(i => obj.Fornecedor))) obj.Fornecedor = Guid.Parse(c.Valor);
            }
            return obj;
        }

        /// <summary>
        /// Each of the five rows is written by its own ConfiguracaoBLL.save call, and this method
        /// opens no transaction.
        /// </summary>
        public static void save(Entity.Configs.DesagregacaoConfig obj)
        {
            var c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoPadraoDesagregacao);
            c.Valor = obj.OperacaoPadraoDesagregacao.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoPadraoProdutoFinal);
            c.Valor = obj.OperacaoPadraoProdutoFinal.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoPadraoPerdas);
            c.Valor = obj.OperacaoPadraoPerdas.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Cliente);
            c.Valor = obj.Cliente.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<Guid>(x => obj.Fornecedor);
            c.Valor = obj.Fornecedor.ToString();
            ConfiguracaoBLL.save(c, true);
        }
    }
}
