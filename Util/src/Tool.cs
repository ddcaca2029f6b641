/*
 * Static helpers for several jobs: Brazilian CPF and CNPJ check-digit validation, reflection-based
 * property dumps and comparisons, writing values into fixed-width text lines at 1-based positions,
 * file, directory, process and network utilities, SHA-1 and hex encoding, and reading a printer
 * return file whose folder comes from an INI file. The methods keep no state of their own. The one
 * shared setting they touch is ServicePointManager.SecurityProtocol, which downloadImage changes
 * for the whole process. Every getRetornoTXT method calls getPathBemaFI_INI first, so the INI file
 * must be readable from the current working directory before any of them can work. Validation and
 * comparison failures are raised as ExceptionFP.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using Environment = System.Environment;
using Path = System.IO.Path;
using DrawingPrinting = System.Drawing.Printing;

namespace Util
{
    public static class Tool
    {
        #region Constantes

        public const string MibevioUpdaterNameService = "MibeVioUpdater";
        public const string UpdaterExeName = "UpdateService.exe";

        public const string COLUMN_TAMANHO = "Tamanho";
        public const string COLUMN_NOME = "Nome";
        public const string COLUMN_POSICAO = "Posicao";

        /// <summary>
        /// Message thrown by aguardaLiberarArquivo when a file stays locked past its wait.
        /// </summary>
        public const string SEM_ACESSO_ARQUIVO_EXCEPTION = "Não foi possível abrir o arquivo";

        #endregion

        public static DateTime getDefaultDateTime()
        {
            return new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// Returns startDate itself first, unchanged and with its time, then each following day at
        /// midnight up to and including today. Example: a start on Monday at 14:00 when today is
        /// Wednesday gives Monday 14:00, Tuesday 00:00 and Wednesday 00:00. A start later than
        /// today yields only the start. A default date returns the one-element list without running
        /// the loop.
        /// </summary>
        public static List<DateTime> getDateRangeforSyncBridgeModules(DateTime startDate)
        {
            var dates = new List<DateTime>() { startDate };


            if (startDate.isDefaultDate())
                return dates;

            var endDate = DateTime.Now;
            // Both sides are compared by .Date, so the current time of day does not cut today out
            // of the list.
            for (var i = startDate.AddDays(1).Date; i.Date <= endDate.Date; i = i.AddDays(1))
            {
                dates.Add(i);
            }

            return dates;
        }

        /// <summary>
        /// A default start date is replaced by today, so the end is the end of today; any other
        /// date ends at the end of its own day.
        /// </summary>
        public static DateTime getEndOfDay(DateTime startDate)
        {
            return startDate.isNotDefaultDate() ? startDate.endOfDay() : DateTime.Now.endOfDay();
        }

        /// <summary>
        /// The range keeps startDate as given, even when it is a default date, while its end comes
        /// from getEndOfDay.
        /// </summary>
        public static DateRange setDateRange(DateTime startDate)
        {
            return new DateRange(startDate, getEndOfDay(startDate));
        }

        /// <summary>
        /// Resolves the host's own name through DNS and keeps the last IPv4 address in the list,
        /// because each match overwrites the previous one. IPv6 entries are ignored, and "?" is
        /// returned when no IPv4 address exists.
        /// </summary>
        public static string getIP_Local()
        {
            IPHostEntry host;
            var localIP = "?";
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                }
            }
            return localIP;
        }

        /// <summary>
        /// Input that is empty, or holds only separators, counts as valid. Otherwise the separators
        /// . - / _ and , are stripped, and the rest must parse as a long, so more than 19 digits
        /// fails. Length then picks the check: under 12 characters goes to the CPF routine and 12
        /// or more to the CNPJ routine, and each of those also demands its own exact length.
        /// </summary>
        public static bool valCPF_CNPJ(string cpfCNPJ)
        {
            if (string.IsNullOrEmpty(cpfCNPJ.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty)
                .Replace("_", string.Empty).Replace(",", string.Empty)))
                return true;

            string str = cpfCNPJ.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty)
                .Replace("_", string.Empty).Replace(",", string.Empty);
            long num;
            if (!long.TryParse(str, out num))
                return false;
            if (str.Length < 12)
                return Tool.validCPF(str);
            else
                return Tool.validCNPJ(str);
        }

        /// <summary>
        /// Checks the two trailing mod-11 check digits of a CPF. Each weighted sum is taken mod 11;
        /// a remainder below 2 gives digit 0, otherwise the digit is 11 minus the remainder.
        /// Example with base 111444777: weights 10..2 sum to 162, and 162 mod 11 = 8, so the first
        /// digit is 3. Then 1114447773 with weights 11..2 sums to 204, and 204 mod 11 = 6, so the
        /// second digit is 5. Only a number ending in 35 passes.
        /// </summary>
        private static bool validCPF(string cpf)
        {
            int[] pesosPrimeiroDigito = new int[9] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] pesosSegundoDigito = new int[10] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };
            cpf = cpf.Trim();
            cpf = cpf.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).Replace("_", string.Empty).Replace(",", string.Empty);
            // Cpf.LENGHT_CPF sets the required length; any other length fails here, before
            // Substring(0, 9) and the digit loops run.
            if (cpf.Length != Cpf.LENGHT_CPF) 
                return false;

            string baseDigitos = cpf.Substring(0, 9);
            int somaPrimeiroDigito = 0;
            for (int index = 0; index < 9; ++index)
                somaPrimeiroDigito += int.Parse(baseDigitos[index].ToString()) * pesosPrimeiroDigito[index];
            int primeiroDigito = somaPrimeiroDigito % 11;
            if (primeiroDigito < 2)
                primeiroDigito = 0;
            else
                primeiroDigito = 11 - primeiroDigito;
            string primeiroDigitoTexto = primeiroDigito.ToString();
            string baseComPrimeiroDigito = baseDigitos + primeiroDigitoTexto;
            int somaSegundoDigito = 0;
            for (int index = 0; index < 10; ++index)
                somaSegundoDigito += int.Parse(baseComPrimeiroDigito[index].ToString()) * pesosSegundoDigito[index];
            int segundoDigito = somaSegundoDigito % 11;
            if (segundoDigito < 2)
                segundoDigito = 0;
            else
                segundoDigito = 11 - segundoDigito;
            // EndsWith compares the two computed digits with the last two characters, which is
            // enough because the length was fixed above.
            return cpf.EndsWith(primeiroDigitoTexto + segundoDigito.ToString());
        }

        /// <summary>
        /// Uses the same mod-11 scheme as validCPF over 12 base digits. The first-digit weights run
        /// 5 down to 2 and then restart at 9. The second pass covers the 12 digits plus the first
        /// check digit, with weights starting at 6.
        /// </summary>
        private static bool validCNPJ(string cnpj)
        {
            int[] pesosPrimeiroDigito = new int[12] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] pesosSegundoDigito = new int[13] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            cnpj = cnpj.Trim();
            cnpj = cnpj.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).Replace("_", string.Empty).Replace(",", string.Empty);
            if (cnpj.Length != Cnpj.LENGHT_CNPJ) 
                return false;

            string baseDigitos = cnpj.Substring(0, 12);
            int somaPrimeiroDigito = 0;
            for (int index = 0; index < 12; ++index)
                somaPrimeiroDigito += int.Parse(baseDigitos[index].ToString()) * pesosPrimeiroDigito[index];
            int primeiroDigito = somaPrimeiroDigito % 11;
            if (primeiroDigito < 2)
                primeiroDigito = 0;
            else
                primeiroDigito = 11 - primeiroDigito;
            string primeiroDigitoTexto = primeiroDigito.ToString();
            string baseComPrimeiroDigito = baseDigitos + primeiroDigitoTexto;
            int somaSegundoDigito = 0;
            for (int index = 0; index < 13; ++index)
                somaSegundoDigito += int.Parse(baseComPrimeiroDigito[index].ToString()) * pesosSegundoDigito[index];
            int segundoDigito = somaSegundoDigito % 11;
            if (segundoDigito < 2)
                segundoDigito = 0;
            else
                segundoDigito = 11 - segundoDigito;
            return cnpj.EndsWith(primeiroDigitoTexto + segundoDigito.ToString());
        }

        /// <summary>
        /// Builds the type name, then " Values : ", then [Property:value]; for every public
        /// property, with decimals shown in the culture's "n" number format. Null input and any
        /// exception both give an empty string, so callers cannot tell them apart. A type with an
        /// indexer property fails on GetValue with no index arguments and falls into the catch.
        /// </summary>
        public static string Dump(object obj)
        {
            try
            {
                string symbol = ";";
                if (obj == null)
                {
                    return string.Empty;
                }

                Type type = obj.GetType();
                StringBuilder sb = new StringBuilder(type.Name).Append(" Values : ");
                foreach (PropertyInfo pi in type.GetProperties())
                {
                    object value = type.GetProperty(pi.Name).GetValue(obj, null);

                    // Convert.GetTypeCode(null) gives TypeCode.Empty, so a null value skips this
                    // step and prints as empty text.
                    if (Convert.GetTypeCode(value) == TypeCode.Decimal)
                        value = ((decimal)value).ToString("n");

                    sb.AppendFormat("[{0}:{1}]{2}", pi.Name, value, symbol);
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Dump Exception", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Wraps each element's dump in brackets followed by ;, so one item looks like [A Values :
        /// [X:1];];. Because T is unconstrained, each element goes through the object overload. A
        /// null list gives an empty string.
        /// </summary>
        public static string Dump<T>(List<T> lo)
        {
            try
            {
                var symbol = ";";
                var sb = new StringBuilder();
                if (lo == null)
                {
                    return string.Empty;
                }

                foreach (var o in lo)
                {
                    sb.AppendFormat("[{0}]{1}",Dump(o), symbol);
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Dump Exception", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Compares the public properties of two objects by name, using their ToString text with
        /// decimals put through the "n" format. It throws one ExceptionFP listing every differing
        /// property, one per line, and returns nothing on success. Only properties whose value on
        /// objectA is non-null are compared, and a property that exists only on objectB is ignored.
        /// When exactly one argument is null it throws at once.
        /// </summary>
        public static void checkDump<T>(T objectA, T objectB)
        {
            if (objectA == null && objectB != null)
                throw new ExceptionFP("Objeto A é nulo e B não");

            if (objectB == null && objectA != null)
                throw new ExceptionFP("Objeto B é nulo e A não");

            Type type = objectA.GetType();
            Type type2 = objectB.GetType();
            StringBuilder sb = new StringBuilder();
            foreach (PropertyInfo pi in type.GetProperties().ToList())
            {
                object valueA = type.GetProperty(pi.Name).GetValue(objectA, null);

                if (valueA != null)
                {
                    if (Convert.GetTypeCode(valueA) == TypeCode.Decimal)
                        valueA = ((decimal)valueA).ToString("n");

                    foreach (PropertyInfo pi2 in type2.GetProperties().ToList())
                    {
                        if (pi.Name.Equals(pi2.Name))
                        {
                            object valueB = type.GetProperty(pi2.Name).GetValue(objectB, null);

                            if (valueB != null && Convert.GetTypeCode(valueB) == TypeCode.Decimal)
                                valueB = ((decimal)valueB).ToString("n");

                            if (valueA == null && valueB != null)
                                sb.AppendFormat("Atributo {0} no objeto A: NULO | no objeto B: {1}{2}", pi.Name, valueB, Environment.NewLine);
                            else if (valueB == null && valueA != null)
                                sb.AppendFormat("Atributo {0} no objeto A: {1} | no objeto B: NULO{2}", pi.Name, valueA, Environment.NewLine);
                            else if (!valueA.ToString().Equals(valueB.ToString()))
                                sb.AppendFormat("Atributo {0} no objeto A: {1} | no objeto B: {2}{3}", pi.Name, valueA, valueB, Environment.NewLine);
                        }
                    }
                }
            }

            // All mismatches are collected before throwing, so the message names each differing
            // property, not just the first.
            if (sb.Length > 0)
                throw new ExceptionFP(sb.ToString());
        }

        /// <summary>
        /// The counts must match first. Items are then compared pairwise by index, so order
        /// matters, and the first differing pair stops the loop with its exception.
        /// </summary>
        public static void checkDumpList<T>(List<T> listA, List<T> listB)
        {
            if (listA.Count != listB.Count)
                throw new ExceptionFP("Quantidade de itens na lista não são iguais");

            for (int i = 0; i < listA.Count; i++)
            {
                checkDump<T>(listA[i], listB[i]);
            }
        }

        /// <summary>
        /// Each typed overload returns the name of the member that the lambda body reads, as in s
        /// =&gt; model.Name. A body that is not a plain member access makes the as-cast null, and
        /// the .Member read then throws NullReferenceException.
        /// </summary>
        public static string GETNAME(Expression<Func<string, string>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<float, float>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<int, int>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<long, long>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<short, short>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<bool, bool>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<decimal, decimal>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<Guid, Guid>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<DateTime, DateTime>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        public static string GETNAME(Expression<Func<object, object>> f)
        {
            return (f.Body as MemberExpression).Member.Name;
        }
        /// <summary>
        /// Name of the member the lambda reads; T only names the caller's setting type.
        /// </summary>
        public static string GETNAME<T>(Expression<Func<T, object>> f)
        {
            // When a value-type member is returned as object, the compiler wraps it in a Convert
            // UnaryExpression, so Operand is tried first and the plain MemberExpression second.
            return ((f.Body as UnaryExpression)?.Operand as MemberExpression ?? f.Body as MemberExpression).Member.Name;
        }
        /// <summary>
        /// Takes a parameterless lambda such as () =&gt; settings.Port. It unwraps a Convert node
        /// the same way, which appears when T is wider than the member's type.
        /// </summary>
        public static string GETNAME<T>(Expression<Func<T>> f)
        {
            return ((f.Body as UnaryExpression)?.Operand as MemberExpression ?? f.Body as MemberExpression).Member.Name;
        }
        /// <summary>
        /// Prefixes the member name with the type name of the expression it is read from. For
        /// example, p =&gt; p.Idade on a Pessoa parameter gives "Pessoa.Idade". For a nested access
        /// such as p =&gt; p.Endereco.Rua, the prefix is the type of Endereco, not of p.
        /// </summary>
        public static string GetFullName<T>(Expression<Func<T, object>> f)
        {
            var member = (f.Body as UnaryExpression)?.Operand as MemberExpression ?? f.Body as MemberExpression;
            return member.Expression.Type.Name + "." + member.Member.Name;
        }
        /// <summary>
        /// Gives the same Type.Member result for string and int lambdas, which carry no Convert
        /// node to unwrap.
        /// </summary>
        public static string GetFullName(Expression<Func<string, string>> f)
        {
            return (f.Body as MemberExpression).Expression.Type.Name + "." + (f.Body as MemberExpression).Member.Name;
        }
        public static string GetFullName(Expression<Func<int, int>> f)
        {
            return (f.Body as MemberExpression).Expression.Type.Name + "." + (f.Body as MemberExpression).Member.Name;
        }

        /// <summary>
        /// Prefers the first interface that is up and reports a non-empty physical address. If none
        /// is up, it takes any interface with an address; with neither, it throws ExceptionFP.
        /// PhysicalAddress.ToString writes the bytes as hex with no separators. Interface order
        /// comes from the OS, so the choice can change when adapters change.
        /// </summary>
        public static string getMACAdderess()
        {
            var fisicalAddress = string.Empty;
            var ni = NetworkInterface.GetAllNetworkInterfaces().Where(i => i.OperationalStatus == OperationalStatus.Up && !string.IsNullOrEmpty(i.GetPhysicalAddress().ToString())).FirstOrDefault();
            if (ni == null)
            {
                ni = NetworkInterface.GetAllNetworkInterfaces().Where(i => !string.IsNullOrEmpty(i.GetPhysicalAddress().ToString())).FirstOrDefault();
                if (ni != null)
                    fisicalAddress = ni.GetPhysicalAddress().ToString();
                else
                    throw new ExceptionFP("Não foi possível detectar as configurações de rede, confira sua conexão.");
            }
            else
                fisicalAddress = ni.GetPhysicalAddress().ToString();
            return fisicalAddress;
        }

        /// <summary>
        /// Extension on the path string. The trailing backslash is added to the local copy only and
        /// never reaches the caller's string. Directory.CreateDirectory also creates any missing
        /// parent folders.
        /// </summary>
        public static void createDirectory(this string path)
        {
            try
            {
                if (!path.EndsWith("\\"))
                    path += "\\";

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// Deletes only the files directly inside path; subfolders and their contents stay. A
        /// missing folder or a file in use makes the Directory or File call throw.
        /// </summary>
        public static void emptyDirectory(string path) 
        {
            string[] files = Directory.GetFiles(path);

            foreach (string file in files)
                File.Delete(file);
        }

        /// <summary>
        /// Overwrites one field of a fixed-width line. inicial and final are 1-based and inclusive,
        /// so after the decrement digitos is the field width: inicial 3 and final 5 give index 2
        /// and width 3. The value is left-aligned and space-padded to that width. linha must
        /// already be at least final characters long, or Remove throws ArgumentOutOfRangeException.
        /// </summary>
        public static string inserirString(this string linha, int inicial, int final, string valorPreencher)
        {
            inicial = inicial - 1;
            var digitos = final - inicial;

            //Preenche os campos em branco do tamanho
            valorPreencher = valorPreencher.PadRight(digitos);

            //Remove os caracteres que deverão ser inseridos
            linha = linha.Remove(inicial, digitos);

            //Valida o tamanho máximo do valor preenchido
            linha = linha.Insert(inicial, valorPreencher.formatMaxLenght(digitos));

            return linha;
        }

        /// <summary>
        /// Right-aligns the number and fills it with zeros: the value 42 in positions 3..7 gives
        /// width 5 and the text 00042.
        /// </summary>
        public static string inserirString(this string linha, int inicial, int final, int valorPreencher)
        {
            inicial = inicial - 1;
            var digitos = final - inicial;
            var caracterePreenchimento = valorPreencher.ToString().PadLeft(digitos, '0');

            //Remove os caracteres que deverão ser inseridos
            linha = linha.Remove(inicial, digitos);

            //Insere os valores na linha e pega os ultimos dígitos de acordo com os dígitos pré definidos
            linha = linha.Insert(inicial, caracterePreenchimento.right(digitos));

            return linha;
        }

        /// <summary>
        /// Works like the int overload, for long values.
        /// </summary>
        public static string inserirString(this string linha, int inicial, int final, long valorPreencher)
        {
            inicial = inicial - 1;
            var digitos = final - inicial;
            var caracterePreenchimento = valorPreencher.ToString().PadLeft(digitos, '0');

            //Remove os caracteres que deverão ser inseridos
            linha = linha.Remove(inicial, digitos);

            //Insere os valores na linha e pega os ultimos dígitos de acordo com os dígitos pré definidos
            linha = linha.Insert(inicial, caracterePreenchimento.right(digitos));

            return linha;
        }

        /// <summary>
        /// Writes a decimal as fixed-width digits with quantCasas decimals. The integer mask has
        /// container - quantCasas zeros, minus one more when the point is kept. Example: positions
        /// 1..8, 2 decimals, value 123.4. With utilizarPonto the mask 00000.00 gives 00123.40,
        /// exactly 8 characters. Without it the mask 000000.00 gives 000123.40, one character
        /// wider, and that text goes through filterNumbers before insertion. Values with more
        /// integer digits than the mask still print in full.
        /// </summary>
        public static string inserirString(this string linha, int inicial, int final, decimal valorPreencher, int quantCasas, bool utilizarPonto = false)
        {
            inicial = inicial - 1;
            string mascaraInteiros, mascaraDecimais;
            var container = final - inicial;

            // If quantCasas, plus one for the point, exceeds the field width, the count goes
            // negative and new string throws ArgumentOutOfRangeException.
            mascaraInteiros = new string('0', container - quantCasas - (utilizarPonto ? 1 : 0));
            mascaraDecimais = new string('0', quantCasas);

            // A custom NumberFormatInfo fixes the decimal separator as "." whatever the thread
            // culture, so the mask's point always becomes a literal point.
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            var valFormatado = String.Format(nfi, "{0:" + mascaraInteiros + "." + mascaraDecimais + "}", valorPreencher);

            //Remove os caracteres que deverão ser inseridos
            linha = linha.Remove(inicial, final - inicial);

            //Insere os valores na linha e pega os ultimos dígitos de acordo com os dígitos pré definidos
            if (utilizarPonto)
                linha = linha.Insert(inicial, valFormatado);
            else
                linha = linha.Insert(inicial, valFormatado.filterNumbers());

            return linha;
        }

        /// <summary>
        /// Dates are written with the given format and passed through formatMaxLenght with the
        /// field width. A date for which isNotDefaultDate is false fills the whole field with
        /// spaces when retornaVazio is set, and with zeros otherwise.
        /// </summary>
        public static string inserirString(this string linha, int inicial, int final, DateTime valorPreencher, string formato, bool retornaVazio = false)
        {
            inicial = inicial - 1;
            var container = final - inicial;

            //Remove os caracteres que deverão ser inseridos
            linha = linha.Remove(inicial, final - inicial);

            if (valorPreencher.isNotDefaultDate())
                linha = linha.Insert(inicial, valorPreencher.ToString(formato).formatMaxLenght(container));
            else
            {
                if(retornaVazio)
                    linha = linha.Insert(inicial, "".PadLeft(container, ' '));
                else
                    linha = linha.Insert(inicial, "".PadLeft(container, '0'));
            }

            return linha;
        }

        /// <summary>
        /// Reads the ACL of the file, or of its parent folder when the file does not exist yet,
        /// including inherited rules. It then walks the rules that grant or deny WriteData or
        /// Write. Any applicable Deny returns false at once, even after an Allow, and at least one
        /// applicable Allow is needed for true. Any exception, such as a missing folder or no right
        /// to read the ACL, also yields false.
        /// </summary>
        public static bool hasWritePermission(string FilePath)
        {
            try
            {
                FileSystemSecurity security;
                if (File.Exists(FilePath))
                {
                    security = File.GetAccessControl(FilePath);
                }
                else
                {
                    security = Directory.GetAccessControl(Path.GetDirectoryName(FilePath));
                }
                var rules = security.GetAccessRules(true, true, typeof(NTAccount));

                var currentuser = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                bool result = false;
                foreach (FileSystemAccessRule rule in rules)
                {
                    if (0 == (rule.FileSystemRights &
                        (FileSystemRights.WriteData | FileSystemRights.Write)))
                    {
                        continue;
                    }

                    // An identity starting with S-1- is treated as a SID string and checked
                    // through SecurityIdentifier; any other value is checked as an account name
                    // against the current Windows user's roles.
                    if (rule.IdentityReference.Value.StartsWith("S-1-"))
                    {
                        var sid = new SecurityIdentifier(rule.IdentityReference.Value);
                        if (!currentuser.IsInRole(sid))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (!currentuser.IsInRole(rule.IdentityReference.Value))
                        {
                            continue;
                        }
                    }

                    if (rule.AccessControlType == AccessControlType.Deny)
                        return false;
                    if (rule.AccessControlType == AccessControlType.Allow)
                        result = true;
                }
                return result;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Finds an enum member by its Description attribute text, or by field name when the field
        /// has no such attribute; a field that has a Description is never matched by its name.
        /// Matching is exact and case-sensitive, and the first hit wins. No hit returns default(T),
        /// the enum's zero value. A non-enum T throws InvalidOperationException.
        /// </summary>
        public static T GetValueFromDescription<T>(string description)
        {
            var type = typeof(T);
            if (!type.IsEnum) 
                throw new InvalidOperationException();
            foreach (var field in type.GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }
            return default(T);
        }

        /// <summary>
        /// Percent-encodes only the listed reserved characters, so ! becomes %21. The % sign,
        /// spaces and all other characters pass through unchanged, so existing %xx escapes are not
        /// double-encoded, but a literal % is not escaped either.
        /// </summary>
        public static string formataURL(string val)
        {
            return val.Replace("!", "%21").Replace("#", "%23").Replace("$", "%24").Replace("'", "%27").Replace("(", "%28")
                .Replace(")", "%29").Replace("*", "%2A").Replace("+", "%2B").Replace(",", "%2C").Replace("/", "%2F")
                .Replace(":", "%3A").Replace("=", "%3D").Replace("?", "%3F").Replace("@", "%40").Replace("[", "%5B").Replace("]", "%5D");
        }

        public static string Dia_Semana(int Dia_Semana)
        {
            string ret = string.Empty;
            if ((Dia_Semana & 127) == 127)
                return ret = "Todos";

            if ((Dia_Semana & 1) == 1)
                ret = "Se";
            if ((Dia_Semana & 2) == 2)
                ret += String.IsNullOrEmpty(ret) ? "Te" : " Te";
            if ((Dia_Semana & 4) == 4)
                ret += String.IsNullOrEmpty(ret) ? "Qa" : " Qa";
            if ((Dia_Semana & 8) == 8)
                ret += String.IsNullOrEmpty(ret) ? "Qi" : " Qi";
            if ((Dia_Semana & 16) == 16)
                ret += String.IsNullOrEmpty(ret) ? "Sx" : " Sx";
            if ((Dia_Semana & 32) == 32)
                ret += String.IsNullOrEmpty(ret) ? "Sa" : " Sa";
            if ((Dia_Semana & 64) == 64)
                ret += String.IsNullOrEmpty(ret) ? "Do" : " Do";

            return ret;
        }

        public static int getFlagDia_Semana(bool todos, bool segunda, bool terca, bool quarta, bool quinta, bool sexta, bool sabado, bool domingo)
        {
            int ret = 0;
            if (segunda)
                ret += 1;
            if (terca)
                ret += 2;
            if (quarta)
                ret += 4;
            if (quinta)
                ret += 8;
            if (sexta)
                ret += 16;
            if (sabado)
                ret += 32;
            if (domingo)
                ret += 64;
            if (todos)
                ret = 127;

            return ret;
        }

        public static int getFlagNow_WeekDay()
        {
            // DayOfWeek counts Sunday as 0, while the mask puts Sunday last at 64, so each day is
            // remapped to its bit. (mask & getFlagNow_WeekDay()) != 0 then tells whether today is
            // selected in a mask from getFlagDia_Semana.
            int ret = (int)DateTime.Now.DayOfWeek;
            switch (ret)
            {
                case 0:
                    return 64;//Domingo
                case 1:
                    return 1;//Segunda
                case 2:
                    return 2;//Terca
                case 3:
                    return 4;//Quarta
                case 4:
                    return 8;//Quinta
                case 5:
                    return 16;//Sexta
                case 6:
                    return 32;//Sabado
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the first line of Retorno.txt in the folder named by the INI file. An empty file
        /// makes lines[0] throw IndexOutOfRangeException.
        /// </summary>
        public static string getRetornoTXT_String()
        {
            var caminho = getPathBemaFI_INI() + "\\Retorno.txt";
            string[] lines;
            if (File.Exists(caminho))
                lines = File.ReadAllLines(caminho);
            else
                throw new System.Exception("Não foi possível encontrar o arquivo de retorno da impressora, \r\n                    verifique se o Path está configurado corretamente no arquivo .INI da impressora.");
            return lines[0].ToString();
        }

        /// <summary>
        /// Picks BemaFI64.ini or BemaFI32.ini by operating-system bitness, relative to the current
        /// working directory. It returns the line at index 14 from its sixth character on. The file
        /// needs at least 15 lines, that line needs at least five characters, and the result
        /// depends on the folder setting sitting on exactly that line.
        /// </summary>
        public static string getPathBemaFI_INI()
        {
            string ini;
            if (Environment.Is64BitOperatingSystem)
                ini = "BemaFI64.ini";
            else
                ini = "BemaFI32.ini";

            string[] lines;
            if (File.Exists(ini))
                lines = File.ReadAllLines(ini);
            else
                throw new System.Exception("Não foi possível encontrar o arquivo de configuração da impressora.");

            return lines[14].ToString().Substring(5);          
        }

        /// <summary>
        /// Parses the first return line by position. Characters 0-1 are the day, 2-3 the month, and
        /// 4-5 a two-digit year that gets 2000 added. Index 6 is the separator, then 7-8, 9-10 and
        /// 11-12 hold the time. A line longer than six characters must have all thirteen. Year 00
        /// means no date and returns DateTime.Now, while an invalid day or month makes the DateTime
        /// constructor throw.
        /// </summary>
        public static DateTime getRetornoTXT_DateTime()
        {
            var lista = getRetornoTXT_String();

            // DDMMAA,HHMMSS
            var ano = int.Parse(lista.Substring(4, 2)) + 2000;
            var mes = int.Parse(lista.Substring(2, 2));
            var dia = int.Parse(lista.Substring(0, 2));
            var hora = 0;
            var minuto = 0;
            var segundo = 0;

            if (lista.Length > 6)
            {
                hora = int.Parse(lista.Substring(7, 2));
                minuto = int.Parse(lista.Substring(9, 2));
                segundo = int.Parse(lista.Substring(11, 2));
            }

            return !ano.Equals(2000) ? new DateTime(ano, mes, dia, hora, minuto, segundo) : DateTime.Now;
        }

        public static DateTime getRetornoTXT_Date()
        {
            var lista = getRetornoTXT_String();

            // A line is parsed only when all of it parses as a long. A line with the ,HHMMSS part
            // or any separator falls back to today, as does year 00. A digit-only line shorter
            // than six characters still reaches Substring and throws.
            if (long.TryParse(lista, out long res))
            {
                // DDMMAA
                var ano = int.Parse(lista.Substring(4, 2)) + 2000;
                var mes = int.Parse(lista.Substring(2, 2));
                var dia = int.Parse(lista.Substring(0, 2));

                return ano != 2000 ? new DateTime(ano, mes, dia) : DateTime.Now.Date;
            }

            return DateTime.Now.Date;
            
        }

        /// <summary>
        /// Returns every line of Retorno.txt with one trailing comma removed from each line. Each
        /// line must be non-empty, because its last character is read at Length - 1.
        /// </summary>
        public static string[] getRetornoTXT_ListString()
        {
            var path = getPathBemaFI_INI() + "\\Retorno.txt";
            string[] lines;
            if (File.Exists(path))
                lines = File.ReadAllLines(path);
            else
                throw new System.Exception("Não foi possível encontrar o arquivo de retorno da impressora, \r\n                    verifique se o Path está configurado corretamente no arquivo .INI da impressora.");

            for (int i = 0; i < lines.Length; i++)
            {
                var linha = lines[i];
                var ultimoChar = linha.Substring(linha.Length - 1);

                if (ultimoChar.Equals(","))
                    lines[i] = linha.Substring(0, linha.Length - 1);
            }
            
            return lines;
        }

        public static string getExeCurrentVersion(string fullFileName)
        {
            try
            {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(fullFileName);

                string version = info.FileMajorPart.ToString() + "." + info.FileMinorPart.ToString() + "." + info.FileBuildPart.ToString();

                return version;
            }
            catch (Exception)
            {

                throw;
            }
        }

        public static String[] downloadCSV(String url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                var response = (HttpWebResponse)request.GetResponse();
                var sr = new StreamReader(response.GetResponseStream());
                // Splits on each character of Environment.NewLine separately and removes empty
                // entries, so \r\n endings give one line each and blank lines drop out.
                var text = sr.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                sr.Close();
                return text;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A local path wins when isNotEmpty is true; ReadAllLines keeps its blank lines. Only when
        /// the path is empty is the URL downloaded, and it is then split like downloadCSV, which
        /// drops blank lines.
        /// </summary>
        public static String[] downloadCsvOrCarregaArquivo(String url, String caminhoArquivo)
        {
            var text = new string[0];
            if(caminhoArquivo.isNotEmpty())
                text = File.ReadAllLines(caminhoArquivo);
            else
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                var response = (HttpWebResponse)request.GetResponse();
                var sr = new StreamReader(response.GetResponseStream());
                text = sr.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                sr.Close();
            }
            return text;
        }

        /// <summary>
        /// Checks an empty path first and a missing file second, throwing ExceptionFP for either;
        /// it returns nothing on success.
        /// </summary>
        public static void validImportManual(String caminhoArquivo)
        {
            if (caminhoArquivo.isEmpty())
                throw new ExceptionFP("Localize o arquivo a ser importado.");

            if (!File.Exists(caminhoArquivo))
                throw new ExceptionFP("Arquivo não existe.");
        }

        /// <summary>
        /// createDirectory adds its backslash only to its own copy, so path must already end with a
        /// separator for path + fileName to land inside the folder. Without fileName, the name is
        /// the text after the last / in the URL, query string included. clearPathBeforeDownload
        /// removes only top-level files, after the folder exists.
        /// </summary>
        public static void donwloadFile(string url, string path, bool clearPathBeforeDownload = false, string fileName = "")
        {
            try
            {
                createDirectory(path);

                if (clearPathBeforeDownload)
                    emptyDirectory(path);
               
                fileName = string.IsNullOrEmpty(fileName) ? url.Substring(url.LastIndexOf("/") + 1) : fileName;
                
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, path + fileName);
                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Polls isFileLocked every 100 ms. With timeOutException set it makes 300 tries, about 30
        /// seconds, and then throws. Otherwise it makes 50 tries, about 5 seconds, and returns
        /// without error. A missing file also counts as locked, so it waits the whole time.
        /// </summary>
        public static void aguardaLiberarArquivo(string arquivo, bool timeOutException = false)
        {
            for (int i = 0; i < (timeOutException ? 300 : 50); i++)
            {
                if (!isFileLocked(arquivo))
                    break;
                Thread.Sleep(100);
            }

            if (timeOutException && isFileLocked(arquivo))
                throw new Exception(Tool.SEM_ACESSO_ARQUIVO_EXCEPTION);
        }

        public static bool isFileLocked(string arquivo)
        {
            FileStream stream = null;
            FileInfo file = new FileInfo(arquivo);
            
            try
            {
                // FileShare.None makes the open fail while any other handle is open. The finally
                // block closes this probe's own stream so that the check does not hold the file.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        public static bool isProcessRunning(string process)
        {
            try
            {
                // GetProcessesByName matches the name without its extension, so UpdateService
                // finds a running process while UpdateService.exe does not.
                return Process.GetProcessesByName(process).Length > 0;
            }
            catch (Exception)
            {

                throw;
            }


        }

        public static bool isNotValidEmail(string email)
        {
            // EmailAddressAttribute treats null as valid, so a null email is not reported as
            // invalid here.
            return !new EmailAddressAttribute().IsValid(email);
        }

        public static bool isNotValidCpfCnpj(string cpfCpnj)
        {
            // valCPF_CNPJ accepts empty or separator-only text, so such input is not reported as
            // invalid.
            return !Tool.valCPF_CNPJ(cpfCpnj);
        }

        public static string convertHex(string value)
        {
            // The bytes depend on Encoding.Default, which on .NET Framework is the system code
            // page, so non-ASCII text can differ between machines. ASCII text such as AB gives
            // 4142: uppercase hex with the dashes removed.
            var returnBytes = Encoding.Default.GetBytes(value);
            var hexadecimalValue = BitConverter.ToString(returnBytes);
            hexadecimalValue = hexadecimalValue.Replace("-", "");
            return hexadecimalValue.ToString();
        }

        public static string convertHexSHA1(string value)
        {
            SHA1 sha = SHA1.Create();
            // ASCIIEncoding turns non-ASCII characters into ?, so such inputs hash as if they held
            // ?. The 20-byte digest is written as 40 lowercase hex characters.
            ASCIIEncoding enc = new ASCIIEncoding();
            byte[] data = enc.GetBytes(value);

            data = sha.ComputeHash(data);

            StringBuilder str = new StringBuilder();
            foreach (byte b in data)
            {
                str.Append(b.ToString("x2"));
            }

            return str.ToString();
        }

        public static string convertSHA1toBase64(string value)
        {
            SHA1 sha = SHA1.Create();
            ASCIIEncoding enc = new ASCIIEncoding();
            byte[] data = enc.GetBytes(value);

            data = sha.ComputeHash(data);
            
            // The same 20-byte SHA-1 digest in Base64 gives 28 characters ending in one =.
            return Convert.ToBase64String(data);
        }

        public static bool validImpressoraInstalled(string printName)
        {
            // Exact, case-sensitive comparison against the names of the printers installed on this
            // machine.
            return DrawingPrinting.PrinterSettings.InstalledPrinters.Cast<string>().ToList().Any(i => i.Equals(printName));
        }

        /// <summary>
        /// Waits up to about 30 seconds for the file and throws if it stays locked. It then copies
        /// the file into memory and, by default, deletes it. After CopyTo the returned stream's
        /// Position is at its end, so callers must rewind it before reading.
        /// </summary>
        public static MemoryStream genMemoryStream(string filepath, bool deletarArquivo = true)
        {
            var output = new MemoryStream();
            Tool.aguardaLiberarArquivo(filepath, true);
            using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(output);
            }

            if (deletarArquivo)
                File.Delete(filepath);

            return output;
        }

        public static bool isEmptyDirectory(string path)
        {
            try
            {
                // Reads only the first entry, counting files and subfolders alike, so a large
                // folder is never listed in full. A missing path throws
                // DirectoryNotFoundException.
                IEnumerable<string> enumeration = Directory.EnumerateFileSystemEntries(path);
                using (IEnumerator<string> enumerator = enumeration.GetEnumerator())
                {
                    return !enumerator.MoveNext();
                }
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// Recursively copies every file and subfolder, overwriting files with the same name. Files
        /// already in the target but absent from the source are kept.
        /// </summary>
        public static void copyAll(string sourcePath, string targetPath)
        {
            DirectoryInfo source = new DirectoryInfo(sourcePath);
            DirectoryInfo target = new DirectoryInfo(targetPath);

            // copia os arquivos diretórios superiores
            Directory.CreateDirectory(target.FullName);
            foreach (FileInfo fi in source.GetFiles())
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);

            // copia o RECURSIVAMENTE diretório
            foreach (DirectoryInfo diretorio in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diretorio.Name);
                copyAll(diretorio.FullName, nextTargetSubDir.FullName);
            }
        }

        /// <summary>
        /// Decodes the response into an Image and then converts it with toByteArray. With an empty
        /// URL nothing is fetched and null reaches toByteArray.
        /// </summary>
        public static byte[] downloadImage(string imageUrl)
        {
            System.Drawing.Image originalImage = null;
            if (imageUrl.isNotEmpty())
            {
                var request = (HttpWebRequest)HttpWebRequest.Create(imageUrl);
                request.AllowWriteStreamBuffering = true;
                // The request timeout is 30 seconds. The 5000 ms lease and idle limits make the
                // service point drop pooled connections soon after use.
                request.Timeout = 30000;
                request.ServicePoint.ConnectionLeaseTimeout = 5000;
                request.ServicePoint.MaxIdleTime = 5000;
                ServicePointManager.Expect100Continue = true;
                // This setting is process-wide, so every later request in the process also uses
                // only TLS 1.2.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                using (var webResponse = request.GetResponse())
                using (var stream = webResponse.GetResponseStream())
                    originalImage = System.Drawing.Image.FromStream(stream);

                // Closes the pooled connections of this request's group once the image has been
                // read.
                request.ServicePoint.CloseConnectionGroup(request.ConnectionGroupName);
                request = null;
            }
            return originalImage.toByteArray();
        }
    }
}
