/*
 * Builds the filter for a search over movements, wrapped as MovimentoWrapper rows, and hands it to
 * MovimentoRepository.listAll. The method starts from a base predicate and ANDs one condition onto
 * it, through Utility.And, for each argument that holds a non-default value. The date filter
 * depends on the treatment: plain movements filter on the movement date, while service-order
 * searches filter on the service-order date chosen by tipoDataOS. The repository receives the
 * finished predicate together with the treatment and returns the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Repositorys;
using Entity;
using Util;
using Util.Exceptions;
using System.Data.Entity;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Arguments left at zero, Guid.Empty, null or empty, or an unset date add no condition, so
        /// callers pass only the filters they need. The tipo condition is always applied. A
        /// service-order search without tipoDataOS throws ExceptionFP before any filter is built.
        /// </summary>
        public static IQueryable<MovimentoWrapper> listAll(DateTime datain, DateTime datafn, string tipo,
            Movimento.TIPO_BUSCA_MOVIMENTO tipoBuscaMovimento, int filial = 0, Guid cliente = new Guid(), int sequecia = 0, int notaInicial = 0,
            int operacao = 0, Guid ide = new Guid(), bool onlyData = true, int serie = 0, int notaFinal = 0, int notaEntradaInicial = 0,
            int notaEntradaFinal = 0, Movimento.TIPO_TRATAMENTO_MOVIMENTO tratamento = Movimento.TIPO_TRATAMENTO_MOVIMENTO.MOVIMENTO_NORMAL,
            Movimento_OS.TIPO_DATA_OS? tipoDataOS = null, Guid situacaoIde = new Guid(), string campo1 = null, int numOS = 0, int prioridade = 0,
            Guid tipoOSIde = new Guid(), Guid usuarioAberturaIde = new Guid(), Guid tecnicoIde = new Guid(), Guid vendedorIde = new Guid(), bool onlyVndCom = false,
            Entity.Movimento.SITUACAO_MOVIMENTO situacao = Entity.Movimento.SITUACAO_MOVIMENTO.TODOS)
        {
            var movRepository = new MovimentoRepository();

            // This is the seed predicate, and every later condition is ANDed onto it, so a call
            // with no optional filters still keeps only rows with a non-empty Ide and the given
            // tipo.
            System.Linq.Expressions.Expression<Func<MovimentoWrapper, bool>> where = i => i.Ide.Equals(Guid.Empty) == false;

            // Without this check a service-order search with a null tipoDataOS would match no case
            // in the inner switch and would silently run with no date filter.
            if (tratamento == Movimento.TIPO_TRATAMENTO_MOVIMENTO.ORDEM_SERVICO && !tipoDataOS.HasValue)
                throw new ExceptionFP("Selecione um típo de data para a busca de Ordens de serviço");

            switch (tratamento)
            {
                case Movimento.TIPO_TRATAMENTO_MOVIMENTO.MOVIMENTO_NORMAL:
                    {
                        // With onlyData set, both sides are truncated to the calendar day: a
                        // datafn of 10 March 08:00 still keeps a movement dated 10 March 23:00.
                        // Otherwise the full timestamps are compared and that movement is dropped.
                        if (onlyData)
                        {
                            // Each bound is used only when isNotDefaultDate holds for it, so
                            // giving just one date produces a one-sided filter and giving neither
                            // produces no date filter.
                            if (datain.isNotDefaultDate() && datafn.isNotDefaultDate())
                                where = Utility.And(where, e => DbFunctions.TruncateTime(e.Mov.Data) >= datain.Date && DbFunctions.TruncateTime(e.Mov.Data) <= datafn.Date);
                            else if (datain.isNotDefaultDate())
                                where = Utility.And(where, e => DbFunctions.TruncateTime(e.Mov.Data) >= datain.Date);
                            else if (datafn.isNotDefaultDate())
                                where = Utility.And(where, e => DbFunctions.TruncateTime(e.Mov.Data) <= datafn.Date);
                        }
                        else
                        {
                            if (datain.isNotDefaultDate() && datafn.isNotDefaultDate())
                                where = Utility.And(where, e => e.Mov.Data >= datain && e.Mov.Data <= datafn);
                            else if (datain.isNotDefaultDate())
                                where = Utility.And(where, e => e.Mov.Data >= datain);
                            else if (datafn.isNotDefaultDate())
                                where = Utility.And(where, e => e.Mov.Data <= datafn);
                        }
                        // The salesperson filter exists only in normal treatment; service-order
                        // searches use tecnicoIde on movProd_OS instead.
                        if (vendedorIde.Equals(Guid.Empty) == false)
                            where = Utility.And(where, i => i.Mov.Vendedor__Ide.Equals(vendedorIde));
                        break;
                    }
                case Movimento.TIPO_TRATAMENTO_MOVIMENTO.ORDEM_SERVICO:
                    {
                        // The chosen date type selects the column: opening, conclusion or expected
                        // conclusion. It uses the same three-way bound logic as above, but these
                        // dates are always truncated to the day, whatever onlyData says.
                        switch (tipoDataOS)
                        {
                            case Movimento_OS.TIPO_DATA_OS.ABERTURA:
                                if (datain.isNotDefaultDate() && datafn.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Cadastro_Data) >= datain.Date && DbFunctions.TruncateTime(e.Movimento_OS.Cadastro_Data) <= datafn.Date);
                                else if (datain.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Cadastro_Data) >= datain.Date);
                                else if (datafn.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Cadastro_Data) <= datafn.Date);
                                break;
                            case Movimento_OS.TIPO_DATA_OS.CONCLUSAO:
                                if (datain.isNotDefaultDate() && datafn.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Data_Conclusao) >= datain.Date && DbFunctions.TruncateTime(e.Movimento_OS.Data_Conclusao) <= datafn.Date);
                                else if (datain.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Data_Conclusao) >= datain.Date);
                                else if (datafn.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Data_Conclusao) <= datafn.Date);
                                break;
                            case Movimento_OS.TIPO_DATA_OS.PREVISTA:
                                if (datain.isNotDefaultDate() && datafn.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Data_Prevista_Conclusao) >= datain.Date && DbFunctions.TruncateTime(e.Movimento_OS.Data_Prevista_Conclusao) <= datafn.Date);
                                else if (datain.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Data_Prevista_Conclusao) >= datain.Date);
                                else if (datafn.isNotDefaultDate())
                                    where = Utility.And(where, e => DbFunctions.TruncateTime(e.Movimento_OS.Data_Prevista_Conclusao) <= datafn.Date);
                                break;
                        }
                        break;
                    }
            }

            // This limits results to movements whose Tipo_Operacao equals the description text of
            // one of the two sale operation types. The list is built in memory, and its Contains
            // is captured inside the predicate expression.
            if (onlyVndCom)
            {
                List<string> tipoOperacao = new List<string>
                {
                    Operacao.TIPO.Venda.toStringDescription(),
                    Operacao.TIPO.Venda_de_Importação.toStringDescription()
                };

                where = Utility.And(where, i => tipoOperacao.Contains(i.Mov.Tipo_Operacao));
            }

            where = Utility.And(where, e => e.Mov.Tipo == tipo);

            // These filters apply only to service-order searches; if the same arguments are passed
            // with normal treatment, they are ignored.
            if (tratamento.Equals(Movimento.TIPO_TRATAMENTO_MOVIMENTO.ORDEM_SERVICO))
            {
                if (situacaoIde.Equals(Guid.Empty) == false)
                    where = Utility.And(where, e => e.Movimento_OS.OS_Situacao__Ide.Equals(situacaoIde));
                // campo1 is a substring match, not an equality match.
                if (!String.IsNullOrEmpty(campo1))
                    where = Utility.And(where, e => e.Movimento_OS.Campo1.Contains(campo1));
                if (!numOS.Equals(0))
                    where = Utility.And(where, e => e.Movimento_OS.Codigo_OS.Equals(numOS));
                if (!prioridade.Equals(0))
                    where = Utility.And(where, e => e.Movimento_OS.Prioridade.Equals(prioridade));
                if (tipoOSIde.Equals(Guid.Empty) == false)
                    where = Utility.And(where, e => e.Movimento_OS.OS_Tipo__Ide.Equals(tipoOSIde));
                if (usuarioAberturaIde.Equals(Guid.Empty) == false)
                    where = Utility.And(where, e => e.Movimento_OS.Cadastro_Funcionario__Ide.Equals(usuarioAberturaIde));
                if (tecnicoIde.Equals(Guid.Empty) == false)
                    where = Utility.And(where, e => e.movProd_OS.Vendedor__Ide.Equals(tecnicoIde));
            }

            if (filial > 0)
                where = Utility.And(where, e => e.Mov.Filial__Codigo == filial);

            if (sequecia > 0)
                where = Utility.And(where, e => e.Mov.Sequencia == sequecia);

            if (cliente.Equals(Guid.Empty) == false)
                where = Utility.And(where, e => e.Mov.Cli_For__Ide == cliente);

            // The series matches if either the NFCe or the NFe carries it.
            if (serie > 0)
                where = Utility.And(where, e => e.NFCe.Serie == serie || e.NFe.Serie == serie);

            // When both bounds are equal, the range becomes an exact match. Each document type is
            // checked on its own, so with notaInicial 100 and notaFinal 150 a row passes if either
            // its NFCe number or its NFe number falls in 100..150.
            if (notaInicial > 0 && notaFinal > 0)
            {
                if (notaInicial.Equals(notaFinal))
                    where = Utility.And(where, i => i.NFCe.Numero_Nota == notaInicial || i.NFe.Numero_Nota == notaInicial);
                else
                    where = Utility.And(where, i => (i.NFCe.Numero_Nota >= notaInicial && i.NFCe.Numero_Nota <= notaFinal) ||
                                                    (i.NFe.Numero_Nota >= notaInicial && i.NFe.Numero_Nota <= notaFinal));
            }
            else if (notaInicial > 0)
                where = Utility.And(where, e => e.NFCe.Numero_Nota >= notaInicial || e.NFe.Numero_Nota >= notaInicial);
            else if (notaFinal > 0)
                where = Utility.And(where, e => e.NFCe.Numero_Nota <= notaFinal || e.NFe.Numero_Nota <= notaFinal);

            // Incoming invoice numbers come from Mov.Nota_Entrada only, with the same logic of
            // exact match, range, or one-sided bound.
            if (notaEntradaInicial > 0 && notaEntradaFinal > 0)
            {
                if (notaEntradaInicial.Equals(notaEntradaFinal))
                    where = Utility.And(where, i => i.Mov.Nota_Entrada == notaEntradaInicial);
                else
                    where = Utility.And(where, i => i.Mov.Nota_Entrada >= notaEntradaInicial && i.Mov.Nota_Entrada <= notaEntradaFinal);
            }
            else if (notaEntradaInicial > 0)
                where = Utility.And(where, e => e.Mov.Nota_Entrada >= notaEntradaInicial);
            else if (notaEntradaFinal > 0)
                where = Utility.And(where, e => e.Mov.Nota_Entrada <= notaEntradaFinal);

            if (operacao > 0)
                where = Utility.And(where, e => e.Operacao.Codigo.Equals(operacao));
            if (ide.Equals(Guid.Empty) == false)
                where = Utility.And(where, e => e.Mov.Ide.Equals(ide));
            // EFETIVADOS requires Efetivado and not Desefetivado. NAO_EFETIVADOS only requires
            // Efetivado to be false. DESEFETIVADOS checks Desefetivado alone, whatever Efetivado
            // holds. Any other value adds nothing.
            if (tipoBuscaMovimento.Equals(Entity.Movimento.TIPO_BUSCA_MOVIMENTO.TODOS) == false)
            {
                if (tipoBuscaMovimento.Equals(Entity.Movimento.TIPO_BUSCA_MOVIMENTO.EFETIVADOS))
                    where = Utility.And(where, e => e.Mov.Efetivado && !e.Mov.Desefetivado);
                else if (tipoBuscaMovimento.Equals(Entity.Movimento.TIPO_BUSCA_MOVIMENTO.NAO_EFETIVADOS))
                    where = Utility.And(where, e => !e.Mov.Efetivado);
                else if (tipoBuscaMovimento.Equals(Entity.Movimento.TIPO_BUSCA_MOVIMENTO.DESEFETIVADOS))
                    where = Utility.And(where, e => e.Mov.Desefetivado);
            }

            if (situacao.Equals(Entity.Movimento.SITUACAO_MOVIMENTO.TODOS) == false &&
                situacao.Equals(Entity.Movimento.SITUACAO_MOVIMENTO.NENHUMA) == false)
            {
                // The enum is converted before the lambda, so the predicate captures a plain Int32
                // value instead of a call to toInt.
                Int32 situacaoInt = situacao.toInt();
                where = Utility.And(where, e => e.Mov.SituacaoMovimento == situacaoInt);
            }

            // The treatment is passed along with the predicate because the repository takes both
            // to produce the returned query.
            return movRepository.listAll(tratamento, where);
        }
    }
}
