/*
 * Synchronizes client records (Cli_For rows of type CLIENTE) between the local database and the
 * Mercos service in both directions. upCliente pushes local clients changed within
 * MercosBLL.DateRangeToSync, along with their contacts, inserting those without a Mercos id and
 * updating the rest. downClientes pulls clients changed since the range start and merges them into
 * local records matched by IdMercos. Both entry points share MercosBLL's step counter, logHistory,
 * errorHistory and worker, and a single failing client stops the rest of that pass because the
 * loops have no per-item catch.
 */
using ApiMercos.Providers;
using ApiMercos.Requests;
using ApiMercos.Responses;
using DALCore.Databases.SqlRecords;
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Util.Extensions;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data;

namespace BLL.Mercos
{
    public class ClienteMercosBLL
    {
        /// <summary>
        /// Any exception from getClienteMercos ends the pass, is written to both logs and leaves
        /// step unchanged; the finally block still reports progress and calls changeToLocal.
        /// </summary>
        public static void downClientes(BackgroundWorker workerMercos)
        {
            try
            {
                getClienteMercos();
                MercosBLL.step++;
                MercosBLL.logHistory += $"{MercosBLL.step}>------ {"Tabela CLIENTE sincronizada com sucesso!"}{Environment.NewLine}";
            }
            catch (Exception e)
            {
                MercosBLL.logHistory += $"{MercosBLL.step}>------ Erro: Falha em um cliente - {e.getExceptionMessage()} {Environment.NewLine}";
                MercosBLL.errorHistory += $"Erro: Falha em um cliente - {e.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                // Runs on success and failure alike, so progress always advances and later steps
                // run against the local connection even after an error.
                MercosBLL.worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }

        /// <summary>
        /// Upload counterpart of downClientes, with the same logging and cleanup; step advances
        /// only if every client was sent without an exception.
        /// </summary>
        public static void upCliente(BackgroundWorker workerMercos)
        {
            try
            {
                syncClienteMercos();
                MercosBLL.step++;
                MercosBLL.logHistory += $"{MercosBLL.step}>------ {"Tabela CLIENTE sincronizada com sucesso!"}{Environment.NewLine}";
            }
            catch (Exception e)
            {
                MercosBLL.logHistory += $"{MercosBLL.step}>------ Erro: Falha em um cliente - {e.getExceptionMessage()} {Environment.NewLine}";
                MercosBLL.errorHistory += $"Erro: Falha em um cliente - {e.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                MercosBLL.worker.ReportProgress(10);
                Connection.Instance.changeToLocal();
            }
        }

        public static List<Cli_For_Contato> listContatosCliente(List<Guid> listIdeClientes)
        {
            var db = new Cli_For_ContatoDAL();

            // Loads the contacts of all given clients in one query; the ?? keeps where a string
            // when inForGuid yields null.
            db.where = SqlFilter.inForGuid(() => db.tbl.Cli_For__Ide, listIdeClientes) ?? "";

            return db.list();
        }

        public static List<Cli_For> listClientesForMercos()
        {
            var db = new Cli_ForDAL();

            // Keeps rows of type CLIENTE whose DataAlteracao lies between the parameters suffixed
            // IN and FN, which are bound below to the sync range start and end.
            db.where = SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + @" AND 
                          " + SqlFilter.equal(() => db.tbl.Tipo);

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, MercosBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, MercosBLL.DateRangeToSync.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Cli_For.TIPO.CLIENTE.toStringDescription())
            };

            db.orderBy = "Nome";

            return db.list();
        }

        public static void syncClienteMercos()
        {
            var listContatos = new List<Cli_For_Contato>();
            var listClientes = listClientesForMercos() ?? new List<Cli_For>();

            // Skips the contact query when no client changed in the range.
            if (listClientes.Any())
                listContatos = listContatosCliente(listClientes.Select(i => i.Ide).ToList());

            foreach (var cliente in listClientes)
            {
                // Attaches each client's contacts from the batch loaded above, matched by
                // Cli_For__Ide, so createClienteRequest can send them.
                cliente.Contatos = listContatos.Where(i => i.Cli_For__Ide.Equals(cliente.Ide)).ToList();
                saveClienteMercos(cliente);
            }
        }

