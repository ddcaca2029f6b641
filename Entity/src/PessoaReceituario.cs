/*
 * Carries one prescription record for a person: header data, the dependent it was issued for,
 * frame measurements and a list of per-eye detail rows. The constructor sets every string to
 * empty, the dates to Util.Tool's default date and Status to the active status, so a new object
 * can be bound or saved without null checks. DependenteTipo keeps the DEPENDENTE value as a plain
 * int, and getStringTipoDependente turns it back into display text from the enum's Description
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class PessoaReceituario
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Key of the owning person, Guid.Empty until one is assigned.
        /// </summary>
        public Guid Pessoa__Ide { get; set; }
        public int Num { get; set; }
        public DateTime Data { get; set; }
        public DateTime DataEntrega { get; set; }
        /// <summary>
        /// Holds a DEPENDENTE value as an int; the constructor default 0 matches no member.
        /// </summary>
        public int DependenteTipo { get; set; }
        public string DependenteNome { get; set; }
        public string Obs { get; set; }
        public bool Imprimir { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public string Adicao { get; set; }

        public enum DEPENDENTE
        {
            [Description("Filho(a)")]
            FILHO = 1,
            [Description("Cônjuge")]
            CONJUGUE = 2,
            [Description("Pai")]
            PAI = 3,
            [Description("Mãe")]
            MAE = 4,
            [Description("Avô(ó)")]
            AVO = 5,
            [Description("Neto(a)")]
            NETO = 6
        }

        /// <summary>
        /// Per-eye rows; the constructor starts this as an empty list, not null.
        /// </summary>
        public List<Entity.PessoaReceituarioDetalhes> Detalhes { get; set; }

        public string MedicoNome { get; set; }
        public string AroHorizontal { get; set; }
        public string AroVertical { get; set; }
        public string MaiorDiagonalEd { get; set; }
        public string Ponte { get; set; }

        public string ArmacaoDetalhe { get; set; }
        public string LenteDetalhe { get; set; }

        public PessoaReceituario()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Pessoa__Ide = Guid.Empty;
            this.Num = 0;
            this.Data = Util.Tool.getDefaultDateTime();
            this.DataEntrega = Util.Tool.getDefaultDateTime();
            this.DependenteTipo = 0;
            this.DependenteNome = string.Empty;
            this.Obs = string.Empty;
            this.Imprimir = false;
            this.DataAlteracao = Util.Tool.getDefaultDateTime();
            this.Status = Registro.Status.ATIVO.toInt();
            this.Adicao = string.Empty;
            this.Detalhes = new List<PessoaReceituarioDetalhes>();
            this.MedicoNome = string.Empty;

            this.AroHorizontal = string.Empty;
            this.AroVertical = string.Empty;
            this.MaiorDiagonalEd = string.Empty;
            this.Ponte = string.Empty;

            this.ArmacaoDetalhe = string.Empty;
            this.LenteDetalhe = string.Empty;
        }

        /// <summary>
        /// Maps DependenteTipo to that member's Description, so 4 gives "Mãe"; any value outside 1
        /// to 6, including the default 0, gives an empty string.
        /// </summary>
        [DataMember]
        public string getStringTipoDependente
        {
            get
            {
                if (this.DependenteTipo.Equals(Entity.PessoaReceituario.DEPENDENTE.FILHO.toInt()))
                    return Entity.PessoaReceituario.DEPENDENTE.FILHO.toStringDescription();
                else if (this.DependenteTipo.Equals(Entity.PessoaReceituario.DEPENDENTE.CONJUGUE.toInt()))
                    return Entity.PessoaReceituario.DEPENDENTE.CONJUGUE.toStringDescription();
                else if (this.DependenteTipo.Equals(Entity.PessoaReceituario.DEPENDENTE.PAI.toInt()))
                    return Entity.PessoaReceituario.DEPENDENTE.PAI.toStringDescription();
                else if (this.DependenteTipo.Equals(Entity.PessoaReceituario.DEPENDENTE.MAE.toInt()))
                    return Entity.PessoaReceituario.DEPENDENTE.MAE.toStringDescription();
                else if (this.DependenteTipo.Equals(Entity.PessoaReceituario.DEPENDENTE.AVO.toInt()))
                    return Entity.PessoaReceituario.DEPENDENTE.AVO.toStringDescription();
                else if (this.DependenteTipo.Equals(Entity.PessoaReceituario.DEPENDENTE.NETO.toInt()))
                    return Entity.PessoaReceituario.DEPENDENTE.NETO.toStringDescription();
                else
                    return "";
            }
        }
    }
}
