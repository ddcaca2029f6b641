/*
 * Saves and loads the SPED export settings as one text row per property, scoped to the logged-in
 * branch through ConfiguracaoBLL. save validates the two date filters and then writes each
 * property under a key built by GETNAME from a lambda over that property. get lists the rows for
 * the branch and the TELA constant and matches each key through the same GETNAME calls, parsing
 * integer settings back with toInt. Both methods read Login.get.Filial on every call, so a login
 * with a branch must exist before either runs.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using static Entity.Movimento;
using System;
using System.Collections.Generic;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Configs
{
    /// <summary>
    /// Has no instance state: every member is static, and the branch code is fetched again from
    /// Login.get for each row written or read.
    /// </summary>
    public class SPED_ConfigBLL
    {
        /// <summary>
        /// get reads with this constant while save writes with obj.TELA, so both must hold the same
        /// value or saved rows are never found.
        /// </summary>
        public static string TELA = "SPED_CONFIG";

        /// <summary>
        /// Both entry and exit date filters must be emission, entry/exit or competence date; zero
        /// fails.
        /// </summary>
        public static void isValid(SPED_Config obj)
        {
            // The enum members are turned into ints because FiltroDataEntrada and FiltroDataSaida
            // are compared as int values, and the list is rebuilt on every call.
            var filtrosDatasValidos = new List<int>() { FiltroDataSpedSintegra.DATA_EMISSAO.toInt(), FiltroDataSpedSintegra.DATA_ENTRADA_SAIDA.toInt(), FiltroDataSpedSintegra.COMPETENCIA.toInt() };

            // The entry filter is checked before the exit filter, so when both are invalid the
            // user only sees the entry message.
            if (!filtrosDatasValidos.Contains(obj.FiltroDataEntrada))
                throw new ExceptionFP("Filtro de data para as entradas inválido.");

            // The exit filter is accepted from the same three values as the entry filter; the two
            // are checked independently and may differ.
            if (!filtrosDatasValidos.Contains(obj.FiltroDataSaida))
                throw new ExceptionFP("Filtro de data para as saídas inválido.");
        }

        /// <summary>
        /// Validates, then writes eleven rows one by one with no transaction; a failure partway
        /// leaves a mix of old and new values.
        /// </summary>
        public static void save(SPED_Config obj)
        {
            // Validation runs before the first write, so an invalid filter throws while every
            // stored row is still unchanged.
            isValid(obj);
            // Each block builds a fresh Configuracao, so no field from the previous row carries
            // over into the next one.
            Configuracao conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            // get builds its match key from the same lambda, so a row saved here is found again
            // only while both methods pass the same property to GETNAME.
            conf.Config = Util.Tool.GETNAME <SPED_Config>(x => obj.CaminhoPadrao);
            conf.Valor = obj.CaminhoPadrao.ToString();
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.OperacaoPadrao);
            // Integer settings are stored as their decimal text and turned back into numbers by
            // toInt in get.
            conf.Valor = obj.OperacaoPadrao.ToString();
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.ClassificacaoContribuinteIpi);
            conf.Valor = obj.ClassificacaoContribuinteIpi.ToString();
            ConfiguracaoBLL.save(conf, true);            

            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            // The entry filter saved here has already passed isValid, so a stored value is always
            // one of the three accepted filters.
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.FiltroDataEntrada);
            conf.Valor = obj.FiltroDataEntrada.ToString();
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.FiltroDataSaida);
            conf.Valor = obj.FiltroDataSaida.ToString();
            ConfiguracaoBLL.save(conf, true);

            //CFOP
            conf = new Configuracao();
            // The CFOP and CST settings are stored as text and read back without conversion.
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.ConfiguracaoDeCfop);
            conf.Valor = obj.ConfiguracaoDeCfop.ToString();
            ConfiguracaoBLL.save(conf, true);

            //ICMS-CST
            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.ConfiguracaoDeIcmsCst);
            conf.Valor = obj.ConfiguracaoDeIcmsCst.ToString();
            ConfiguracaoBLL.save(conf, true);

            //PIS-CST
            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.ConfiguracaoDePisCst);
            conf.Valor = obj.ConfiguracaoDePisCst.ToString();
            ConfiguracaoBLL.save(conf, true);

            //COFINS-CST
            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.ConfiguracaoDeCofinsCst);
            conf.Valor = obj.ConfiguracaoDeCofinsCst.ToString();
            ConfiguracaoBLL.save(conf, true);

            //IPI-CST
            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<SPED_Config>(x => obj.ConfiguracaoDeIpiCst);
            conf.Valor = obj.ConfiguracaoDeIpiCst.ToString();
            ConfiguracaoBLL.save(conf, true);

            //ISS-CST
            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME <SPED_Config>(x => obj.ConfiguracaoDeIssCst);
            conf.Valor = obj.ConfiguracaoDeIssCst.ToString();
            ConfiguracaoBLL.save(conf, true);
        }

        /// <summary>
        /// Builds a new SPED_Config and queries the rows again on every call, with no cache in
        /// between.
        /// </summary>
        public static SPED_Config get()
        {
            SPED_Config retorno = new SPED_Config();

            // Reads the current branch's rows with the class constant TELA, not an instance's.
            var itens = ConfiguracaoBLL.listByTelaFilialPadrao(Login.get.Filial.Codigo, TELA);

            // Unmatched keys are skipped; properties with no row keep their constructor defaults.
            foreach (var item in itens)
            {
                // Because this is an else-if chain, a row is assigned to at most one property, and
                // its key is tested in this order until the first match, computing one GETNAME key
                // per test.
                if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.CaminhoPadrao)))
                    retorno.CaminhoPadrao = item.Valor;
                else if (item.Config.Equals(Util.Tool.GETNAME <SPED_Config>(x => retorno.OperacaoPadrao)))
                    retorno.OperacaoPadrao = item.Valor.toInt();
                else if (item.Config.Equals(Util.Tool.GETNAME <SPED_Config>(x => retorno.ClassificacaoContribuinteIpi)))
                    retorno.ClassificacaoContribuinteIpi = item.Valor.toInt();
                else if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.FiltroDataEntrada)))
                    retorno.FiltroDataEntrada = item.Valor.toInt();
                else if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.FiltroDataSaida)))
                    retorno.FiltroDataSaida = item.Valor.toInt();
                else if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.ConfiguracaoDeCfop)))
                    retorno.ConfiguracaoDeCfop = item.Valor;
                else if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.ConfiguracaoDeIcmsCst)))
                    retorno.ConfiguracaoDeIcmsCst = item.Valor;
                else if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.ConfiguracaoDePisCst)))
                    retorno.ConfiguracaoDePisCst = item.Valor;
                else if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.ConfiguracaoDeCofinsCst)))
                    retorno.ConfiguracaoDeCofinsCst = item.Valor;
                else if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.ConfiguracaoDeIpiCst)))
                    retorno.ConfiguracaoDeIpiCst = item.Valor;
                else if (item.Config.Equals(Util.Tool.GETNAME<SPED_Config>(x => retorno.ConfiguracaoDeIssCst)))
                    retorno.ConfiguracaoDeIssCst = item.Valor;
            }

            // The result is never null: when the branch has no rows at all, a config holding only
            // its constructor defaults is returned.
            return retorno;
        }
    }
}