        public static void saveClienteMercos(Cli_For cliente)
        {
            // Zero IdMercos, not deleted and active means insert; any nonzero IdMercos means
            // update, even for deleted or inactive clients. A client with IdMercos 0 and Inativo
            // true is skipped.
            if (cliente.IdMercos.isZero() && cliente.Status.isNotApagado() && !cliente.Inativo)
                insertClienteMercos(cliente);

            else if (cliente.IdMercos.isNotZero())
                updateClienteMercos(cliente);
        }

        static void insertClienteMercos(Cli_For cliente)
        {
            var ClienteProvider = new ClienteProvider();

            ClienteResponse response =  ClienteProvider.insertCliente(new ClienteRequest().createClienteRequest(cliente));

            // Storing the returned id makes later passes update instead of insert; an empty id
            // raises and aborts the rest of upCliente.
            if (response.IdMercos.isNotEmpty())
            {
                cliente.IdMercos = response.IdMercos.toInt();

                Cli_ForBLL.saveWithValidPermission(cliente);
            }

            else throw new Exception("A integração não está retornando com o valor do Id Mercos, por favor entrar em contato com o suporte.");

        }

        static void updateClienteMercos(Cli_For cliente)
        {
            var ClienteProvider = new ClienteProvider();

            // A zero id in the lookup result means Mercos has no such record, which raises and
            // stops the pass.
            var existe = ClienteProvider.getClienteMercos(cliente);

            if (existe.id.isZero())
                throw new Exception($"Cliente: {cliente.Ide} - IdMercos: {cliente.IdMercos} - {"Não foi encontrado registro para alteração no Mercos."}");


            // When Mercos reports the record as deleted, IdMercos is reset to 0 and saved, so the
            // next upload inserts it as a new client if it is still active and not deleted
            // locally.
            if (!existe.excluido)
                ClienteProvider.putCliente(new ClienteRequest().createClienteRequest(cliente));

            else
            {
                //Caso tenha uma exceção cliente ter sido excluído no Mercos, soltar para excluir o Idmercos e fazer nova integração como novo cliente
                cliente.IdMercos = 0;

                Cli_ForBLL.saveWithValidPermission(cliente);
            }
        }

