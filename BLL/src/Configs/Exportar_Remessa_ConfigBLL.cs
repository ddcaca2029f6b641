/*
 * Keeps the last save path and the last wallet used by the remittance export screen, per logged-in
 * branch. Each getter makes an Exportar_Remessa_Config only to get its TELA and the property key,
 * then reads the value through ConfiguracaoBLL.getValor. saveConfiguracoes writes both as separate
 * Configuracao rows for the current branch.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System;

namespace BLL.Configs
{
    public class Exportar_Remessa_ConfigBLL
    {
        public static String getUltimoCaminho()
        {
            Exportar_Remessa_Config config = new Exportar_Remessa_Config();
            var value = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Util.Tool.GETNAME <Exportar_Remessa_Config>(i => config.UltimoCaminhoSalvo), config.TELA);
            return value;
        }

        public static String getUltimaCarteira()
        {
            Exportar_Remessa_Config config = new Exportar_Remessa_Config();
            var value = ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Util.Tool.GETNAME<Exportar_Remessa_Config>(i => config.UltimaCarteiraUsada), config.TELA);
            return value;
        }        

        public static void saveConfiguracoes(Exportar_Remessa_Config obj)
        {
            Configuracao conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<Exportar_Remessa_Config>(i => obj.UltimoCaminhoSalvo);
            conf.Valor = obj.UltimoCaminhoSalvo;
            ConfiguracaoBLL.save(conf, true);

            // There is no transaction around the two saves, so a failure here leaves the path row
            // already written.
            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<Exportar_Remessa_Config>(i => obj.UltimaCarteiraUsada);
            conf.Valor = obj.UltimaCarteiraUsada;
            ConfiguracaoBLL.save(conf, true);
        }
    }
}
