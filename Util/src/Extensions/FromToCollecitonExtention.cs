/*
 * Helpers over ObservableCollection<FromToCollection> mapping lists: they test for duplicate From
 * or To values, build entries from an object property, read and update To by From, and join
 * entries into text. Matching always uses Equals on the From or To value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Util.Collections;

namespace Util.Extensions
{
    public static class FromToCollecitonExtention
    {
        public static bool checkIfFromValueAlreadyExistsOnList(this ObservableCollection<FromToCollection> list, FromToCollection obj)
        {
            if (list.Any(i => i.From.Equals(obj.From)))
                return true;

            return false;
        }

        public static bool checkIfToValueAlreadyExistsOnList(this ObservableCollection<FromToCollection> list, FromToCollection obj)
        {
            if (list.Any(i => i.To.Equals(obj.To)))
                return true;

            return false;
        }

        /// <summary>
        /// Reads the named property by reflection from each item, producing entries whose From is
        /// the property's text and whose To is empty. A missing property or a null property value
        /// throws.
        /// </summary>
        public static ObservableCollection<FromToCollection> convertObjectToFromToCollection<T>(this IList<T> list, string getprop)
        {
            ObservableCollection<FromToCollection> toList = new ObservableCollection<FromToCollection>();

            foreach (var item in list)
            {
                PropertyInfo prop = item.GetType().GetProperty(getprop);
                toList.Add(new FromToCollection(prop.GetValue(item).ToString(), string.Empty));
            }

            return toList;
        }

        public static string getToValueFromList(this ObservableCollection<FromToCollection> list, string FromValue)
        {
            // Expects a matching From; with none, FirstOrDefault yields null and reading To throws
            // NullReferenceException.
            return list.Where(i => i.From.Equals(FromValue)).FirstOrDefault().To;
        }

        public static void updateExistingToValueOnList(this ObservableCollection<FromToCollection> list, FromToCollection obj)
        {
            // Updates every entry with the same From, not just the first.
            list.Where(i => i.From.Equals(obj.From)).ToList().ForEach(x => x.To = obj.To);
        }

        public static string fromObservableCollectionToString(this ObservableCollection<FromToCollection> list)
        {
            // Joins entries with ';', relying on each FromToCollection's ToString for its text.
            return string.Join(";", list);
        }
    }
}
