/*
 * Entry points that pick the CNAB format. Remittance generation goes to the 240 or 400 builder
 * according to the carteira's LayoutCnab. A return file goes to the 240 parser when its first line
 * is exactly 240 characters, and to the 400 parser otherwise. Both remittance builders get their
 * remittance number from generateRemessa.
 */
using System;
using System.Collections.Generic;
using Entity;
using DAL;
using System.IO;
using Util;
using System.Web;
using Util.Exceptions;
using Entity.Cnab;
using BLL.Cnab.Cnab400;
using System.Data.Common;
using Util.Extensions;
using BLL.Cnab.Cnab240;

namespace BLL.Cnab
{
    public class CnabRemessaBLL
    {
        #region Gerar
        public static string gerarCNAB(ContaBancariaCarteira contaCorrenteCarteira, List<Financeiro_Conta> boletos, string caminho)
        {
            if (contaCorrenteCarteira.LayoutCnab.Equals(ContaBancariaCarteira.Layout.CNAB240.toInt()))
                return Cnab240RemessaBLL.gerarCNAB240(boletos, caminho);
            else
                return Cnab400RemessaBLL.gerarCNAB400(boletos, caminho);
        }

        /// <summary>
        /// Stores the value from lastRemessa on the carteira, persists it with upLastRemessa and
        /// returns it. Any exception yields 0, so a header can be built with remittance number 0
        /// instead of failing.
        /// </summary>
        public static int generateRemessa(ContaBancariaCarteira conta)
        {
            try
            {
                conta.UltimaRemessa = ContaBancariaCarteiraBLL.lastRemessa(conta.Ide);
                ContaBancariaCarteiraBLL.upLastRemessa(conta);
                return conta.UltimaRemessa;
            }
            catch
            {
                return 0;
            }
        }
        #endregion
    }

    public class CnabRetornoBLL
    {
        #region Processar retorno Cnab
        public static List<CnabRetorno> processarRetornoCnab(string arquivo)
        {
            StreamReader file = new StreamReader(arquivo);
            string linhaHeader = file.ReadLine();
            // StreamReader reads ahead into its buffer, so the buffer is discarded before seeking;
            // otherwise the next ReadLine would continue from buffered text past the first line
            // instead of the file start.
            file.DiscardBufferedData();
            file.BaseStream.Seek(0, SeekOrigin.Begin);
            // An empty file gives a null first line and goes to the CNAB 400 parser, which then
            // returns an empty list.
            if (linhaHeader != null && linhaHeader.Length.Equals(240))
                return Cnab240RetornoBLL.processarRetornoCnab240(file);
            return Cnab400RetornoBLL.processarRetornoCnab400(file);
        }
        #endregion
    }
}
