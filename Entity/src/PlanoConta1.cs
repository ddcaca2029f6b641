/*
 * Serializable first-level chart-of-accounts entity that links to a parent PlanoConta2, reads
 * names and a type letter through PlanoConta2 and its PlanoConta3, and turns the Cor text into a
 * WPF brush or color.
 */
using System.Windows.Media;
using Util;
using Util.Extensions;

namespace Entity;

[System.Serializable]
public class PlanoConta1
{
    public int Codigo { get; set; }

    /// <summary>
    /// The setter creates an empty PlanoConta2 when none is held, so a flat code can be assigned
    /// before the related object is loaded.
    /// </summary>
    public int PlanoConta2__Codigo
    {
        get => PlanoConta2.Codigo;
        set
        {
            if (PlanoConta2 == null)
                PlanoConta2 = new PlanoConta2();

            PlanoConta2.Codigo = value;
        }
    }

    public PlanoConta2 PlanoConta2 { get; set; }

    public string Nome { get; set; }

    public bool Fixo { get; set; }

    public bool Inativo { get; set; }

    public System.DateTime DataAlteracao { get; set; }

    public int Status { get; set; }

    public string Cor { get; set; }

    public bool NaoConsiderarDre { get; set; }

    public PlanoConta1()
    {
        PlanoConta2 = new PlanoConta2();
        PlanoConta2__Codigo = Codigo = 0;
        Nome = string.Empty;
        Fixo = false;
        DataAlteracao = Tool.getDefaultDateTime();
        Inativo = false;
        Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
        Cor = string.Empty;
        decimal zero;
        ValorMesAnterior = zero = 0;
        ValorMesAtual = zero;
        NaoConsiderarDre = false;
    }

    public string Tipo { get; set; }

    public string PlanoConta2__Nome => PlanoConta2.Nome;
    public string PlanoConta3__Nome => PlanoConta2.PlanoConta3.Nome;

    /// <summary>
    /// Takes the first character of the PlanoConta3 type text, and Substring(0, 1) throws unless
    /// that text has at least one character.
    /// </summary>
    public string PlanoConta3__getTipoShort
        => PlanoConta2.PlanoConta3.getTipo.Substring(0, 1);

    public decimal ValorMesAtual { get; set; }
    public decimal ValorMesAnterior { get; set; }

    /// <summary>
    /// Empty Cor gives Transparent; otherwise BrushConverter parses the text, such as "#FF0000" or
    /// "Red".
    /// </summary>
    public Brush getBrush => Cor.isEmpty() ? Brushes.Transparent : (SolidColorBrush)new BrushConverter().ConvertFromString(Cor);

    public Color getColor => Cor.isEmpty() ? Colors.Transparent : (Color)ColorConverter.ConvertFromString(Cor);
}
