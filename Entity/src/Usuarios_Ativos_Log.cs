/*
 * Holds a log record of a workstation's activation: machine, MAC, login and deactivation times,
 * branch, remaining activations, NFe, NFCe and CFe numbers and series, a sync mode and a token.
 * Modo_Sincronia is read two ways: as flags through the is methods, and as a plain 0, 1 or 2 code
 * through getDescricaoModoSincronia.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Entity.Configs;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Usuarios_Ativos_Log
    {
        public Guid        Ide              { get; set; }
        public string      Micro            { get; set; }
        public string      MAC              { get; set; }
        public DateTime    Data_Login       { get; set; }
        public DateTime    Inativado        { get; set; }
        public int         Tipo             { get; set; }

        public string      Status           { get; set; }
        public int         Filial__Codigo   { get; set; }
        public int         Ativacao         { get; set; }
        public int         NFe_Numero       { get; set; }
        public int         NFe_Serie        { get; set; }
        public int         NFCe_Numero      { get; set; }
        public int         NFCe_Serie       { get; set; }
        public int         CFeNumero        { get; set; }
        public int         CFeSerie         { get; set; }
        public int         Modo_Sincronia   { get; set; }
        public int         Id               { get; set; }
        public Guid        Token            { get; set; }

        public Usuarios_Ativos_Log() 
        {
            Ide              = Guid.Empty;
            Micro            = string.Empty;
            MAC              = string.Empty;
            Data_Login       = new DateTime(1900, 1, 1);
            Inativado        = new DateTime(1900, 1, 1);
            // A new log starts with Tipo 9, which Tipo__nome passes to Keys.getTipo__Nome as a
            // short.
            Tipo             = 9;
            Status           = string.Empty;
            Filial__Codigo   = 0;
            Ativacao         = 0;
            NFe_Numero       = 0;
            NFe_Serie        = 0;
            NFCe_Numero      = 0;
            NFCe_Serie       = 0;
            CFeNumero        = 0;
            CFeSerie         = 0;
            Modo_Sincronia   = 0;
            Token            = Guid.Empty;
        }


        #region Propiedades
        #region Bridge
        /// <summary>
        /// True when Modo_Sincronia contains either the Pdv or the MultiLoja flag value, so a
        /// MultiLoja record counts as bridge as well as multi-store.
        /// </summary>
        public bool   isBridge() => Modo_Sincronia.containsBitwise(Bridge_Config.ModoSync.Pdv.toInt())
                                || Modo_Sincronia.containsBitwise(Bridge_Config.ModoSync.MultiLoja.toInt());

        public bool   isMultiNf()    => Modo_Sincronia.containsBitwise(Bridge_Config.ModoSync.MultiNf.toInt());

        public bool   isIfood()      => Modo_Sincronia.containsBitwise(Bridge_Config.ModoSync.Ifood.toInt());

        public bool   isMultiLoja()  => Modo_Sincronia.containsBitwise(Bridge_Config.ModoSync.MultiLoja.toInt());

        public bool   isMercos()     => Modo_Sincronia.containsBitwise(Bridge_Config.ModoSync.Mercos.toInt());

        #endregion

        #region Status Converter
        public string Tipo__nome
        {
            get
            {
                return Keys.getTipo__Nome((short)this.Tipo);
            }
        }
        #endregion

        public string getDescricaoModoSincronia
        {
            get
            {
                // Compares the whole value rather than individual flags, so only exactly 0, 1 or 2
                // get a name; anything else, such as a combination like 3, reads "OFF".
                switch (this.Modo_Sincronia)
                {
                    case 0 : return "PDV";
                    case 1 : return "Filial";
                    case 2 : return "VE";
                    default: return "OFF";
                }
            }
        }

        public string getDataInativado
        {
            get
            {
                // An unset deactivation date shows as an empty string; otherwise ToString uses the
                // current culture's date and time format.
                if (this.Inativado.isDefaultDate()) return string.Empty;
                else                                     return this.Inativado.ToString();
            }
        }
        #endregion

        #region Enums
        /// <summary>
        /// Each value is the character code of its Description letter: 65 for A, 80 for P and 73
        /// for I. The remaining names are aliases of those three values.
        /// </summary>
        public enum STATUS
        {
            [Description("A")]
            ATIVO = 65,
            [Description("P")]
            PENDENTE = 80,
            [Description("I")]
            INATIVO = 73,
            [Description("A")] Ativo = ATIVO,
            // A station waiting for its activation to be authorised.
            [Description("P")] Autorizar = PENDENTE,
            [Description("I")] Inativo = INATIVO,
            [Description("I")] Bloqueado = INATIVO
        }
        #endregion 
    }
}
