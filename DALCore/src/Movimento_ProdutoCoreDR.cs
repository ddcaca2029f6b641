/*
 * Describes one Movimento_Produto row to the data layer as a DataRecord<Movimento_Produto>. It
 * holds a long list of public int members, one per name, plus two links to other records of the
 * same class and a primary-key override. The only member with behavior is PK, which hands the Ide
 * member to SqlFilter.equalOnlyField and returns the resulting string; the base class decides when
 * PK is read. Because the class is partial, other parts of it in the same namespace can add
 * members without editing this list.
 */
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System;
using System.Linq.Expressions;
using DALCore.Databases;
using Util;
using Entity;

namespace DALCore.DataRecords{
	public partial class Movimento_ProdutoCoreDR : DataRecord<Movimento_Produto>
	{

         
		/// <summary>
		/// Ide is the one member PK refers to, so renaming or removing it changes the key the base
		/// class sees. Like every member in this list, it is a public mutable int that stays 0
		/// until something assigns it.
		/// </summary>
		public int Ide;
        public int Tipo;
        public int Filial__Codigo;
        public int Sequencia;
        public int Movimento__Ide;
        public int Linha;
        public int Produto__Codigo;
        public int Qtde;
        public int Valor_Unit;
        public int Valor_Total;
        public int Desc_Valor;
        public int Valor_Final;
        public int Base_ICMS;
        public int Valor_ICMS;
        public int Base_ICMS_ST;
        public int Valor_ICMS_ST;
        public int Valor_PIS;
        public int Valor_COFINS;
        public int Valor_Aprox_Trib;
        public int ICMS_CST;
        public int PIS_COFINS_ST;
        public int CFOP;
        public int CFOP_Original;
        public int Total_Custo;
        public int ICMS_Perc;
        public int Perc_Cred_ICMS;
        public int Valor_Cred_ICMS;
        public int ICMS_BCST_MVA;
        public int ICMS_Perc_ST;
        public int Valor_Frete;
        public int Valor_Seguro;
        public int Valor_Outro;
        public int Base_IPI;
        public int Valor_IPI;
        public int Base_PIS;
        public int Base_COFINS;
        public int Produto__Tipo;
        public int Produto__Codigo_Grade;
        public int Produto__Tamanho;
        public int Produto__Cor;
        public int Comissao;
        public int Complemento;
        public int vBCUFDest;
        public int vBCFCPUFDest;
        public int pFCPUFDest;
        public int pICMSUFDest;
        public int pICMSInter;
        public int pICMSInterPart;
        public int vFCPUFDest;
        public int vICMSUFDest;
        public int vICMSUFRemet;
        public int Relacionado__Ide;
        public int Tabela_Preco__Ide;
        public int Vendedor__Codigo;
        public int SomaComissao;
        /// <summary>
        /// Cancelado_Data, Cancelado_Comentario and the Save_Machine_* members are declared int
        /// like all the others, even though their names suggest a date or text. The declared type
        /// here does not tell what kind of data lies behind a name.
        /// </summary>
        public int Cancelado_Data;
        public int Cancelado_Funcionario;
        public int Cancelado_Comentario;
        public int Save_Machine_Name;
        public int Save_Versao;
        public int Impressao_Data;
        public int Impressao_Por;
        public int Adicional__Tipo;
        public int Pedido_Filial;
        public int Valor_Promocao;
        public int Calcula_Comissao;
        public int Liberar_Movimento;
        public int Save_Machine_Mac;
        public int Qtde_Estoque_Atual;
        public int Machine_Name_Alteracao;
        public int Machine_Mac_Alteracao;
		public int vBCFCP;
        public int pFCP;
        public int vFCP;
        public int vBCFCPST;
        public int pFCPST;
        public int vFCPST;
        public int vBCFCPSTRet;
        public int pFCPSTRet;
        public int vFCPSTRet;
        public int CodEnqIPI;
        public int Base_ICMS_ST_Ret;
        public int Valor_ICMS_ST_Ret;
        public int ICMS_Perc_ST_Ret;
        public int IPI_CST;
        public int PIS_CST;
        public int COFINS_CST;
        public int PIS_Perc;
        public int COFINS_Perc;
        public int Origem_Mercadoria;
        public int CSOSN;
        public int modBC;
        public int modBCST;
        public int pRedBC;
        public int pRedBCST;
        public int vICMSDeson;
        public int motDesICMS;
        public int vICMSOp;
        public int pDif;
        public int vICMSDif;
        public int ICMS_BC_MVA;
        public int Base_ICMS_ST_Ret_UF_Dest;
        public int Valor_ICMS_ST_Ret_UF_Dest;
        public int ICMS_Perc_ST_Ret_UF_Dest;
        public int Contagem_Digitado;
        public int Delivery__Ide;
        public int Vendedor__Ide;
        public int Cancelado_Funcionario__Ide;
        public int Movimento_Origem__Ide;
        public int Data_Lancamento;
        public int Efetivado_Estoque;
        public int Efetivado_Estoque_Data;
        public int Efetivado_Estoque_Por;
        public int Efetivado_Estoque_Machine_Mac;
        public int Efetivado_Estoque_Machine_Name;
        public int Efetivado_Estoque_Versao;
        public int Desefetivado_Estoque;
        public int Desefetivado_Estoque_Data;
        public int Desefetivado_Estoque_Por;
        public int Desefetivado_Estoque_Machine_Mac;
        public int Desefetivado_Estoque_Machine_Name;
        public int Desefetivado_Estoque_Versao;
        public int Efetivado_Estoque_Bridge;
        public int Desefetivado_Estoque_Bridge;
        public int Tipo_Baixa_Composicao;
        public int xPed;
        public int nItemPed;
        public int DctfNatRecPIS;
        public int DctfNatRecCofins;
        public int DiminuirIcmsDesonerado;
        public int IcmsEfetivoPercRedBc;
        public int IcmsEfetivoBc;
        public int IcmsEfetivoPerc;
        public int IcmsEfetivoValor;
        public int DataAcerto;
        public int EmprestimoTotalPendente;
        public int QtdeConvertida;
        public int TokenBridge;
        public int AlteradoXml;
        public int AlteradoXmlPor;
        public int MotivoCancelamento__Ide;
        public int NatRecPisCofins;
        public int FormaPagamentoJuros;
        public int FormaPagamentoDesconto;
        public int IdMercos;
        public int Produto__Ide;
        public int ProdutoPromocao__Ide;
        public int IssCst;
        public int IssExigibilidade;
        public int IssRetido;
        public int IssPerc;
        public int IssValor;
        public int IssProcessoSuspensao;
        public int IssCodigoDeducao;
        public int IssDeducao;
        public int IssPisPerc;
        public int IssCofinsPerc;
        public int IssInssPerc;
        public int IssIrPerc;
        public int IssCsllPerc;
        public int IssCppPerc;
        public int IssOutrasPerc;
        public int IssPisValor;
        public int IssCofinsValor;
        public int IssInssValor;
        public int IssIrValor;
        public int IssCsllValor;
        public int IssCppValor;
        public int IssOutrasValor;
        public int CustoMedio;
        public int ValorComissaoComissionado1;
        public int ValorComissaoComissionado2;
        public int MovimentoRelacionado__Ide;
        public int ProdutoGrade__Ide;
        public int ValorDifal;
        public int ValorAntecipacaoIcms;
        public int ValorAproximadoTributosEstadual;
        public int ValorAproximadoTributosMunicipal;
        public int MotivoCancelamento;
        public int MotivoDescontoAcrescimo;
        public int MotivoDescontoAcrescimo__Ide;
        public int IcmsStSomaTotal;
        public int Adicional__PermiteRemover;
        public int QtdeConferencia;
        public int DimensaoLargura;
        public int DimensaoAltura;
        public int DimensaoProfundidade;
        /// <summary>
        /// Status ends the int list. None of these members has an initializer, so any member added
        /// after it also starts at 0.
        /// </summary>
        public int Status;
					/// <summary>
					/// Holds another record of this same class. It has no initializer, so it is
					/// null until assigned, and code that follows it must check for null first.
					/// Since the type refers to itself, links can chain from record to record, and
					/// nothing here stops a record from pointing back at itself.
					/// </summary>
					public Movimento_ProdutoCoreDR AdicionalDR;
				/// <summary>
				/// Like AdicionalDR, this is a same-class reference that starts null. The two
				/// fields are independent, so a record may have either, both or neither set.
				/// </summary>
				public Movimento_ProdutoCoreDR MovimentoProdutoRelacionadoPaiDR;
				
     
		
		
		/// <summary>
		/// Overrides the base class's PK with a computed value, so each read calls
		/// SqlFilter.equalOnlyField again. The string therefore reflects the current Ide, not the
		/// value it had at construction. With Ide set to 5 and later to 7, two reads give results
		/// built from 5 and then from 7.
		/// </summary>
		override public String PK{
            get {
                // The lambda () => Ide is passed instead of Ide's value. The helper receives a
                // reference to this instance's Ide member, not just a number taken at the time of
                // the call.
                return SqlFilter.equalOnlyField(() => Ide);
            }
        }

	}
}
