/*
 * Builds a list of Ibpt entries from a semicolon-separated file fetched by Util.Tool.downloadCSV.
 * listIbptByUrl passes each downloaded line to importIbpt and keeps only the lines that parse. The
 * class has no state of its own.
 */
using System;
using System.Collections.Generic;
using DAL;
using DAL.DataRecords;
using Util.Enumerators;
using Entity;
using DevExpress.Data;
using ConstantManager;
using Util.Exceptions;
using System.Linq.Expressions;
using System.Data.SqlClient;
using DALCore.Databases;
using DAL.Repositorys;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace BLL
{
    public class IbptBLL
    {
        /// <summary>
        /// Carries two columns of a parsed line: the numeric first field and the fourth field.
        /// </summary>
        public class Ibpt
        {
            public int Codigo { get; set; }
            public string Descricao { get; set; }
        }

        public static List<Ibpt> listIbptByUrl(string url)
        {
            try
            {
                List<Ibpt> list = new List<Ibpt>();
                string[] linhas = Util.Tool.downloadCSV(url);
                // Lines that importIbpt rejects come back as null and are skipped. This drops any
                // header line whose first field is not an integer.
                foreach (string line in linhas)
                {
                    Ibpt ibpt = importIbpt(line);
                    if (ibpt != null) list.Add(ibpt);
                }
                return list;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static Ibpt importIbpt(string line)
        {
            try
            {               
                Ibpt ibpt = new Ibpt();
                string[] Fields = line.Split(';');
                int i;
                // A line is accepted only with exactly 13 fields and an integer first field. For
                // example, "10;x;y;Desc;…" with 13 parts gives Codigo 10 and Descricao "Desc". A
                // line with 12 or 14 parts returns null.
                if (Fields.Length.Equals(13) && int.TryParse(Fields[0], out i))
                {
                    ibpt.Codigo = i;
                    ibpt.Descricao = Fields[3];
                }
                else
                    return null;

                return ibpt;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
