/*
 * Holds one line of an MDF-e movement, whose Tipo takes a TIPO member such as a loading or
 * unloading city, a route, a carried note, a CT-e or a driver. City and related-movement values
 * are read and written through wrapper properties that create the backing Cidades or Movimento
 * object whenever it is null. Several get properties turn stored numbers and flags into display
 * text.
 */
using System;

using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class MovimentoMDFe
    {
        /// <summary>
        /// NONE through CTe take the values 0 to 7, and the last three names are aliases, so
        /// setting Tipo from PERCURSO stores 2, the same as INF_PERCURSO.
        /// </summary>
        public enum TIPO
        {
            NONE = 0,
            CIDADE_CARREGAMENTO = 1,
            INF_PERCURSO = 2,
            CIDADE_DESCARREGAMENTO = 3,
            INF_NFE = 4,
            CONDUTOR = 5,
            NOTA_AVULSA = 6,
            // A transport document (CT-e) carried, whose key is the related movement's.
            CTe = 7,
            // MibeVio's MDF-e window: the notes carried, the route and the loading cities.
            MOVIMENTO_RELACIONADO = INF_NFE, PERCURSO = INF_PERCURSO, CARREGAMENTO = CIDADE_CARREGAMENTO
        }

        public enum TIPO_BUSCA
        {
            EMISSAO = 0,
            AUTORIZACAO = 1
        }

        public Guid Ide { get; set; }
        public int Id { get; set; }
        public Guid Movimento__Ide { get; set; }
        public int Tipo { get; set; }

        public string UFCarregamento
        {
            get
            {
                // Creates an empty Cidades when the reference has been cleared, so this and the
                // other three city properties never dereference null; a value set after clearing
                // goes into the new object, and earlier city data is not brought back.
                if (CidadeCarregamento == null)
                    CidadeCarregamento = new Cidades();

                return CidadeCarregamento.UF;
            }
            set
            {
                if (CidadeCarregamento == null)
                    CidadeCarregamento = new Cidades();

                CidadeCarregamento.UF = value;
            }
        }
        public string CidadeNomeCarregamento
        {
            get
            {
                if (CidadeCarregamento == null)
                    CidadeCarregamento = new Cidades();

                return CidadeCarregamento.Cidade;
            }
            set
            {
                if (CidadeCarregamento == null)
                    CidadeCarregamento = new Cidades();

                CidadeCarregamento.Cidade = value;
            }
        }
        /// <summary>
        /// Holds the number of an Util.Enumerators.UF member, read through getUFPercurso.
        /// </summary>
        public int UFPercurso { get; set; }
        public DateTime InicioViagem { get; set; }

        public string UFDescarregamento
        {
            get
            {
                if (CidadeDescarregamento == null)
                    CidadeDescarregamento = new Cidades();

                return CidadeDescarregamento.UF;
            }
            set
            {
                if (CidadeDescarregamento == null)
                    CidadeDescarregamento = new Cidades();

                CidadeDescarregamento.UF = value;
            }
        }
        public string CidadeNomeDescarregamento
        {
            get
            {
                if (CidadeDescarregamento == null)
                    CidadeDescarregamento = new Cidades();

                return CidadeDescarregamento.Cidade;
            }
            set
            {
                if (CidadeDescarregamento == null)
                    CidadeDescarregamento = new Cidades();

                CidadeDescarregamento.Cidade = value;
            }
        }

        /// <summary>
        /// Works like the city wrappers, but over MovimentoRelacionado, creating a blank Movimento
        /// if the reference is null before reading or storing the Ide.
        /// </summary>
        public Guid MovimentoRelacionado__Ide
        {
            get
            {
                if (MovimentoRelacionado == null)
                    MovimentoRelacionado = new Movimento();

                return MovimentoRelacionado.Ide;
            }
            set
            {
                if (MovimentoRelacionado == null)
                    MovimentoRelacionado = new Movimento();

                MovimentoRelacionado.Ide = value;
            }
        }

        public string ChaveNFe { get; set; }
        public string SegundoCodigoBarras { get; set; }
        public int IndicadorReentrega { get; set; }

        public string CondutorNome { get; set; }
        public string CondutorCPF { get; set; }
        public bool CondutorPendente { get; set; }

        public decimal ValorCarga { get; set; }
        public decimal PesoTotalCarga { get; set; }

        public string SaveMachineName { get; set; }
        public string SaveMachineMac { get; set; }
        public string SaveVersao { get; set; }

        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public Cidades CidadeCarregamento { get; set; }
        public Cidades CidadeDescarregamento { get; set; }
        public Movimento MovimentoRelacionado { get; set; }

        public MovimentoMDFe()
        {
            Ide = Guid.Empty;
            Id = 0;
            Movimento__Ide = Guid.Empty;
            Tipo = (int)TIPO.NONE;
            
            // Zero casts to whichever UF member has that number, or to an unnamed value if none
            // does, when getUFPercurso reads it.
            UFPercurso = 0;

            InicioViagem = Tool.getDefaultDateTime();

            // The setter creates a Movimento here to hold Guid.Empty, but the later assignment of
            // MovimentoRelacionado replaces that object with a fresh one, so the related Ide
            // afterwards is whatever a new Movimento starts with.
            MovimentoRelacionado__Ide = Guid.Empty;

            ChaveNFe = string.Empty;
            SegundoCodigoBarras = string.Empty;
            IndicadorReentrega = 0;

            CondutorNome = string.Empty;
            CondutorCPF = string.Empty;
            // Drivers start as pending, so getStrCondutorPendente reads "Pendente" until the flag
            // is cleared.
            CondutorPendente = true;

            ValorCarga = decimal.Zero;
            PesoTotalCarga = decimal.Zero;

            DataAlteracao = Tool.getDefaultDateTime();
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();

            // Replaces any objects the wrapper setters above created, so after construction all
            // three references are new, non-null instances.
            CidadeCarregamento = new Cidades();
            CidadeDescarregamento = new Cidades();
            MovimentoRelacionado = new Movimento();
        }

        public string getUFPercurso
        {
            get
            {
                // A cast to an enum performs no range check, so a number with no matching UF
                // member still casts and is passed to toStringDescription.
                return ((Util.Enumerators.UF)UFPercurso).toStringDescription();
            }
        }

        public string getFormatCondutorCPF
        {
            get
            {
                // Strips dots, hyphens, slashes, commas and underscores, so "123.456.789-01"
                // becomes "12345678901".
                return CondutorCPF.Replace(".", "")
                       .Replace("-", "")
                       .Replace("/", "")
                       .Replace(",", "")
                       .Replace("_", "");
            }
        }

        public string getStrCondutorPendente
        {
            get
            {
                return CondutorPendente ? "Pendente" : "Enviado";
            }
            // The empty private setter discards anything assigned, so the text always follows
            // CondutorPendente.
            private set
            {
            
            }
        }
    } 
}
