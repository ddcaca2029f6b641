/*
 * Wraps a Usuarios_Ativos_Log for display and editing, creating an empty log on first access when
 * none is set, so every accessor works without prior setup.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Usuarios_Ativos_LogWrapper
    {
        public Usuarios_Ativos_Log UALog { get; set; }

        public int AtivacaoRestante 
        {
            get
            {
                if(UALog == null) UALog = new Usuarios_Ativos_Log();
                return UALog.Ativacao;
            }
            set
            {
                if (UALog == null) UALog = new Usuarios_Ativos_Log();
                UALog.Ativacao = value;
            }
        }
        public string dataInativado
        {
            get
            {
                if (UALog == null) UALog = new Usuarios_Ativos_Log();
                if (UALog.Inativado.Year == 1900) return string.Empty;
                else                              return UALog.Inativado.ToString();                  
            }
            // Null or empty text stores 1900-01-01, which the getter turns back into an empty
            // string. Other text goes through DateTime.Parse in the current culture and throws
            // FormatException when it cannot be read.
            set
            {
                if (UALog == null) UALog = new Usuarios_Ativos_Log();
                if(!string.IsNullOrEmpty(value))  UALog.Inativado = DateTime.Parse(value);
                else  UALog.Inativado = new DateTime(1900, 1, 1); 
            }
        }

    }
}
