/*
 * Reads and stores the conference screen's single QtdeManualEntrada flag as a Configuracao row
 * keyed by screen and property name. get turns the stored text back into a bool. saveTransaction
 * writes the flag for the logged-in branch inside a DbHelper transaction and rolls back and
 * rethrows on any exception.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System.Linq;
using Util;
using Util.Extensions;

namespace BLL.Configs
{
    public class ConferenciaConfigBLL
    {
        public static ConferenciaConfig get()
        {
            ConferenciaConfig retorno = new ConferenciaConfig();
            var itens = ConfiguracaoBLL.listByTela(retorno.TELA);
            // When no row has the key, a fresh Configuracao takes its place, so its Valor is
            // converted instead of the null from FirstOrDefault being dereferenced.
            retorno.QtdeManualEntrada = (itens.FirstOrDefault(i => i.Config.Equals(Tool.GETNAME <ConferenciaConfig>(j => retorno.QtdeManualEntrada))) ?? new Configuracao()).Valor.toBool();
            return retorno;
        }

        public static void saveTransaction(ConferenciaConfig obj)
        {            
            try
            {
                DbHelper.get.BeginTransaction();

                Configuracao conf = new Configuracao();
                conf.Filial = Login.get.Filial.Codigo;
                conf.Tela = obj.TELA;
                conf.Config = Util.Tool.GETNAME<ConferenciaConfig>(x => obj.QtdeManualEntrada);
                conf.Valor = obj.QtdeManualEntrada.ToString();
                ConfiguracaoBLL.save(conf, true);
                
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
