/*
 * Validates, stores, finds, searches and deletes client and supplier records (Cli_For) through
 * Cli_ForDAL query objects and a shared repository. Almost every query builds a new Cli_ForDAL,
 * puts where text together from SqlFilter helpers, and adds parameters whose names come from
 * SqlFilter.get on the same column, so the text and the parameter list must name the same columns.
 * save is the main write path: it assigns an Ide, runs isValid, then in a single DbHelper
 * transaction inserts or updates the row and writes groups, contacts, prescriptions, addresses and
 * the photo, rolling back if any step throws. Most reads leave out rows whose Status is Excluido,
 * and single-record reads pass through fill to load related entities. Login.get flags (ModoBridge,
 * IsSyncBridge, BridgeOn) change several rules, and the credit and overdue checks switch to the
 * bridge connection through BridgeBLL and switch back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Data;
using DAL;
using Util.Exceptions;
using Entity;
using Entity.Configs;
using Util.Extensions;
using Util;
using System.Xml;
using static System.Collections.Specialized.BitVector32;
using static Entity.EnderecoPessoa;
using System.Net.Http;
using static Entity.Common;
using static Entity.Cli_For;
using static DAL.Repositorys.Repository<Entity.Common>;
using Util.Enumerators;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using BLL.Configs;

namespace BLL
{
    /// <summary>
    /// Every member is static; the only shared state is the static repository field db at the end
    /// of the class, which Find, Get and upCodigo use, while methods that declare a local db shadow
    /// it.
    /// </summary>
    public class Cli_ForBLL
    {
        /// <summary>
        /// Throws ExceptionFP for the first rule that fails and otherwise returns true, so callers
        /// never see false. Code, Nome, Salario, Ide and duplicate-code rules apply to every
        /// validation kind. The per-field block runs only outside sync mode and when tipoValidacao
        /// is not VALIDACAO_SEM_OBRIGATORIEDADE_INFORMACAO.
        /// </summary>
        public static bool isValid(Cli_For obj, VALIDACAO_CADASTRO_CLIENTE tipoValidacao)
        {
            // Validation kinds that turn on the full required-field checks below. VALIDACAO_SOFT
            // is not listed, so it reaches the else-if branch that only demands CPF/CNPJ.
            List<VALIDACAO_CADASTRO_CLIENTE> listTipoValidacaoObrigatoriedadeInformacoes = new List<VALIDACAO_CADASTRO_CLIENTE>()
            {
                VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA,
                VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_IMPORTACAO,
                VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_FORNECEDOR,
                VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_TRANSPORTADORA,
                VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_FORNECEDOR_IMPORTACAO,
                VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_VENDAGOURMET
            };

            // Zero is caught first so it gets its own message, and negative codes fall to the next
            // line. Both checks are skipped in ModoBridge, where save also resets the code to 0
            // before inserting a new record outside sync.
            if (obj.Codigo.isZero() && !Login.get.ModoBridge) throw new ExceptionFP("Código é obrigatório.");
            if (obj.Codigo < 1 && !Login.get.ModoBridge) throw new ExceptionFP("Código não pode ser menor que 1.");

            if (obj.Nome.isEmpty()) throw new ExceptionFP("Nome é obrigatório.");
            // During sync, or with the no-obligation kind, every required-field rule is skipped,
            // as are the SPC date order check and the CPF/CNPJ validity and duplicate check.
            if (!Login.get.IsSyncBridge && !tipoValidacao.Equals(VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_SEM_OBRIGATORIEDADE_INFORMACAO))
            {
                if (listTipoValidacaoObrigatoriedadeInformacoes.Contains(tipoValidacao))
                {
                    // The config and the permission are each read once. When the permission flag
                    // is true it turns on every field rule below, whatever the individual
                    // Obrigatorio flags say.
                    CliForConfig cliForConfig = CliForConfigBLL.get();
                    bool temPermissaoObrigaPreenchimentoCampoCliente = CommonBLL.valPermissaoObrigatoriedadeBool(Entity.Tela.ObrigaDigitarTodosDadosCliente, Tipo.Permitir);
                    // Fantasia is demanded only for VALIDACAO_COMPLETA, even when the permission
                    // or config flag is set for another full kind.
                    if ((tipoValidacao.Equals(VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA) && (temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioFantasia) && obj.Fantasia.isEmpty()))
                        throw new ExceptionFP("Fantasia é obrigatório");

                    // VALIDACAO_COMPLETA_VENDAGOURMET always requires address and number, even
                    // with the config off. The rule fails if either one is empty.
                    if ((tipoValidacao.Equals(VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_VENDAGOURMET) || temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioEnderecoAndNumero) && (obj.Endereco.isEmpty() || obj.Numero.isEmpty()))
                        throw new ExceptionFP("Endereço e número são obrigatórios");

                    // The gourmet kind also always requires Bairro; other kinds need the
                    // permission or ObrigatorioBairro.
                    if ((tipoValidacao.Equals(VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_VENDAGOURMET) || temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioBairro) && obj.Bairro.isEmpty()) throw new ExceptionFP("Bairro é obrigatório");

                    if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioCidade) && obj.Cidade.isEmpty()) throw new ExceptionFP("Cidade é obrigatória");

                    if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioUf) && obj.UF.isEmpty()) throw new ExceptionFP("UF é obrigatório");

                    if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioCep) && obj.CEP.isEmpty()) throw new ExceptionFP("CEP é obrigatório");

                    // Both supplier kinds always require CPF/CNPJ. Whether the document is valid
                    // or a duplicate is checked later by validCpfCnpjRepetidoAndValido.
                    if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioCpfOrCnpj || tipoValidacao.Equals(VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_FORNECEDOR) || tipoValidacao.Equals(VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA_FORNECEDOR_IMPORTACAO)) && obj.CNPJ.isEmpty()) throw new ExceptionFP("CPF/CNPJ é obrigatório.");

                    if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioInscricao) && obj.Inscricao.isEmpty()) throw new ExceptionFP("Inscrição/RG é obrigatório");

                    // The phone rule passes when either Fone1 or Fone2 has a value; it fails only
                    // when both are empty.
                    if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioTelefone) && obj.Fone1.isEmpty() && obj.Fone2.isEmpty()) throw new ExceptionFP("Telefone é obrigatório");

                    // The client whose code is Consumidor.CLIENTE_1 is exempt. For any other
                    // client, a missing situation, query code, query date or validity date fails
                    // the whole SPC rule.
                    if (!obj.Codigo.Equals(Consumidor.CLIENTE_1) && (temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioInformacoesSpc) && (obj.SituacaoSpc.isZero() || obj.CodigoConsultaSpc.isEmpty() || obj.DataConsultaSpc.isDefaultDate() || obj.DataValidadeConsultaSpc.isDefaultDate()))
                    {
                        throw new ExceptionFP("Obrigatório preenchimento das informações SPC do cliente");
                    }

                    // Runs for every full kind, whatever the config says, and compares dates only,
                    // without time. A query on the 10th with validity on the 9th throws. Two
                    // default dates are equal and pass.
                    if (obj.DataConsultaSpc.Date > obj.DataValidadeConsultaSpc.Date) throw new ExceptionFP("Data consulta SPC não pode ser maior que a data validade");

                    // These extra rules apply only to VALIDACAO_COMPLETA and not to the import,
                    // supplier, carrier or gourmet kinds.
                    if (tipoValidacao.Equals(VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA))
                    {
                        // The mobile-phone requirement is checked against the Fax property.
                        if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioCelular) && obj.Fax.isEmpty()) throw new ExceptionFP("Celular é obrigatório");

                        if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioEmail) && obj.Email.isEmpty()) throw new ExceptionFP("Email é obrigatório");

                        if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioNascimento) && obj.Nascimento.isDefaultDate()) throw new ExceptionFP("Data nascimento é obrigatório");

                        if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioDiaBase) && obj.Dia_Base.isZero()) throw new ExceptionFP("Dia base é obrigatório");

                        if ((temPermissaoObrigaPreenchimentoCampoCliente || cliForConfig.ObrigatorioLimiteCredito) && obj.Limite_Credito.isZero()) throw new ExceptionFP("Limite de crédito é obrigatório");

                        // Discount and surcharge percentages cannot both be positive. Either one
                        // alone, or both zero, passes.
                        if (obj.Desc_Percentual.isGreaterThanZero() && obj.AcrescimoPercentual.isGreaterThanZero()) throw new ExceptionFP("Cliente não pode ter desconto e acréscimo ao mesmo tempo");
                    }

                    // Runs only for the full kinds. The config's PermiteCnpjRepetido decides
                    // whether another record may share the document.
                    validCpfCnpjRepetidoAndValido(obj, cliForConfig.PermiteCnpjRepetido);
                }
                else if (tipoValidacao.Equals(VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_SOFT))
                {
                    if (obj.CNPJ.isEmpty()) throw new ExceptionFP("CPF/CNPJ é obrigatório.");
                }
            }

            // Applies to every validation kind, including sync, so a negative salary is always
            // rejected.
            if (obj.Salario < 0) throw new ExceptionFP("Campo salário não pode ser menor que zero");

            // save fills the Ide before calling this method, so only callers that call isValid
            // directly with an empty Ide can reach this error.
            if (obj.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Ide não gerada");

            // This costs a database query. ModoBridge skips it, matching the relaxed code rules at
            // the top of the method.
            if (!Login.get.ModoBridge && isValidExisteClienteComMesmoCodigo(obj)) throw new ExceptionFP("Já existe um cliente com este código");

            return true;
        }

        /// <summary>
        /// True when another row with the same Codigo exists. Rows are left out when their Ide
        /// equals obj.Ide, so updating a record does not clash with itself, and rows marked
        /// Excluido are left out too.
        /// </summary>
        private static bool isValidExisteClienteComMesmoCodigo(Cli_For obj)
        {
            Cli_ForDAL db = new Cli_ForDAL();

            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Ide)}) 
                      AND ({SqlFilter.equal(() =>  db.tbl.Codigo)}) 
                      AND ({SqlFilter.notEqual(() => db.tbl.Status) })";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.BigInt, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido)
            };

            return db.exists();
        }

        /// <summary>
        /// Strips every non-digit first, so an empty or punctuation-only document skips both
        /// checks; whether a document is required is decided earlier in isValid. The format check
        /// uses the entity's validCPF_CNPJ property.
        /// </summary>
        public static void validCpfCnpjRepetidoAndValido(Cli_For obj, bool permiteCnpjRepetido)
        {
            string cpfCnpj = obj.CNPJ.removeCaracteresExcetoOnlyNumero();

            if (cpfCnpj.isNotEmpty())
            {
                if (!obj.validCPF_CNPJ) throw new ExceptionFP("CPF/CNPJ inválido!");

                if (!permiteCnpjRepetido)
                {
                    // existeCPF returns the Codigo of a different active record holding the same
                    // digits. Any nonzero result is a clash.
                    long codigo = existeCPF(obj);
                    // The conflicting record's code is put into the message so the user can find
                    // it.
                    if (codigo.isNotZero()) throw new ExceptionFP($"{"Já existe um cliente/fornecedor com o CPF/CNPJ informado"}. Código do registro: {codigo}");
                }
            }
        }

        /// <summary>
        /// The movement and table checks in MovimentoBLL and MesaBLL run first and throw their own
        /// errors before the rules here.
        /// </summary>
        public static void validTrocaClienteGourmet(Movimento mov, Mesa mesa, bool isListPedido)
        {
            MovimentoBLL.validMovimentoEfetivadoOuMesclado(mov);
            MesaBLL.validMesaForOperacoesGourmet(mesa);

            // Blocks the change only for a movement not yet saved (empty Ide) on a table whose
            // reservation time has already come. A reservation later than now, or no reservation,
            // lets it pass.
            if (mov.Ide.isEmpty() && mesa.ReservaData.isNotDefaultDate() && mesa.ReservaData <= DateTime.Now) throw new ExceptionFP("Não é possível trocar cliente de uma mesa reservada.");
            // This runs after every other check, so a call from the order list view always throws
            // once the earlier checks pass.
            if (isListPedido) throw new ExceptionFP("Não é possível trocar de cliente na tela de visualização de pedidos.");
        }

        public static void isValidPrintFicha(Cli_For cliente)
        {
            // Throws a plain Exception instead of ExceptionFP when no record is selected.
            if (cliente.Ide.isEmpty()) throw new Exception("Selecione um registro.");
        }

        /// <summary>
        /// Returns the Codigo of the first active record with the same document digits and a
        /// different code, or the Codigo of a new Cli_For when the document has no digits; callers
        /// read a zero result as no clash. The column is compared after ".", "-" and "/" are
        /// removed, and the parameter holds digits only, so a stored 12.345.678/0001-90 matches the
        /// input 12345678000190.
        /// </summary>
        public static long existeCPF(Cli_For cliente)
        {
            List<string> caracteresReplace = new List<string>() { ".", "-", "/" };

            string CNPJCliente = cliente.CNPJ.removeCaracteresExcetoOnlyNumero();

            if (CNPJCliente.isNotEmpty())
            {
                Cli_ForDAL dbCliFor = new Cli_ForDAL();

                // Other records are told apart by Codigo, not Ide, so a record being inserted with
                // code 0 is checked against every active row.
                dbCliFor.where = $@"{SqlFilter.equal(() => dbCliFor.tbl.CNPJ, null, null, false, caracteresReplace)} AND 
                              {SqlFilter.notEqual(() => dbCliFor.tbl.Status)} AND 
                              {SqlFilter.notEqual(() => dbCliFor.tbl.Codigo)}
                ";

                dbCliFor.param = new List<SqlParameter>() {
                    SqlDbParameter.create(SqlFilter.get(() => dbCliFor.tbl.CNPJ), SqlDbType.VarChar, CNPJCliente.removeCaracteresExcetoOnlyNumero()),
                    SqlDbParameter.create(SqlFilter.get(() => dbCliFor.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido)),
                    SqlDbParameter.create(SqlFilter.get(() => dbCliFor.tbl.Codigo), SqlDbType.BigInt, cliente.Codigo)
                };

                // The cliente parameter is reused to hold the row that was found. Other methods
                // here treat an empty Ide from get as nothing found.
                cliente = dbCliFor.get();
            }
            else cliente = new Cli_For();

            return cliente.Codigo;
        }

        /// <summary>
        /// Método que verifica se não existe um cliente ou fornecedor com o ide informado
        /// </summary>
        public static bool valNotExists(Cli_For obj)
        {
            // Filters only by Ide, without Status, so a row marked Excluido still counts as
            // existing. In save that means such a row is updated, not inserted again.
            Cli_ForDAL dbCliFor = new Cli_ForDAL();
            dbCliFor.where = "(" + SqlFilter.equal(() => dbCliFor.tbl.Ide) + ")";

            dbCliFor.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(()=> dbCliFor.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return dbCliFor.notExists();
        }

        /// <summary>
        /// Checks for a save from the point of sale. The checks throw plain Exception, so callers
        /// that catch only ExceptionFP will not catch them.
        /// </summary>
        private static void validFormBasicFromPDV(Cli_For obj, Movimento mov)
        {
            if (obj.Ide.isEmpty()) throw new Exception("Não foi possível identificar o cliente selecionado");

            // Without a UF the taxes cannot be worked out, so whitespace-only values are rejected
            // too.
            if (String.IsNullOrWhiteSpace(obj.UF)) throw new Exception("Cliente não possui UF, portanto não é possível determinar os impostos");

            if (mov.Efetivado) throw new Exception("Movimento já efetivado.");
            // A blocked client is accepted only when the movement has already been released
            // (Liberou_Saida).
            if (obj.Bloqueado && !mov.Liberou_Saida) throw new Exception("Cliente bloqueado.");

            //Valida campos obrigatorios
            if (obj.Nome.isEmpty()) throw new Exception("O campo nome é obrigatório.");
        }

        /// <summary>
        /// Finds the active client by IdIfood or, when the number forms a valid CPF/CNPJ, by CNPJ
        /// as well. The number arrives as a long, so any leading zero is lost when it becomes text,
        /// and the resulting digit string is what gets validated and matched.
        /// </summary>
        public static Cli_For getClientIfood(Guid idIfood, long cpf)
        {
            List<string> caracteresReplace = new List<string>() { ".", "-", "/" };

            string cpfCnpj = cpf.ToString().removeCaracteresExcetoOnlyNumero();
            Cli_For cliente = new Cli_For();

            Cli_ForDAL dbCliFor = new Cli_ForDAL();
            // The where text leaves an opening parenthesis unclosed on purpose. Each branch below
            // must close it: one adds the OR CNPJ condition first, the other only closes it.
            dbCliFor.where = $@"{SqlFilter.notEqual(() => dbCliFor.tbl.Status)} AND 
                          ({SqlFilter.equal(() => dbCliFor.tbl.IdIfood)}";

            dbCliFor.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => dbCliFor.tbl.IdIfood), SqlDbType.UniqueIdentifier, idIfood),
                SqlDbParameter.create(SqlFilter.get(() => dbCliFor.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido))
            };

            if (Tool.valCPF_CNPJ(cpfCnpj))
            {
                // The CNPJ column is compared with ".", "-" and "/" removed, against the
                // digits-only parameter.
                dbCliFor.where += " OR " + SqlFilter.like(() => dbCliFor.tbl.CNPJ, charsToReplace: caracteresReplace) + ")";
                dbCliFor.param.Add(SqlDbParameter.create(SqlFilter.get(() => dbCliFor.tbl.CNPJ), SqlDbType.VarChar, cpfCnpj));
            }
            else
            {
                dbCliFor.where += ")";
            }

            cliente = dbCliFor.get();

            return cliente;
        }

        /// <summary>
        /// Reads the limit from the database on every call, not from a Cli_For already in memory.
        /// verificaLimiteCreditoAndAtrasoAndSpcNoServidor calls it after switching to the bridge
        /// connection, so the value comes from the connection that switch selects.
        /// </summary>
        public static decimal getlimiteCreditoAtualizado(Guid ide)
        {
            Cli_ForDAL db = new Cli_ForDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido))
            };

            return db.get().Limite_Credito;
        }

        /// <summary>
        /// Formats only input that is exactly 14 characters long, as 2.3.3/4-2, without removing
        /// anything first: 12345678000190 becomes 12.345.678/0001-90. An already formatted
        /// 18-character string comes back unchanged.
        /// </summary>
        public static string setFormatCNPJ(string cnpj)
        {
            if (cnpj.Length == 14)
                cnpj = cnpj.Substring(0, 2) + "." + cnpj.Substring(2, 3) + "." + cnpj.Substring(5, 3) + "/" + cnpj.Substring(8, 4) + "-" + cnpj.Substring(12, 2);
            return cnpj;
        }

        /// <summary>
        /// Removes non-digits first; empty input becomes String.Empty. Digits matching the CNPJ
        /// length are split 2.3.3/4-2, digits matching the CPF length are split 3.3.3-2, and any
        /// other length is returned as bare digits, without punctuation.
        /// </summary>
        public static string getCpfCnpjFormatado(string doc)
        {
            doc = doc.isNotEmpty() ? doc.removeCaracteresExcetoOnlyNumero() : String.Empty;
            string formatted = String.Empty;
            if (doc.Length.Equals(Cnpj.LENGHT_CNPJ))
                formatted = doc.Substring(0, 2) + "." + doc.Substring(2, 3) + "." + doc.Substring(5, 3) + "/" + doc.Substring(8, 4) + "-" + doc.Substring(12, 2);
            else if (doc.Length.Equals(Cpf.LENGHT_CPF))
                formatted = doc.Substring(0, 3) + "." + doc.Substring(3, 3) + "." + doc.Substring(6, 3) + "-" + doc.Substring(9, 2);
            else
                formatted = doc;

            return formatted;
        }

        /// <summary>
        /// The write permission for the screen tied to this kind of record is checked before any
        /// validation or database work. The default kind skips the required-field rules.
        /// </summary>
        public static void saveWithValidPermission(Cli_For cliente, VALIDACAO_CADASTRO_CLIENTE tipoValidacao = VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_SEM_OBRIGATORIEDADE_INFORMACAO)
        {
            isValidPermissaoGravar(cliente);
            save(cliente, tipoValidacao);
        }

        /// <summary>
        /// The Ide is generated before isValid runs, so the Ide rule passes for new records.
        /// Validation runs before the transaction opens, so a validation failure never needs a
        /// rollback.
        /// </summary>
        public static void save(Cli_For cliente, VALIDACAO_CADASTRO_CLIENTE tipoValidacao = VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_SEM_OBRIGATORIEDADE_INFORMACAO)
        {
            cliente.Ide = cliente.Ide.genGuidIfEmpty();
            isValid(cliente, tipoValidacao);

            try
            {
                // Every step from here is inside the try. Any exception rolls back the inserts and
                // updates of the row and all related records, and throw; keeps the original
                // exception.
                DbHelper.get.BeginTransaction();

                // During sync the audit fields are left as they arrived, so the values from the
                // source are kept.
                if (!Login.get.IsSyncBridge)
                {
                    cliente.Funcionario_Alteracao = Login.get.copyUser;
                    cliente.DataAlteracao = DateTime.Now;
                }

                // The creator is filled when either the creator Ide or the creator code is
                // missing. DataCadastro is set only while it holds the default date, so updates
                // keep the first creation time.
                if (cliente.Cadastrado_Por__Ide.isEmpty() || cliente.CadastradoPor.isZero())
                    cliente.Funcionario_Cadastro = Login.get.copyUser;
                if (cliente.DataCadastro.isDefaultDate()) cliente.DataCadastro = DateTime.Now;

                // A code is generated here only during sync. Outside sync, isValid has already
                // demanded a nonzero code unless ModoBridge is on.
                if (cliente.Codigo.isZero() && Login.get.IsSyncBridge)
                    cliente.Codigo = genCodigo(cliente);

                // A photo that has bytes while the client's Foto__RelacionadoIde is empty gets a
                // RelacionadoIde generated on the Foto object itself.
                if (cliente.Foto.Imagem != null && cliente.Foto.Imagem.Length.isGreaterThanZero() && cliente.Foto__RelacionadoIde.isEmpty()) cliente.Foto.RelacionadoIde = cliente.Foto.RelacionadoIde.genGuidIfEmpty();

                Cli_ForDAL dbCliFor = new Cli_ForDAL();
                // Insert or update is chosen by whether a row with this Ide exists. Soft-deleted
                // rows count as existing, as noted at valNotExists.
                if (valNotExists(cliente))
                {
                    // In ModoBridge outside sync, a new record's code is cleared to 0 just before
                    // the insert, whatever code it had.
                    if (Login.get.ModoBridge && !Login.get.IsSyncBridge && cliente.Codigo.isNotZero()) cliente.Codigo = 0;
                    dbCliFor.insert(cliente);
                }
                else dbCliFor.update(cliente);

                // Runs when there are groups to keep or groups to remove, so removing the last
                // group still reaches the group save.
                if (cliente.Grupos.Any() || cliente.Grupos_Remover.Any()) Cli_For_Grupo_Mala_DiretaBLL.save(cliente.Grupos, cliente);

                // Contacts are saved only when the list is not empty; an empty list makes no
                // contact call.
                if (cliente.Contatos.Any()) Cli_For_ContatoBLL.saveListContatos(cliente.Contatos, cliente.Ide);

                // Each prescription and address is pointed at cliente.Ide first, so new child
                // records link to an Ide that may have been generated above.
                foreach (var receituario in cliente.pessoaReceituarios)
                {
                    receituario.Pessoa__Ide = cliente.Ide;
                    PessoaReceituarioBLL.save(receituario);
                }

                foreach (var endereco in cliente.Enderecos) { endereco.Pessoa__Ide = cliente.Ide; EnderecoPessoaBLL.save(endereco); }

                // When the client points to a photo but the image is missing or empty, the photo
                // row is deleted and the client's link is cleared in the database. Otherwise the
                // photo is saved.
                if (cliente.Foto__RelacionadoIde.isNotEmpty())
                {
                    if (cliente.Foto.Imagem == null || cliente.Foto.Imagem.Length.isZero())
                    {
                        FotoBLL.del(cliente.Foto);
                        removeRelacionadoIde(cliente);
                    }
                    else FotoBLL.save(cliente.Foto);
                }

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Updates only the Foto__RelacionadoIde column, to Guid.Empty, on the row with this
        /// client's Ide. The Cli_For object in memory is not changed.
        /// </summary>
        private static void removeRelacionadoIde(Cli_For cliente)
        {
            Cli_ForDAL db = new Cli_ForDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Foto__RelacionadoIde)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Foto__RelacionadoIde), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, cliente.Ide)
            };

            db.updateField();
        }

        /// <summary>
        /// Point-of-sale save: the basic sale checks run first, then the permission check, then the
        /// normal save with the given validation kind.
        /// </summary>
        public static void saveFromPDV(Cli_For obj, Movimento mov, VALIDACAO_CADASTRO_CLIENTE tipoValidacao = VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_SEM_OBRIGATORIEDADE_INFORMACAO)
        {
            validFormBasicFromPDV(obj, mov);
            saveWithValidPermission(obj, tipoValidacao);
        }

        /// <summary>
        /// Returns the existing record for this document when there is one. Otherwise it creates a
        /// minimal record with the next free code and a name built from the document, and saves it
        /// with VALIDACAO_SOFT, which beyond the base rules only demands CPF/CNPJ.
        /// </summary>
        public static Cli_For createCliForByCpf(string cpf)
        {
            Cli_For cliente = getByCpfOrCnpj(cpf, Cli_For.TIPO.N.toStringDescription());
            if(cliente.Ide.isEmpty())
            {
                cliente = new Cli_For();
                cliente.Codigo = nextCodigo();
                // The variable holds the length of the cleaned document, not a character. A length
                // equal to Cnpj.LENGHT_CNPJ makes the record juridical (J); any other length makes
                // it physical (F).
                int primeiroCaractereCpf = cpf.clearCaracteresEspeciais().Length;
                cliente.FisicaJuridica = primeiroCaractereCpf.Equals(Cnpj.LENGHT_CNPJ) ? FISICA_JURIDICA.J.toStringDescription() : FISICA_JURIDICA.F.toStringDescription();
                cliente.Tipo = Cli_For.TIPO.N.toStringDescription();
                // Name and CNPJ use the document exactly as given, punctuation included.
                cliente.Nome = "Consumidor - " + cpf;
                cliente.CNPJ = cpf;
                cliente.UF = Login.get.Filial.UF;
                // save checks that the code is not already used by another active record, so if
                // the code from nextCodigo is already taken, save throws.
                save(cliente, VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_SOFT);
            }
            return cliente;
        }

        /// <summary>
        /// Moves all three employee references from the old employee Ide to the new one. The three
        /// updates run one after another with no transaction opened here, and they touch rows of
        /// any Status.
        /// </summary>
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            updateCadastrado_Por__Ide(ideAntigo, ideNovo);
            updateAlterado_Por__Ide(ideAntigo, ideNovo);
            updateVendedor_Obrigatorio__Ide(ideAntigo, ideNovo);
        }


        public static void updateCadastrado_Por__Ide(Guid ideAntigo, Guid ideNovo)
        {
            // The same column is both the value being set and the filter, so the filter parameter
            // uses the "old" suffix. This keeps the two parameter names apart: the new Ide goes in
            // the SET, the old Ide in the WHERE.
            Cli_ForDAL db = new Cli_ForDAL();

            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Cadastrado_Por__Ide)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Cadastrado_Por__Ide, "old")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cadastrado_Por__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cadastrado_Por__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        public static void updateAlterado_Por__Ide(Guid ideAntigo, Guid ideNovo)
        {
            // Same pattern as updateCadastrado_Por__Ide, applied to Alterado_Por__Ide.
            Cli_ForDAL db = new Cli_ForDAL();

            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Alterado_Por__Ide)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Alterado_Por__Ide, "old")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Alterado_Por__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Alterado_Por__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        public static void updateVendedor_Obrigatorio__Ide(Guid ideAntigo, Guid ideNovo)
        {
            // Same pattern, applied to the mandatory seller reference Vendedor_Obrigatorio__Ide.
            Cli_ForDAL db = new Cli_ForDAL();

            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Vendedor_Obrigatorio__Ide)}";
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Vendedor_Obrigatorio__Ide, "old")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor_Obrigatorio__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor_Obrigatorio__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        public static void del(Guid ide)
        {
            // The record is loaded first because the permission screen comes from the client
            // object. The delete rules run before the permission check.
            Cli_For cliente = get(ide);

            isValidDelete(ide);
            isValidPermissaoApagar(cliente);

            // With the bridge on, deletion is soft: Status becomes Excluido and the record goes
            // through save, so the base isValid rules (code, Nome, Salario, Ide) must still pass.
            // Without the bridge the row is physically deleted by Ide.
            if (Login.get.BridgeOn)
            {
                cliente.Status = EnumExtension.toInt(Util.Enumerators.Registro.Status.Excluido);
                save(cliente);
            }
            else
            {
                Cli_ForDAL db = new Cli_ForDAL();
                db.where = $"{SqlFilter.equal(() => db.tbl.Ide)}";
                db.param = new List<SqlParameter>(){
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                };

                db.del();
            }
        }

        /// <summary>
        /// Runs no delete rules and no permission checks. By default it deletes every row except
        /// the one with code 1; passing false deletes all rows.
        /// </summary>
        public static void delAll(bool skipCliente1 = true)
        {
            Cli_ForDAL db = new Cli_ForDAL();
            if (skipCliente1)
            {
                db.where = $"{SqlFilter.notEqualOnlyField(() => db.tbl.Codigo)}";

                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.BigInt, long.Parse("1"))
                };

                db.del();
            }
            else
                db.delAll();
        }

        private static void isValidDelete(Guid ide)
        {
            // Find on the shared repository may return null, which is replaced by an empty Cli_For
            // so the code comparison cannot fail. The client with code Consumidor.CLIENTE_1 can
            // never be deleted.
            if ((db.Find(ide) ?? new Cli_For()).Codigo.Equals(Consumidor.CLIENTE_1)) throw new ExceptionFP("O cliente 1 não pode ser apagado.");
            if (MovimentoBLL.valExisteMovByCliente(ide)) throw new ExceptionFP("O cliente não pode ser apagado, pois existem vendas relacionadas.");

            if (Produto_FornecedoresBLL.verifAnyByProduto_Fornecedores(ide)) throw new ExceptionFP("O cliente não pode ser apagado, pois existem produtos relacionadas.");

            // This rule throws a plain Exception, unlike the ExceptionFP rules above it.
            if (FilialSocioBLL.hasAnyFilialSocio(ide)) throw new Exception("Esta pessoa está associada à uma filial!");
        }

        /// <summary>
        /// Adds one to the value getLastLong returns for Codigo among rows not marked Excluido.
        /// </summary>
        public static long nextCodigo()
        {
            Cli_ForDAL db = new Cli_ForDAL();

            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.field = SqlField.onlyField(() => db.tbl.Codigo);

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Util.Enumerators.Registro.Status.Excluido))
            };

            return db.getLastLong() + 1;
        }

        public static void upCodigo(Cli_For o)
        {
            // Passes the object straight to the shared repository's upCodigo.
            db.upCodigo(o);
        }

        /// <summary>
        /// Four cases. In sync with no stored row, or a stored code of 0, a new code comes from
        /// nextCodigo. In sync with a stored nonzero code, that stored code is reused. Outside sync
        /// with o.Codigo 0, a new code is generated. Outside sync with a nonzero o.Codigo, the
        /// result is 0. save calls this only in sync mode.
        /// </summary>
        public static long genCodigo(Cli_For o)
        {
            long codigo = 0;

            // The single | evaluates both sides, but each side's && short-circuits, so get(o.Ide)
            // runs only when IsSyncBridge is true.
            if ((Login.get.IsSyncBridge && (get(o.Ide) ?? new Cli_For()).Codigo.Equals(0)) | (!Login.get.IsSyncBridge && o.Codigo.Equals(0)))
            {
                codigo = nextCodigo();
            }
            else if (Login.get.IsSyncBridge)
            {
                codigo = (get(o.Ide) ?? new Cli_For()).Codigo;
            }

            return codigo;
        }

        /// <summary>
        /// Mutates and returns the same object, and does nothing when the row was not found (empty
        /// Ide). In sync mode it skips the city, country, price table, vehicle, employee, address
        /// and function lookups, but groups, contacts, mandatory seller and photo are always
        /// loaded.
        /// </summary>
        private static Cli_For fill(Cli_For obj)
        {
            if (obj.Ide.isNotEmpty())
            {
                if (!Login.get.IsSyncBridge)
                {
                    obj.Cidades = CidadesBLL.get(obj.UF, obj.Cidade);
                    obj.Pais = PaisBLL.get(obj.Pais.Ide);
                    obj.Tabela_Obrigatoria = TabelaPrecoBLL.get(obj.Tabela_Obrigatoria.Ide);
                    obj.Veiculo = VeiculoBLL.get(obj.Veiculo__Ide);
                    obj.Funcionario_Cadastro = FuncionarioBLL.get(obj.Cadastrado_Por__Ide);
                    obj.Funcionario_Alteracao = FuncionarioBLL.get(obj.Alterado_Por__Ide);
                    obj.Enderecos = EnderecoPessoaBLL.listByCliFor(obj.Ide, EnderecoPessoa.TIPO_ENDERECO.PRINCIPAL);
                    obj.Funcao = FuncionarioFuncaoBLL.get(obj.Funcao__Ide);
                }
                obj.Grupos = Cli_For_Grupo_Mala_DiretaBLL.list(obj.Ide);
                obj.Contatos = Cli_For_ContatoBLL.listByCliFor(obj.Ide);
                obj.Vendedor_Obrigatorio = FuncionarioBLL.get(obj.Vendedor_Obrigatorio.Ide);
                obj.Foto = FotoBLL.getByRelacionadoIde(obj.Foto__RelacionadoIde);
            }

            return obj;
        }

        /// <summary>
        /// Works only for records with a nonzero code. Each reference is reloaded only when its key
        /// is set. The tax class is tested by Codigo but fetched by Ide. The default price tables
        /// are always reloaded.
        /// </summary>
        public static Cli_For fillDadosPadrao(Cli_For obj)
        {
            if (!obj.Codigo.Equals(0))
            {
                if (!obj.ClasseObj.Codigo.Equals(0)) obj.ClasseObj = ClasseBLL.get(obj.ClasseObj.Codigo);
                if (!obj.SubclasseObj.Codigo.Equals(0)) obj.SubclasseObj = SubclasseBLL.get(obj.SubclasseObj.Codigo);
                if (!obj.GrupoObj.Codigo.Equals(0)) obj.GrupoObj = GrupoBLL.get(obj.GrupoObj.Codigo);
                if (!obj.FamiliaObj.Codigo.Equals(0)) obj.FamiliaObj = FamiliaBLL.get(obj.FamiliaObj.Codigo);
                if (!obj.MarcaObj.Ide.Equals(Guid.Empty)) obj.MarcaObj = MarcaBLL.get(obj.MarcaObj.Ide);
                if (!obj.Area_ImpressaoObj.Ide.Equals(Guid.Empty)) obj.Area_ImpressaoObj = Area_ImpressaoBLL.get(obj.Area_ImpressaoObj.Ide);
                if (!obj.Classificacao_MercadologicaObj.Ide.Equals(Guid.Empty)) obj.Classificacao_MercadologicaObj = Classificacao_MercadologicaBLL.get(obj.Classificacao_MercadologicaObj.Ide);
                if (!obj.Classe_ImpostoObj.Codigo.Equals(0)) obj.Classe_ImpostoObj = ClasseImpostoBLL.get(obj.Classe_ImpostoObj.Ide);
                obj.TabelaPrecoPadrao = CliForTabelaPrecoPadraoBLL.listJoinTabelaPreco(obj.Ide);
            }
            return obj;
        }

        /// <summary>
        /// Retorna os dados da Cli_For utilizando o código como parametro de pesquisa
        /// </summary>
        public static Cli_For get(long codigo)
        {
            // Rows marked Excluido are left out, so a soft-deleted code comes back as an empty,
            // unfilled object.
            Cli_ForDAL db = new Cli_ForDAL();
            db.where = "((" + SqlFilter.equal(() => db.tbl.Codigo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + "))";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.BigInt, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido))
            };

            return fill(db.get());
        }

        public static Cli_For getByIdIfood(Guid idIfood)
        {
            Cli_ForDAL db = new Cli_ForDAL();
            // Same shape as get by code, but matched on the IdIfood column; the result is filled.
            db.where = "((" + SqlFilter.equal(() => db.tbl.IdIfood) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + "))";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdIfood), SqlDbType.UniqueIdentifier, idIfood),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido))
            };

            return fill(db.get());
        }

        public static Cli_For getAndValidCliFor(Guid ide)
        {
            // get by Ide has no Status filter, so this also accepts a soft-deleted record. It
            // throws only when no row has the Ide.
            Cli_For cliente = get(ide);
            if (cliente.Ide.isEmpty()) throw new ExceptionFP("Não foi possível identificar o cliente selecionado");
            return cliente;
        }

        /// <summary>
        /// Returns the row without calling fill, so related entities and lists are not loaded.
        /// </summary>
        public static Cli_For getLight(long codigo)
        {
            Cli_ForDAL db = new Cli_ForDAL();

            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.BigInt, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido))
            };

            return db.get();
        }

        /// <summary>
        /// True when any active client points to the given country Ide.
        /// </summary>
        public static bool valExistePais(Guid ide)
        {
            Cli_ForDAL db = new Cli_ForDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Pais__Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pais__Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido))
            };

            return db.exists();
        }

        public static Cli_For get(Guid ide)
        {
            Cli_ForDAL db = new Cli_ForDAL();
            // Unlike the lookups by code, document or IdIfood, this has no Status filter, so rows
            // marked Excluido are still returned and filled.
            db.where = $"{SqlFilter.equal(() => db.tbl.Ide)}";
            db.param = new List<SqlParameter>(){
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
            };

            return fill(db.get());
        }

        public static Cli_For getWithFoto(long codigo)
        {
            // get already loads the photo through fill when the Ide is set. This loads it again
            // whenever the record has a photo link.
            Cli_For obj = get(codigo);
            if (obj.Foto__RelacionadoIde.isNotEmpty()) obj.Foto = FotoBLL.getByRelacionadoIde(obj.Foto__RelacionadoIde);
            return obj;
        }

        public static Cli_For getByCpfOrCnpj(string doc, string tipo)
        {
            // An empty document returns a new Cli_For at once, without a query. Only ".", "-" and
            // "/" are removed from the input, so other characters such as spaces stay in the
            // parameter. The column is compared with the same characters removed, and the first
            // active row is filled.
            if (doc.isEmpty()) return new Cli_For();

            Cli_ForDAL db = new Cli_ForDAL();

            List<string> caracteresRemover = new List<string>() { ".", "-", "/" };
            String cpfCnpj = doc.removeChars(caracteresRemover);

            db.where = $"{SqlFilter.equal(() => db.tbl.CNPJ, null, null, false, caracteresRemover)} AND {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CNPJ), SqlDbType.VarChar, cpfCnpj),
                SqlDbParameter.create(SqlFilter.get(() =>  db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido)),
            };

            return fill(db.get());
        }

        public static Cli_For getByCpfOrCnpj(string doc)
        {
            // Same query as the overload with tipo.
            if (doc.isEmpty()) return new Cli_For();

            Cli_ForDAL db = new Cli_ForDAL();

            List<string> caracteresRemover = new List<string>() { ".", "-", "/" };
            String cpfCnpj = doc.removeChars(caracteresRemover);

            db.where = $"{SqlFilter.equal(() => db.tbl.CNPJ, null, null, false, caracteresRemover)} AND {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CNPJ), SqlDbType.VarChar, cpfCnpj),
                SqlDbParameter.create(SqlFilter.get(() =>  db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido)),
            };

            return fill(db.get());
        }

        private static List<Cli_For> fillList(List<Cli_For> lo)
        {
            // Fills each element in place with one round of related queries per record and returns
            // the same list instance.
            lo.ForEach(i => { fill(i); });
            return lo;
        }

        /// <summary>
        /// Returns records not marked inactive and not Excluido, without fill. TIPO.T means all
        /// types; any other value adds a Tipo filter.
        /// </summary>
        public static List<Cli_For> listAllAtivosByTipo(TIPO tipo)
        {
            try
            {
                Cli_ForDAL db = new Cli_ForDAL();

                db.where = "(" + SqlFilter.equal(() => db.tbl.Inativo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido))
                };

                if (!tipo.Equals(TIPO.T))
                {
                    db.where += " AND (" + SqlFilter.equal(() => db.tbl.Tipo) + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, tipo));
                }

                var list = db.list();
                return list;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one paged query. The Status filter always applies; type, inactive, blocked and
        /// IdMercos filters are added when asked for; a text search over the selected fields is
        /// joined with OR and added as one AND group. The query is ordered by order_by or by Nome
        /// ascending, then paged with skip and take.
        /// </summary>
        public static List<Cli_For> list(string search_criteria, List<TIPO> tipos, List<FIELDS_FOR_SEARCH> fields,
            string order_by, int skip, int take, FILTRO_INATIVO filtroInativo = FILTRO_INATIVO.TODOS,
            FILTRO_BLOQUEADO filtroBloqueado = FILTRO_BLOQUEADO.TODOS, int filtroIdMercos = 0)
        {
            Cli_ForDAL db = new Cli_ForDAL();
            List<string> tiposStr = new List<string>();

            db.where = SqlFilter.notEqual(() => db.tbl.Status) + "";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido))
            };

            // An empty list, or one containing T, means no type filter. Only N, D, F, S and G are
            // turned into descriptions for the IN list.
            if (tipos.Count.isNotZero() && !tipos.Contains(TIPO.T))
            {
                if (tipos.Contains(TIPO.N)) tiposStr.Add(TIPO.N.toStringDescription());
                if (tipos.Contains(TIPO.D)) tiposStr.Add(TIPO.D.toStringDescription());
                if (tipos.Contains(TIPO.F)) tiposStr.Add(TIPO.F.toStringDescription());
                if (tipos.Contains(TIPO.S)) tiposStr.Add(TIPO.S.toStringDescription());
                if (tipos.Contains(TIPO.G)) tiposStr.Add(TIPO.G.toStringDescription());

                db.where += " AND " + SqlFilter.inForString(() => db.tbl.Tipo, tiposStr);
            }

            if (!filtroInativo.Equals(FILTRO_INATIVO.TODOS))
            {
                bool isInativo = filtroInativo.Equals(FILTRO_INATIVO.INATIVOS);

                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Inativo) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, isInativo));
            }

            if (!filtroBloqueado.Equals(FILTRO_BLOQUEADO.TODOS))
            {
                bool isBloqueado = filtroBloqueado.Equals(FILTRO_BLOQUEADO.BLOQUEADOS);

                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Bloqueado) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bloqueado), SqlDbType.Bit, isBloqueado));
            }

            // A filtroIdMercos of 0 means no IdMercos filter.
            if (filtroIdMercos.isNotZero())
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.IdMercos) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdMercos), SqlDbType.Int, filtroIdMercos));
            }

            // An empty fields list searches every field listed below; otherwise only the chosen
            // ones are searched.
            if (search_criteria.isNotEmpty())
            {
                string where_param = string.Empty;
                // These characters are removed from the stored column for CNPJ, Inscricao, CEP and
                // phone comparisons. Only the phone parameters also remove them from the search
                // text.
                List<string> caracteresRemover = new List<string>() { " ", "(", ")", "-", ".", "/" };

                // A leading "*" switches to likeAll mode. The rest of the text is upper-cased and
                // split on "*", so "*ana*centro" gives the keys ANA and CENTRO, which are passed
                // to likeAll for each field. Each field here still adds a parameter holding the
                // whole search text wrapped in %.
                if (search_criteria.StartsWith("*"))
                {
                    var search_key = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    if (fields.Contains(FIELDS_FOR_SEARCH.NOME) || fields.Any() == false)
                    {
                        var _Nome = "(" + SqlFilter.likeAll(() => db.tbl.Nome, search_key, caracterCaseInsensitive: true) + ")";
                        where_param = where_param.isEmpty() ? _Nome : where_param + " OR " + _Nome;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.FANTASIA) || fields.Any() == false)
                    {
                        var _Fantasia = "(" + SqlFilter.likeAll(() => db.tbl.Fantasia, search_key, caracterCaseInsensitive: true) + ")";
                        where_param = where_param.isEmpty() ? _Fantasia : where_param + " OR " + _Fantasia;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fantasia), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CNPJ) || fields.Any() == false)
                    {
                        var _CNPJ = "(" + SqlFilter.likeAll(() => db.tbl.CNPJ, search_key, caracterCaseInsensitive: true, charsToReplace: caracteresRemover) + ")";
                        where_param = where_param.isEmpty() ? _CNPJ : where_param + " OR " + _CNPJ;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CNPJ), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.ENDERECO) || fields.Any() == false)
                    {
                        var _Endereco = "(" + SqlFilter.likeAll(() => db.tbl.Endereco, search_key, caracterCaseInsensitive: true) + ")";
                        where_param = where_param.isEmpty() ? _Endereco : where_param + " OR " + _Endereco;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Endereco), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.INSCRICAO) || fields.Contains(FIELDS_FOR_SEARCH.RG) || fields.Any() == false)
                    {
                        var _Inscricao = "(" + SqlFilter.likeAll(() => db.tbl.Inscricao, search_key, caracterCaseInsensitive: true, charsToReplace: caracteresRemover) + ")";
                        where_param = where_param.isEmpty() ? _Inscricao : where_param + " OR " + _Inscricao;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inscricao), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.BAIRRO) || fields.Any() == false)
                    {
                        var _Bairro = "(" + SqlFilter.likeAll(() => db.tbl.Bairro, search_key, caracterCaseInsensitive: true) + ")";
                        where_param = where_param.isEmpty() ? _Bairro : where_param + " OR " + _Bairro;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bairro), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.UF) || fields.Any() == false)
                    {
                        var _Uf = "(" + SqlFilter.likeAll(() => db.tbl.UF, search_key, caracterCaseInsensitive: true) + ")";
                        where_param = where_param.isEmpty() ? _Uf : where_param + " OR " + _Uf;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.UF), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CIDADE) || fields.Any() == false)
                    {
                        var _Cidade = "(" + SqlFilter.likeAll(() => db.tbl.Cidade, search_key, caracterCaseInsensitive: true) + ")";
                        where_param = where_param.isEmpty() ? _Cidade : where_param + " OR " + _Cidade;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cidade), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CEP) || fields.Any() == false)
                    {
                        var _Cep = "(" + SqlFilter.likeAll(() => db.tbl.CEP, search_key, caracterCaseInsensitive: true, charsToReplace: caracteresRemover) + ")";
                        where_param = where_param.isEmpty() ? _Cep : where_param + " OR " + _Cep;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CEP), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.EMAIL) || fields.Any() == false)
                    {
                        var _Email = "(" + SqlFilter.likeAll(() => db.tbl.Email, search_key, caracterCaseInsensitive: true) + ")";
                        where_param = where_param.isEmpty() ? _Email : where_param + " OR " + _Email;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Email), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.FONE) || fields.Any() == false)
                    {
                        // Fone1 and Fone2 conditions are joined by OR inside this one fragment, so
                        // either phone can match.
                        var _Telefone = "(" + SqlFilter.likeAll(() => db.tbl.Fone1, search_key, caracterCaseInsensitive: true, charsToReplace: caracteresRemover) + ") OR " +
                                        "(" + SqlFilter.likeAll(() => db.tbl.Fone2, search_key, caracterCaseInsensitive: true, charsToReplace: caracteresRemover) + ")";
                        where_param = where_param.isEmpty() ? _Telefone : where_param + " OR " + _Telefone;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fone1), SqlDbType.VarChar, "%" + search_criteria.removeChars(caracteresRemover) + "%"));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fone2), SqlDbType.VarChar, "%" + search_criteria.removeChars(caracteresRemover) + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CONTATO) || fields.Any() == false)
                    {
                        var _Contato = "(" + SqlFilter.likeAll(() => db.tbl.Contato, search_key, caracterCaseInsensitive: true) + ")";
                        where_param = where_param.isEmpty() ? _Contato : where_param + " OR " + _Contato;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Contato), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CODIGO) || fields.Any() == false)
                    {
                        // Codigo is searched without the case-insensitive option, and its
                        // parameter is sent as VarChar text.
                        var _Codigo = "(" + SqlFilter.likeAll(() => db.tbl.Codigo, search_key) + ")";
                        where_param = where_param.isEmpty() ? _Codigo : where_param + " OR " + _Codigo;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }
                }
                else
                {
                    // Without "*", each selected field gets a single LIKE condition, and its
                    // parameter is the search text wrapped in %.
                    if (fields.Contains(FIELDS_FOR_SEARCH.NOME) || fields.Any() == false)
                    {
                        var _Nome = "(" + SqlFilter.like(() => db.tbl.Nome) + ")";
                        where_param = where_param.isEmpty() ? _Nome : where_param + " OR " + _Nome;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.FANTASIA) || fields.Any() == false)
                    {
                        var _Fantasia = "(" + SqlFilter.like(() => db.tbl.Fantasia) + ")";
                        where_param = where_param.isEmpty() ? _Fantasia : where_param + " OR " + _Fantasia;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fantasia), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CNPJ) || fields.Any() == false)
                    {
                        var _CNPJ = "(" + SqlFilter.like(() => db.tbl.CNPJ, charsToReplace: caracteresRemover) + ")";
                        where_param = where_param.isEmpty() ? _CNPJ : where_param + " OR " + _CNPJ;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CNPJ), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.ENDERECO) || fields.Any() == false)
                    {
                        var _Endereco = "(" + SqlFilter.like(() => db.tbl.Endereco) + ")";
                        where_param = where_param.isEmpty() ? _Endereco : where_param + " OR " + _Endereco;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Endereco), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    // Inscricao and RG share the Inscricao column. Choosing only INSCRICAO limits
                    // the match to juridical (J) records and choosing only RG to physical (F)
                    // records; choosing both, or no fields at all, adds no restriction.
                    if (fields.Contains(FIELDS_FOR_SEARCH.INSCRICAO) || fields.Contains(FIELDS_FOR_SEARCH.RG) || fields.Any() == false)
                    {
                        var _Inscricao = "(" + SqlFilter.like(() => db.tbl.Inscricao, charsToReplace: caracteresRemover) + ")";

                        if (fields.Contains(FIELDS_FOR_SEARCH.INSCRICAO) && !fields.Contains(FIELDS_FOR_SEARCH.RG))
                        {
                            // The added AND sits inside the OR chain with no extra parentheses.
                            // SQL evaluates AND before OR, so "(Inscricao LIKE) AND
                            // (FisicaJuridica =)" still acts as one alternative.
                            _Inscricao += " AND (" + SqlFilter.equal(() => db.tbl.FisicaJuridica) + ")";
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FisicaJuridica), SqlDbType.VarChar, FISICA_JURIDICA.J.toStringDescription()));
                        }
                        else if (fields.Contains(FIELDS_FOR_SEARCH.RG) && !fields.Contains(FIELDS_FOR_SEARCH.INSCRICAO))
                        {
                            _Inscricao += " AND (" + SqlFilter.equal(() => db.tbl.FisicaJuridica) + ")";
                            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.FisicaJuridica), SqlDbType.VarChar, FISICA_JURIDICA.F.toStringDescription()));
                        }

                        where_param = where_param.isEmpty() ? _Inscricao : where_param + " OR " + _Inscricao;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inscricao), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.BAIRRO) || fields.Any() == false)
                    {
                        var _Bairro = "(" + SqlFilter.like(() => db.tbl.Bairro) + ")";
                        where_param = where_param.isEmpty() ? _Bairro : where_param + " OR " + _Bairro;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Bairro), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.UF) || fields.Any() == false)
                    {
                        var _Uf = "(" + SqlFilter.like(() => db.tbl.UF) + ")";
                        where_param = where_param.isEmpty() ? _Uf : where_param + " OR " + _Uf;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.UF), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CIDADE) || fields.Any() == false)
                    {
                        var _Cidade = "(" + SqlFilter.like(() => db.tbl.Cidade) + ")";
                        where_param = where_param.isEmpty() ? _Cidade : where_param + " OR " + _Cidade;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cidade), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CEP) || fields.Any() == false)
                    {
                        var _Cep = "(" + SqlFilter.like(() => db.tbl.CEP, charsToReplace: caracteresRemover) + ")";
                        where_param = where_param.isEmpty() ? _Cep : where_param + " OR " + _Cep;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CEP), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.EMAIL) || fields.Any() == false)
                    {
                        var _Email = "(" + SqlFilter.like(() => db.tbl.Email) + ")";
                        where_param = where_param.isEmpty() ? _Email : where_param + " OR " + _Email;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Email), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.FONE) || fields.Any() == false)
                    {
                        // As in the star branch, a match on either phone is enough, and the phone
                        // parameter has the separator characters removed.
                        var _Telefone = "(" + SqlFilter.like(() => db.tbl.Fone1, charsToReplace: caracteresRemover) + ") OR " +
                                        "(" + SqlFilter.like(() => db.tbl.Fone2, charsToReplace: caracteresRemover) + ")";
                        where_param = where_param.isEmpty() ? _Telefone : where_param + " OR " + _Telefone;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fone1), SqlDbType.VarChar, "%" + search_criteria.removeChars(caracteresRemover) + "%"));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fone2), SqlDbType.VarChar, "%" + search_criteria.removeChars(caracteresRemover) + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CONTATO) || fields.Any() == false)
                    {
                        var _Contato = "(" + SqlFilter.like(() => db.tbl.Contato) + ")";
                        where_param = where_param.isEmpty() ? _Contato : where_param + " OR " + _Contato;

                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Contato), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }

                    if (fields.Contains(FIELDS_FOR_SEARCH.CODIGO) || fields.Any() == false)
                    {
                        var _Codigo = "(" + SqlFilter.like(() => db.tbl.Codigo) + ")";

                        where_param = where_param.isEmpty() ? _Codigo : where_param + " OR " + _Codigo;
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, "%" + search_criteria + "%"));
                    }
                }

                // The field conditions joined by OR are wrapped in one parenthesis group, so they
                // are ANDed with the earlier filters as a whole, for example Status <> x AND (Nome
                // LIKE a OR Fantasia LIKE b).
                if (where_param.isNotEmpty()) db.where += " AND (" + where_param + ")";
            }

            // A non-empty order_by is used as given; otherwise the list is ordered by Nome
            // ascending.
            db.orderby = order_by.isNotEmpty() ? order_by : SqlOrderBy.ascending(() => db.tbl.Nome);
            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
        }

        /// <summary>
        /// Builds an unsaved supplier record from the first node of the given list, reading
        /// elements by tag name. GetElementsByTagName searches all descendants, so each tag is
        /// taken from its first occurrence anywhere under that node.
        /// </summary>
        public static Cli_For XMLToCLi_For(XmlNodeList node, bool pesFisica)
        {
            try
            {
                Cli_For cli = new Cli_For();

                // CNPJ wins when both tags exist; CPF is read only when there is no CNPJ element.
                // Either one goes into the CNPJ property.
                if (((XmlElement)node[0]).GetElementsByTagName("CNPJ")[0] != null) cli.CNPJ = ((XmlElement)node[0]).GetElementsByTagName("CNPJ")[0].InnerText;
                else if (((XmlElement)node[0]).GetElementsByTagName("CPF")[0] != null) cli.CNPJ = ((XmlElement)node[0]).GetElementsByTagName("CPF")[0].InnerText;

                if (((XmlElement)node[0]).GetElementsByTagName("xNome")[0] != null) cli.Nome = ((XmlElement)node[0]).GetElementsByTagName("xNome")[0].InnerText;

                // Fantasia is passed through formatMaxLenght(50) before it is stored; no other
                // field here is shortened.
                if (((XmlElement)node[0]).GetElementsByTagName("xFant")[0] != null) cli.Fantasia = ((XmlElement)node[0]).GetElementsByTagName("xFant")[0].InnerText.formatMaxLenght(50);

                if (((XmlElement)node[0]).GetElementsByTagName("IE")[0] != null) cli.Inscricao = ((XmlElement)node[0]).GetElementsByTagName("IE")[0].InnerText;
                // Inscricao equal to ISENTO in any letter case gives Tipo_IE "I"; any other text
                // gives "C".
                cli.Tipo_IE = cli.Inscricao.ToUpper().Equals("ISENTO") ? "I" : "C";

                // Tipo is always "F" here, while FisicaJuridica follows pesFisica: F when true, J
                // when false.
                cli.Tipo = 'F'.ToString();
                cli.FisicaJuridica = (pesFisica ? 'F' : 'J').ToString();

                // Address fields are read only under the enderEmit element. When that element is
                // absent, NodeEndereco[0] is null and the first address read throws, which the
                // catch below rethrows.
                XmlNodeList NodeEndereco = ((XmlElement)node[0]).GetElementsByTagName("enderEmit");

                if (((XmlElement)NodeEndereco[0]).GetElementsByTagName("xLgr")[0] != null)
                    cli.Endereco = ((XmlElement)NodeEndereco[0]).GetElementsByTagName("xLgr")[0].InnerText;

                if (((XmlElement)NodeEndereco[0]).GetElementsByTagName("nro")[0] != null)
                    cli.Numero = ((XmlElement)NodeEndereco[0]).GetElementsByTagName("nro")[0].InnerText;

                if (((XmlElement)NodeEndereco[0]).GetElementsByTagName("xCpl")[0] != null)
                    cli.Complemento = ((XmlElement)NodeEndereco[0]).GetElementsByTagName("xCpl")[0].InnerText;

                if (((XmlElement)NodeEndereco[0]).GetElementsByTagName("xBairro")[0] != null)
                    cli.Bairro = ((XmlElement)NodeEndereco[0]).GetElementsByTagName("xBairro")[0].InnerText;

                if (((XmlElement)NodeEndereco[0]).GetElementsByTagName("xMun")[0] != null)
                    cli.Cidade = ((XmlElement)NodeEndereco[0]).GetElementsByTagName("xMun")[0].InnerText;

                if (((XmlElement)NodeEndereco[0]).GetElementsByTagName("UF")[0] != null)
                    cli.UF = ((XmlElement)NodeEndereco[0]).GetElementsByTagName("UF")[0].InnerText;

                if (((XmlElement)NodeEndereco[0]).GetElementsByTagName("CEP")[0] != null)
                    cli.CEP = ((XmlElement)NodeEndereco[0]).GetElementsByTagName("CEP")[0].InnerText;

                if (((XmlElement)NodeEndereco[0]).GetElementsByTagName("fone")[0] != null)
                    cli.Fone1 = ((XmlElement)NodeEndereco[0]).GetElementsByTagName("fone")[0].InnerText;

                return cli;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads through the shared repository the records whose DataAlteracao falls within the
        /// sync range, ends included, ordered by DataAlteracao and paged with BridgeBLL.SKIP and
        /// TAKE, then fills each one. There is no Status filter, so soft-deleted records are
        /// included.
        /// </summary>
        public static List<Cli_For> listByBridge()
        {
            Expression<Func<Cli_For, bool>> whereClause = i => i.DataAlteracao >= BridgeBLL.DateRangeToSync.StartDate && i.DataAlteracao <= BridgeBLL.DateRangeToSync.EndDate;
            return fillList(db.Get(whereClause).OrderBy(i => i.DataAlteracao).Skip(BridgeBLL.SKIP).Take(BridgeBLL.TAKE).ToList());
        }

        public static int countCliFor()
        {
            // Counts the same DataAlteracao range as listByBridge, also without a Status filter.
            return db.Get(i => i.DataAlteracao >= BridgeBLL.DateRangeToSync.StartDate && i.DataAlteracao <= BridgeBLL.DateRangeToSync.EndDate).Count();
        }

        public static int countClienteCadastrado()
        {
            // Counts every row not marked Excluido, inactive rows included.
            Cli_ForDAL db = new Cli_ForDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido)),
                            };

            return db.count();
        }

        /// <summary>
        /// The delivery address is used when it has an Ide; otherwise the main address is used.
        /// </summary>
        private static EnderecoPessoa getEnderecoEntregaOrPrincipal(EnderecoPessoa enderecoPrincipal, EnderecoPessoa enderecoEntrega) => (enderecoEntrega.Ide.isEmpty()) ? enderecoPrincipal : enderecoEntrega;
        /// <summary>
        /// With the default isDelivery = true the area check always runs. Passing false makes it
        /// depend on mov.isDelivery().
        /// </summary>
        public static void validAreaEntregaToAddCliente(Movimento mov, Cli_For cliente, bool isDelivery = true)
        {
            if ((isDelivery || mov.isDelivery()) && AreaEntregaBLL.hasNotAnyAreaEntregaByAddress(getEnderecoEntregaOrPrincipal(cliente.EnderecoPrincipal, mov.EnderecoEntrega))) throw new ExceptionFP("Cliente não possui área de entrega configurada.");
        }

        public static string getSituacaoConsultaSpcCliente(Cli_For cliente)
        {
            try
            {
                // A default query date means no SPC query was ever made, so a request to query
                // comes back first.
                if (cliente.DataConsultaSpc.isDefaultDate()) return "Necessário fazer consulta SPC do cliente atual.";

                // Only a validity date before today counts as expired. Validity yesterday gives 1
                // and "dia vencido"; three days ago gives 3 and "dias vencidos". Validity today or
                // later returns an empty string.
                if (cliente.DataValidadeConsultaSpc < DateTime.Today)
                {
                    int day = (DateTime.Today.Date - cliente.DataValidadeConsultaSpc.Date).Days;
                    string complemento = day > 1 ? "dias vencidos" : "dia vencido";
                    return $"Última consulta SPC: {cliente.DataConsultaSpc.ToString("dd/MM/yyyy")}. Há {day} {complemento}.";
                }

                return string.Empty;
            }
            catch
            {
                throw;
            }
        }

        public static void validAlterarFuncionario(Cli_For o, Funcionario f)
        {
            // Throws only when the user lacks the permission and the client has a mandatory seller
            // (nonzero code) different from the new employee f. A client with no mandatory seller,
            // or the same seller, always passes.
            if (!CommonBLL.valPermissao(Tela.Altera_Vendedor_Obrigatorio_Cliente, Tipo.Permitir, Login.get.User) && (!o.Vendedor_Obrigatorio.Codigo.Equals(0) && !o.Vendedor_Obrigatorio.Codigo.Equals(f.Codigo)))
                throw new ExceptionFP("Não é possível alterar vendedor para clientes com vendedor obrigatório. Verifique sua permissão");
        }

        public static void verificaLimiteCreditoAndAtrasoAndSpcNoServidor(Movimento mov, FormaPagamento forma, decimal valor)
        {
            try
            {
                List<int> formas = new List<int>() { EnumExtension.toInt(FormaPagamento.TIPO_FORMA_PAGAMENTO.Prazo), EnumExtension.toInt(FormaPagamento.TIPO_FORMA_PAGAMENTO.CrediarioHibrido) };

                // Checks run only when the movement is not released, at least one of the overdue,
                // credit limit or SPC options is on, and the payment type is Prazo or
                // CrediarioHibrido. The cast to Saida_Config is inside the try, so a failed cast
                // ends up as the generic message.
                if (!mov.Liberou_Saida
                    && (((Saida_Config)Login.get.PDV).ClienteAtraso
                        || ((Saida_Config)Login.get.PDV).VerificarLimiteCredito
                        || Login.get.PDV.ExibirAlertaSpc)
                    && formas.Contains(forma.Tipo))
                {
                    // Switches to the bridge connection before reading the limit and accounts, so
                    // those come from the server when the bridge is on.
                    BridgeBLL.changeToBridgeIfBridgeOn();

                    // Adds up the installments of the counted payment types already on the
                    // movement; the new amount valor is added separately below.
                    decimal totalPrazo = mov.Financeiro.Where(i => formas.Contains(i.Forma_Pagamento.Tipo)).Sum(i => i.Valor);
                    decimal limiteCredito = getlimiteCreditoAtualizado(mov.Cli_For.Ide);

                    // Only the first matching rule throws, in this order: expired SPC query,
                    // overdue accounts, credit limit.
                    if (Login.get.PDV.ExibirAlertaSpc && mov.Cli_For.consultaSPCVencida && !CommonBLL.valPermissaoNegativaBoolean(Entity.Tela.NaoPermiteRecebimentoClienteSPCVencido, Tipo.Permitir))
                        throw new ExceptionFP("Não é possível vender para cliente com consulta vencida do SPC.");
                    else if (((Saida_Config)Login.get.PDV).ClienteAtraso && Financeiro_ContaBLL.checkClienteContaAtraso(mov.Cli_For.Ide))
                        throw new ExceptionFP("Cliente possui contas em atraso, não é permitido vender a prazo para clientes com conta em atraso.\nUtilize a opção \"Liberar Venda\" caso necessário");
                    else if (((Saida_Config)Login.get.PDV).VerificarLimiteCredito && limiteCredito > 0 && ((valor + totalPrazo + Financeiro_ContaBLL.getTotalDebitoServer(mov.Cli_For)) > limiteCredito))
                        throw new ExceptionFP("O total deste parcelamento ultrapassa o limite de crédito disponível do cliente.\nUtilize a opção \"Liberar Venda\" caso necessário");
                }

                // Switches back to local on success; the finally block switches back again on
                // every path.
                BridgeBLL.changeToLocalIfBridgeOn();
            }
            catch (ExceptionFP)
            {
                throw;
            }
            catch (Exception)
            {
                throw new Exception("Não foi possível verificar limite de crédito e contas em atraso no servidor.\nUtilize a opção \"Liberar Venda\" caso necessário");
            }
            finally
            {
                Entity.Common.hideSplashScreen();
                BridgeBLL.changeToLocalIfBridgeOn();
            }
        }

        /// <summary>
        /// Returns false without any query for a client with code 0, the client
        /// Consumidor.CLIENTE_1 or the given default client. Otherwise it checks overdue accounts
        /// over the bridge connection.
        /// </summary>
        public static bool checkEmAtrasoByBridge(Cli_For CliFor, Guid ClientePadrao)
        {
            try
            {
                if (CliFor.Codigo.isNotZero() && !CliFor.Codigo.Equals(Consumidor.CLIENTE_1) && !CliFor.Ide.Equals(ClientePadrao))
                {
                    BridgeBLL.changeToBridgeIfBridgeOn();

                    bool atraso = Financeiro_ContaBLL.checkClienteContaAtraso(CliFor.Ide);

                    BridgeBLL.changeToLocalIfBridgeOn();

                    return atraso;
                }
                return false;
            }
            catch (Exception)
            {
                throw new Exception("Não foi possível verificar limite de crédito e contas em atraso no servidor.\nUtilize a opção \"Liberar Venda\" caso necessário");
            }
            finally
            {
                Entity.Common.hideSplashScreen();
                BridgeBLL.changeToLocalIfBridgeOn();
            }
        }

        public static List<Cli_For> listWithPaisCidade(List<Guid> listIde, bool filtraExcluidos = true)
        {
            // An empty id list returns an empty list with no query.
            if (!listIde.Any()) return new List<Cli_For>();

            Cli_ForDAL db = new Cli_ForDAL();
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.PaisDR.allFields()}, 
                           {db.tbl.CidadesDR.allFields()}";

            // Inner joins to city (on UF and Cidade) and to country (on Pais__Ide), so a client
            // with no matching city or country row is left out of the result.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.CidadesDR.TABLE_ALIAS,
                        new List<Expression<Func<int>>>() { () => db.tbl.UF, () => db.tbl.Cidade },
                        new List<Expression<Func<int>>>() { () => db.tbl.CidadesDR.UF, () => db.tbl.CidadesDR.Cidade }, db.tbl.TABLE_ALIAS) + $@"
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.PaisDR.TABLE_ALIAS, () => db.tbl.Pais__Ide, () => db.tbl.PaisDR.Ide)}";

            db.where = $"{SqlFilter.inForGuid(() => db.tbl.Ide, listIde)}";
            // When filtraExcluidos is false, the Status condition is not added and no parameter
            // list is assigned here.
            if(filtraExcluidos)
            {
                db.where += $" AND {SqlFilter.notEqual(() => db.tbl.Status)}";
                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Excluido)),
                };
            }   

            return db.listWithPaisCidade();
        }

        /// <summary>
        /// Faz a pesquisa dos cli_fors pela lista de guids informada
        /// </summary>
        public static List<Cli_For> listWithGuidRange(FichaParameter parameter)
        {
            // Has no Status filter and does not fill the results. The ids go into the where text
            // through inForGuid, so the parameter list stays empty.
            Cli_ForDAL db = new Cli_ForDAL();

            db.where = $"{SqlFilter.inForGuid(()=> db.tbl.Ide, parameter.ListIdesPessoas)}";
            db.param = new List<SqlParameter>();
            
            return db.list();
        }

        public static void isValidSearchCliente(Cli_For obj, Movimento movimento)
        {
            // A movement that cannot be edited blocks any change of client.
            if (movimento.isNotEditable) throw new ExceptionFP("Movimento já efetivado.");

            // In receiving mode, the client cannot be changed to one with a mandatory price table,
            // a positive discount or a mandatory seller.
            if (movimento.ModoRecebimento && (obj.Tabela_Obrigatoria.Ide.isNotEmpty() || obj.Desc_Percentual > 0 || obj.Vendedor_Obrigatorio.Ide.isNotEmpty()))
                throw new ExceptionFP("Movimento em modo recebimento. \nNão é permitido trocar para cliente que tenha desconto, ou tabela, ou vendedor obrigatório.");
        }
        /// <summary>
        /// The screen whose access permission is checked depends on the client object.
        /// </summary>
        public static void isValidAcessarPessoa(Cli_For cliFor) => CommonBLL.valPermissaoNegativa(cliFor.getTipoTelaAcessar, Tipo.Permitir);

        public static void isValidApagarLog(Cli_For cliente)
        {
            // The log entry is written before the permission check, so a delete attempt is logged
            // even when the permission check then throws.
            LogBLL.save(Tipo.Apagar, cliente.getTipoTelaGravarApagar.logApagou($"{cliente.Codigo} - ide: {cliente.Ide}"), cliente.getTipoTelaGravarApagar);
            CommonBLL.valPermissao(cliente.getTipoTelaGravarApagar, Tipo.Apagar);
        }

        /// <summary>
        /// Write and delete permissions are checked against the screen the client object reports
        /// through getTipoTelaGravarApagar.
        /// </summary>
        public static void isValidPermissaoGravar(Cli_For cliente) => CommonBLL.valPermissao(cliente.getTipoTelaGravarApagar, Tipo.Gravar);

        public static void isValidPermissaoApagar(Cli_For cliente) => CommonBLL.valPermissao(cliente.getTipoTelaGravarApagar, Tipo.Apagar);

        /// <summary>
        /// Shared static repository used by isValidDelete (Find), upCodigo, listByBridge and
        /// countCliFor; methods that declare a local db hide it.
        /// </summary>
        private static DAL.Repositorys.Cli_ForRepository db = new DAL.Repositorys.Cli_ForRepository();
    }
}
