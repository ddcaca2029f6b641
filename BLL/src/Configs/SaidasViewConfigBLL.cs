/*
 * Reads and saves the outgoing-view flag ExibirSituacaoENumeroOS. get converts the stored text
 * with toBool. saveTransaction checks write permission first, then stores the value and a log
 * entry in one DbHelper transaction, rolling back and rethrowing on failure.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System.Linq;
using Util;
using Util.Extensions;

namespace BLL.Configs
{
    public class SaidasViewConfigBLL
    {
        public static SaidasViewConfig get()
        {
            SaidasViewConfig retorno = new SaidasViewConfig();
            var itens = ConfiguracaoBLL.listByTela(retorno.TELA);
            // With no matching row, a new Configuracao stands in so toBool runs on its Valor
            // instead of on null.
            retorno.ExibirSituacaoENumeroOS = (itens.Where(i => i.Config.Equals(Tool.GETNAME <SaidasViewConfig>(j => retorno.ExibirSituacaoENumeroOS))).FirstOrDefault() ?? new Configuracao()).Valor.toBool();
            return retorno;
        }

        public static void saveTransaction(SaidasViewConfig obj)
        {
            // This runs before BeginTransaction, so a permission failure opens no transaction.
            CommonBLL.valPermissao(Tela.SaidasViewConfig, Tipo.Gravar);

            try
            {
                DbHelper.get.BeginTransaction();

                Configuracao conf = new Configuracao();
                conf.Filial = Login.get.Filial.Codigo;
                conf.Tela = obj.TELA;
                conf.Config = Util.Tool.GETNAME<SaidasViewConfig>(x => obj.ExibirSituacaoENumeroOS);
                conf.Valor = obj.ExibirSituacaoENumeroOS.ToString();
                ConfiguracaoBLL.save(conf, true);

                // The log is written before Commit and inside the try, so an exception while
                // logging also rolls back the stored setting.
                LogBLL.save(Tipo.Gravar, Tela.SaidasViewConfig.logGravou("SaidasViewConfig"), Tela.SaidasViewConfig);

                DbHelper.get.Commit();
            }
            catch (System.Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
    }
}