        public static List<Cli_For> listCliFor()
        {
            var db = new Cli_ForDAL();

            // Loads every client regardless of date, so incoming records can be matched by
            // IdMercos.
            db.where = SqlFilter.equal(() => db.tbl.Tipo) ?? "";

            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Cli_For.TIPO.CLIENTE.toStringDescription()) };

            return db.list();
        }

        public static void getClienteMercos()
        {
            var ClienteProvider = new ClienteProvider();

            var listCli_For = listCliFor() ?? new List<Cli_For>();

            var listClientesMercos = ClienteProvider.listClienteMercos(MercosBLL.DateRangeToSync.StartDate);

            foreach (var response in listClientesMercos)
            {
                // Unmatched responses get a new Cli_For whose Ide is still empty.
                var cliente = listCli_For.FirstOrDefault(i => i.IdMercos.Equals(response.id)) ?? new Cli_For();

                // For a deleted response only IdMercos is cleared: a matched local client keeps
                // its data but loses its link, and a new blank one keeps an empty Ide and is not
                // saved.
                if (!response.excluido)
                    convertClienteMercosToMibevio(cliente, response);

                else
                    cliente.IdMercos = 0;

                // New records get their Ide from genGuidIfEmpty during conversion, so only
                // converted or matched records reach the save.
                if (cliente.Ide.isNotEmpty())
                    Cli_ForBLL.saveWithValidPermission(cliente);

            }
        }

        private static void convertClienteMercosToMibevio(Cli_For cliente, ClienteResponse response)
        {
            cliente.Ide = cliente.Ide.genGuidIfEmpty();
            // Only records without a code, such as new ones, take the next local code.
            if (cliente.Codigo.isZero()) cliente.Codigo = Cli_ForBLL.nextCodigo();
            cliente.IdMercos = response.id;
            cliente.Nome = response.razao_social.formatMaxLenght(60);

            if (response.nome_fantasia.isNotNull()) cliente.Fantasia = response.nome_fantasia;

            cliente.FisicaJuridica = response.tipo;

            if (response.cnpj.isNotNull()) cliente.CNPJ = response.cnpj;

            if (response.inscricao_estadual.isNotNull())
            {
                cliente.Inscricao = response.inscricao_estadual;

                if (cliente.isTipoJuridica())
                {

                    // Tipo_IE is set only for juridica clients: an empty value gives
                    // NAO_INFORMADO, "isento" in any letter case gives ISENTO, and anything else
                    // gives CONTRIBUINTE.
                    if (cliente.Inscricao.isEmpty()) cliente.Tipo_IE = Cli_For.TIPO_IE.NAO_INFORMADO.toStringDescription();

                    else
                        if (cliente.Inscricao.ToUpper().Equals("ISENTO")) cliente.Tipo_IE = Cli_For.TIPO_IE.ISENTO.toStringDescription();

                    else cliente.Tipo_IE = Cli_For.TIPO_IE.CONTRIBUINTE.toStringDescription();
                }


            }

            if (response.rua.isNotNull()) cliente.Endereco = response.rua;

            if (response.numero.isNotNull()) cliente.Numero = response.numero;

            if (response.complemento.isNotNull()) cliente.Complemento = response.complemento;

            // An eight-character CEP gets a hyphen after its fifth character, so "01310100"
            // becomes "01310-100"; other lengths are kept as received.
            if (response.cep.isNotNull()) cliente.CEP = response.cep.Length == 8 ? response.cep.Insert(5, "-") : response.cep;

            if (response.bairro.isNotNull()) cliente.Bairro = response.bairro;

            if (response.cidade.isNotNull()) cliente.Cidade = response.cidade;

            if (response.estado.isNotNull()) cliente.UF = response.estado;

            // Unlike the fields above, Obs is overwritten even when the response value is null.
            cliente.Obs = response.observacao;

            if (response.telefones.Any())
            {
                // Only the first two phones are kept, in Fone1 and Fone2; any further ones are
                // dropped.
                cliente.Fone1 = response.telefones.FirstOrDefault().numero;

                if (response.telefones.Count > 1)
                    cliente.Fone2 = response.telefones[1].numero;
            }

            string pEmails = string.Empty;

            // Joins client emails with "; ", so a and b give "a; b"; contact emails below are
            // joined with ";" and no space.
            foreach (var e in response.emails)
                pEmails += (pEmails.isNotEmpty() ? "; " : string.Empty) + e.email;


            cliente.Email = pEmails;

            // Each response contact is appended to cliente.Contatos without matching existing
            // entries.
            foreach (var r in response.contatos)
            {
                var pContato = new Cli_For_Contato();

                if (r.nome.isNotNull()) pContato.Nome = r.nome;

                string cEmails = string.Empty;

                foreach (var e in r.emails)
                    cEmails += (cEmails.isNotEmpty() ? ";" : string.Empty) + e.email;

                pContato.Email = cEmails;

                if (r.telefones.Any())
                    pContato.Telefone = r.telefones.FirstOrDefault().numero;

                // Contacts deleted in Mercos are kept locally with status Apagado; all others are
                // Ativo.
                pContato.Status = r.excluido ? Registro.Status.Apagado.toInt() : Registro.Status.Ativo.toInt();

                cliente.Contatos.Add(pContato);
            }
        }
    }
}
