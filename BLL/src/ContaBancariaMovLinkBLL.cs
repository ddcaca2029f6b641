/*
 * Builds the link entries that tie bank account movements to the financial account and cash
 * records they point to through parent-to-child link rows. The single-movement overload returns a
 * new list, while the list overload loads every link and record in batches and appends matches to
 * each movement's own ContaBancariaMovLink collection. The list overload also links each movement
 * to other movements that reach the same financial account.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace BLL
{
    public class ContaBancariaMovLinkBLL
    {
        /// <summary>
        /// Child ids from the movement's parent links are looked up both as Financeiro_Conta and as
        /// Financeiro_Caixa, and each hit is wrapped separately; Credito is left unset, and no
        /// links gives an empty list.
        /// </summary>
        public static List<ContaBancariaMovLink> fillLinkFilho(ContaBancariaMov obj)
        {
            var links = Financeiro_Caixa_LinkBLL.listLinkPai(obj.Ide);
            List<ContaBancariaMovLink> listaRetornar = new List<ContaBancariaMovLink>();
            if (links.Any())
            {
                var listFinanceiroConta = Financeiro_ContaBLL.listOnlyFinanceiroConta(links.Select(i => i.Ide_Filho).ToList());
                var listFinanceiroCaixa = Financeiro_CaixaBLL.listByIde(links.Select(i => i.Ide_Filho).ToList());
                foreach (var item in listFinanceiroConta)
                    listaRetornar.Add(new ContaBancariaMovLink { Financeiro_Conta = item });
                foreach (var item in listFinanceiroCaixa)
                    listaRetornar.Add(new ContaBancariaMovLink { Financeiro_Caixa = item });
            }
            return listaRetornar;
        }

        public static void fillLinkFilho(List<ContaBancariaMov> lo)
        {
            if (lo.Any())
            {
                var listFinanceiroConta = new List<Financeiro_Conta>();
                var listFinanceiroCaixa = new List<Financeiro_Caixa>();
                var linksPai = Financeiro_Caixa_LinkBLL.listLinkPai(lo.Select(i => i.Ide).ToList());
                if (linksPai.Any())
                {
                    listFinanceiroConta = Financeiro_ContaBLL.listOnlyFinanceiroConta(linksPai.Select(i => i.Ide_Filho).ToList());
                    listFinanceiroCaixa = Financeiro_CaixaBLL.listByIde(linksPai.Select(i => i.Ide_Filho).ToList());
                    foreach (var item in lo)
                    {
                        // Only records whose Ide is a child of a link whose parent is this
                        // movement are added, and Credito comes from isGreaterThanZero on the
                        // movement's Valor.
                        item.ContaBancariaMovLink.AddRange(listFinanceiroConta.Where(i => linksPai.Where(j => j.Ide_Pai.Equals(item.Ide)).Select(k => k.Ide_Filho).Contains(i.Ide)).Select(l => new ContaBancariaMovLink { Financeiro_Conta = l, Credito = item.Valor.isGreaterThanZero() }));
                        item.ContaBancariaMovLink.AddRange(listFinanceiroCaixa.Where(i => linksPai.Where(j => j.Ide_Pai.Equals(item.Ide)).Select(k => k.Ide_Filho).Contains(i.Ide)).Select(l => new ContaBancariaMovLink { Financeiro_Caixa = l, Credito = item.Valor.isGreaterThanZero() }));
                    }
                }
                // Second pass: links whose child is one of the loaded financial accounts give the
                // movements that also point to those accounts.
                var linksFilho = Financeiro_Caixa_LinkBLL.listLinkFilho(listFinanceiroConta.Select(i => i.Ide).ToList());
                if (linksFilho.Any())
                {
                    var listaCCMov = ContaBancariaMovBLL.list(linksFilho.Select(i => i.Ide_Pai).ToList());
                    foreach (var item in lo)
                    {
                        // Example: if movement A and movement B both link to account X, A receives
                        // B as ContaBancariaMovPai, and also itself, since its own link to X
                        // matches.
                        item.ContaBancariaMovLink.AddRange(listaCCMov.Where(i => linksFilho.Where(j => linksFilho.Where(l => l.Ide_Pai.Equals(item.Ide)).Select(m => m.Ide_Filho).Contains(j.Ide_Filho)).Select(k => k.Ide_Pai).Contains(i.Ide)).Select(i => new ContaBancariaMovLink { ContaBancariaMovPai = i, Credito = item.Valor.isGreaterThanZero() }));
                    }
                }
            }
        }
    }
}
