/*
 * Empty serializable class with only a parameterless constructor; it holds no data.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;




namespace Entity
{
    [Serializable]
    public class Fuel
    {
        public Fuel()
        {

        }
    }
}
