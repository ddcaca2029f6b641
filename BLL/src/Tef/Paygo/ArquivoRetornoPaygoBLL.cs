/*
 * Rebuilds the four receipt copies of a TEF movement from the JSON reply it stored earlier, so
 * they can be shown or printed again without a new call. The cancellation reply wins over the sale
 * reply when both are filled. When neither passes isNotEmpty, the movement is left as it was.
 * Errors are swallowed, so callers get no signal that loading failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Extensions;
using Entity;
using Newtonsoft.Json;
using Muxx.Lib;
using Muxx.Lib.Entities;
using Muxx.Lib.ValueObjects.Enums;

namespace BLL.Tef.Paygo
{
    public class ArquivoRetornoPaygoBLL
    {

        /// <summary>
        /// Each copy is looked up by its PWINFO code in the deserialized list, and the first match
        /// is split into lines. A missing code gives an empty list rather than null, so later
        /// readers can iterate without checks.
        /// </summary>
        public static void carregarComprovantesTefApi(Movimento_TEF tef)
        {           
            List<Param> lstRetorno;
            try
            {
                if (tef.Arq_Resposta_Cancelamento.isNotEmpty()) // comprovantes cancelamento
                {
                    lstRetorno = JsonConvert.DeserializeObject<List<Param>>(tef.Arq_Resposta_Cancelamento);

                    // With Environment.NewLine as \r\n, a value "LINE A\r\n\r\nLINE B" becomes
                    // ["LINE A", "LINE B"], because blank lines are dropped.
                    tef.Via_Unica_Comprovante = lstRetorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIAUNICA))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    tef.Via_Reduzida_Comprovante = lstRetorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIACLIENTE_REDUZIDA))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    tef.Via_Cliente_Comprovante = lstRetorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIACLIENTE))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    tef.Via_Estabelecimento_Comprovante = lstRetorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIAESTABELECIMENTO))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                }
                else if (tef.Arq_Resposta_Venda.isNotEmpty()) // comprovantes venda
                {
                    lstRetorno = JsonConvert.DeserializeObject<List<Param>>(tef.Arq_Resposta_Venda);

                    tef.Via_Unica_Comprovante = lstRetorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIAUNICA))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    tef.Via_Reduzida_Comprovante = lstRetorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIACLIENTE_REDUZIDA))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    tef.Via_Cliente_Comprovante = lstRetorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIACLIENTE))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    tef.Via_Estabelecimento_Comprovante = lstRetorno.Where(i => i.PwInfo.Equals(PWINFO.CNF_COMPROVANTE_VIAESTABELECIMENTO))?.FirstOrDefault()?.Value?.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();

                }                
            }
            catch
            {
                // Malformed JSON, or JSON that deserializes to null, lands here. Copies assigned
                // before the failure stay on the movement, and the rest keep their prior values.
                lstRetorno = new List<Param>();
            }
        }

        

    }
}
