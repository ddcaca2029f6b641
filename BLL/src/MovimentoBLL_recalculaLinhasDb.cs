using System;
using Util;
using Util.Extensions;
using System.Linq;
using DAL;
using Entity;
namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Recalcula as linhas para o pedido presente na classe tanto no banco quanto no objeto atual
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="ultimaLinha"></param>
        /// <remarks>20/03/2019</remarks>
        public static void recalculaLinhasDb(Entity.Movimento obj, int ultimaLinha)
        {
            // Cancelled lines are matched by the description of TIPO.C. There is no transaction
            // here; callers wrap this call, as recalculaLinhaDbTransaction does.
            foreach (var i in obj.Produtos.Where(i => i.Linha >= ultimaLinha && !i.Tipo.Equals(Movimento_Produto.TIPO.C.toStringDescription())))
            {
                Movimento_ProdutoBLL.atualizaLinhaDb(i);
            }
        }
    }
}
