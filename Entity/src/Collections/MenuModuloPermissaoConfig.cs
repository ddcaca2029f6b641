/*
 * Defines three small view-model types. MenuModuloPermissaoCollection holds one screen's
 * permission flags and builds a display label from its code and name. MenuModuloTelaCollection and
 * DiaSemanaCollection each wrap one enum member as its numeric value plus its description text.
 * Each of these two also exposes a static property that builds a fixed, ordered
 * ObservableCollection of such wrappers for binding to lists.
 */
using Util.Extensions;

namespace Entity.Collections
{
    public class MenuModuloPermissaoCollection
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public bool Acessar { get; set; }
        public bool Gravar { get; set; }
        public bool Apagar { get; set; }
        public bool Permitir { get; set; }
        public Reports.Enums.MenuModuloTela MenuModuloTela { get; set; }
        public Reports.Enums.MenuModuloSubTela MenuModuloSubTela { get; set; }
        public Tela Tela { get; set; }

        /// <summary>
        /// Starts with every permission denied and an empty Tela; MenuModuloTela and
        /// MenuModuloSubTela keep their enum default, the zero value.
        /// </summary>
        public MenuModuloPermissaoCollection()
        {
            Codigo = 0;
            Nome = string.Empty;
            Acessar = false;
            Gravar = false;
            Apagar = false;
            Permitir = false;
            Tela = new Tela();
        }

        /// <summary>
        /// Pads the code to at least three digits and appends " -", then always adds a space and
        /// the name. Codigo 7 with Nome "Caixa" gives "007 - Caixa", and 1234 keeps all four
        /// digits. When isZero reports zero the code part is empty, giving " Caixa" with its
        /// leading space.
        /// </summary>
        public string getCodigoNome => (Codigo.isZero() ? string.Empty : Codigo.ToString("D3") + " -") + " " + Nome;

    }

    public class MenuModuloTelaCollection
    {
        public int TipoModulo { get; set; }
        public string Descricao { get; set; }
        public MenuModuloTelaCollection()
        {
            TipoModulo = 0;
            Descricao = string.Empty;
        }

        /// <summary>
        /// TipoModulo takes the member's numeric value from toInt, and Descricao takes the text
        /// from toStringDescription.
        /// </summary>
        public MenuModuloTelaCollection(Reports.Enums.MenuModuloTela modulos)
        {
            TipoModulo = modulos.toInt();
            Descricao = modulos.toStringDescription();
        }

        /// <summary>
        /// Being expression-bodied, every read builds a new collection in this fixed order, so
        /// changes made to a returned list are not kept between reads.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<MenuModuloTelaCollection> TipoModulos =>
        new System.Collections.ObjectModel.ObservableCollection<MenuModuloTelaCollection>
        {
            new MenuModuloTelaCollection(Reports.Enums.MenuModuloTela.Inicio),
            new MenuModuloTelaCollection(Reports.Enums.MenuModuloTela.Estoque),
            new MenuModuloTelaCollection(Reports.Enums.MenuModuloTela.Comercial),
            new MenuModuloTelaCollection(Reports.Enums.MenuModuloTela.CRM),
            new MenuModuloTelaCollection(Reports.Enums.MenuModuloTela.Configurações),
            new MenuModuloTelaCollection(Reports.Enums.MenuModuloTela.Relatorios),
            new MenuModuloTelaCollection(Reports.Enums.MenuModuloTela.Outros)
        };

    }

    public class DiaSemanaCollection
    {
        public int Dia { get; set; }
        public string Descricao { get; set; }
        public DiaSemanaCollection()
        {
            Dia = 0;
            Descricao = string.Empty;
        }

        public DiaSemanaCollection(Util.Enumerators.DiasSemana dia)
        {
            Dia = dia.toInt();
            Descricao = dia.toStringDescription();
        }


        /// <summary>
        /// Same pattern as TipoModulos: a new list on each read, running from Domingo through
        /// Sabado.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<DiaSemanaCollection> Semana =>
            new System.Collections.ObjectModel.ObservableCollection<DiaSemanaCollection>
            {
                new DiaSemanaCollection(Util.Enumerators.DiasSemana.Domingo),
                new DiaSemanaCollection(Util.Enumerators.DiasSemana.Segunda),
                new DiaSemanaCollection(Util.Enumerators.DiasSemana.Terca),
                new DiaSemanaCollection(Util.Enumerators.DiasSemana.Quarta),
                new DiaSemanaCollection(Util.Enumerators.DiasSemana.Quinta),
                new DiaSemanaCollection(Util.Enumerators.DiasSemana.Sexta),
                new DiaSemanaCollection(Util.Enumerators.DiasSemana.Sabado)
            };

    }
}
