/*
 * View model around one Etiqueta that exposes its product's classification, grade, size, colour,
 * prices and employee as top-level properties. Nearly every property reads or writes through
 * Etiqueta.Produto, so Etiqueta must be assigned before use. There is no constructor, and only the
 * Funcionario setter creates a missing Etiqueta. The getNome, getCodigo and getCodigo_PadraoFilial
 * getters build the displayed name and code from the product. They switch to grade data when the
 * product uses grades and one is selected.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [System.Serializable]
    public class EtiquetaWrapper
    {
        public System.Guid Ide { get; set; }
        public Etiqueta Etiqueta { get; set; }
        public Movimento Movimento { get; set; }

        public int? Sequencia
        {
            get
            {
                // Creates a missing Produto on the Etiqueta, but Etiqueta itself must already be
                // set.
                if (Etiqueta.Produto == null)
                    Etiqueta.Produto = new Produto();
                return Etiqueta.Produto.Sequencia__Etiqueta;
            }
            set
            {
                if (Etiqueta.Produto == null)
                    Etiqueta.Produto = new Produto();
                // A null sequence is written as 0, so clearing the value stores 0.
                Etiqueta.Produto.Sequencia__Etiqueta = (value.HasValue) ? value.Value : 0;
            }
        }

        public Produto Produto
        {
            get
            {
                return Etiqueta.Produto;
            }
            set
            {
                Etiqueta.Produto = value;
            }
        }

        /// <summary>
        /// These six properties map straight onto Produto members with no null check, so Produto
        /// must be non-null.
        /// </summary>
        public Unidades Unidade { get => Produto.Unidade; set => Produto.Unidade = value; }
        public Classe Classe { get => Produto.objClasse; set => Produto.objClasse = value; }
        public Subclasse Subclasse { get => Produto.objSubclasse; set => Produto.objSubclasse = value; }
        public Grupo Grupo { get => Produto.objGrupo; set => Produto.objGrupo = value; }
        public Familia Familia { get => Produto.objFamilia; set => Produto.objFamilia = value; }
        public Marca Marca { get => Produto.objMarca; set => Produto.objMarca = value; }
        public ProdutoGrade Grade
        {
            get
            {
                return Produto.SelectedGrade;
            }
            set
            {
                Produto.SelectedGrade = value;
            }
        }
        public Tamanho Tamanho
        {
            // Never returns null: a missing grade or grade size yields a new Tamanho. The setter
            // drops the value without notice when no grade is selected.
            get { return Produto.SelectedGrade == null ? new Tamanho() : Produto.SelectedGrade.Tamanho ?? new Tamanho(); }
            set { if (Produto.SelectedGrade != null) Produto.SelectedGrade.Tamanho = value; }
        }

        public Cor Cor
        {
            // Follows the same rule as Tamanho, applied to colour.
            get { return Produto.SelectedGrade == null ? new Cor() : Produto.SelectedGrade.Cor ?? new Cor(); }
            set { if (Produto.SelectedGrade != null) Produto.SelectedGrade.Cor = value; }
        }

        public Funcionario Funcionario
        {
            get
            {
                // The getter fills in a missing Funcionario but assumes Etiqueta exists. The
                // setter creates Etiqueta first, so assignment works on an empty wrapper while
                // reading needs Etiqueta set.
                if (Etiqueta.Funcionario == null)
                    Etiqueta.Funcionario = new Funcionario();
                return Etiqueta.Funcionario;
            }
            set
            {
                if (Etiqueta == null)
                    Etiqueta = new Etiqueta();                
                Etiqueta.Funcionario = value;
            }
        }

        public List<ProdutoPreco> Precos
        {
            get
            {
                return Produto.Precos;
            }

            set
            {
                Produto.Precos = value;
            }
        }
        public string getNome
        {
            get
            {
                // Example: grade product "Camisa" with a selected grade of size "P" and colour
                // "Azul" gives "Camisa P Azul". Because the Tamanho and Cor getters never return
                // null, these checks pass whenever a grade is selected.
                if (Produto.isGrade() && Grade != null)
                    return (Tamanho != null && Cor != null) ? Produto.Nome + " " + Tamanho.Nome + " " + Cor.Nome : Produto.Nome;
                else
                    return Produto.Nome;
            }
            // The empty private setter means the value is always computed and any assignment is
            // discarded.
            private set { }
        }

        public string getCodigo
        {
            get
            {
                // The grade code is used only when the product uses grades and a grade is
                // selected; otherwise the product's own code is used.
                return (Produto.isGrade() && Grade != null && Tamanho != null && Cor != null) ? Grade.Codigo : Produto.Codigo;
            }
            private set { }
        }

        public string getCodigo_PadraoFilial
        {
            get
            {
                // Grade products with a selected grade ignore the branch preference and use
                // getCodigo.
                if (Produto.isGrade() && Grade != null)
                    return getCodigo;
                else
                {
                    // Reads the current login's branch setting to choose which alternate code to
                    // prefer. An empty alternate or an unrecognised setting falls back to
                    // Produto.Codigo. Example: "Codigo_EAN" with an empty EAN returns
                    // Produto.Codigo.
                    switch (Login.get.Filial.PriorizarCodigo)
                    {
                        case "Codigo_Fabricante1":
                            return (!string.IsNullOrEmpty(Produto.Codigo_Fabricante1)) ? Produto.Codigo_Fabricante1 : Produto.Codigo;
                        case "Codigo_Fabricante2":
                            return (!string.IsNullOrEmpty(Produto.Codigo_Fabricante2)) ? Produto.Codigo_Fabricante2 : Produto.Codigo;
                        case "Codigo_EAN":
                            return (!string.IsNullOrEmpty(Produto.Codigo_EAN)) ? Produto.Codigo_EAN : Produto.Codigo;
                        default:
                            return Produto.Codigo;

                    }
                }
            }
            private set { }
        }
    }
}
