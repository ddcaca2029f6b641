// Members that the Gourmet callers use.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ConstantManager.Exceptions;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// The branch's delivery orders (not deleted) in the status, or in any status of an open delivery
        /// (ListStatusDefault) when none is given, and of the courier when one is given; with their table,
        /// customer, delivery, courier, operation, delivery address and payments (the change and return
        /// values read them).
        /// </summary>
        public static IQueryable<Movimento> listMovimentosDelivery(Movimento_Delivery_Status.DELIVERY_STATUS? status, Funcionario entregador)
        {
            DAL.MovimentoDAL db = dalPedidos();
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Status)}) AND ({SqlFilter.equal(() => db.tbl.Filial__Codigo)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.DELETED.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo)
            };
            if (status.HasValue)
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Delivery_Status)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Delivery_Status), SqlDbType.Int, status.Value.toInt()));
            }
            else
                db.where += $" AND ({SqlFilter.inForInt(() => db.tbl.Delivery_Status, Movimento_Delivery_StatusBLL.ListStatusDefault)})";
            if (entregador != null)
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.DeliveryDR.Entregador__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DeliveryDR.Entregador__Ide), SqlDbType.UniqueIdentifier, entregador.Ide));
            }

            List<Movimento> movs = db.listJoinForPedidosEmEspera().OrderBy(i => i.Data).ToList();
            if (movs.Any(i => i.EntregaEndereco__Ide.isNotEmpty()))
            {
                List<EnderecoPessoa> enderecos = EnderecoPessoaBLL.list(movs.Where(i => i.EntregaEndereco__Ide.isNotEmpty()).Select(i => i.EntregaEndereco__Ide).ToList());
                foreach (Movimento movimento in movs.Where(i => i.EntregaEndereco__Ide.isNotEmpty()))
                    movimento.EnderecoEntrega = enderecos.FirstOrDefault(i => i.Ide.Equals(movimento.EntregaEndereco__Ide)) ?? new EnderecoPessoa();
            }
            if (movs.Any())
            {
                List<Movimento_Financeiro> financeiros = Movimento_FinanceiroBLL.listByMovimentos(movs.Select(i => i.Ide).ToList());
                foreach (Movimento movimento in movs)
                    movimento.Financeiro = financeiros.Where(i => i.Movimento__Ide.Equals(movimento.Ide)).ToList();
            }
            return movs.AsQueryable();
        }

        /// <summary>
        /// One order out for delivery of each courier that has any (the courier's tile on the delivery
        /// return screen carries it, and its Delivery.Entregador is the courier), ordered by courier name.
        /// </summary>
        public static List<Movimento> getListMovimentosAgrupadosPorEntregador()
        {
            return listMovimentosDelivery(Movimento_Delivery_Status.DELIVERY_STATUS.SAIU_PARA_ENTREGA, null)
                .Where(i => i.Delivery.Entregador__Ide.isNotEmpty())
                .GroupBy(i => i.Delivery.Entregador__Ide)
                .Select(i => i.First())
                .OrderBy(i => i.Delivery.Entregador.Nome)
                .ToList();
        }

        /// <summary>
        /// Sets the movement's commission and final value as the commission screen previewed them
        /// (definirComissaoByValorFinal) and saves the movement with its items in one transaction.
        /// </summary>
        public static void alterarComissao(Movimento movimento, decimal valorFinal, decimal comissaoValor)
        {
            if (comissaoValor.isLessThanZero())
                throw new ExceptionFP(MovimentoExceptionConstant.COMISSAO_NEGATIVA);
            if (valorFinal.isLessThanEqualToZero())
                throw new ExceptionFP(MovimentoExceptionConstant.VALOR_FINAL_NEGATIVO_OU_ZERADO);

            definirComissaoByValorFinal(movimento, valorFinal, comissaoValor);
            saveTransaction(movimento);
        }

        /// <summary>
        /// A table is closed (put in conference) only when it has items, is no courier's table nor a table
        /// with tabs associated (those close through the association), is neither finalized, merged nor
        /// cancelled, and is not in conference already.
        /// </summary>
        public static void validFecharMesa(Movimento movimento)
        {
            if (!movimento.ProdutosOnlyEntradaSaida.Any())
                throw new ExceptionFP(MovimentoExceptionConstant.SEM_ITENS_NO_MOVIMENTO);
            MesaBLL.validMesaForOperacoesGourmet(movimento.Movimento_Mesa.Mesa);
            validMovimentoEfetivadoOuMesclado(movimento);
            Movimento_MesaBLL.validEmConferencia(movimento);
        }

        /// <summary>
        /// The part of a table split off to be paid on its own (the sale screen's movDesmembrado): an
        /// unsaved copy of the table's movement holding only the chosen main lines and the live lines
        /// hanging from them (extras, combinations, kit parts, at any depth) under new Ides, for one
        /// person, in a new session of the same table that points to the movement it comes from, and
        /// with no payments. The chosen lines stay in the movement until the part is paid
        /// (concluiRecebimentoGourmetTransaction cancels them there).
        /// </summary>
        public static Movimento getMovimentoDesmembrado(Movimento movimento, List<Guid> linhasADesmembrar)
        {
            var ides = new HashSet<Guid>(linhasADesmembrar);
            bool achou = true;
            while (achou)
            {
                var filhos = movimento.ProdutosNaoCancelados.Where(i => ides.Contains(i.Relacionado__Ide) && !ides.Contains(i.Ide)).Select(i => i.Ide).ToList();
                achou = filhos.Any();
                filhos.ForEach(i => ides.Add(i));
            }

            var desmembrado = movimento.deepCloneByExpressionTree();
            desmembrado.Ide = Guid.Empty;
            desmembrado.Sequencia = 0;
            desmembrado.Financeiro.Clear();
            desmembrado.Movimento_Mesa.Ide = Guid.Empty;
            desmembrado.Movimento_Mesa.Movimento_Pai__Ide = movimento.Ide;
            desmembrado.Movimento_Mesa.Qtde_Pessoas = 1;
            desmembrado.Produtos.RemoveAll(i => !ides.Contains(i.Ide));
            desmembrado.Produtos.ForEach(i =>
            {
                var ideAntigo = i.Ide;
                i.Ide = Guid.NewGuid();
                i.Movimento__Ide = Guid.Empty;
                desmembrado.Produtos.Where(j => j.Relacionado__Ide.Equals(ideAntigo)).ToList().ForEach(j => j.Relacionado__Ide = i.Ide);
            });
            desmembrado.recalculeLinhas_Produtos();
            desmembrado.calcTotais();
            return desmembrado;
        }
    }
}
