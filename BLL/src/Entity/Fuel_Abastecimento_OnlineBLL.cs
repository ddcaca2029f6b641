/*
 * Keeps a snapshot table of fuelings in progress: getListAbastecimentosOcorrendo reads the live
 * string from the controller, cuts it with splitString(8), prices each piece by its nozzle's table
 * price, then deletes every stored row and saves the new list, returning its count.
 */
using DAL;
using DAL.Repositorys;
using Entity;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Regras da Classe referente a Fuel_Abastecimento_OnlineBLL
    /// </summary>
    public class Fuel_Abastecimento_OnlineBLL
    {
        private static Fuel_Abastecimento_OnlineRepository db = new Fuel_Abastecimento_OnlineRepository();

        public static void save(Fuel_Abastecimento_Online obj)
        {
            if (obj.Ide.Equals(System.Guid.Empty))
                obj.Ide = System.Guid.NewGuid();
            db.Add(obj);
            db.Commit();
        }

        public static void saveList(List<Fuel_Abastecimento_Online> lo)
        {
            // Deleting first makes the table hold only the latest reading, not an accumulation.
            deleteAll();
            lo.ForEach(i => save(i));
        }

        public static void deleteAll()
        {
            // The predicate matches every row stored through save, since each gets a non-empty id.
            db.Delete(i => i.Ide != System.Guid.Empty);
            db.Commit();
        }

        public static int getListAbastecimentosOcorrendo()
        {
            var lstring = new List<string>();
            var abastCanal = new List<Fuel_Abastecimento_Online>();
            string str = FuelBLL.getAbastecimentosOcorrendo();
            if (str != string.Empty)
            {
                str = str.formatMaxLenght(str.IndexOf('(') + 1, str.LastIndexOf(')') - 1);
                lstring = str.splitString(8);

                lstring.ForEach(i =>
                {
                    // Volume has two implied decimals, and the amount is table price times volume,
                    // so a price of 5.50 and volume 10.00 give 55.00.
                    decimal volume = decimal.Parse(i.formatMaxLenght(2, i.Length - 1)) / 100;
                    string bico = i.formatMaxLenght(2);
                    Canal_Abastecimento_Bico cab = BLL.Canal_Abastecimento_BicoBLL.get(bico);
                    decimal valor = cab.Produto.getPrecoTabela(cab.Tabela_Preco);
                    Fuel_Abastecimento_Online fao = new Fuel_Abastecimento_Online
                    {
                        Bico = bico,
                        Volume = volume,
                        Valor = valor * volume
                    };
                    abastCanal.Add(fao);
                });
            }
            // An empty reading still reaches saveList, so the table is cleared and 0 is returned.
            saveList(abastCanal);
            return abastCanal.Count;
        }

        public static List<Fuel_Abastecimento_Online> list()
        {
            return db.GetAll().ToList();
        }
    }
}
