using Entity;
using System;
using Util;
using DAL.Repositorys;
using DAL;
using System.Linq;


namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>Retorna o total líquido de vendas que foram efetuadas do período inicial ao período final.</summary>
        /// <param name="datain">Data inicial</param>
        /// <param name="datafn">Data final</param>
        ///<remarks>11733 | 30/08/2022</remarks>
        ///<cref>48927 - 18/07/2023 Alterado para confiar o total pelo calculado, desconsiderando a propriedade Total_Valor.</cref>
        public static decimal sumTotalVendas(DateTime datain, DateTime datafn)
        {
            // The sum is taken from Total_Final on each movement, never from a stored period
            // total.
            MovimentoRepository repository = new MovimentoRepository();

            //******CONDITION
            System.Linq.Expressions.Expression<Func<Movimento, Boolean>> exCondition = null;
            // TruncateTime compares whole days, so both datain and datafn are inclusive. For
            // example, 01/03 to 01/03 covers the whole of that day.
            System.Linq.Expressions.Expression<Func<Movimento, Boolean>> exPeriodo = null;
            System.Linq.Expressions.Expression<Func<Movimento, Boolean>> exFilial__Codigo = null;
            // Movements that were reversed after being made effective are left out of the total.
            System.Linq.Expressions.Expression<Func<Movimento, Boolean>> exEfetivado = null;
            System.Linq.Expressions.Expression<Func<Movimento, Boolean>> exTipo_Operacao = null;

            //verifica se contém as datas de filtro                
            exPeriodo = i => System.Data.Entity.DbFunctions.TruncateTime(i.Data) >= datain.Date && System.Data.Entity.DbFunctions.TruncateTime(i.Data) <= datafn.Date;
            exFilial__Codigo = i => i.Filial__Codigo == Login.get.Filial.Codigo;
            exEfetivado = i => (i.Efetivado && !i.Desefetivado);
            // Only sales and returns count. Any other operation type is outside the sum.
            exTipo_Operacao = i => (i.Tipo_Operacao.Equals("VND") || i.Tipo_Operacao.Equals("DEV"));
            
            //Junta
            exCondition = exFilial__Codigo;
            exCondition = exCondition.And(exPeriodo).And(exEfetivado).And(exTipo_Operacao);

            //****SELECT
            IQueryable<Movimento> q = repository.Get((exCondition));
            // Returns are subtracted: VND 100 plus DEV 30 gives 70. The nullable cast makes an
            // empty period return 0 instead of throwing.
            return q.Sum(i => (decimal?)(i.Tipo_Operacao.Equals("VND") ? i.Total_Final : i.Total_Final * -1)) ?? 0;
        }
    }
}
