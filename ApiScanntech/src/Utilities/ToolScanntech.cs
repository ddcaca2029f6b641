/*
 * Helpers for the Scanntech integration. They map a financial movement to a payment type code,
 * build the Base64 user:password credential, and append entries to a JSON log file in the
 * application's base directory.
 */
using ApiScanntech.Models;
using Entity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Util.Extensions;
using static ApiScanntech.Requests.MovimientoPagoRequest;
using static Entity.Extensions;
using static Entity.Movimento_Financeiro;

namespace ApiScanntech.Utilities
{
    public class ToolScanntech
    {

        /// <summary>
        /// Compares obj.Tipo with each TIPO description. Cash and change give EFECTIVO (9); card
        /// gives CREDITO (10) or DEBITO (13), depending on the card administrator's type; cheque
        /// gives CHEQUE (11); CALCAO gives CREDITO; VALE_TROCA and EMPRESTIMO give VALE (12);
        /// anything else gives 0. obj.Tipo must not be null, and for cards AdministradoraCartao
        /// must be set.
        /// </summary>
        public static int getCodigoMonedaByTipoMovimentoFinanceiro(Movimento_Financeiro obj)
        {
            if (obj.Tipo.Equals(TIPO.DINHEIRO.toStringDescription()) || obj.Tipo.Equals(TIPO.TROCO.toStringDescription()))
                return (int)CODIGO_TIPO_PAGO.EFECTIVO;
            else if (obj.Tipo.Equals(TIPO.CARTAO.toStringDescription()))
                if (obj.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription()))
                    return (int)CODIGO_TIPO_PAGO.CREDITO;
                else
                    return (int)CODIGO_TIPO_PAGO.DEBITO;
            else if (obj.Tipo.Equals(TIPO.CHEQUE.toStringDescription()))
                return (int)CODIGO_TIPO_PAGO.CHEQUE;
            else if (obj.Tipo.Equals(TIPO.CALCAO.toStringDescription()))
                return (int)CODIGO_TIPO_PAGO.CREDITO;
            else if (obj.Tipo.Equals(TIPO.VALE_TROCA.toStringDescription()) || obj.Tipo.Equals(TIPO.EMPRESTIMO.toStringDescription()))
                return (int)CODIGO_TIPO_PAGO.VALE;
            else return 0;
        }

        /// <summary>
        /// Joins the two values with a colon and Base64-encodes the UTF-8 bytes, the form HTTP
        /// Basic authentication uses. For example, user "a" with password "b" gives "YTpi".
        /// </summary>
        public static string getCryptoAuthentication(string usuario, string senha)
        {
            var auth = $"{usuario}:{senha}";
            byte[] authBytes = null;
            authBytes = System.Text.Encoding.UTF8.GetBytes(auth);
            string authBase64 = Convert.ToBase64String(authBytes);
            return authBase64 ?? "";
        }

        /// <summary>
        /// When the file exists, reads the whole log as a JSON list, then adds the new entry and
        /// rewrites the file from scratch with all entries ordered by Data, newest first. Each call
        /// therefore reads and writes the entire log, so the cost grows with its size.
        /// </summary>
        public static void saveLog(ScanntechLog log)
        {
            var path = Path.GetFullPath($"{AppDomain.CurrentDomain.BaseDirectory}//ScanntechLog.txt");
            var list = new List<ScanntechLog>();

            if (File.Exists(path))
            {
                using (StreamReader reader = File.OpenText(path))
                {
                    JsonSerializer _serializer = new JsonSerializer();
                    list = (List<ScanntechLog>)_serializer.Deserialize(reader, typeof(List<ScanntechLog>));
                }
            }

            list.Add(log);

            if (path.isNotEmpty())
            {
                using (StreamWriter writer = new StreamWriter(path, append: false))
                {
                    JsonSerializer _serializer = new JsonSerializer();
                    _serializer.Serialize(writer, list.OrderByDescending(i => i.Data));
                }
            }
        }
    }
}
