/*
 * Stores and loads the four int operation settings of AcertoEmprestimoConfig as Configuracao rows
 * through ConfiguracaoBLL, one row per property, tagged with the config's TELA and the Filial code
 * from Entity.Login.get. save writes each int as text under the key Util.Tool.GETNAME builds from
 * the property expression. get reads the rows for that Filial and TELA and matches them against
 * the same keys, so a key changed on one side must change on the other.
 */
using System;
using Util.Extensions;

namespace BLL.Configs
{
    public class AcertoEmprestimoConfigBLL
    {
        /// <summary>
        /// Each property goes through its own ConfiguracaoBLL.save call with a fresh Configuracao,
        /// and no transaction is opened here, so this method does not undo earlier calls if a later
        /// one throws.
        /// </summary>
        public static void save(Entity.Configs.AcertoEmprestimoConfig obj)
        {
            var c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoEntradaCompra);
            c.Valor = obj.OperacaoEntradaCompra.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoEntradaDevolucao);
            c.Valor = obj.OperacaoEntradaDevolucao.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoSaidaVenda);
            c.Valor = obj.OperacaoSaidaVenda.ToString();
            ConfiguracaoBLL.save(c, true);

            c = new Entity.Configuracao();
            c.Filial = Entity.Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Util.Tool.GETNAME<int>(x => obj.OperacaoSaidaDevolucao);
            c.Valor = obj.OperacaoSaidaDevolucao.ToString();
            ConfiguracaoBLL.save(c, true);
        }
        public static Entity.Configs.AcertoEmprestimoConfig get()
        {
            var obj = new Entity.Configs.AcertoEmprestimoConfig();
            var lstConfig = ConfiguracaoBLL.listByTelaFilialPadrao(Entity.Login.get.Filial.Codigo, obj.TELA);
            // The checks are separate ifs rather than else-if, so each row is tested against all
            // four keys. Rows matching no key are ignored, properties with no row keep the value
            // the new object was created with, and for a repeated key the last row read wins.
            foreach (var c in lstConfig)
            {
                if (c.Config.Equals(Util.Tool.GETNAME<int>(x => obj.OperacaoEntradaCompra))) obj.OperacaoEntradaCompra = c.Valor.toInt();
                if (c.Config.Equals(Util.Tool.GETNAME<int>(x => obj.OperacaoEntradaDevolucao))) obj.OperacaoEntradaDevolucao = c.Valor.toInt();
                if (c.Config.Equals(Util.Tool.GETNAME<int>(x => obj.OperacaoSaidaVenda))) obj.OperacaoSaidaVenda = c.Valor.toInt();
                if (c.Config.Equals(Util.Tool.GETNAME<int>(x => obj.OperacaoSaidaDevolucao))) obj.OperacaoSaidaDevolucao = c.Valor.toInt();
            }
            return obj;
        }
    }
}
