/*
 * Describes a vehicle with its identification, plate, registration numbers, fuel, weight and
 * capacities, body and wheel types, and transport mode, storing each enum choice as an int. The
 * get properties turn those fields into display text. The constants hold message texts for a
 * missing code, type or identifier and for deleting a vehicle still linked to delivery people.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Veiculo
    {
        public Guid      Ide                    { get; set; }
        public int           Id                 { get; set; }
        public int       Codigo                 { get; set; }
        /// <summary>
        /// Stored as an int; TIPO_VEICULO starts at 1, so the default 0 matches no member.
        /// </summary>
        public int       Tipo                   { get; set; }
        public string    Marca                  { get; set; }
        public string    Modelo                 { get; set; }
        public string    Ano_Modelo             { get; set; }
        public string    Ano_Fabricacao         { get; set; }
        public string    Placa                  { get; set; }
        public string    Placa_UF               { get; set; }
        public string    RNTC                   { get; set; }
        /// <summary>
        /// The same holds for fuel: TIPO_COMBUSTIVEL starts at 1 and the default 0 is outside it.
        /// </summary>
        public int       Combustivel            { get; set; }

        public DateTime  Data_Alteracao         { get; set; }
        public int       Status                 { get; set; }       
        public int       Modalidade             { get; set; }
        public string CodigoInternoVeiculo      { get; set; }
        public string Renavam                   { get; set; }
        public decimal Tara                     { get; set; }
        public decimal CapacidadeKG             { get; set; }
        public decimal CapacidadeM3             { get; set; }
        public int TipoRodado                   { get; set; }
        public int TipoCarroceria               { get; set; }

        /// <summary>
        /// Every string starts empty rather than null, so the display properties below can
        /// concatenate without null checks. Status starts as OPERACIONAL, Modalidade as RODOVIARIO
        /// (1), and the body and wheel types at their zero members.
        /// </summary>
        public Veiculo()
        {
            Ide                   = Guid.Empty;
            Id                    = 0;
            Codigo                = 0;
            Tipo                  = 0;
            Marca                 = string.Empty;
            Modelo                = string.Empty;
            Ano_Modelo            = string.Empty;
            Ano_Fabricacao        = string.Empty;
            Placa                 = string.Empty;
            Placa_UF              = string.Empty;
            RNTC                  = string.Empty;
            Combustivel           = 0;
            Data_Alteracao        = new DateTime(1900, 1, 1);
            Status                = Util.Enumerators.Registro.Status.OPERACIONAL.toInt();
            Modalidade            = (int)MODALIDADE.RODOVIARIO;
            CodigoInternoVeiculo = string.Empty;
            Renavam = string.Empty;
            CapacidadeKG = 0;
            CapacidadeM3 = 0;
            Tara = 0;
            TipoRodado = (int)TIPO_RODADO.NONE;
            TipoCarroceria = (int)TIPO_CARROCERIA.NAO_APLICAVEL;
        }

        #region Exceptions
        public const string  EXCEPTION_VEICULO_ENTREGADOR    = "Não é possível excluir o veículo. Ele está sendo utilizado por um ou mais entregadores";       
        public const string  EXCEPTION_VEICULO_CODIGO        = "Código é obrigatório.";
        public const string  EXCEPTION_VEICULO_TIPO          = "Tipo do veículo é obrigatório.";
        public const string  EXCEPTION_VEICULO_IDE           = "Não foi gerado identificador para o veículo."; 
        #endregion

        #region Propriedades
        /// <summary>
        /// NotMapped keeps this computed name out of the Entity Framework mapping. When both Modelo
        /// and Placa have text it joins them, so "Uno" and "ABC1D23" give "Uno - ABC1D23". With
        /// only Modelo it returns Modelo; otherwise it returns Placa, which may itself be blank.
        /// </summary>
        [NotMapped]
        public string getNome
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Modelo) && !string.IsNullOrWhiteSpace(Placa) ? Modelo + " - " + Placa
                                                                                              : !string.IsNullOrWhiteSpace(Modelo) ? Modelo 
                                                                                                                                   : Placa;
            }
        }
        public string getTipoCarroceria 
        {
            get
            {
                return ((TIPO_CARROCERIA)TipoCarroceria).toStringDescription();
            }
        }

        /// <summary>
        /// A new vehicle has TipoRodado NONE, whose Description is an empty string.
        /// </summary>
        public string getTipoRodado
        {
            get
            {
                return ((TIPO_RODADO)TipoRodado).toStringDescription();
            }
        }

        /// <summary>
        /// Falls back to "Não informado" only when both Marca and Modelo are empty; with just
        /// Modelo "Uno" the result is " - Uno".
        /// </summary>
        public string getModeloWithMarcaDelivery => Marca.isEmpty() && Modelo.isEmpty() ? "Não informado"
                                                                                        : Marca + " - " + Modelo;
        /// <summary>
        /// Uses the same fallback text when the plate is empty.
        /// </summary>
        public string getPlacaForDelivery => Placa.isEmpty() ? "Não informado" : Placa;

        #endregion

        #region Enums
        /// <summary>
        /// Starts at 1, and RODOVIARIO is the value the constructor assigns.
        /// </summary>
        public enum MODALIDADE
        {
            [Description("Rodoviário")]
            RODOVIARIO  = 1,
            [Description("Aéreo")]
            AEREO       = 2,
            [Description("Aquaviário")]
            AQUAVIARIO  = 3,
            [Description("Ferroviário")]
            FERROVIARIO = 4
        }
        
        public enum TIPO_CARROCERIA
        {
            [Description("Não aplicável")]
            NAO_APLICAVEL = 0,
            [Description("Aberta")]
            ABERTA = 1,
            [Description("Fechada / baú")]
            FECHADA_BAU = 2,
            [Description("Granelera")]
            GRANELERA = 3,
            [Description("Porta container")]
            PORTA_CONTAINER = 4,
            [Description("Sider")]
            SIDER = 5,
        }

        public enum TIPO_COMBUSTIVEL
        {
            [Description("Gasolina")]
            GASOLINA = 1,
            [Description("Etanol")]
            ETANOL = 2,
            [Description("GNV")]
            GNV = 3,
            [Description("Flex")]
            FLEX = 4,
            [Description("S10")]
            S10 = 5,
            [Description("S50")]
            S50 = 6,
            [Description("S500")]
            S500 = 7
        }
        /// <summary>
        /// NONE is the zero default for TipoRodado and carries an empty Description, unlike the
        /// other members.
        /// </summary>
        public enum TIPO_RODADO
        {
            [Description("")]
            NONE = 0,
            [Description("Truck")]
            TRUCK = 1,
            [Description("Toco")]
            TOCO = 2,
            [Description("Cavalo mecânico")]
            CAVALO_MECANICO = 3,
            [Description("VAN")]
            VAN = 4,
            [Description("Utilitário")]
            UTILITARIO = 5,
            [Description("Outros")]
            OUTROS = 6
        }

        public enum TIPO_VEICULO
        {
            [Description("Motocicleta")]
            MOTOCICLETA = 1,
            [Description("Carro")]
            CARRO = 2,
            [Description("Bicicleta")]
            BICICLETA = 3,
            [Description("Caminhão")]
            CAMINHAO = 4
        }
        #endregion Enums
    }
}
