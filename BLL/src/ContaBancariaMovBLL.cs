/*
 * Manages bank-account movements: checking, saving as insert or update, deleting or marking
 * deleted, querying with running balances, importing OFX statements, and linking movements to
 * financial accounts. Each query method builds a fresh ContaBancariaMovDAL and sets its where text
 * from SqlFilter helpers. It then fills a parameter list whose names come from SqlFilter.get on
 * the same columns and runs the query. save fills a missing Ide, checks the record, stamps
 * DataAlteracao and picks insert or update through valNotExists; importOFX and
 * efetivaPagamentoViaContaCorrente both end in save. delTransaction runs logging, deletion and
 * optional undoing of settlements inside one DbHelper transaction and commits only after all of
 * them succeed.
 */
namespace BLL
{
    using DAL;
    using DAL.DataRecords;
    using DAL.Repositorys;
    using DevExpress.Xpf.Core;
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using OFXSharp;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using Util;
    using Util.Enumerators;
    using Util.Exceptions;
    using Util.Extensions;
    using static Entity.Financeiro_Conta;

    public class ContaBancariaMovBLL
    {
        /// <summary>
        /// Static, so one instance is shared by every caller; the methods below declare a local db,
        /// which hides this field inside them.
        /// </summary>
        private static Conta_Corrente_MovRepository db = new Conta_Corrente_MovRepository();

        /// <summary>
        /// Throws ExceptionFP on the first failed rule. Negative values pass because only zero is
        /// rejected, and debits are stored negative (see efetivaPagamentoViaContaCorrente).
        /// </summary>
        public static void val(ContaBancariaMov obj)
        {
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório");
            if (obj.ContaBancaria__Ide.isEmpty()) throw new ExceptionFP("Ide da Conta é obrigatório");
            if (obj.Valor == 0) throw new ExceptionFP("Valor não pode ser zero");
            if (string.IsNullOrEmpty(obj.Descricao)) throw new ExceptionFP("Descrição é obrigatória");
        }

        /// <summary>
        /// Filters on Ide alone, with no Status condition, so a row already marked Excluido still
        /// counts as existing and save updates it instead of inserting a duplicate key.
        /// </summary>
        public static bool valNotExists(ContaBancariaMov obj)
        {
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return db.notExists();
        }

        public static void save(ContaBancariaMov obj)
        {
            // The Ide has to be filled before val, which would otherwise reject every new record.
            if (obj.Ide.isEmpty()) obj.Ide = Guid.NewGuid();

            val(obj);
            // Set only after val passes, so a rejected object keeps its previous DataAlteracao.
            obj.DataAlteracao = DateTime.Now;

            ContaBancariaMovDAL rep = new ContaBancariaMovDAL();
            // valNotExists runs its own query on Ide, so insert or update is decided by the
            // database state at this moment.
            if (valNotExists(obj)) rep.insert(obj);
            else rep.update(obj);
        }

        [Obsolete("Metodo que deve ser passado para o save depois de refatorar o unitofwork")]
        public static void old_save(ContaBancariaMov obj, UnitOfWork unitOfWork)
        {
            Conta_Corrente_MovRepository rep = new Conta_Corrente_MovRepository();

            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();

            val(obj);
            obj.DataAlteracao = DateTime.Now;

            if (rep.Find(unitOfWork.Context, obj.Ide) == null) rep.Add(obj, unitOfWork.Context);
            else rep.Update(obj, unitOfWork.Context);
            rep.Commit();
        }

        /// <summary>
        /// Order matters: the log entry is written first, then the movement is removed, then
        /// settlements are undone. Any exception rolls all three back and is rethrown to the
        /// caller.
        /// </summary>
        public static void delTransaction(ContaBancariaMov conta, bool desfazerQuitacoes = false)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Entity.Tela.ContaBancariaMov.logApagou(conta.Ide.ToString()), Entity.Tela.ContaBancariaMov);

                // Without the bridge the row is physically deleted. With it, the row is reloaded
                // and saved with Excluido status, so it stays in the table but every query here
                // that filters Status out skips it.
                if (!Login.get.BridgeOn) del(conta.Ide);
                else
                {
                    // Verificando se existe a conta para apagar e marca a exclusão
                    ContaBancariaMov reg = get(conta.Ide);
                    reg.Status = Registro.Status.Excluido.toInt();
                    save(reg);
                }

