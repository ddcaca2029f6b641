/*
 * Keeps the last save path and the last operation of the SPED entry screen, per logged-in branch.
 * Each getter builds a SPED_Belvevik_Entrada_Config only for its TELA and the property key, then
 * reads through ConfiguracaoBLL.getValor. saveConfiguracoes stores both values as two Configuracao
 * rows for the current branch.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System;

namespace BLL.Configs
{
    public class SPED_Belvevik_Entrada_ConfigBLL
    {
        public static String getUltimoCaminho()
        {
            SPED_Belvevik_Entrada_Config config = new SPED_Belvevik_Entrada_Config();
            var value =  ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Util.Tool.GETNAME <SPED_Belvevik_Entrada_Config>(x => config.UltimoCaminhoSalvo), config.TELA);
            return value;                
        }

        public static String getUltimaOperacao()
        {
            SPED_Belvevik_Entrada_Config config = new SPED_Belvevik_Entrada_Config();
            return ConfiguracaoBLL.getValor(Login.get.Filial.Codigo, Util.Tool.GETNAME<SPED_Belvevik_Entrada_Config>(x => config.UltimaOperacao), config.TELA);            
        }
        
        public static void saveConfiguracoes(SPED_Belvevik_Entrada_Config obj)
        {
            Configuracao conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME <SPED_Belvevik_Entrada_Config>(x => obj.UltimoCaminhoSalvo);
            conf.Valor = obj.UltimoCaminhoSalvo;
            ConfiguracaoBLL.save(conf, true);                      

            // The second row is a new object, and the two saves are not wrapped in a transaction.
            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Belvevik_Entrada_Config>(x => obj.UltimaOperacao);
            conf.Valor = obj.UltimaOperacao;
            ConfiguracaoBLL.save(conf, true);
        }
    }
}
