/*
 * Label record for a product and quantity, tied to an employee and a movement. Its "__" properties
 * are flattened views onto the nested Funcionario, Produto and Movimento objects, so they can be
 * read and written as plain columns. The Funcionario accessors and Produto__Codigo create the
 * nested object when it is null. Produto__Ide, Movimento__Ide and the Produto-derived getters have
 * no null check, so they need the object already set; the constructor sets both.
 */
using System;
using Util.Enumerators;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Etiqueta
    {
        //MENSAGENS DE EXCEÇÃO
        public const string EXCEPTION_ETIQUETA_QTDE = "Quantidade deve ser superior a 0";

        public Guid Ide { get; set; }
        public int Id { get; set; }        

        // FUNCIONARIO CODIGO
        public int Funcionario__Codigo
        {
            // Reading has a side effect: a null Funcionario is replaced by a new one before its
            // Codigo is returned, so this getter never throws on null.
            get
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                return Funcionario.Codigo;
            }
            set
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                Funcionario.Codigo = value;
            }
        }

        public Guid Funcionario__Ide
        {
            get
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                return Funcionario.Ide;
            }
            set
            {
                if (Funcionario == null)
                    Funcionario = new Funcionario();
                Funcionario.Ide = value;
            }
        }

        // FUNCIONARIO
        public Funcionario Funcionario { get; set; }

        // PRODUTO CODIGO
        public string Produto__Codigo 
        { 
            get 
            { 
                // Uses the same lazy creation as the Funcionario accessors, so reading or writing
                // the code never fails on a null Produto.
                if (Produto == null) 
                    Produto = new Produto(); 
                return Produto.Codigo; 
            } 
            set 
            {
                if (Produto == null)
                    Produto = new Produto();
                Produto.Codigo = value;
            }
        }

        // PRODUTO IDE
        public Guid Produto__Ide { get => Produto.Ide; set => Produto.Ide = value; }
            
        // PRODUTO
        public Produto Produto { get; set; }
        
        // PRODUTO TIPO
        public string Produto__Tipo { get; set; }

        // PRODUTO GRADE CODIGO
        public string Produto__Codigo_Grade { get; set; }

        // PRODUTO TAMANHO
        public int Produto__Tamanho { get; set; }

        // PRODUTO COR
        public int Produto__Cor { get; set; }

        // QTDE
        public int Qtde { get; set; }

        //MOVIMENTO
        public Movimento Movimento { get; set; }
        /// <summary>
        /// There is no null guard here, so both directions throw if Movimento has been set to null;
        /// the constructor assigns one.
        /// </summary>
        public Guid Movimento__Ide { get => Movimento.Ide; set => Movimento.Ide = value; }

        // DATA DE ALTERACAO
        public DateTime Data_Alteracao { get; set; }
        
        public Etiqueta()
        {
            Ide = Guid.Empty;
            Id = default(int);
            // Assigning through Funcionario__Codigo creates the Funcionario object via the setter,
            // so the constructor leaves a non-null Funcionario.
            Funcionario__Codigo = default(int);
            Funcionario__Ide = Guid.Empty;
            // Produto must exist before Produto__Ide is assigned two lines down, because that
            // setter has no null guard.
            Produto = new Produto();            
            Produto__Codigo = string.Empty;
            Produto__Ide = Guid.Empty;
            // Type, grade code, size and colour are stored on the label itself; they are not
            // copied from or into Produto.
            Produto__Tipo = string.Empty;
            Produto__Codigo_Grade = string.Empty;
            Produto__Tamanho = default(int);
            Produto__Cor = default(int);
            Qtde = default(int);
            Movimento = new Movimento();
            Data_Alteracao = Tool.getDefaultDateTime();

        }

        /// <summary>
        /// This is a read-only pass-through; in the shown code the value is written through
        /// EtiquetaWrapper.Sequencia.
        /// </summary>
        public int? Sequencia
        {
            get => Produto.Sequencia__Etiqueta;
        }

        /// <summary>
        /// Reads Produto.SelectedGrade with no null check, so it requires a grade to be selected on
        /// the product.
        /// </summary>
        public Guid ProdutoGrade__Ide { get => Produto.SelectedGrade.Ide; set => Produto.SelectedGrade.Ide = value; }

        /// <summary>
        /// Delegates to Produto's member of the same name; EtiquetaWrapper computes its own version
        /// with the branch-preference logic.
        /// </summary>
        public string getCodigo_PadraoFilial { get => Produto.getCodigo_PadraoFilial; }

        public string getNome { get => Produto.getNome; }

    }
}