                // desassociarContas reads conta.ContaBancariaMovFinanceiroConta from the object
                // passed in, not from the reloaded record, so the caller must supply it filled.
                if (desfazerQuitacoes) desassociarContas(conta);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Hard delete by Ide with no Status condition, no log and no transaction of its own;
        /// delTransaction adds those around it.
        /// </summary>
        public static void del(Guid pk)
        {
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
            };
            db.del();
        }

        /// <summary>
        /// Hands everything to the DAL's delAll; no where or parameters are set here.
        /// </summary>
        public static void delAll()
        {
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();
            db.delAll();
        }

        /// <summary>
        /// Loads the child links for a single movement and returns the same instance so get can
        /// return it directly.
        /// </summary>
        static ContaBancariaMov fill(ContaBancariaMov obj)
        {
            obj.ContaBancariaMovLink = ContaBancariaMovLinkBLL.fillLinkFilho(obj);
            return obj;
        }

        /// <summary>
        /// Loads joined fields and the default join. A row marked Excluido is filtered out just
        /// like a missing one.
        /// </summary>
        public static ContaBancariaMov get(Guid pk)
        {
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();
            db.select = db.tbl.allFieldsJoin();
            db.join = db.tbl.joinDefault();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND ("
                + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };
            return fill(db.getJoin());
        }

        /// <summary>
        /// Metodo para ser utilizado para saber se uma tranzacao ja foi importado, para nao gerar duplicidade
        /// </summary>
        public static ContaBancariaMov getLight(Guid contaIde, DateTime data, string checkNum, string transactionId, decimal valor, string memo)
        {
            // The date is compared by day only and data.Date is passed, so the same transaction
            // re-exported with another time of day still matches. Only rows with Importado true
            // are considered, so hand-entered movements never block an import. importOFX treats a
            // result with an empty Ide as no match.
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.ContaBancaria__Ide) + ") AND ("
                + SqlFilter.equalOnlyDate(() => db.tbl.OfxData) + ") AND ("
                + SqlFilter.equal(() => db.tbl.OfxCheckNum) + ") AND ("  
                + SqlFilter.equal(() => db.tbl.OfxTransactionId) + ") AND ("  
                + SqlFilter.equal(() => db.tbl.OfxValor) + ") AND ("  
                + SqlFilter.equal(() => db.tbl.OfxMemo) + ") AND ("  
                + SqlFilter.equal(() => db.tbl.Importado) + ") AND ("  
                + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancaria__Ide), SqlDbType.UniqueIdentifier, contaIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.OfxData), SqlDbType.DateTime, data.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.OfxCheckNum), SqlDbType.VarChar, checkNum),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.OfxTransactionId), SqlDbType.VarChar, transactionId),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.OfxValor), SqlDbType.Decimal, valor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.OfxMemo), SqlDbType.VarChar, memo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Importado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };
            return db.get();
        }

        public static List<ContaBancariaMov> list(ContaBancaria contaCorrente, DateTime datain, DateTime datafn)
        {
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();
            db.select = db.tbl.allFields();
            // The "IN" and "FN" suffixes give the two bounds on Data distinct parameter names.
            db.where = SqlFilter.betweenOnlyDate(() => db.tbl.Data, "IN", "FN") + @" AND 
                          " + SqlFilter.equal(() => db.tbl.ContaBancaria__Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "IN"), SqlDbType.DateTime, datain.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, "FN"), SqlDbType.DateTime, datafn.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancaria__Ide), SqlDbType.UniqueIdentifier, contaCorrente.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };
            // Same day credits sort before debits because Valor descends within each date;
            // recalculeSaldoFinal uses the same order so both give matching balances.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Data) + @", 
                            " + SqlOrderBy.descending(() => db.tbl.Valor);
            List<ContaBancariaMov> list = db.listOrderBy();
            // Links are filled for the whole list in one call instead of per movement through
            // fill.
            ContaBancariaMovLinkBLL.fillLinkFilho(list);
            // Running balance: with an opening balance of 100 and rows +50 then -30, the first row
            // gets SaldoAnterior 100 and SaldoFinal 150, and the second gets 150 and 120.
            decimal saldo = getSaldo_Inicial(datain, contaCorrente);
            foreach (ContaBancariaMov obj in list)
            {
                obj.SaldoAnterior = saldo;
                obj.SaldoFinal = saldo += obj.Valor;
            }
            return list;
        }

        public static List<ContaBancariaMov> list(List<Guid> ides)
        {
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();

            // An empty id list returns a new empty list before any where text is built or the
            // database is touched.
            if (!ides.Any()) return new List<ContaBancariaMov>();

            db.where = SqlFilter.inForGuid(() => db.tbl.Ide, ides) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };

            // No ordering, links or balances are applied, unlike the date-range overload.
            return db.list();
        }

        public static ObservableCollection<ContaBancariaMov> recalculeSaldoFinal(ObservableCollection<ContaBancariaMov> lo, DateTime datain, DateTime datafn, ContaBancaria contaCorrente, decimal saldoInicial)
        {
            decimal saldo;

            // Regravando os saldos para exibicao na tela
            saldo = 0;
            saldo = saldoInicial;
            // Only items whose day falls in the range get new balances; the others keep their old
            // values. datain is compared with midnight of each item's day, so a datain carrying a
            // time of day leaves that day out.
            foreach (ContaBancariaMov obj in lo.Where(i => i.Data.Date >= datain && i.Data.Date <= datafn).OrderBy(i => i.Data).ThenByDescending(i => i.Valor))
            {
                obj.SaldoAnterior = saldo;
                obj.SaldoFinal = saldo += obj.Valor;
            }

            // Ordenando na exibicao
            ObservableCollection<ContaBancariaMov> lox = new ObservableCollection<ContaBancariaMov>(lo.Where(i => i.Data.Date >= datain && i.Data.Date <= datafn).OrderBy(i => i.Data).ThenByDescending(i => i.Valor));

            return lox;
        }

        public static decimal getSaldo_Inicial(DateTime datain, ContaBancaria contaCorrente)
        {
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();
            // Sums Valor of the account's movements dated strictly before datain's day, skipping
            // rows marked Excluido. Example: +100 on the 1st and -40 on the 3rd with datain the
            // 3rd gives 100.
            db.field = SqlFunction.getSum(() => db.tbl.Valor, () => db.tbl.Valor) ?? "";
            db.where = "(" + SqlFilter.less(() => db.tbl.Data) + ") AND ("
                + SqlFilter.equal(() => db.tbl.ContaBancaria__Ide) + ") AND ("
                + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data), SqlDbType.DateTime, datain.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancaria__Ide), SqlDbType.UniqueIdentifier, contaCorrente.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()),
            };

            // The scalar comes back as text and is parsed here; a value that doesn't parse throws
            // FormatException.
            return decimal.Parse(db.execScalar());
        }

        public static Financeiro_Conta convertToFinanceiro_Conta(ContaBancariaMov contaMov, Financeiro_Conta.TIPO tipo = Financeiro_Conta.TIPO.XXX, bool informaTipoConta = true)
        {
            // The same Guid is used for the account's Ide and as the link's child, tying the new
            // account to the movement, which is the link's parent.
            Guid ide = Guid.NewGuid();
            Financeiro_Conta financeiroConta = new Financeiro_Conta
            {
                Ide = ide,
                Filial = Entity.Login.get.copyFilial,
                Valor = contaMov.DiferencaForFinanceiroConta,
                Valor_Final = contaMov.DiferencaForFinanceiroConta,
                Valor_Quitado = contaMov.DiferencaForFinanceiroConta,
                Quitacao = contaMov.Data,
                Vencimento = contaMov.Data,
                Vencimento_Original = contaMov.Data,
                Emissao = contaMov.Data,
                Descricao = contaMov.Descricao,
                Situacao = SITUACAO.Quitado.toStringDescription(),
                Pagar_Receber = PAGAR_RECEBER.Pagar.toStringDescription(),
                Tipo = tipo.toStringDescription(),
                Tipo_Conta = informaTipoConta ? TIPO_CONTA.Banco.toStringDescription() : string.Empty,
                Link = new List<Financeiro_Caixa_Link>()
                {
                    new Financeiro_Caixa_Link()
                    {
                        Ide= Guid.Empty,
                        Ide_Pai = contaMov.Ide,
                        Ide_Filho = ide,
                    }
                }
            };

            return financeiroConta;
        }

        public static bool valExisteContaCorrenteMovByContaCorrente(Guid ide)
        {
            ContaBancariaMovDAL db = new ContaBancariaMovDAL();
            // No Status condition, so movements marked Excluido still count as referencing the
            // account.
            db.where = "(" + SqlFilter.equal(() => db.tbl.ContaBancaria__Ide) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancaria__Ide), SqlDbType.UniqueIdentifier, ide),
            };
            return db.exists();
        }

        private static void isValid(string fileName)
        {
            // Only the extension is checked, case-insensitively; the file contents are not read.
            if (!(Path.GetExtension(fileName).ToLower().Equals(".ofx"))) throw new ExceptionFP("Arquivo não compatível com OFX");
        }

        public static void importOFX(string fileName, ContaBancaria contaBancaria)
        {
            OFXDocumentParser parser = new OFXDocumentParser();
            OFXDocument OFX;
            // The whole file is parsed and the stream closed before any database work starts.
            using (FileStream stream = new FileStream(fileName, FileMode.Open))
            {
                OFX = parser.Import(stream);
            }

            foreach (var statement in OFX.Transactions)
            {
                // Updates the DevExpress splash screen text with each transaction's date and
                // amount.
                DXSplashScreen.SetState("Verificando transação... Data: " + statement.Date.ToShortDateString() + " - Valor: " + statement.Amount.ToString("n2"));

                // Each statement entry is checked against already imported movements of this
                // account, so importing the same file twice adds nothing.
                ContaBancariaMov c = getLight(contaBancaria.Ide, statement.Date, statement.CheckNum, statement.TransactionID, statement.Amount, statement.Memo);
                if (c.Ide.isEmpty())
                {
                    c.ContaBancaria = contaBancaria;
                    c.Data = statement.Date;
                    c.Valor = statement.Amount;
                    // Text fields are cut to 255 characters; the Ofx copies below hold the values
                    // getLight matches on in later imports.
                    c.Descricao = statement.Memo.formatMaxLenght(255);
                    c.Referencia = statement.CheckNum.formatMaxLenght(255);
                    c.TransactionID = statement.TransactionID.formatMaxLenght(255);

                    c.Importado = true;
                    c.OfxCheckNum = statement.CheckNum.formatMaxLenght(255);
                    c.OfxData = statement.Date;
                    c.OfxMemo = statement.Memo.formatMaxLenght(255);
                    c.OfxPayeeId = statement.PayeeID.formatMaxLenght(255);
                    c.OfxReferenceNumber = statement.ReferenceNumber.formatMaxLenght(255);
                    c.OfxSic = statement.Sic.formatMaxLenght(255);
                    c.OfxTransactionId = statement.TransactionID.formatMaxLenght(255);
                    c.OfxValor = statement.Amount;

                    // Each new movement is saved separately with no surrounding transaction, so a
                    // failure partway keeps the ones saved before it. save assigns the Ide.
                    save(c);
                }
            }
        }

        public static void efetivaPagamentoViaContaCorrente(List<Financeiro_Conta> contas, ref Financeiro_Caixa caixa, ContaBancaria contaCorrente, DateTime data, decimal valor)
        {
            // Records the payment as a debit: valor 250 becomes Valor -250. A default date falls
            // back to today's date.
            ContaBancariaMov c = new ContaBancariaMov()
            {
                Ide = Guid.NewGuid(),
                ContaBancaria = contaCorrente,
                Data = data.isDefaultDate() ? DateTime.Now.Date : data,
                Descricao = "Débito em conta bancária do pagamento de conta(s)",
                Valor = valor * decimal.MinusOne,
            };

            foreach (Financeiro_Conta f in contas)
            {
                // Each account is linked with the movement as parent and saved before the movement
                // itself is saved.
                f.Link.Add(new Financeiro_Caixa_Link() { Ide_Pai = c.Ide, Ide_Filho = f.Ide });
                Financeiro_ContaBLL.save(f, false);
            }

            // Adds the movement Ide to the cash record's child list; the cash record is not saved
            // here.
            caixa.Financeiro_Conta__Filhos.Add(c.Ide);

            save(c);
        }

        public static void associarContas(ContaBancariaMov contaBancariaMov, List<Financeiro_Conta> financeiroContas)
        {
            foreach (Financeiro_Conta f in financeiroContas)
            {
                // Only accounts not yet settled or renegotiated are settled against this movement;
                // all of them still get a link.
                if (f.isNotQuitadoOrRenegociado()) Financeiro_ContaBLL.efetivaQuitacaoForContaBancaria(f, contaBancariaMov);

                f.Link.Add(new Financeiro_Caixa_Link()
                {
                    Ide = Guid.NewGuid(),
                    Ide_Pai = contaBancariaMov.Ide,
                    Ide_Filho = f.Ide,
                });
                Financeiro_ContaBLL.save(f, false);
            }
        }

        public static void desassociarContas(ContaBancariaMov contaBancariaMov)
        {
            foreach (ContaBancariaMovLink f in contaBancariaMov.ContaBancariaMovFinanceiroConta)
            {
                Financeiro_Conta conta = f.Financeiro_Conta;
                // A settlement is undone only when the account's destination is this same
                // movement, so accounts settled through another screen or movement keep their
                // status.
                if (conta.Tela_Destino.Equals(TELA_LINK.CONTA_BANCARIA_MOV.ToString()) && conta.Ide_Destino.Equals(contaBancariaMov.Ide)) Financeiro_ContaBLL.desefetivaQuitacaoForContaBancaria(conta);
            }

            // Apagando link
            Financeiro_Caixa_LinkBLL.delFilhos(contaBancariaMov.Ide);
            // Link rows are removed with the movement as child and as parent, covering both
            // directions in which links are created in this class.
            Financeiro_Caixa_LinkBLL.delPais(contaBancariaMov.Ide);
        }
    }
}
