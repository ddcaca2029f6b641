/*
 * Builds the PDV shortcut list from the static ButtonItem entries flagged ExibirAtalhoPdv plus one
 * button per active FormaPagamento, sorted by Descricao.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Entity;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using ConstantManager;

namespace BLL
{
    public class ButtonItemBLL
    {
        public static List<ButtonItem> listAllButtonAndFormaPagamento()
        {
            List<ButtonItem> Bts = new List<ButtonItem>();
            List<FormaPagamento> formas = FormaPagamentoBLL.listAllOnlyAtivo();
            Bts.AddRange(ButtonItem.ButtonItens.Where(i => i.ExibirAtalhoPdv));

            foreach (var forma in formas)
               Bts.Add(FormaPagamentoBLL.convertFormaToButtonItem(forma)); 
            
            Bts = Bts.OrderBy(i => i.Descricao).ToList();
            // The blank ButtonItem is inserted after sorting so it always stays at index 0 ahead
            // of every real entry.
            Bts.Insert(0, new ButtonItem());

            return Bts;
        }
    }
}
