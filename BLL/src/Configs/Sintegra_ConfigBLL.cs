/*
 * Checks, stores and loads the Sintegra settings of the logged-in branch: default path, operation
 * nature, default operation, UF and entry date filter. save runs isValid first, so invalid input
 * throws ExceptionFP before any row is written. It then stores each property as its own
 * Configuracao row. get lists the branch's rows for the screen and maps each key back onto a
 * Sintegra_Config, converting numeric values with toInt.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using static Entity.Movimento;
using Entity.Sintegra;
using System.Collections.Generic;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Configs
{
    public class Sintegra_ConfigBLL
    {
        public static void isValid(Sintegra_Config obj)
        {
            // Only interstate and foreign natures need a UF. The entry date filter must be
            // emission date, entry/exit date or competence.
            var ufValidar = new List<int>() { Sintegra.TIPO_NATUREZA_OPERACAO.INTERESTADUAL.toInt(), Sintegra.TIPO_NATUREZA_OPERACAO.EXTERIOR.toInt() };
            var filtrosDatasValidos = new List<int>() { FiltroDataSpedSintegra.DATA_EMISSAO.toInt(), FiltroDataSpedSintegra.DATA_ENTRADA_SAIDA.toInt(), FiltroDataSpedSintegra.COMPETENCIA.toInt() };

            // The checks run in order, and the first one that fails throws, so the user sees one
            // message at a time.
            if (obj.OperacaoPadrao.isZero())
                throw new ExceptionFP("Selecione a operação padrão nas configurações do Sintegra.");

            if (obj.NaturezaOperacao.isZero())
                throw new ExceptionFP("Necessário indicar a natureza das operação nas configurações do Sintegra.");

            // Example: with INTERESTADUAL and an empty Uf, the previous check throws. With Uf "S",
            // this check throws because the length is below 2. Any other nature skips both UF
            // checks.
            if (ufValidar.Contains(obj.NaturezaOperacao) && obj.Uf.isEmpty())
                throw new ExceptionFP("Necessário indicar a UF das movimentações de natureza interestadual.");

            if (ufValidar.Contains(obj.NaturezaOperacao) && obj.Uf.Length < 2)
                throw new ExceptionFP("UF inválida.");

            // This check always runs, whatever the nature, so a zero or unknown filter value is
            // rejected.
            if (!filtrosDatasValidos.Contains(obj.FiltroDataEntrada))
                throw new ExceptionFP("Filtro de data para as entradas inválido.");
        }

        public static void save(Sintegra_Config obj)
        {
            // Validation comes first because the saves below run separately without a transaction.
            // Once writing starts, earlier rows stay stored even if a later save fails.
            isValid(obj);
            Configuracao conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME <Sintegra_Config>(x => obj.CaminhoPadrao);
            conf.Valor = obj.CaminhoPadrao.ToString();
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME <Sintegra_Config>(x => obj.NaturezaOperacao);
            conf.Valor = obj.NaturezaOperacao.ToString();
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<Sintegra_Config>(x => obj.OperacaoPadrao);
            conf.Valor = obj.OperacaoPadrao.ToString();
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<Sintegra_Config>(x => obj.Uf);
            conf.Valor = obj.Uf.ToString();
            ConfiguracaoBLL.save(conf, true);

            conf = new Configuracao();
            conf.Filial = Login.get.Filial.Codigo;
            conf.Tela = obj.TELA;
            conf.Config = Util.Tool.GETNAME<Sintegra_Config>(x => obj.FiltroDataEntrada);
            conf.Valor = obj.FiltroDataEntrada.ToString();
            ConfiguracaoBLL.save(conf, true);            
        }

        public static Sintegra_Config get()
        {
            Sintegra_Config retorno = new Sintegra_Config();

            // Rows are read by the current branch code, the same branch save writes to.
            var itens = ConfiguracaoBLL.listByTelaFilialPadrao(Login.get.Filial.Codigo, retorno.TELA);

            // The ifs are independent and each key matches at most one property. A key with no row
            // keeps the Sintegra_Config default, and duplicate keys leave the last row's value.
            foreach (var item in itens)
            {
                if (item.Config.Equals(Util.Tool.GETNAME <Sintegra_Config>(x => retorno.CaminhoPadrao)))
                    retorno.CaminhoPadrao = item.Valor;
                if (item.Config.Equals(Util.Tool.GETNAME <Sintegra_Config>(x => retorno.NaturezaOperacao)))
                    retorno.NaturezaOperacao = item.Valor.toInt();
                if (item.Config.Equals(Util.Tool.GETNAME<Sintegra_Config>(x => retorno.OperacaoPadrao)))
                    retorno.OperacaoPadrao = item.Valor.toInt();
                if (item.Config.Equals(Util.Tool.GETNAME<Sintegra_Config>(x => retorno.Uf)))
                    retorno.Uf = item.Valor;
                if (item.Config.Equals(Util.Tool.GETNAME<Sintegra_Config>(x => retorno.FiltroDataEntrada)))
                    retorno.FiltroDataEntrada = item.Valor.toInt();                
            }

            return retorno;
        }
    }
}
