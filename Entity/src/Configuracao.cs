/*
 * Holds one named configuration value for a branch (Filial) and screen (Tela). The constructor
 * that takes a name also registers the new instance in a static dictionary that the whole process
 * shares.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Util.Extensions;
using Util;

namespace Entity
{    
    [Serializable]
    public class Configuracao
    {   
        /// <summary>
        /// This field is static, so every instance shares it and it is not part of serialized
        /// state. Only the named constructor adds entries, keyed by config name.
        /// </summary>
        protected static readonly IDictionary<string, Configuracao> values = new Dictionary<string, Configuracao>();  

        public Int32 Filial { get; set; }
        public String Tela { get; set; }
        public String Config { get; set; }
        public String Valor { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public Int32 Status { get; set; }

        public Configuracao()
        {
            Filial = 0;
            Tela = string.Empty;
            Config = string.Empty;
            Valor = string.Empty;
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = (Int32)Util.Enumerators.Registro.Status.Ativo.toInt();
        }

        /// <summary>
        /// Filial is read from Login.get when the object is built. Tela, Valor, Data_Alteracao and
        /// Status keep their type defaults here, unlike in the parameterless constructor.
        /// </summary>
        public Configuracao(String config)
        {
            Filial = Login.get.Filial.Codigo;
            Config = config;
            // Dictionary.Add throws ArgumentException if the same name is registered twice, and
            // ArgumentNullException for a null name.
            values.Add(config, this);
        }
    }
}
