/*
 * Loads and saves the client and supplier screen settings as one key/value Configuracao row per
 * setting, all under the object's TELA. save checks write permission, validates the two numeric
 * limits with isValid, writes 22 rows under the logged-in branch, and logs the write last. get
 * starts from a fresh CliForConfig and overwrites each property whose key appears among the
 * screen's stored rows. Both directions build keys with Tool.GETNAME on the same property
 * expressions, so a setting only round-trips while save and get use the same expression for it.
 */
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Configs
{
    public class CliForConfigBLL
    {
        /// <summary>
        /// Throws ExceptionFP with a user-facing message when the SPC validity is outside 0..9999
        /// or the salary percentage is negative, and returns normally otherwise. For example,
        /// ValidadeConsultaSpc 10000 fails the second check and -1 fails the first.
        /// PercentualSalario has no upper bound, so 250 passes.
        /// </summary>
        public static void isValid(CliForConfig obj)
        {
            try
            {
                if (obj.ValidadeConsultaSpc < 0) throw new ExceptionFP("Validade deve ser maior ou igual a zero");
                if (obj.ValidadeConsultaSpc > 9999) throw new ExceptionFP("Validade deve ser menor ou igual a 9999");
                if (obj.PercentualSalario < 0) throw new ExceptionFP("Percentual do salário deve ser maior ou igual a zero");

            }
            catch
            {
                // The bare throw rethrows the same ExceptionFP with its original stack, so callers
                // such as save see the validation message unchanged.
                throw;
            }
        }

        /// <summary>
        /// Builds the settings from stored rows. Properties with no matching row keep the values
        /// the CliForConfig constructor gives them, and rows whose key matches no property are
        /// ignored. The lookup passes only the screen's TELA.
        /// </summary>
        public static CliForConfig get()
        {
            CliForConfig db = new CliForConfig();

            List<Configuracao> Config = ConfiguracaoBLL.listByTela(db.TELA);

            foreach (Configuracao c in Config)
            {
                // The else-if chain stops at the first matching key, so each row sets at most one
                // property, and if two rows share a key the later one wins. Some flags convert
                // through the toBool extension and the others through bool.Parse. The two numbers
                // use int.Parse, and PadraoFisicaJuridica takes the raw text. bool.Parse accepts
                // the True or False text that save writes, ignoring case. It throws on any other
                // text and on null, and int.Parse throws on non-numeric text, which aborts the
                // whole load.
                if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioFantasia))) db.ObrigatorioFantasia = c.Valor.toBool();
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioEnderecoAndNumero))) db.ObrigatorioEnderecoAndNumero = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioBairro))) db.ObrigatorioBairro = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioCidade))) db.ObrigatorioCidade = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioUf))) db.ObrigatorioUf = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioCep))) db.ObrigatorioCep = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioCpfOrCnpj))) db.ObrigatorioCpfOrCnpj = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioInscricao))) db.ObrigatorioInscricao = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioTelefone))) db.ObrigatorioTelefone = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioEmail))) db.ObrigatorioEmail = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioNascimento))) db.ObrigatorioNascimento = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioCelular))) db.ObrigatorioCelular = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioDiaBase))) db.ObrigatorioDiaBase = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioLimiteCredito))) db.ObrigatorioLimiteCredito = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ObrigatorioInformacoesSpc))) db.ObrigatorioInformacoesSpc = bool.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((int i) => db.ValidadeConsultaSpc))) db.ValidadeConsultaSpc = int.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((int i) => db.PercentualSalario))) db.PercentualSalario = int.Parse(c.Valor);
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.HabilitarReceituario))) db.HabilitarReceituario = c.Valor.toBool();
                else if (c.Config.Equals(Tool.GETNAME((string i) => db.PadraoFisicaJuridica))) db.PadraoFisicaJuridica = c.Valor;
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.PermiteCnpjRepetido))) db.PermiteCnpjRepetido = c.Valor.toBool();
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.ReceituarioHabilitarPreenchimentoAutomatico))) db.ReceituarioHabilitarPreenchimentoAutomatico = c.Valor.toBool();
                else if (c.Config.Equals(Tool.GETNAME((bool i) => db.BloquearGeradorCodigo))) db.BloquearGeradorCodigo = c.Valor.toBool();
            }

            // Loaded values do not pass through isValid, so a stored ValidadeConsultaSpc above
            // 9999 is returned as is.
            return db;
        }
        /// <summary>
        /// The permission check and isValid both run before the first row is written. A caller
        /// without write permission, or an out-of-range value, raises an exception before this
        /// method writes anything.
        /// </summary>
        public static void save(CliForConfig obj)
        {
            CommonBLL.valPermissao(Tela.CliForConfig, Tipo.Gravar);

            isValid(obj);

            // Each setting gets a fresh Configuracao with the logged-in branch code, the screen's
            // TELA, the key GETNAME yields and the value as text. bool values become True or False
            // through ToString, the text bool.Parse reads back in get.
            Configuracao c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioFantasia);
            c.Valor = obj.ObrigatorioFantasia.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioEnderecoAndNumero);
            c.Valor = obj.ObrigatorioEnderecoAndNumero.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioBairro);
            c.Valor = obj.ObrigatorioBairro.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioCidade);
            c.Valor = obj.ObrigatorioCidade.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioUf);
            c.Valor = obj.ObrigatorioUf.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioCep);
            c.Valor = obj.ObrigatorioCep.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioCpfOrCnpj);
            c.Valor = obj.ObrigatorioCpfOrCnpj.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioInscricao);
            c.Valor = obj.ObrigatorioInscricao.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioTelefone);
            c.Valor = obj.ObrigatorioTelefone.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioEmail);
            c.Valor = obj.ObrigatorioEmail.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioNascimento);
            c.Valor = obj.ObrigatorioNascimento.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioCelular);
            c.Valor = obj.ObrigatorioCelular.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioDiaBase);
            c.Valor = obj.ObrigatorioDiaBase.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioLimiteCredito);
            c.Valor = obj.ObrigatorioLimiteCredito.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ObrigatorioInformacoesSpc);
            c.Valor = obj.ObrigatorioInformacoesSpc.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            // Numbers are stored with int.ToString, so 30 becomes the text 30, which int.Parse in
            // get turns back into 30.
            c.Config = Tool.GETNAME((int x) => obj.ValidadeConsultaSpc);
            c.Valor = obj.ValidadeConsultaSpc.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((int x) => obj.PercentualSalario);
            c.Valor = obj.PercentualSalario.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.HabilitarReceituario);
            c.Valor = obj.HabilitarReceituario.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            // The string setting is stored without a ToString call, and get copies the stored text
            // straight back.
            c.Config = Tool.GETNAME((string x) => obj.PadraoFisicaJuridica);
            c.Valor = obj.PadraoFisicaJuridica;
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.PermiteCnpjRepetido);
            c.Valor = obj.PermiteCnpjRepetido.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.ReceituarioHabilitarPreenchimentoAutomatico);
            c.Valor = obj.ReceituarioHabilitarPreenchimentoAutomatico.ToString();
            ConfiguracaoBLL.save(c, true);
            c = new Configuracao();
            c.Filial = Login.get.Filial.Codigo;
            c.Tela = obj.TELA;
            c.Config = Tool.GETNAME((bool x) => obj.BloquearGeradorCodigo);
            c.Valor = obj.BloquearGeradorCodigo.ToString();
            ConfiguracaoBLL.save(c, true);

            // The log entry is written only after all 22 saves have returned, and an exception
            // from any save skips it.
            LogBLL.save(Tipo.Gravar, "Gravou configurações da tela de clientes e fornecedores", Tela.CliForConfig);

        }
    }
}
