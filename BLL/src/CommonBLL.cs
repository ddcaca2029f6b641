/*
 * Gathers static helpers that the screens and the business layer share: permission checks, reading
 * an executable's version, formatting search terms, decimals and dates, file dialogs, command-line
 * handling and starting companion programs. All the permission checks follow one path. An inactive
 * employee is refused or rejected, and a superuser group is let through. Otherwise a Permissao key
 * is built from the group Ide and the screen Codigo, loaded through PermissaoBLL.get, and one of
 * its four flags is read according to Tipo. The checks differ in whether a refusal throws an
 * ExceptionFP or returns false, whether the flag is inverted, and whether they read the session
 * user from Login.get or a given Funcionario. openProgramExterno can start another executable with
 * a "-l filial|funcionario" argument, which handleArguments splits and passes to
 * startLoginOnExternalApp.
 */
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Enumerators;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Holds no fields; every member is static, and the permission checks that take no Funcionario
    /// depend on Login.get already holding a user.
    /// </summary>
    public class CommonBLL
    {
        #region Métodos - Permissões

        /// <summary>
        /// Valida se o user possui acesso ao que foi informado, com base no Código da Tela e no tipo, sendo eles: Acess, Write, Delete, Allow
        /// </summary>
        /// <param name="tela">Tela a ser validada</param>
        /// <param name="type">Tipo da tela a ser validada</param>
        /// <returns>Retorna true</returns>
        public static bool valPermissao(Tela tela, Tipo type)
        {
            // The inactive test runs before the superuser test, so even a superuser is refused
            // once inactive.
            if (Login.get.User.Inativo)
                throw new ExceptionFP("Funcionário informado está inativo");

            if (Login.get.User.Permissao_Grupo.Superusuario)
                return true;
            else
            {
                // The lookup key is the group Ide plus the screen Codigo; the group comes from
                // copyUser, while the inactive and superuser tests read User.
                Permissao permissao = new Permissao();
                permissao.Grupo__Ide = Login.get.copyUser.Permissao_Grupo.Ide;
                permissao.Permissao_Id = tela.Codigo;

                permissao = PermissaoBLL.get(permissao);
                // Each Tipo maps to one flag: a set flag returns true and a clear one throws with
                // the message for that kind, so callers never see false for the four listed kinds.
                switch (type)
                {
                    case Tipo.Acessar:
                        if (permissao.checkAccess)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotAccess);

                    case Tipo.Gravar:
                        if (permissao.checkWrite)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotGravar);

                    case Tipo.Apagar:
                        if (permissao.checkDelete)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotApagar);

                    case Tipo.Permitir:
                        if (permissao.checkAllow)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotPermitir);

                    default:
                        break;
                }
                // Reached only for a Tipo outside the four cases.
                return false;
            }
        }

        /// <summary>
        /// The kind a check without one asks for: the first kind the screen shows (Acessar, Gravar,
        /// Apagar, Permitir), so a report checks its access and a "Não permite" switch its allow flag.
        /// </summary>
        private static Tipo tipoDaTela(Tela tela) =>
            tela.MostrarAcessar ? Tipo.Acessar : tela.MostrarGravar ? Tipo.Gravar : tela.MostrarApagar ? Tipo.Apagar : Tipo.Permitir;

        /// <summary>
        /// Each one-argument overload picks the kind with tipoDaTela and delegates, so it throws or
        /// returns a bool exactly as the two-argument form it calls. For example, a screen showing
        /// only Permitir gets its allow flag checked.
        /// </summary>
        public static bool valPermissao(Tela tela) => valPermissao(tela, tipoDaTela(tela));
        public static bool valPermissaoBool(Tela tela) => valPermissaoBool(tela, tipoDaTela(tela));
        public static bool valPermissaoNegativa(Tela tela) => valPermissaoNegativa(tela, tipoDaTela(tela));
        public static bool valPermissaoNegativaBoolean(Tela tela) => valPermissaoNegativaBoolean(tela, tipoDaTela(tela));
        public static bool valPermissaoObrigatoriedadeBool(Tela tela) => valPermissaoObrigatoriedadeBool(tela, tipoDaTela(tela));

        /// <summary>
        /// Same lookup as valPermissao but without exceptions: inactive gives false, superuser
        /// gives true, and anyone else gets the chosen flag itself.
        /// </summary>
        public static bool valPermissaoBool(Tela tela, Tipo type)
        {
            if (Login.get.User.Inativo)
                return false;

            if (Login.get.User.Permissao_Grupo.Superusuario)
                return true;
            else
            {
                Permissao permissao = new Permissao();
                permissao.Grupo__Ide = Login.get.copyUser.Permissao_Grupo.Ide;
                permissao.Permissao_Id = tela.Codigo;

                permissao = PermissaoBLL.get(permissao);
                switch (type)
                {
                    case Tipo.Acessar:
                        return permissao.checkAccess;

                    case Tipo.Gravar:
                        return permissao.checkWrite;

                    case Tipo.Apagar:
                        return permissao.checkDelete;

                    case Tipo.Permitir:
                        return permissao.checkAllow;

                    default:
                        break;
                }
                // An unlisted Tipo yields true here, while the throwing overload above yields
                // false.
                return true;
            }
        }

        /// <summary>
        /// Checks a given employee instead of the session user, with the same throwing behaviour as
        /// valPermissao(tela, type); the group Ide comes from func, so any employee's rights can be
        /// tested.
        /// </summary>
        public static bool valPermissaoFrase(Tela tela, Tipo type, Funcionario func)
        {
            if (func.Inativo)
                throw new ExceptionFP("Funcionário informado está inativo");

            if (func.Permissao_Grupo.Superusuario)
                return true;
            else
            {
                Permissao permissao = new Permissao();
                permissao.Grupo__Ide = func.Permissao_Grupo.Ide;
                permissao.Permissao_Id = tela.Codigo;

                permissao = PermissaoBLL.get(permissao);
                switch (type)
                {
                    case Tipo.Acessar:
                        if (permissao.checkAccess)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotAccess);

                    case Tipo.Gravar:
                        if (permissao.checkWrite)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotGravar);

                    case Tipo.Apagar:
                        if (permissao.checkDelete)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotApagar);

                    case Tipo.Permitir:
                        if (permissao.checkAllow)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotPermitir);

                    default:
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Inverted boolean check: true when the chosen flag is clear and false when it is set,
        /// using the session's copyUser when no employee is given. Inactive still gives false and
        /// superuser still gives true, so for those two the result is not inverted.
        /// </summary>
        public static bool valPermissaoNegativaBoolean(Tela tela, Tipo type, Funcionario funcionario = null)
        {
            if (funcionario is null)
                funcionario = Login.get.copyUser;

            if (funcionario.Inativo)
                return false;

            if (funcionario.Permissao_Grupo.Superusuario)
                return true;
            else
            {
                Permissao permissao = new Permissao();
                permissao.Grupo__Ide = funcionario.Permissao_Grupo.Ide;
                permissao.Permissao_Id = tela.Codigo;

                permissao = PermissaoBLL.get(permissao);
                switch (type)
                {
                    case Tipo.Acessar:
                        return !permissao.checkAccess;

                    case Tipo.Gravar:
                        return !permissao.checkWrite;

                    case Tipo.Apagar:
                        return !permissao.checkDelete;

                    case Tipo.Permitir:
                        return !permissao.checkAllow;

                    default:
                        break;
                }
                return true;
            }
        }

        /// <summary>
        /// Throwing counterpart of valPermissaoNegativaBoolean for the session user: a clear flag
        /// returns true, a set flag throws the message for that kind, an inactive user throws and a
        /// superuser returns true.
        /// </summary>
        public static bool valPermissaoNegativa(Tela tela, Tipo type)
        {
            if (Login.get.User.Inativo)
                throw new ExceptionFP("Funcionário informado está inativo");

            if (Login.get.User.Permissao_Grupo.Superusuario)
                return true;
            else
            {
                Permissao permissao = new Permissao();
                permissao.Grupo__Ide = Login.get.copyUser.Permissao_Grupo.Ide;
                permissao.Permissao_Id = tela.Codigo;

                permissao = PermissaoBLL.get(permissao);
                switch (type)
                {
                    case Tipo.Acessar:
                        if (!permissao.checkAccess)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotAccess);

                    case Tipo.Gravar:
                        if (!permissao.checkWrite)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotGravar);

                    case Tipo.Apagar:
                        if (!permissao.checkDelete)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotApagar);

                    case Tipo.Permitir:
                        if (!permissao.checkAllow)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotPermitir);

                    default:
                        break;
                }
                return true;
            }
        }

        /// <summary>
        /// Boolean check for a given employee; inactive gives false, and an unlisted Tipo also
        /// gives false here, whereas valPermissaoBool gives true for it.
        /// </summary>
        public static bool valPermissao(Tela tela, Tipo type, Funcionario func)
        {
            if (func.Inativo)
                return false;

            if (func.Permissao_Grupo.Superusuario)
                return true;
            else
            {
                Permissao permissao = new Permissao();
                permissao.Grupo__Ide = func.Permissao_Grupo.Ide;
                permissao.Permissao_Id = tela.Codigo;

                permissao = PermissaoBLL.get(permissao);
                switch (type)
                {
                    case Tipo.Acessar:
                        return permissao.checkAccess;

                    case Tipo.Gravar:
                        return permissao.checkWrite;

                    case Tipo.Apagar:
                        return permissao.checkDelete;

                    case Tipo.Permitir:
                        return permissao.checkAllow;

                    default:
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Applies the same inverted, throwing rule as valPermissaoNegativa(tela, type), but to
        /// func and its group.
        /// </summary>
        public static bool valPermissaoNegativa(Tela tela, Tipo type, Funcionario func)
        {
            if (func.Inativo)
                throw new ExceptionFP("Funcionário informado está inativo");

            if (func.Permissao_Grupo.Superusuario)
                return true;
            else
            {
                Permissao permissao = new Permissao();
                permissao.Grupo__Ide = func.Permissao_Grupo.Ide;
                permissao.Permissao_Id = tela.Codigo;

                permissao = PermissaoBLL.get(permissao);
                switch (type)
                {
                    case Tipo.Acessar:
                        if (!permissao.checkAccess)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotAccess);

                    case Tipo.Gravar:
                        if (!permissao.checkWrite)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotGravar);

                    case Tipo.Apagar:
                        if (!permissao.checkDelete)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotApagar);

                    case Tipo.Permitir:
                        if (!permissao.checkAllow)
                            return true;
                        throw new ExceptionFP(FrasesValidacoes.CannotPermitir);

                    default:
                        break;
                }
                return true;
            }
        }

        /// <summary>
        /// Valida a permissão do funcionário para determinada tela,
        /// se o funcionário for superUsuário retorna falso, para as validações que retornam bool serem opostas na tela.
        /// </summary>
        /// <param name="tela">tela a ser validada</param>
        /// <param name="type">tipo de operação na tela</param>
        /// <param name="funcionario">funcionário a ser validado, caso null pega o funcionário logado</param>
        /// <returns></returns>
        public static bool valPermissaoObrigatoriedadeBool(Tela tela, Tipo type, Funcionario funcionario = null)
        {
            // Falls back to Login.get.User, whereas valPermissaoNegativaBoolean falls back to
            // copyUser.
            if (funcionario is null)
                funcionario = Login.get.User;

            // The edge results are the reverse of valPermissaoBool: inactive returns true and
            // superuser returns false, while other groups get the flag unchanged, so a set
            // checkWrite gives true.
            if (funcionario.Inativo)
                return true;

            if (funcionario.Permissao_Grupo.Superusuario)
                return false;

            Permissao permissao = new Permissao();
            permissao.Grupo__Ide = funcionario.Permissao_Grupo.Ide;
            permissao.Permissao_Id = tela.Codigo;

            permissao = PermissaoBLL.get(permissao);
            switch (type)
            {
                case Tipo.Acessar:
                    return permissao.checkAccess;

                case Tipo.Gravar:
                    return permissao.checkWrite;

                case Tipo.Apagar:
                    return permissao.checkDelete;

                case Tipo.Permitir:
                    return permissao.checkAllow;

                default:
                    break;
            }
            // An unlisted Tipo returns true.
            return true;
        }
        #endregion

        private static string getVersionInFile(string caminho)
        {
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(caminho);
            var versao = fvi.FileMajorPart.ToString() + '.' + fvi.FileMinorPart.ToString() + '.' + fvi.FileBuildPart.ToString();
            return versao;
        }

        public static string getMibeVioVersionToDroid()
        {
            // Looks first one folder above the base directory; Path.GetFullPath resolves the ".."
            // so the existence test sees a plain path.
            string caminho = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + @"\..\" + @"MibeVio.exe");
            if (File.Exists(caminho))
            {
                var versao = getVersionInFile(caminho);
                return versao;
            }
            else
            {
                // Second location, the bin subfolder, tried only when the first file is absent; if
                // neither exists the caller gets an ExceptionFP instead of a version.
                caminho = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "\\bin\\" + @"MibeVio.exe");
                if (File.Exists(caminho))
                {
                    var versao = getVersionInFile(caminho);
                    return versao;
                }
                else
                    throw new ExceptionFP("Não foi possível localizar o executável do MibeVio, entre em contato com o suporte");
            }
        }

        public static void verifBlockedByModoBridge()
        {
            // Blocks only when bridge mode is on and the sync state is off; every other
            // combination lets the operation continue.
            if (Login.get.ModoBridge && !Login.get.IsSyncBridge)
                throw new ExceptionFP("Operação bloqueada no modo Bridge.");
        }

        public static string formatForSearch(string value)
        {
            // value must hold at least one character, because Substring(0, 1) throws on an empty
            // string.
            string firstChar = value.Substring(0, 1);

            // A leading "*" becomes a "%" and a "%" is always appended, so "*abc" gives "%abc%"
            // and "abc" gives "abc%", with "%" standing for free text as in a LIKE pattern.
            if (firstChar.Equals("*"))
            {
                value = "%" + value.Substring(1, value.Length - 1);
            }

            value += "%";
            return value;
        }

        public static string formatDecimalForNFe(decimal valor)
        {
            // The "n" format groups thousands and shows two decimals in the current culture. With
            // a culture whose group mark is "." and decimal mark is ",", 1234.5 becomes
            // "1.234,50"; dropping the dots gives "1234,50" and swapping the comma gives
            // "1234.50". The result depends on the thread's culture.
            string valueString = valor.ToString("n");
            return valueString.Replace(".", string.Empty).Replace(",", ".");
        }

        public static string formatDecimalForNFe(decimal valor, int qtde_decimais)
        {
            // Builds a custom format with one "0" per decimal place, so 3 gives "0.000". Custom
            // formats print no group marks, so under the same comma-decimal culture 1234.5 becomes
            // "1234,500" and then "1234.500".
            string cadeia = new string('0', qtde_decimais);
            string valueString = valor.ToString("0." + cadeia);
            return valueString.Replace(".", string.Empty).Replace(",", ".");
        }

        public static string formatGetDateTime(DateTime data)
        {
            // Dates on or before the first day of 1900, DateTime.MinValue included, show as empty
            // text; later dates use the culture's short date form.
            return data > new DateTime(1900, 1, 1) ? data.ToShortDateString() : string.Empty;
        }

        public static string formatGetDateEdit(DateTime data)
        {
            // The month-day-year order is fixed, while the "/" is replaced by the current
            // culture's date separator, as custom date formats do.
            return data > new DateTime(1900, 1, 1) ? data.ToString("MM/dd/yyyy") : string.Empty;
        }

        public static List<ItemCombobox> convertMenuReportItensToItemCombobox(Entity.Reports.Enums.MenuModuloSub menuModuloSub)
        {
            List<ItemCombobox> itens = new List<ItemCombobox>();

            // Adds one entry per report item of the submodule, in the order getBySubModulo returns
            // them, with Codigo as text in Value and Nome in Text.
            foreach (MenuReportItem item in MenuReportItem.getBySubModulo(menuModuloSub))
            {
                itens.Add(new ItemCombobox()
                {
                    Value = item.Codigo.ToString(),
                    Text = item.Nome
                });
            }
            return itens;
        }

        /// <summary>
        /// Elegir os arqquivos do PC de acordo com a extensão informada
        /// </summary>
        /// <param name="extension">Extensão do arquivo(csv, xlsx)</param>
        /// <returns></returns>
        public static string searchFile(string extension)
        {
            try
            {
                // Single-file dialog filtered to the one extension; for "csv" the filter becomes
                // "csv files(*.csv)|*.csv".
                OpenFileDialog open = new OpenFileDialog();
                open.Multiselect = false;
                open.DefaultExt = "." + extension;
                open.Filter = extension + " files(*." + extension + ")|*." + extension;
                open.CheckFileExists = true;
                open.CheckPathExists = true;
                string ofdPath = string.Empty;

                var dialogResult = open.ShowDialog();

                // Cancelling or closing the dialog leaves ofdPath empty, so callers must test for
                // an empty string, not null.
                if (dialogResult == DialogResult.OK)
                    ofdPath = open.FileName;

                return ofdPath;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Preenche o nome do arquivo e diretório de um arquivo a ser exportado.
        /// </summary>
        /// <param name="fileName">Nome do Arquivo</param>
        /// <param name="extension">Extensão do arquivo que será exportado</param>
        /// <returns></returns>
        public static string saveFileDialog(string fileName, string extension)
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = extension + " files (*." + extension + ")|*." + extension;
                // The suggested name gets a timestamp suffix in yyyy_MM_dd_HH_mm_ss form, so
                // repeated exports get distinct default names down to the second.
                saveFileDialog.FileName = fileName + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
                saveFileDialog.RestoreDirectory = true;

                // FileName is read before the using block disposes the dialog; a cancelled dialog
                // yields an empty string.
                return saveFileDialog.ShowDialog().Equals(DialogResult.OK) ? saveFileDialog.FileName : string.Empty;
            }
        }

        /// <summary>
        /// Lida com os argumentos por linha de comando ao iniciar a aplicação
        /// </summary>
        /// <param name="args"></param>
        /// <param name="version">versão para o login</param>
        public static void handleArguments(string[] args, string version = "")
        {
            // The presence of "-d" anywhere sets DebugMode, and its absence sets it to false.
            Login.get.DebugMode = args.Contains("-d");

            if (args.Contains("-l"))
            {
                // The argument after "-l" is split on "|", so "5|<guid>" gives two parts; if "-l"
                // is the last argument the list is empty and startLoginOnExternalApp throws.
                int indiceLogin = Array.IndexOf(args, "-l");
                List<string> infosLogin = args.Length > indiceLogin + 1 ? args[indiceLogin + 1].Split('|').ToList() : new List<string>();

                startLoginOnExternalApp(infosLogin, version);
            }

            // The flag test ignores case, and the value after the flag must match the description
            // of Minimo or Maximo, ignoring case and accents; any other value leaves
            // MarcaBuscaPreco unchanged.
            if (args.Contains("-m", StringComparer.OrdinalIgnoreCase))
            {
                int indiceMarcaPreco = Array.IndexOf(args, "-m");
                string toCompare = args.Length > indiceMarcaPreco + 1 ? args[indiceMarcaPreco + 1] : string.Empty;

                if (toCompare.equalsIgnoreCaseAccents(MarcaBuscaPreco.Minimo.toStringDescription()))
                    Login.get.MarcaBuscaPreco = MarcaBuscaPreco.Minimo.toInt();
                else if (toCompare.equalsIgnoreCaseAccents(MarcaBuscaPreco.Maximo.toStringDescription()))
                    Login.get.MarcaBuscaPreco = MarcaBuscaPreco.Maximo.toInt();
            }
        }

        public static void startLoginOnExternalApp(List<string> infosLogin, string version)
        {
            // Exactly two parts are required: the store Ide and then the employee Guid. Parse
            // failures are not rejected; they leave 0 or Guid.Empty, which are passed on to the
            // lookups.
            if (infosLogin.Count.Equals(2))
            {
                int.TryParse(infosLogin[0], out int loja__Ide);
                Guid.TryParse(infosLogin[1], out Guid funcionario);

                var filial = FilialBLL.get(loja__Ide);
                var func = FuncionarioBLL.getComPermissao(funcionario);
                FuncionarioBLL.startLogin(filial, func, version, null, true, false, 0, false, false);
            }
            else
                throw new ExceptionFP("Não foram encontradas as informações de login.");
        }

        public static void openProgramExterno(string file, int filial = 0, Guid funcionario = new Guid(), string argType = "")
        {
            try
            {
                // The executable must sit directly in the base directory, named file plus ".exe".
                var caminho = AppDomain.CurrentDomain.BaseDirectory + file + ".exe";
                if (File.Exists(caminho))
                {
                    // Arguments are chosen in order. With a positive filial and a non-empty
                    // funcionario the text is argType, a space and "filial|funcionario", which
                    // with argType "-l" is the form handleArguments splits. With only filial it is
                    // the number alone; otherwise there are no arguments.
                    var process = new System.Diagnostics.Process()
                    {
                        StartInfo = filial.isGreaterThanZero() && funcionario.isNotEmpty() ? new System.Diagnostics.ProcessStartInfo(caminho, $"{argType} {filial}|{funcionario}") :
                                    filial.isGreaterThanZero() ? new System.Diagnostics.ProcessStartInfo(caminho, filial.ToString()) : new System.Diagnostics.ProcessStartInfo(caminho)
                    };
                    // Start returns without waiting for the new process to finish.
                    process.Start();
                }
                else
                    throw new ExceptionFP("Não foi possível localizar o " + file + ". Entre em contato com o suporte");
            }
            catch
            {
                throw;
            }
        }

        public static void formatGridValues(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Blanks a cell when its shown text is exactly "0", when its value parses as a date
            // that isDefaultDate accepts, or when it parses as an integer that isZero accepts;
            // every other cell keeps its text. The signature fits a grid's CustomColumnDisplayText
            // event.
            if (e.DisplayText.Equals("0") || (e.Value != null && DateTime.TryParse(e.Value.ToString(), out DateTime value) && value.isDefaultDate()) || (e.Value != null && int.TryParse(e.Value.ToString(), out int valueInt) && valueInt.isZero()))
            {
                e.DisplayText = string.Empty;
            }
        }

        public static string searchFileCsvOrTxt()
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Multiselect = false;
            open.DefaultExt = ".csv";
            // Two filter entries, csv first, so csv files are listed by default and txt can be
            // picked from the list.
            open.Filter = "csv files(*.csv)|*.csv|txt files(*.txt)|*.txt";
            open.CheckFileExists = true;
            open.CheckPathExists = true;

            string ofdPath = string.Empty;

            // Cancelling yields an empty string, as in searchFile.
            if (open.ShowDialog().Equals(DialogResult.OK))
                ofdPath = open.FileName;

            return ofdPath;
        }
    }
}
