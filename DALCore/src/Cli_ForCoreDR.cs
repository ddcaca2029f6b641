using Entity;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Maps the Cli_For table to Cli_For objects. Each public int field hides a base member of the
    /// same name and holds a column ordinal in the current SqlDataReader, not a data value. The
    /// same field is passed as a lambda to SqlField, SqlFilter and SqlFunction. That one member
    /// supplies the column text, the parameter placeholder and the ordinal lookup, so renaming a
    /// field changes all of them together.
    /// </summary>
    public class Cli_ForCoreDR : DataRecord<Cli_For>
    {
		/// <summary>
		/// Retorna ou seta o nome da tabela
		/// </summary>
        public override string TABLE_NAME { get; } = "Cli_For";
		/// <summary>
		/// Retorna ou seta o nome da tabela com join Ex: Produto JOIN Grupo
		/// </summary>
        public override string TABLE_ALIAS { get; } = "Cli_For AS Cli_ForCoreDR";
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Ide == 1, então irar 
		/// no banco e lerá o indice do campo Ide.
		/// </summary>
        public new int Ide;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Id == 2, então irar 
		/// no banco e lerá o indice do campo Id.
		/// </summary>
        public new int Id;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Codigo == 3, então irar 
		/// no banco e lerá o indice do campo Codigo.
		/// </summary>
        public new int Codigo;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Nome == 4, então irar 
		/// no banco e lerá o indice do campo Nome.
		/// </summary>
        public new int Nome;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Tipo == 5, então irar 
		/// no banco e lerá o indice do campo Tipo.
		/// </summary>
        public new int Tipo;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Fantasia == 6, então irar 
		/// no banco e lerá o indice do campo Fantasia.
		/// </summary>
        public new int Fantasia;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Endereco == 7, então irar 
		/// no banco e lerá o indice do campo Endereco.
		/// </summary>
        public new int Endereco;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Numero == 8, então irar 
		/// no banco e lerá o indice do campo Numero.
		/// </summary>
        public new int Numero;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Complemento == 9, então irar 
		/// no banco e lerá o indice do campo Complemento.
		/// </summary>
        public new int Complemento;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Bairro == 10, então irar 
		/// no banco e lerá o indice do campo Bairro.
		/// </summary>
        public new int Bairro;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Cidade == 11, então irar 
		/// no banco e lerá o indice do campo Cidade.
		/// </summary>
        public new int Cidade;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade UF == 12, então irar 
		/// no banco e lerá o indice do campo UF.
		/// </summary>
        public new int UF;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CEP == 13, então irar 
		/// no banco e lerá o indice do campo CEP.
		/// </summary>
        public new int CEP;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade FisicaJuridica == 14, então irar 
		/// no banco e lerá o indice do campo FisicaJuridica.
		/// </summary>
        public new int FisicaJuridica;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CNPJ == 15, então irar 
		/// no banco e lerá o indice do campo CNPJ.
		/// </summary>
        public new int CNPJ;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Inscricao == 16, então irar 
		/// no banco e lerá o indice do campo Inscricao.
		/// </summary>
        public new int Inscricao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Obs == 17, então irar 
		/// no banco e lerá o indice do campo Obs.
		/// </summary>
        public new int Obs;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Fone1 == 18, então irar 
		/// no banco e lerá o indice do campo Fone1.
		/// </summary>
        public new int Fone1;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Fone2 == 19, então irar 
		/// no banco e lerá o indice do campo Fone2.
		/// </summary>
        public new int Fone2;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Fax == 20, então irar 
		/// no banco e lerá o indice do campo Fax.
		/// </summary>
        public new int Fax;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Email == 21, então irar 
		/// no banco e lerá o indice do campo Email.
		/// </summary>
        public new int Email;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade EmailNFe == 22, então irar 
		/// no banco e lerá o indice do campo EmailNFe.
		/// </summary>
        public new int EmailNFe;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Contato == 23, então irar 
		/// no banco e lerá o indice do campo Contato.
		/// </summary>
        public new int Contato;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Nascimento == 24, então irar 
		/// no banco e lerá o indice do campo Nascimento.
		/// </summary>
        public new int Nascimento;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Inativo == 25, então irar 
		/// no banco e lerá o indice do campo Inativo.
		/// </summary>
        public new int Inativo;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Bloqueado == 26, então irar 
		/// no banco e lerá o indice do campo Bloqueado.
		/// </summary>
        public new int Bloqueado;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade DataCadastro == 27, então irar 
		/// no banco e lerá o indice do campo DataCadastro.
		/// </summary>
        public new int DataCadastro;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade DataAlteracao == 28, então irar 
		/// no banco e lerá o indice do campo DataAlteracao.
		/// </summary>
        public new int DataAlteracao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Tipo_IE == 29, então irar 
		/// no banco e lerá o indice do campo Tipo_IE.
		/// </summary>
        public new int Tipo_IE;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Nao_Mala_Direta == 30, então irar 
		/// no banco e lerá o indice do campo Nao_Mala_Direta.
		/// </summary>
        public new int Nao_Mala_Direta;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade DataLembrete == 31, então irar 
		/// no banco e lerá o indice do campo DataLembrete.
		/// </summary>
        public new int DataLembrete;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Limite_Credito == 32, então irar 
		/// no banco e lerá o indice do campo Limite_Credito.
		/// </summary>
        public new int Limite_Credito;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Dia_Base == 33, então irar 
		/// no banco e lerá o indice do campo Dia_Base.
		/// </summary>
        public new int Dia_Base;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Desc_Percentual == 34, então irar 
		/// no banco e lerá o indice do campo Desc_Percentual.
		/// </summary>
        public new int Desc_Percentual;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade NomeContador == 35, então irar 
		/// no banco e lerá o indice do campo NomeContador.
		/// </summary>
        public new int NomeContador;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade EmailContador == 36, então irar 
		/// no banco e lerá o indice do campo EmailContador.
		/// </summary>
        public new int EmailContador;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade PontoReferencia == 37, então irar 
		/// no banco e lerá o indice do campo PontoReferencia.
		/// </summary>
        public new int PontoReferencia;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Passaporte == 38, então irar 
		/// no banco e lerá o indice do campo Passaporte.
		/// </summary>
        public new int Passaporte;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Frete_Conta == 39, então irar 
		/// no banco e lerá o indice do campo Frete_Conta.
		/// </summary>
        public new int Frete_Conta;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Frete_Valor == 40, então irar 
		/// no banco e lerá o indice do campo Frete_Valor.
		/// </summary>
        public new int Frete_Valor;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Frete_Perc == 41, então irar 
		/// no banco e lerá o indice do campo Frete_Perc.
		/// </summary>
        public new int Frete_Perc;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Pais__Ide == 42, então irar 
		/// no banco e lerá o indice do campo Pais__Ide.
		/// </summary>
        public new int Pais__Ide;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Veiculo__Ide == 43, então irar 
		/// no banco e lerá o indice do campo Veiculo__Ide.
		/// </summary>
        public new int Veiculo__Ide;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Tabela_Obrigatoria__Ide == 44, então irar 
		/// no banco e lerá o indice do campo Tabela_Obrigatoria__Ide.
		/// </summary>
        public new int Tabela_Obrigatoria__Ide;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CadastradoPor == 45, então irar 
		/// no banco e lerá o indice do campo CadastradoPor.
		/// </summary>
        public new int CadastradoPor;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Cadastrado_Por__Ide == 46, então irar 
		/// no banco e lerá o indice do campo Cadastrado_Por__Ide.
		/// </summary>
        public new int Cadastrado_Por__Ide;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade AlteradoPor == 47, então irar 
		/// no banco e lerá o indice do campo AlteradoPor.
		/// </summary>
        public new int AlteradoPor;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Alterado_Por__Ide == 48, então irar 
		/// no banco e lerá o indice do campo Alterado_Por__Ide.
		/// </summary>
        public new int Alterado_Por__Ide;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Vendedor_Obrigatorio__Ide == 49, então irar 
		/// no banco e lerá o indice do campo Vendedor_Obrigatorio__Ide.
		/// </summary>
        public new int Vendedor_Obrigatorio__Ide;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade TipoArredondamento == 50, então irar 
		/// no banco e lerá o indice do campo TipoArredondamento.
		/// </summary>
        public new int TipoArredondamento;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade ValorArredondamento == 51, então irar 
		/// no banco e lerá o indice do campo ValorArredondamento.
		/// </summary>
        public new int ValorArredondamento;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade SituacaoSpc == 52, então irar 
		/// no banco e lerá o indice do campo SituacaoSpc.
		/// </summary>
        public new int SituacaoSpc;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CodigoConsultaSpc == 53, então irar 
		/// no banco e lerá o indice do campo CodigoConsultaSpc.
		/// </summary>
        public new int CodigoConsultaSpc;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade DataConsultaSpc == 54, então irar 
		/// no banco e lerá o indice do campo DataConsultaSpc.
		/// </summary>
        public new int DataConsultaSpc;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade DataValidadeConsultaSpc == 55, então irar 
		/// no banco e lerá o indice do campo DataValidadeConsultaSpc.
		/// </summary>
        public new int DataValidadeConsultaSpc;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Salario == 56, então irar 
		/// no banco e lerá o indice do campo Salario.
		/// </summary>
        public new int Salario;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Classe == 57, então irar 
		/// no banco e lerá o indice do campo Classe.
		/// </summary>
        public new int Classe;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Subclasse == 58, então irar 
		/// no banco e lerá o indice do campo Subclasse.
		/// </summary>
        public new int Subclasse;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Grupo == 59, então irar 
		/// no banco e lerá o indice do campo Grupo.
		/// </summary>
        public new int Grupo;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Familia == 60, então irar 
		/// no banco e lerá o indice do campo Familia.
		/// </summary>
        public new int Familia;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Marca == 61, então irar 
		/// no banco e lerá o indice do campo Marca.
		/// </summary>
        public new int Marca;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Area_Impressao == 62, então irar 
		/// no banco e lerá o indice do campo Area_Impressao.
		/// </summary>
        public new int Area_Impressao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Classificacao_Mercadologica == 63, então irar 
		/// no banco e lerá o indice do campo Classificacao_Mercadologica.
		/// </summary>
        public new int Classificacao_Mercadologica;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Classe_Imposto == 64, então irar 
		/// no banco e lerá o indice do campo Classe_Imposto.
		/// </summary>
        public new int Classe_Imposto;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Indicador_Escala == 65, então irar 
		/// no banco e lerá o indice do campo Indicador_Escala.
		/// </summary>
        public new int Indicador_Escala;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Status == 66, então irar 
		/// no banco e lerá o indice do campo Status.
		/// </summary>
        public new int Status;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade InscricaoEstadualPf == 67, então irar 
		/// no banco e lerá o indice do campo InscricaoEstadualPf.
		/// </summary>
        public new int InscricaoEstadualPf;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade ObsFinanceiro == 68, então irar 
		/// no banco e lerá o indice do campo ObsFinanceiro.
		/// </summary>
        public new int ObsFinanceiro;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade IdMercos == 69, então irar 
		/// no banco e lerá o indice do campo IdMercos.
		/// </summary>
        public new int IdMercos;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade IdIfood == 70, então irar 
		/// no banco e lerá o indice do campo IdIfood.
		/// </summary>
        public new int IdIfood;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CodigoCcmPedido == 71, então irar 
		/// no banco e lerá o indice do campo CodigoCcmPedido.
		/// </summary>
        public new int CodigoCcmPedido;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade InscricaoMunicipal == 72, então irar 
		/// no banco e lerá o indice do campo InscricaoMunicipal.
		/// </summary>
        public new int InscricaoMunicipal;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Comissao == 73, então irar 
		/// no banco e lerá o indice do campo Comissao.
		/// </summary>
        public new int Comissao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade FiliacaoPai == 74, então irar 
		/// no banco e lerá o indice do campo FiliacaoPai.
		/// </summary>
        public new int FiliacaoPai;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade FiliacaoMae == 75, então irar 
		/// no banco e lerá o indice do campo FiliacaoMae.
		/// </summary>
        public new int FiliacaoMae;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador1 == 76, então irar 
		/// no banco e lerá o indice do campo OsIdentificador1.
		/// </summary>
        public new int OsIdentificador1;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Sexo == 77, então irar 
		/// no banco e lerá o indice do campo Sexo.
		/// </summary>
        public new int Sexo;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Profissao == 78, então irar 
		/// no banco e lerá o indice do campo Profissao.
		/// </summary>
        public new int Profissao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade EmpresaTrabalho == 79, então irar 
		/// no banco e lerá o indice do campo EmpresaTrabalho.
		/// </summary>
        public new int EmpresaTrabalho;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Cargo == 80, então irar 
		/// no banco e lerá o indice do campo Cargo.
		/// </summary>
        public new int Cargo;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Admissao == 81, então irar 
		/// no banco e lerá o indice do campo Admissao.
		/// </summary>
        public new int Admissao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Foto__RelacionadoIde == 82, então irar 
		/// no banco e lerá o indice do campo Foto__RelacionadoIde.
		/// </summary>
        public new int Foto__RelacionadoIde;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Raca == 83, então irar 
		/// no banco e lerá o indice do campo Raca.
		/// </summary>
        public new int Raca;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade GrauInstrucao == 84, então irar 
		/// no banco e lerá o indice do campo GrauInstrucao.
		/// </summary>
        public new int GrauInstrucao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade SituacaoEstadoCivil == 85, então irar 
		/// no banco e lerá o indice do campo SituacaoEstadoCivil.
		/// </summary>
        public new int SituacaoEstadoCivil;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade RegimeComunhao == 86, então irar 
		/// no banco e lerá o indice do campo RegimeComunhao.
		/// </summary>
        public new int RegimeComunhao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade NumeroDependentes == 87, então irar 
		/// no banco e lerá o indice do campo NumeroDependentes.
		/// </summary>
        public new int NumeroDependentes;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade RgOrgaoExpeditor == 88, então irar 
		/// no banco e lerá o indice do campo RgOrgaoExpeditor.
		/// </summary>
        public new int RgOrgaoExpeditor;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade RgUfExpeditor == 89, então irar 
		/// no banco e lerá o indice do campo RgUfExpeditor.
		/// </summary>
        public new int RgUfExpeditor;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade RgEmissao == 90, então irar 
		/// no banco e lerá o indice do campo RgEmissao.
		/// </summary>
        public new int RgEmissao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CnhNumero == 91, então irar 
		/// no banco e lerá o indice do campo CnhNumero.
		/// </summary>
        public new int CnhNumero;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CnhOrgaoExpeditor == 92, então irar 
		/// no banco e lerá o indice do campo CnhOrgaoExpeditor.
		/// </summary>
        public new int CnhOrgaoExpeditor;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CnhEmissao == 93, então irar 
		/// no banco e lerá o indice do campo CnhEmissao.
		/// </summary>
        public new int CnhEmissao;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CnhValidade == 94, então irar 
		/// no banco e lerá o indice do campo CnhValidade.
		/// </summary>
        public new int CnhValidade;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CnhCategoria == 95, então irar 
		/// no banco e lerá o indice do campo CnhCategoria.
		/// </summary>
        public new int CnhCategoria;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CtpsNumero == 96, então irar 
		/// no banco e lerá o indice do campo CtpsNumero.
		/// </summary>
        public new int CtpsNumero;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CtpsSerie == 97, então irar 
		/// no banco e lerá o indice do campo CtpsSerie.
		/// </summary>
        public new int CtpsSerie;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade CtpsUf == 98, então irar 
		/// no banco e lerá o indice do campo CtpsUf.
		/// </summary>
        public new int CtpsUf;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador2 == 99, então irar 
		/// no banco e lerá o indice do campo OsIdentificador2.
		/// </summary>
        public new int OsIdentificador2;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador3 == 100, então irar 
		/// no banco e lerá o indice do campo OsIdentificador3.
		/// </summary>
        public new int OsIdentificador3;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador4 == 101, então irar 
		/// no banco e lerá o indice do campo OsIdentificador4.
		/// </summary>
        public new int OsIdentificador4;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador5 == 102, então irar 
		/// no banco e lerá o indice do campo OsIdentificador5.
		/// </summary>
        public new int OsIdentificador5;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador6 == 103, então irar 
		/// no banco e lerá o indice do campo OsIdentificador6.
		/// </summary>
        public new int OsIdentificador6;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador7 == 104, então irar 
		/// no banco e lerá o indice do campo OsIdentificador7.
		/// </summary>
        public new int OsIdentificador7;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador8 == 105, então irar 
		/// no banco e lerá o indice do campo OsIdentificador8.
		/// </summary>
        public new int OsIdentificador8;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador9 == 106, então irar 
		/// no banco e lerá o indice do campo OsIdentificador9.
		/// </summary>
        public new int OsIdentificador9;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade OsIdentificador10 == 107, então irar 
		/// no banco e lerá o indice do campo OsIdentificador10.
		/// </summary>
        public new int OsIdentificador10;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade AcrescimoPercentual == 108, então irar 
		/// no banco e lerá o indice do campo AcrescimoPercentual.
		/// </summary>
        public new int AcrescimoPercentual;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade Funcao__Ide == 109, então irar 
		/// no banco e lerá o indice do campo Funcao__Ide.
		/// </summary>
        public new int Funcao__Ide;
		/// <summary>
		/// Obtem a ordem do campo. Esta ordem é direcionado na query do select. Exemplo pego a propriedade IdNuvemShop == 110, então irar 
		/// no banco e lerá o indice do campo IdNuvemShop.
		/// </summary>
        public new int IdNuvemShop;

        /// <summary>
        /// These joined record mappers are instance fields, each holding its own ordinals. One
        /// Cli_ForCoreDR instance therefore describes the column layout of only the last reader it
        /// was built for. Two readers with different column orders need separate instances, or a
        /// rebuild before each is read.
        /// </summary>
        public CidadesCoreDR CidadesDR = new CidadesCoreDR();
        /// <summary>
        /// The salesperson link uses a FuncionarioCoreDR. Its columns come from the same employee
        /// mapping that FuncaoDR's related tables may use, so the joined select list must keep the
        /// two sets of columns distinguishable.
        /// </summary>
        public VeiculoCoreDR VeiculoDR = new VeiculoCoreDR();
        /// <summary>
        /// This mapper fills Cli_For.Vendedor_Obrigatorio from the joined row whose key is stored
        /// in Vendedor_Obrigatorio__Ide.
        /// </summary>
        public FuncionarioCoreDR Vendedor_ObrigatorioDR = new FuncionarioCoreDR();
        public Cli_For_Grupo_Mala_DiretaCoreDR GruposMalaDiretaDR = new Cli_For_Grupo_Mala_DiretaCoreDR();
        public Cli_For_ContatoCoreDR ContatosDR = new Cli_For_ContatoCoreDR();
        /// <summary>
        /// This mapper's record is never filled in fillJoin, and its ordinals are never built in
        /// buildIndexJoin.
        /// </summary>
        public TabelaPrecoCoreDR Tabela_ObrigatoriaDR = new TabelaPrecoCoreDR();
        /// <summary>
        /// This mapper's record is never filled in fillJoin, and its ordinals are never built in
        /// buildIndexJoin.
        /// </summary>
        public PaisCoreDR PaisDR = new PaisCoreDR();
        /// <summary>
        /// This mapper's record is never filled in fillJoin, and its ordinals are never built in
        /// buildIndexJoin.
        /// </summary>
        public FotoCoreDR FotoDR = new FotoCoreDR();
        /// <summary>
        /// The job-role mapper pairs with the Funcao__Ide column. It is both indexed and filled for
        /// joined reads.
        /// </summary>
        public FuncionarioFuncaoCoreDR FuncaoDR = new FuncionarioFuncaoCoreDR();

        /// <summary>
        /// Retorna a chave primaria do objeto em forma de condição convertida para SQL.
        /// Exemplo: Campo1 = @Campo1, Campo2 = @Campo2
        /// Esta condição é utilizada em comandos SQL que necessitam de um WHERE como Update e Delete
        /// </summary>
        public override string PK { get => SqlFilter.equalOnlyField(() => Ide); }

        /// <summary>
        /// Pega os campos de um obj e converte para SqlParameter.
        /// </summary>
        /// <param name="obj">Objeto origem, pode ser qualquer objeto que herda de Eintity</param>
        /// <returns>Retorna um array SqlParameter.</returns>
        public override SqlParameter[] getParameters(Cli_For obj)
        {
            // Each parameter name comes from the same member used in allInsertValues and
            // allUpdateValues. Placeholders and parameters therefore match by name, not by
            // position. A field added to either of those lists needs a matching entry here, or the
            // command refers to an undefined parameter.
            var parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.BigInt, obj.Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                    SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.VarChar, obj.Tipo),
                    SqlDbParameter.create(SqlFilter.get(() => Fantasia), SqlDbType.VarChar, obj.Fantasia),
                    SqlDbParameter.create(SqlFilter.get(() => Endereco), SqlDbType.VarChar, obj.Endereco),
                    SqlDbParameter.create(SqlFilter.get(() => Numero), SqlDbType.VarChar, obj.Numero),
                    SqlDbParameter.create(SqlFilter.get(() => Complemento), SqlDbType.VarChar, obj.Complemento),
                    SqlDbParameter.create(SqlFilter.get(() => Bairro), SqlDbType.VarChar, obj.Bairro),
                    SqlDbParameter.create(SqlFilter.get(() => Cidade), SqlDbType.VarChar, obj.Cidade),
                    SqlDbParameter.create(SqlFilter.get(() => UF), SqlDbType.VarChar, obj.UF),
                    SqlDbParameter.create(SqlFilter.get(() => CEP), SqlDbType.VarChar, obj.CEP),
                    SqlDbParameter.create(SqlFilter.get(() => FisicaJuridica), SqlDbType.VarChar, obj.FisicaJuridica),
                    SqlDbParameter.create(SqlFilter.get(() => CNPJ), SqlDbType.VarChar, obj.CNPJ),
                    SqlDbParameter.create(SqlFilter.get(() => Inscricao), SqlDbType.VarChar, obj.Inscricao),
                    SqlDbParameter.create(SqlFilter.get(() => Obs), SqlDbType.VarChar, obj.Obs),
                    SqlDbParameter.create(SqlFilter.get(() => Fone1), SqlDbType.VarChar, obj.Fone1),
                    SqlDbParameter.create(SqlFilter.get(() => Fone2), SqlDbType.VarChar, obj.Fone2),
                    SqlDbParameter.create(SqlFilter.get(() => Fax), SqlDbType.VarChar, obj.Fax),
                    SqlDbParameter.create(SqlFilter.get(() => Email), SqlDbType.VarChar, obj.Email),
                    SqlDbParameter.create(SqlFilter.get(() => EmailNFe), SqlDbType.VarChar, obj.EmailNFe),
                    SqlDbParameter.create(SqlFilter.get(() => Contato), SqlDbType.VarChar, obj.Contato),
                    SqlDbParameter.create(SqlFilter.get(() => Nascimento), SqlDbType.DateTime, obj.Nascimento),
                    SqlDbParameter.create(SqlFilter.get(() => Inativo), SqlDbType.Bit, obj.Inativo),
                    SqlDbParameter.create(SqlFilter.get(() => Bloqueado), SqlDbType.Bit, obj.Bloqueado),
                    SqlDbParameter.create(SqlFilter.get(() => DataCadastro), SqlDbType.DateTime, obj.DataCadastro),
                    SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                    SqlDbParameter.create(SqlFilter.get(() => Tipo_IE), SqlDbType.VarChar, obj.Tipo_IE),
                    SqlDbParameter.create(SqlFilter.get(() => Nao_Mala_Direta), SqlDbType.Bit, obj.Nao_Mala_Direta),
                    SqlDbParameter.create(SqlFilter.get(() => DataLembrete), SqlDbType.DateTime, obj.DataLembrete),
                    SqlDbParameter.create(SqlFilter.get(() => Limite_Credito), SqlDbType.Decimal, obj.Limite_Credito),
                    SqlDbParameter.create(SqlFilter.get(() => Dia_Base), SqlDbType.Int, obj.Dia_Base),
                    SqlDbParameter.create(SqlFilter.get(() => Desc_Percentual), SqlDbType.Decimal, obj.Desc_Percentual),
                    SqlDbParameter.create(SqlFilter.get(() => NomeContador), SqlDbType.VarChar, obj.NomeContador),
                    SqlDbParameter.create(SqlFilter.get(() => EmailContador), SqlDbType.VarChar, obj.EmailContador),
                    SqlDbParameter.create(SqlFilter.get(() => PontoReferencia), SqlDbType.VarChar, obj.PontoReferencia),
                    SqlDbParameter.create(SqlFilter.get(() => Passaporte), SqlDbType.VarChar, obj.Passaporte),
                    SqlDbParameter.create(SqlFilter.get(() => Frete_Conta), SqlDbType.Int, obj.Frete_Conta),
                    SqlDbParameter.create(SqlFilter.get(() => Frete_Valor), SqlDbType.Decimal, obj.Frete_Valor),
                    SqlDbParameter.create(SqlFilter.get(() => Frete_Perc), SqlDbType.Decimal, obj.Frete_Perc),
                    SqlDbParameter.create(SqlFilter.get(() => Pais__Ide), SqlDbType.UniqueIdentifier, obj.Pais__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Veiculo__Ide), SqlDbType.UniqueIdentifier, obj.Veiculo__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Tabela_Obrigatoria__Ide), SqlDbType.UniqueIdentifier, obj.Tabela_Obrigatoria__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => CadastradoPor), SqlDbType.Int, obj.CadastradoPor),
                    SqlDbParameter.create(SqlFilter.get(() => Cadastrado_Por__Ide), SqlDbType.UniqueIdentifier, obj.Cadastrado_Por__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => AlteradoPor), SqlDbType.Int, obj.AlteradoPor),
                    SqlDbParameter.create(SqlFilter.get(() => Alterado_Por__Ide), SqlDbType.UniqueIdentifier, obj.Alterado_Por__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Vendedor_Obrigatorio__Ide), SqlDbType.UniqueIdentifier, obj.Vendedor_Obrigatorio__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => TipoArredondamento), SqlDbType.Int, obj.TipoArredondamento),
                    SqlDbParameter.create(SqlFilter.get(() => ValorArredondamento), SqlDbType.Int, obj.ValorArredondamento),
                    SqlDbParameter.create(SqlFilter.get(() => SituacaoSpc), SqlDbType.Int, obj.SituacaoSpc),
                    SqlDbParameter.create(SqlFilter.get(() => CodigoConsultaSpc), SqlDbType.VarChar, obj.CodigoConsultaSpc),
                    SqlDbParameter.create(SqlFilter.get(() => DataConsultaSpc), SqlDbType.DateTime, obj.DataConsultaSpc),
                    SqlDbParameter.create(SqlFilter.get(() => DataValidadeConsultaSpc), SqlDbType.DateTime, obj.DataValidadeConsultaSpc),
                    SqlDbParameter.create(SqlFilter.get(() => Salario), SqlDbType.Decimal, obj.Salario),
                    SqlDbParameter.create(SqlFilter.get(() => Classe), SqlDbType.Int, obj.Classe),
                    SqlDbParameter.create(SqlFilter.get(() => Subclasse), SqlDbType.Int, obj.Subclasse),
                    SqlDbParameter.create(SqlFilter.get(() => Grupo), SqlDbType.Int, obj.Grupo),
                    SqlDbParameter.create(SqlFilter.get(() => Familia), SqlDbType.Int, obj.Familia),
                    SqlDbParameter.create(SqlFilter.get(() => Marca), SqlDbType.UniqueIdentifier, obj.Marca),
                    SqlDbParameter.create(SqlFilter.get(() => Area_Impressao), SqlDbType.UniqueIdentifier, obj.Area_Impressao),
                    SqlDbParameter.create(SqlFilter.get(() => Classificacao_Mercadologica), SqlDbType.UniqueIdentifier, obj.Classificacao_Mercadologica),
                    SqlDbParameter.create(SqlFilter.get(() => Classe_Imposto), SqlDbType.Int, obj.Classe_Imposto),
                    SqlDbParameter.create(SqlFilter.get(() => Indicador_Escala), SqlDbType.VarChar, obj.Indicador_Escala),
                    SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                    SqlDbParameter.create(SqlFilter.get(() => InscricaoEstadualPf), SqlDbType.VarChar, obj.InscricaoEstadualPf),
                    SqlDbParameter.create(SqlFilter.get(() => ObsFinanceiro), SqlDbType.VarChar, obj.ObsFinanceiro),
                    SqlDbParameter.create(SqlFilter.get(() => IdMercos), SqlDbType.Int, obj.IdMercos),
                    SqlDbParameter.create(SqlFilter.get(() => IdIfood), SqlDbType.UniqueIdentifier, obj.IdIfood),
                    SqlDbParameter.create(SqlFilter.get(() => CodigoCcmPedido), SqlDbType.Int, obj.CodigoCcmPedido),
                    SqlDbParameter.create(SqlFilter.get(() => InscricaoMunicipal), SqlDbType.VarChar, obj.InscricaoMunicipal),
                    SqlDbParameter.create(SqlFilter.get(() => Comissao), SqlDbType.Decimal, obj.Comissao),
                    SqlDbParameter.create(SqlFilter.get(() => FiliacaoPai), SqlDbType.VarChar, obj.FiliacaoPai),
                    SqlDbParameter.create(SqlFilter.get(() => FiliacaoMae), SqlDbType.VarChar, obj.FiliacaoMae),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador1), SqlDbType.VarChar, obj.OsIdentificador1),
                    SqlDbParameter.create(SqlFilter.get(() => Sexo), SqlDbType.Int, obj.Sexo),
                    SqlDbParameter.create(SqlFilter.get(() => Profissao), SqlDbType.VarChar, obj.Profissao),
                    SqlDbParameter.create(SqlFilter.get(() => EmpresaTrabalho), SqlDbType.VarChar, obj.EmpresaTrabalho),
                    SqlDbParameter.create(SqlFilter.get(() => Cargo), SqlDbType.VarChar, obj.Cargo),
                    SqlDbParameter.create(SqlFilter.get(() => Admissao), SqlDbType.DateTime, obj.Admissao),
                    SqlDbParameter.create(SqlFilter.get(() => Foto__RelacionadoIde), SqlDbType.UniqueIdentifier, obj.Foto__RelacionadoIde),
                    SqlDbParameter.create(SqlFilter.get(() => Raca), SqlDbType.VarChar, obj.Raca),
                    SqlDbParameter.create(SqlFilter.get(() => GrauInstrucao), SqlDbType.VarChar, obj.GrauInstrucao),
                    SqlDbParameter.create(SqlFilter.get(() => SituacaoEstadoCivil), SqlDbType.VarChar, obj.SituacaoEstadoCivil),
                    SqlDbParameter.create(SqlFilter.get(() => RegimeComunhao), SqlDbType.VarChar, obj.RegimeComunhao),
                    SqlDbParameter.create(SqlFilter.get(() => NumeroDependentes), SqlDbType.Int, obj.NumeroDependentes),
                    SqlDbParameter.create(SqlFilter.get(() => RgOrgaoExpeditor), SqlDbType.VarChar, obj.RgOrgaoExpeditor),
                    SqlDbParameter.create(SqlFilter.get(() => RgUfExpeditor), SqlDbType.VarChar, obj.RgUfExpeditor),
                    SqlDbParameter.create(SqlFilter.get(() => RgEmissao), SqlDbType.DateTime, obj.RgEmissao),
                    SqlDbParameter.create(SqlFilter.get(() => CnhNumero), SqlDbType.VarChar, obj.CnhNumero),
                    SqlDbParameter.create(SqlFilter.get(() => CnhOrgaoExpeditor), SqlDbType.VarChar, obj.CnhOrgaoExpeditor),
                    SqlDbParameter.create(SqlFilter.get(() => CnhEmissao), SqlDbType.DateTime, obj.CnhEmissao),
                    SqlDbParameter.create(SqlFilter.get(() => CnhValidade), SqlDbType.DateTime, obj.CnhValidade),
                    SqlDbParameter.create(SqlFilter.get(() => CnhCategoria), SqlDbType.VarChar, obj.CnhCategoria),
                    SqlDbParameter.create(SqlFilter.get(() => CtpsNumero), SqlDbType.VarChar, obj.CtpsNumero),
                    SqlDbParameter.create(SqlFilter.get(() => CtpsSerie), SqlDbType.VarChar, obj.CtpsSerie),
                    SqlDbParameter.create(SqlFilter.get(() => CtpsUf), SqlDbType.VarChar, obj.CtpsUf),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador2), SqlDbType.VarChar, obj.OsIdentificador2),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador3), SqlDbType.VarChar, obj.OsIdentificador3),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador4), SqlDbType.VarChar, obj.OsIdentificador4),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador5), SqlDbType.VarChar, obj.OsIdentificador5),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador6), SqlDbType.VarChar, obj.OsIdentificador6),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador7), SqlDbType.VarChar, obj.OsIdentificador7),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador8), SqlDbType.VarChar, obj.OsIdentificador8),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador9), SqlDbType.VarChar, obj.OsIdentificador9),
                    SqlDbParameter.create(SqlFilter.get(() => OsIdentificador10), SqlDbType.VarChar, obj.OsIdentificador10),
                    SqlDbParameter.create(SqlFilter.get(() => AcrescimoPercentual), SqlDbType.Decimal, obj.AcrescimoPercentual),
                    SqlDbParameter.create(SqlFilter.get(() => Funcao__Ide), SqlDbType.UniqueIdentifier, obj.Funcao__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => IdNuvemShop), SqlDbType.Int, obj.IdNuvemShop),
            };

            // The array holds one parameter per column in allInsert. It is the full set for
            // insert, and the same set for update, since allUpdateValues assigns every one of
            // those columns.
            return parameters;
        }

		/// <summary>
		/// Retorna todos os campos separados por virgula e converte para SQL.
		/// Exemplo: Ide,Codigo,Nome
		/// </summary>
        public override string allInsert() { return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Codigo)},
                    {SqlField.onlyField(() => Nome)},
                    {SqlField.onlyField(() => Tipo)},
                    {SqlField.onlyField(() => Fantasia)},
                    {SqlField.onlyField(() => Endereco)},
                    {SqlField.onlyField(() => Numero)},
                    {SqlField.onlyField(() => Complemento)},
                    {SqlField.onlyField(() => Bairro)},
                    {SqlField.onlyField(() => Cidade)},
                    {SqlField.onlyField(() => UF)},
                    {SqlField.onlyField(() => CEP)},
                    {SqlField.onlyField(() => FisicaJuridica)},
                    {SqlField.onlyField(() => CNPJ)},
                    {SqlField.onlyField(() => Inscricao)},
                    {SqlField.onlyField(() => Obs)},
                    {SqlField.onlyField(() => Fone1)},
                    {SqlField.onlyField(() => Fone2)},
                    {SqlField.onlyField(() => Fax)},
                    {SqlField.onlyField(() => Email)},
                    {SqlField.onlyField(() => EmailNFe)},
                    {SqlField.onlyField(() => Contato)},
                    {SqlField.onlyField(() => Nascimento)},
                    {SqlField.onlyField(() => Inativo)},
                    {SqlField.onlyField(() => Bloqueado)},
                    {SqlField.onlyField(() => DataCadastro)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Tipo_IE)},
                    {SqlField.onlyField(() => Nao_Mala_Direta)},
                    {SqlField.onlyField(() => DataLembrete)},
                    {SqlField.onlyField(() => Limite_Credito)},
                    {SqlField.onlyField(() => Dia_Base)},
                    {SqlField.onlyField(() => Desc_Percentual)},
                    {SqlField.onlyField(() => NomeContador)},
                    {SqlField.onlyField(() => EmailContador)},
                    {SqlField.onlyField(() => PontoReferencia)},
                    {SqlField.onlyField(() => Passaporte)},
                    {SqlField.onlyField(() => Frete_Conta)},
                    {SqlField.onlyField(() => Frete_Valor)},
                    {SqlField.onlyField(() => Frete_Perc)},
                    {SqlField.onlyField(() => Pais__Ide)},
                    {SqlField.onlyField(() => Veiculo__Ide)},
                    {SqlField.onlyField(() => Tabela_Obrigatoria__Ide)},
                    {SqlField.onlyField(() => CadastradoPor)},
                    {SqlField.onlyField(() => Cadastrado_Por__Ide)},
                    {SqlField.onlyField(() => AlteradoPor)},
                    {SqlField.onlyField(() => Alterado_Por__Ide)},
                    {SqlField.onlyField(() => Vendedor_Obrigatorio__Ide)},
                    {SqlField.onlyField(() => TipoArredondamento)},
                    {SqlField.onlyField(() => ValorArredondamento)},
                    {SqlField.onlyField(() => SituacaoSpc)},
                    {SqlField.onlyField(() => CodigoConsultaSpc)},
                    {SqlField.onlyField(() => DataConsultaSpc)},
                    {SqlField.onlyField(() => DataValidadeConsultaSpc)},
                    {SqlField.onlyField(() => Salario)},
                    {SqlField.onlyField(() => Classe)},
                    {SqlField.onlyField(() => Subclasse)},
                    {SqlField.onlyField(() => Grupo)},
                    {SqlField.onlyField(() => Familia)},
                    {SqlField.onlyField(() => Marca)},
                    {SqlField.onlyField(() => Area_Impressao)},
                    {SqlField.onlyField(() => Classificacao_Mercadologica)},
                    {SqlField.onlyField(() => Classe_Imposto)},
                    {SqlField.onlyField(() => Indicador_Escala)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => InscricaoEstadualPf)},
                    {SqlField.onlyField(() => ObsFinanceiro)},
                    {SqlField.onlyField(() => IdMercos)},
                    {SqlField.onlyField(() => IdIfood)},
                    {SqlField.onlyField(() => CodigoCcmPedido)},
                    {SqlField.onlyField(() => InscricaoMunicipal)},
                    {SqlField.onlyField(() => Comissao)},
                    {SqlField.onlyField(() => FiliacaoPai)},
                    {SqlField.onlyField(() => FiliacaoMae)},
                    {SqlField.onlyField(() => OsIdentificador1)},
                    {SqlField.onlyField(() => Sexo)},
                    {SqlField.onlyField(() => Profissao)},
                    {SqlField.onlyField(() => EmpresaTrabalho)},
                    {SqlField.onlyField(() => Cargo)},
                    {SqlField.onlyField(() => Admissao)},
                    {SqlField.onlyField(() => Foto__RelacionadoIde)},
                    {SqlField.onlyField(() => Raca)},
                    {SqlField.onlyField(() => GrauInstrucao)},
                    {SqlField.onlyField(() => SituacaoEstadoCivil)},
                    {SqlField.onlyField(() => RegimeComunhao)},
                    {SqlField.onlyField(() => NumeroDependentes)},
                    {SqlField.onlyField(() => RgOrgaoExpeditor)},
                    {SqlField.onlyField(() => RgUfExpeditor)},
                    {SqlField.onlyField(() => RgEmissao)},
                    {SqlField.onlyField(() => CnhNumero)},
                    {SqlField.onlyField(() => CnhOrgaoExpeditor)},
                    {SqlField.onlyField(() => CnhEmissao)},
                    {SqlField.onlyField(() => CnhValidade)},
                    {SqlField.onlyField(() => CnhCategoria)},
                    {SqlField.onlyField(() => CtpsNumero)},
                    {SqlField.onlyField(() => CtpsSerie)},
                    {SqlField.onlyField(() => CtpsUf)},
                    {SqlField.onlyField(() => OsIdentificador2)},
                    {SqlField.onlyField(() => OsIdentificador3)},
                    {SqlField.onlyField(() => OsIdentificador4)},
                    {SqlField.onlyField(() => OsIdentificador5)},
                    {SqlField.onlyField(() => OsIdentificador6)},
                    {SqlField.onlyField(() => OsIdentificador7)},
                    {SqlField.onlyField(() => OsIdentificador8)},
                    {SqlField.onlyField(() => OsIdentificador9)},
                    {SqlField.onlyField(() => OsIdentificador10)},
                    {SqlField.onlyField(() => AcrescimoPercentual)},
                    {SqlField.onlyField(() => Funcao__Ide)},
                    {SqlField.onlyField(() => IdNuvemShop)}
                    "; }

		/// <summary>
		/// Retorna todos os campos separados por virgula para criar os parametros dos comandos e converte para SQL.
		/// Exemplo: @Ide,@Codigo,@Nome
		/// </summary>
		public override string allInsertValues() { return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => Fantasia)},
                    {SqlFilter.get(() => Endereco)},
                    {SqlFilter.get(() => Numero)},
                    {SqlFilter.get(() => Complemento)},
                    {SqlFilter.get(() => Bairro)},
                    {SqlFilter.get(() => Cidade)},
                    {SqlFilter.get(() => UF)},
                    {SqlFilter.get(() => CEP)},
                    {SqlFilter.get(() => FisicaJuridica)},
                    {SqlFilter.get(() => CNPJ)},
                    {SqlFilter.get(() => Inscricao)},
                    {SqlFilter.get(() => Obs)},
                    {SqlFilter.get(() => Fone1)},
                    {SqlFilter.get(() => Fone2)},
                    {SqlFilter.get(() => Fax)},
                    {SqlFilter.get(() => Email)},
                    {SqlFilter.get(() => EmailNFe)},
                    {SqlFilter.get(() => Contato)},
                    {SqlFilter.get(() => Nascimento)},
                    {SqlFilter.get(() => Inativo)},
                    {SqlFilter.get(() => Bloqueado)},
                    {SqlFilter.get(() => DataCadastro)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Tipo_IE)},
                    {SqlFilter.get(() => Nao_Mala_Direta)},
                    {SqlFilter.get(() => DataLembrete)},
                    {SqlFilter.get(() => Limite_Credito)},
                    {SqlFilter.get(() => Dia_Base)},
                    {SqlFilter.get(() => Desc_Percentual)},
                    {SqlFilter.get(() => NomeContador)},
                    {SqlFilter.get(() => EmailContador)},
                    {SqlFilter.get(() => PontoReferencia)},
                    {SqlFilter.get(() => Passaporte)},
                    {SqlFilter.get(() => Frete_Conta)},
                    {SqlFilter.get(() => Frete_Valor)},
                    {SqlFilter.get(() => Frete_Perc)},
                    {SqlFilter.get(() => Pais__Ide)},
                    {SqlFilter.get(() => Veiculo__Ide)},
                    {SqlFilter.get(() => Tabela_Obrigatoria__Ide)},
                    {SqlFilter.get(() => CadastradoPor)},
                    {SqlFilter.get(() => Cadastrado_Por__Ide)},
                    {SqlFilter.get(() => AlteradoPor)},
                    {SqlFilter.get(() => Alterado_Por__Ide)},
                    {SqlFilter.get(() => Vendedor_Obrigatorio__Ide)},
                    {SqlFilter.get(() => TipoArredondamento)},
                    {SqlFilter.get(() => ValorArredondamento)},
                    {SqlFilter.get(() => SituacaoSpc)},
                    {SqlFilter.get(() => CodigoConsultaSpc)},
                    {SqlFilter.get(() => DataConsultaSpc)},
                    {SqlFilter.get(() => DataValidadeConsultaSpc)},
                    {SqlFilter.get(() => Salario)},
                    {SqlFilter.get(() => Classe)},
                    {SqlFilter.get(() => Subclasse)},
                    {SqlFilter.get(() => Grupo)},
                    {SqlFilter.get(() => Familia)},
                    {SqlFilter.get(() => Marca)},
                    {SqlFilter.get(() => Area_Impressao)},
                    {SqlFilter.get(() => Classificacao_Mercadologica)},
                    {SqlFilter.get(() => Classe_Imposto)},
                    {SqlFilter.get(() => Indicador_Escala)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => InscricaoEstadualPf)},
                    {SqlFilter.get(() => ObsFinanceiro)},
                    {SqlFilter.get(() => IdMercos)},
                    {SqlFilter.get(() => IdIfood)},
                    {SqlFilter.get(() => CodigoCcmPedido)},
                    {SqlFilter.get(() => InscricaoMunicipal)},
                    {SqlFilter.get(() => Comissao)},
                    {SqlFilter.get(() => FiliacaoPai)},
                    {SqlFilter.get(() => FiliacaoMae)},
                    {SqlFilter.get(() => OsIdentificador1)},
                    {SqlFilter.get(() => Sexo)},
                    {SqlFilter.get(() => Profissao)},
                    {SqlFilter.get(() => EmpresaTrabalho)},
                    {SqlFilter.get(() => Cargo)},
                    {SqlFilter.get(() => Admissao)},
                    {SqlFilter.get(() => Foto__RelacionadoIde)},
                    {SqlFilter.get(() => Raca)},
                    {SqlFilter.get(() => GrauInstrucao)},
                    {SqlFilter.get(() => SituacaoEstadoCivil)},
                    {SqlFilter.get(() => RegimeComunhao)},
                    {SqlFilter.get(() => NumeroDependentes)},
                    {SqlFilter.get(() => RgOrgaoExpeditor)},
                    {SqlFilter.get(() => RgUfExpeditor)},
                    {SqlFilter.get(() => RgEmissao)},
                    {SqlFilter.get(() => CnhNumero)},
                    {SqlFilter.get(() => CnhOrgaoExpeditor)},
                    {SqlFilter.get(() => CnhEmissao)},
                    {SqlFilter.get(() => CnhValidade)},
                    {SqlFilter.get(() => CnhCategoria)},
                    {SqlFilter.get(() => CtpsNumero)},
                    {SqlFilter.get(() => CtpsSerie)},
                    {SqlFilter.get(() => CtpsUf)},
                    {SqlFilter.get(() => OsIdentificador2)},
                    {SqlFilter.get(() => OsIdentificador3)},
                    {SqlFilter.get(() => OsIdentificador4)},
                    {SqlFilter.get(() => OsIdentificador5)},
                    {SqlFilter.get(() => OsIdentificador6)},
                    {SqlFilter.get(() => OsIdentificador7)},
                    {SqlFilter.get(() => OsIdentificador8)},
                    {SqlFilter.get(() => OsIdentificador9)},
                    {SqlFilter.get(() => OsIdentificador10)},
                    {SqlFilter.get(() => AcrescimoPercentual)},
                    {SqlFilter.get(() => Funcao__Ide)},
                    {SqlFilter.get(() => IdNuvemShop)}
                    "; }

		/// <summary>
		/// Cria a condição de update onde cada campo receberá seu respectivo parametro e converte para SQL.
		/// Exemplo: Ide = @Ide, Nome = @Nome
		/// </summary>
		public override string allUpdateValues() { return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Codigo)},
                    {SqlFilter.equalOnlyField(() => Nome)},
                    {SqlFilter.equalOnlyField(() => Tipo)},
                    {SqlFilter.equalOnlyField(() => Fantasia)},
                    {SqlFilter.equalOnlyField(() => Endereco)},
                    {SqlFilter.equalOnlyField(() => Numero)},
                    {SqlFilter.equalOnlyField(() => Complemento)},
                    {SqlFilter.equalOnlyField(() => Bairro)},
                    {SqlFilter.equalOnlyField(() => Cidade)},
                    {SqlFilter.equalOnlyField(() => UF)},
                    {SqlFilter.equalOnlyField(() => CEP)},
                    {SqlFilter.equalOnlyField(() => FisicaJuridica)},
                    {SqlFilter.equalOnlyField(() => CNPJ)},
                    {SqlFilter.equalOnlyField(() => Inscricao)},
                    {SqlFilter.equalOnlyField(() => Obs)},
                    {SqlFilter.equalOnlyField(() => Fone1)},
                    {SqlFilter.equalOnlyField(() => Fone2)},
                    {SqlFilter.equalOnlyField(() => Fax)},
                    {SqlFilter.equalOnlyField(() => Email)},
                    {SqlFilter.equalOnlyField(() => EmailNFe)},
                    {SqlFilter.equalOnlyField(() => Contato)},
                    {SqlFilter.equalOnlyField(() => Nascimento)},
                    {SqlFilter.equalOnlyField(() => Inativo)},
                    {SqlFilter.equalOnlyField(() => Bloqueado)},
                    {SqlFilter.equalOnlyField(() => DataCadastro)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Tipo_IE)},
                    {SqlFilter.equalOnlyField(() => Nao_Mala_Direta)},
                    {SqlFilter.equalOnlyField(() => DataLembrete)},
                    {SqlFilter.equalOnlyField(() => Limite_Credito)},
                    {SqlFilter.equalOnlyField(() => Dia_Base)},
                    {SqlFilter.equalOnlyField(() => Desc_Percentual)},
                    {SqlFilter.equalOnlyField(() => NomeContador)},
                    {SqlFilter.equalOnlyField(() => EmailContador)},
                    {SqlFilter.equalOnlyField(() => PontoReferencia)},
                    {SqlFilter.equalOnlyField(() => Passaporte)},
                    {SqlFilter.equalOnlyField(() => Frete_Conta)},
                    {SqlFilter.equalOnlyField(() => Frete_Valor)},
                    {SqlFilter.equalOnlyField(() => Frete_Perc)},
                    {SqlFilter.equalOnlyField(() => Pais__Ide)},
                    {SqlFilter.equalOnlyField(() => Veiculo__Ide)},
                    {SqlFilter.equalOnlyField(() => Tabela_Obrigatoria__Ide)},
                    {SqlFilter.equalOnlyField(() => CadastradoPor)},
                    {SqlFilter.equalOnlyField(() => Cadastrado_Por__Ide)},
                    {SqlFilter.equalOnlyField(() => AlteradoPor)},
                    {SqlFilter.equalOnlyField(() => Alterado_Por__Ide)},
                    {SqlFilter.equalOnlyField(() => Vendedor_Obrigatorio__Ide)},
                    {SqlFilter.equalOnlyField(() => TipoArredondamento)},
                    {SqlFilter.equalOnlyField(() => ValorArredondamento)},
                    {SqlFilter.equalOnlyField(() => SituacaoSpc)},
                    {SqlFilter.equalOnlyField(() => CodigoConsultaSpc)},
                    {SqlFilter.equalOnlyField(() => DataConsultaSpc)},
                    {SqlFilter.equalOnlyField(() => DataValidadeConsultaSpc)},
                    {SqlFilter.equalOnlyField(() => Salario)},
                    {SqlFilter.equalOnlyField(() => Classe)},
                    {SqlFilter.equalOnlyField(() => Subclasse)},
                    {SqlFilter.equalOnlyField(() => Grupo)},
                    {SqlFilter.equalOnlyField(() => Familia)},
                    {SqlFilter.equalOnlyField(() => Marca)},
                    {SqlFilter.equalOnlyField(() => Area_Impressao)},
                    {SqlFilter.equalOnlyField(() => Classificacao_Mercadologica)},
                    {SqlFilter.equalOnlyField(() => Classe_Imposto)},
                    {SqlFilter.equalOnlyField(() => Indicador_Escala)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => InscricaoEstadualPf)},
                    {SqlFilter.equalOnlyField(() => ObsFinanceiro)},
                    {SqlFilter.equalOnlyField(() => IdMercos)},
                    {SqlFilter.equalOnlyField(() => IdIfood)},
                    {SqlFilter.equalOnlyField(() => CodigoCcmPedido)},
                    {SqlFilter.equalOnlyField(() => InscricaoMunicipal)},
                    {SqlFilter.equalOnlyField(() => Comissao)},
                    {SqlFilter.equalOnlyField(() => FiliacaoPai)},
                    {SqlFilter.equalOnlyField(() => FiliacaoMae)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador1)},
                    {SqlFilter.equalOnlyField(() => Sexo)},
                    {SqlFilter.equalOnlyField(() => Profissao)},
                    {SqlFilter.equalOnlyField(() => EmpresaTrabalho)},
                    {SqlFilter.equalOnlyField(() => Cargo)},
                    {SqlFilter.equalOnlyField(() => Admissao)},
                    {SqlFilter.equalOnlyField(() => Foto__RelacionadoIde)},
                    {SqlFilter.equalOnlyField(() => Raca)},
                    {SqlFilter.equalOnlyField(() => GrauInstrucao)},
                    {SqlFilter.equalOnlyField(() => SituacaoEstadoCivil)},
                    {SqlFilter.equalOnlyField(() => RegimeComunhao)},
                    {SqlFilter.equalOnlyField(() => NumeroDependentes)},
                    {SqlFilter.equalOnlyField(() => RgOrgaoExpeditor)},
                    {SqlFilter.equalOnlyField(() => RgUfExpeditor)},
                    {SqlFilter.equalOnlyField(() => RgEmissao)},
                    {SqlFilter.equalOnlyField(() => CnhNumero)},
                    {SqlFilter.equalOnlyField(() => CnhOrgaoExpeditor)},
                    {SqlFilter.equalOnlyField(() => CnhEmissao)},
                    {SqlFilter.equalOnlyField(() => CnhValidade)},
                    {SqlFilter.equalOnlyField(() => CnhCategoria)},
                    {SqlFilter.equalOnlyField(() => CtpsNumero)},
                    {SqlFilter.equalOnlyField(() => CtpsSerie)},
                    {SqlFilter.equalOnlyField(() => CtpsUf)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador2)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador3)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador4)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador5)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador6)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador7)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador8)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador9)},
                    {SqlFilter.equalOnlyField(() => OsIdentificador10)},
                    {SqlFilter.equalOnlyField(() => AcrescimoPercentual)},
                    {SqlFilter.equalOnlyField(() => Funcao__Ide)},
                    {SqlFilter.equalOnlyField(() => IdNuvemShop)}
                    "; }

		/// <summary>
		/// Cria a instancia <see cref="Cli_For"/> e atribui os respectivos valores retornados do banco.
		/// <param name="dr">Classe SqlDataReader após executar a consulta</param>
		/// <returns>Retorna uma instancia <see cref="Cli_For"/></returns>
		/// </summary>
        public override Cli_For fill(SqlDataReader dr)
        {
            // A new object is built for every row. Each assignment reads by the ordinal stored in
            // the matching field, not by column name.
            var obj = new Cli_For();

            // The ordinal fields are plain ints that start at 0. If buildIndex was not called for
            // this reader, every read below targets column 0. For example, Nome would then be read
            // from whatever column comes first in the select.
            obj.Ide = dr.toGuid(Ide);
            // Id is read here and listed in allFields, but it has no parameter, insert column or
            // update assignment. It is therefore never written through this class.
            obj.Id = dr.toInt(Id);
            // Codigo is read as a long to match the BigInt parameter sent in getParameters.
            obj.Codigo = dr.toLong(Codigo);
            obj.Nome = dr.toString(Nome);
            obj.Tipo = dr.toString(Tipo);
            obj.Fantasia = dr.toString(Fantasia);
            obj.Endereco = dr.toString(Endereco);
            obj.Numero = dr.toString(Numero);
            obj.Complemento = dr.toString(Complemento);
            obj.Bairro = dr.toString(Bairro);
            obj.Cidade = dr.toString(Cidade);
            obj.UF = dr.toString(UF);
            obj.CEP = dr.toString(CEP);
            obj.FisicaJuridica = dr.toString(FisicaJuridica);
            obj.CNPJ = dr.toString(CNPJ);
            obj.Inscricao = dr.toString(Inscricao);
            obj.Obs = dr.toString(Obs);
            obj.Fone1 = dr.toString(Fone1);
            obj.Fone2 = dr.toString(Fone2);
            obj.Fax = dr.toString(Fax);
            obj.Email = dr.toString(Email);
            obj.EmailNFe = dr.toString(EmailNFe);
            obj.Contato = dr.toString(Contato);
            obj.Nascimento = dr.toDateTime(Nascimento);
            // Inativo, Bloqueado and Nao_Mala_Direta are read as bool and written as Bit.
            obj.Inativo = dr.toBool(Inativo);
            obj.Bloqueado = dr.toBool(Bloqueado);
            obj.DataCadastro = dr.toDateTime(DataCadastro);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Tipo_IE = dr.toString(Tipo_IE);
            obj.Nao_Mala_Direta = dr.toBool(Nao_Mala_Direta);
            obj.DataLembrete = dr.toDateTime(DataLembrete);
            // Money and percentage columns are read as decimal to match the Decimal parameters.
            // Changing the column type in the table needs the parameter type and this reader call
            // changed together.
            obj.Limite_Credito = dr.toDecimal(Limite_Credito);
            obj.Dia_Base = dr.toInt(Dia_Base);
            obj.Desc_Percentual = dr.toDecimal(Desc_Percentual);
            obj.NomeContador = dr.toString(NomeContador);
            obj.EmailContador = dr.toString(EmailContador);
            obj.PontoReferencia = dr.toString(PontoReferencia);
            obj.Passaporte = dr.toString(Passaporte);
            obj.Frete_Conta = dr.toInt(Frete_Conta);
            obj.Frete_Valor = dr.toDecimal(Frete_Valor);
            obj.Frete_Perc = dr.toDecimal(Frete_Perc);
            // Columns ending in __Ide are read as Guid and sent as UniqueIdentifier. They hold the
            // keys of the linked rows that fillJoin fills.
            obj.Pais__Ide = dr.toGuid(Pais__Ide);
            obj.Veiculo__Ide = dr.toGuid(Veiculo__Ide);
            obj.Tabela_Obrigatoria__Ide = dr.toGuid(Tabela_Obrigatoria__Ide);
            obj.CadastradoPor = dr.toInt(CadastradoPor);
            obj.Cadastrado_Por__Ide = dr.toGuid(Cadastrado_Por__Ide);
            obj.AlteradoPor = dr.toInt(AlteradoPor);
            obj.Alterado_Por__Ide = dr.toGuid(Alterado_Por__Ide);
            obj.Vendedor_Obrigatorio__Ide = dr.toGuid(Vendedor_Obrigatorio__Ide);
            obj.TipoArredondamento = dr.toInt(TipoArredondamento);
            obj.ValorArredondamento = dr.toInt(ValorArredondamento);
            obj.SituacaoSpc = dr.toInt(SituacaoSpc);
            obj.CodigoConsultaSpc = dr.toString(CodigoConsultaSpc);
            obj.DataConsultaSpc = dr.toDateTime(DataConsultaSpc);
            obj.DataValidadeConsultaSpc = dr.toDateTime(DataValidadeConsultaSpc);
            obj.Salario = dr.toDecimal(Salario);
            obj.Classe = dr.toInt(Classe);
            obj.Subclasse = dr.toInt(Subclasse);
            obj.Grupo = dr.toInt(Grupo);
            obj.Familia = dr.toInt(Familia);
            obj.Marca = dr.toGuid(Marca);
            obj.Area_Impressao = dr.toGuid(Area_Impressao);
            obj.Classificacao_Mercadologica = dr.toGuid(Classificacao_Mercadologica);
            obj.Classe_Imposto = dr.toInt(Classe_Imposto);
            obj.Indicador_Escala = dr.toString(Indicador_Escala);
            obj.Status = dr.toInt(Status);
            obj.InscricaoEstadualPf = dr.toString(InscricaoEstadualPf);
            obj.ObsFinanceiro = dr.toString(ObsFinanceiro);
            obj.IdMercos = dr.toInt(IdMercos);
            obj.IdIfood = dr.toGuid(IdIfood);
            obj.CodigoCcmPedido = dr.toInt(CodigoCcmPedido);
            obj.InscricaoMunicipal = dr.toString(InscricaoMunicipal);
            obj.Comissao = dr.toDecimal(Comissao);
            obj.FiliacaoPai = dr.toString(FiliacaoPai);
            obj.FiliacaoMae = dr.toString(FiliacaoMae);
            obj.OsIdentificador1 = dr.toString(OsIdentificador1);
            obj.Sexo = dr.toInt(Sexo);
            obj.Profissao = dr.toString(Profissao);
            obj.EmpresaTrabalho = dr.toString(EmpresaTrabalho);
            obj.Cargo = dr.toString(Cargo);
            obj.Admissao = dr.toDateTime(Admissao);
            obj.Foto__RelacionadoIde = dr.toGuid(Foto__RelacionadoIde);
            // Raca, GrauInstrucao, SituacaoEstadoCivil and RegimeComunhao are read with toInt
            // here. getParameters sends these same columns as VarChar. Any change to either side
            // has to keep the stored text readable as an int.
            obj.Raca = dr.toInt(Raca);
            obj.GrauInstrucao = dr.toInt(GrauInstrucao);
            obj.SituacaoEstadoCivil = dr.toInt(SituacaoEstadoCivil);
            obj.RegimeComunhao = dr.toInt(RegimeComunhao);
            obj.NumeroDependentes = dr.toInt(NumeroDependentes);
            obj.RgOrgaoExpeditor = dr.toString(RgOrgaoExpeditor);
            obj.RgUfExpeditor = dr.toString(RgUfExpeditor);
            obj.RgEmissao = dr.toDateTime(RgEmissao);
            obj.CnhNumero = dr.toString(CnhNumero);
            obj.CnhOrgaoExpeditor = dr.toString(CnhOrgaoExpeditor);
            obj.CnhEmissao = dr.toDateTime(CnhEmissao);
            obj.CnhValidade = dr.toDateTime(CnhValidade);
            obj.CnhCategoria = dr.toString(CnhCategoria);
            obj.CtpsNumero = dr.toString(CtpsNumero);
            obj.CtpsSerie = dr.toString(CtpsSerie);
            obj.CtpsUf = dr.toString(CtpsUf);
            obj.OsIdentificador2 = dr.toString(OsIdentificador2);
            obj.OsIdentificador3 = dr.toString(OsIdentificador3);
            obj.OsIdentificador4 = dr.toString(OsIdentificador4);
            obj.OsIdentificador5 = dr.toString(OsIdentificador5);
            obj.OsIdentificador6 = dr.toString(OsIdentificador6);
            obj.OsIdentificador7 = dr.toString(OsIdentificador7);
            obj.OsIdentificador8 = dr.toString(OsIdentificador8);
            obj.OsIdentificador9 = dr.toString(OsIdentificador9);
            obj.OsIdentificador10 = dr.toString(OsIdentificador10);
            obj.AcrescimoPercentual = dr.toDecimal(AcrescimoPercentual);
            obj.Funcao__Ide = dr.toGuid(Funcao__Ide);
            obj.IdNuvemShop = dr.toInt(IdNuvemShop);
            // Every column of the main table is assigned from the current row. No column is
            // skipped when its value is absent; the handling of absent values depends on the
            // reader extension methods.
            return obj;
        }

		/// <summary>
		/// Cria a instancia <see cref="Cli_For"/> juntando com as instancias filhas INNER como por exemplo 
		/// Cliente que faz a junção Funcionario que faz a junção Pessoa, esta função retornara todos os Clientes 
		/// com seus Funcionarios e pessoas preenchidos. Preenche também as sub instancias Join.
		/// <param name="dr">Classe SqlDataReader após executar a consulta</param>
		/// <returns>Retorna uma instancia <see cref="Cli_For"/> contendo instancias Joins</returns>
		/// </summary>
        public override Cli_For fillJoin(SqlDataReader dr)
        {
            // The main record is read first, then each joined record from the same current row.
            // All of them read through ordinals set by buildIndexJoin for this reader.
            var obj = fill(dr);
			// Only Veiculo, Vendedor_Obrigatorio, Cidades and Funcao are filled from the joined
			// row. PaisDR, Tabela_ObrigatoriaDR, FotoDR, GruposMalaDiretaDR and ContatosDR are
			// declared but not used here. The matching properties keep whatever value a new
			// Cli_For gives them.
			obj.Veiculo =  VeiculoDR.fill(dr);
			obj.Vendedor_Obrigatorio =  Vendedor_ObrigatorioDR.fill(dr);
			obj.Cidades = CidadesDR.fill(dr);
			obj.Funcao = FuncaoDR.fill(dr);
			
            // The returned object owns new child instances, one per joined record, created on
            // every call. Nothing is shared between rows.
            return obj;
        }

		/// <summary>
		/// Prepara os indexs de um registro, usado no FillInstance. Não é possivel otimizar/guardar o build em variavel fora do fill, pois ele necessita do SqlDataReader
		/// que é trocado de posição a cada registro lido.
		/// </summary>
		/// <param name="dr">Classe SqlDataReader após executar a consulta</param>
		/// <param name="alias">Alias da tabela principal</param>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
			// The alias, when given, qualifies the column name looked up in the reader. This lets
			// the main table be found when joined columns share names with it, such as Ide. The
			// lookup must be redone for each new reader, because the ordinal depends on that
			// reader's select list.
			Ide = SqlFunction.getIndex(() => Ide, dr, alias);
			// Id gets an ordinal even though it is never written, because fill reads it.
			Id = SqlFunction.getIndex(() => Id, dr, alias);
			Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
			Nome = SqlFunction.getIndex(() => Nome, dr, alias);
			Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
			Fantasia = SqlFunction.getIndex(() => Fantasia, dr, alias);
			Endereco = SqlFunction.getIndex(() => Endereco, dr, alias);
			Numero = SqlFunction.getIndex(() => Numero, dr, alias);
			Complemento = SqlFunction.getIndex(() => Complemento, dr, alias);
			Bairro = SqlFunction.getIndex(() => Bairro, dr, alias);
			Cidade = SqlFunction.getIndex(() => Cidade, dr, alias);
			UF = SqlFunction.getIndex(() => UF, dr, alias);
			CEP = SqlFunction.getIndex(() => CEP, dr, alias);
			FisicaJuridica = SqlFunction.getIndex(() => FisicaJuridica, dr, alias);
			CNPJ = SqlFunction.getIndex(() => CNPJ, dr, alias);
			Inscricao = SqlFunction.getIndex(() => Inscricao, dr, alias);
			Obs = SqlFunction.getIndex(() => Obs, dr, alias);
			Fone1 = SqlFunction.getIndex(() => Fone1, dr, alias);
			Fone2 = SqlFunction.getIndex(() => Fone2, dr, alias);
			Fax = SqlFunction.getIndex(() => Fax, dr, alias);
			Email = SqlFunction.getIndex(() => Email, dr, alias);
			EmailNFe = SqlFunction.getIndex(() => EmailNFe, dr, alias);
			Contato = SqlFunction.getIndex(() => Contato, dr, alias);
			Nascimento = SqlFunction.getIndex(() => Nascimento, dr, alias);
			Inativo = SqlFunction.getIndex(() => Inativo, dr, alias);
			Bloqueado = SqlFunction.getIndex(() => Bloqueado, dr, alias);
			DataCadastro = SqlFunction.getIndex(() => DataCadastro, dr, alias);
			DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
			Tipo_IE = SqlFunction.getIndex(() => Tipo_IE, dr, alias);
			Nao_Mala_Direta = SqlFunction.getIndex(() => Nao_Mala_Direta, dr, alias);
			DataLembrete = SqlFunction.getIndex(() => DataLembrete, dr, alias);
			Limite_Credito = SqlFunction.getIndex(() => Limite_Credito, dr, alias);
			Dia_Base = SqlFunction.getIndex(() => Dia_Base, dr, alias);
			Desc_Percentual = SqlFunction.getIndex(() => Desc_Percentual, dr, alias);
			NomeContador = SqlFunction.getIndex(() => NomeContador, dr, alias);
			EmailContador = SqlFunction.getIndex(() => EmailContador, dr, alias);
			PontoReferencia = SqlFunction.getIndex(() => PontoReferencia, dr, alias);
			Passaporte = SqlFunction.getIndex(() => Passaporte, dr, alias);
			Frete_Conta = SqlFunction.getIndex(() => Frete_Conta, dr, alias);
			Frete_Valor = SqlFunction.getIndex(() => Frete_Valor, dr, alias);
			Frete_Perc = SqlFunction.getIndex(() => Frete_Perc, dr, alias);
			// These key columns also appear in the joined tables under the same names. The alias
			// keeps this lookup on the main table's column instead of a joined one.
			Pais__Ide = SqlFunction.getIndex(() => Pais__Ide, dr, alias);
			Veiculo__Ide = SqlFunction.getIndex(() => Veiculo__Ide, dr, alias);
			Tabela_Obrigatoria__Ide = SqlFunction.getIndex(() => Tabela_Obrigatoria__Ide, dr, alias);
			CadastradoPor = SqlFunction.getIndex(() => CadastradoPor, dr, alias);
			Cadastrado_Por__Ide = SqlFunction.getIndex(() => Cadastrado_Por__Ide, dr, alias);
			AlteradoPor = SqlFunction.getIndex(() => AlteradoPor, dr, alias);
			Alterado_Por__Ide = SqlFunction.getIndex(() => Alterado_Por__Ide, dr, alias);
			Vendedor_Obrigatorio__Ide = SqlFunction.getIndex(() => Vendedor_Obrigatorio__Ide, dr, alias);
			TipoArredondamento = SqlFunction.getIndex(() => TipoArredondamento, dr, alias);
			ValorArredondamento = SqlFunction.getIndex(() => ValorArredondamento, dr, alias);
			SituacaoSpc = SqlFunction.getIndex(() => SituacaoSpc, dr, alias);
			CodigoConsultaSpc = SqlFunction.getIndex(() => CodigoConsultaSpc, dr, alias);
			DataConsultaSpc = SqlFunction.getIndex(() => DataConsultaSpc, dr, alias);
			DataValidadeConsultaSpc = SqlFunction.getIndex(() => DataValidadeConsultaSpc, dr, alias);
			Salario = SqlFunction.getIndex(() => Salario, dr, alias);
			Classe = SqlFunction.getIndex(() => Classe, dr, alias);
			Subclasse = SqlFunction.getIndex(() => Subclasse, dr, alias);
			Grupo = SqlFunction.getIndex(() => Grupo, dr, alias);
			Familia = SqlFunction.getIndex(() => Familia, dr, alias);
			Marca = SqlFunction.getIndex(() => Marca, dr, alias);
			Area_Impressao = SqlFunction.getIndex(() => Area_Impressao, dr, alias);
			Classificacao_Mercadologica = SqlFunction.getIndex(() => Classificacao_Mercadologica, dr, alias);
			Classe_Imposto = SqlFunction.getIndex(() => Classe_Imposto, dr, alias);
			Indicador_Escala = SqlFunction.getIndex(() => Indicador_Escala, dr, alias);
			Status = SqlFunction.getIndex(() => Status, dr, alias);
			InscricaoEstadualPf = SqlFunction.getIndex(() => InscricaoEstadualPf, dr, alias);
			ObsFinanceiro = SqlFunction.getIndex(() => ObsFinanceiro, dr, alias);
			IdMercos = SqlFunction.getIndex(() => IdMercos, dr, alias);
			IdIfood = SqlFunction.getIndex(() => IdIfood, dr, alias);
			CodigoCcmPedido = SqlFunction.getIndex(() => CodigoCcmPedido, dr, alias);
			InscricaoMunicipal = SqlFunction.getIndex(() => InscricaoMunicipal, dr, alias);
			Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
			FiliacaoPai = SqlFunction.getIndex(() => FiliacaoPai, dr, alias);
			FiliacaoMae = SqlFunction.getIndex(() => FiliacaoMae, dr, alias);
			OsIdentificador1 = SqlFunction.getIndex(() => OsIdentificador1, dr, alias);
			Sexo = SqlFunction.getIndex(() => Sexo, dr, alias);
			Profissao = SqlFunction.getIndex(() => Profissao, dr, alias);
			EmpresaTrabalho = SqlFunction.getIndex(() => EmpresaTrabalho, dr, alias);
			Cargo = SqlFunction.getIndex(() => Cargo, dr, alias);
			Admissao = SqlFunction.getIndex(() => Admissao, dr, alias);
			Foto__RelacionadoIde = SqlFunction.getIndex(() => Foto__RelacionadoIde, dr, alias);
			Raca = SqlFunction.getIndex(() => Raca, dr, alias);
			GrauInstrucao = SqlFunction.getIndex(() => GrauInstrucao, dr, alias);
			SituacaoEstadoCivil = SqlFunction.getIndex(() => SituacaoEstadoCivil, dr, alias);
			RegimeComunhao = SqlFunction.getIndex(() => RegimeComunhao, dr, alias);
			NumeroDependentes = SqlFunction.getIndex(() => NumeroDependentes, dr, alias);
			RgOrgaoExpeditor = SqlFunction.getIndex(() => RgOrgaoExpeditor, dr, alias);
			RgUfExpeditor = SqlFunction.getIndex(() => RgUfExpeditor, dr, alias);
			RgEmissao = SqlFunction.getIndex(() => RgEmissao, dr, alias);
			CnhNumero = SqlFunction.getIndex(() => CnhNumero, dr, alias);
			CnhOrgaoExpeditor = SqlFunction.getIndex(() => CnhOrgaoExpeditor, dr, alias);
			CnhEmissao = SqlFunction.getIndex(() => CnhEmissao, dr, alias);
			CnhValidade = SqlFunction.getIndex(() => CnhValidade, dr, alias);
			CnhCategoria = SqlFunction.getIndex(() => CnhCategoria, dr, alias);
			CtpsNumero = SqlFunction.getIndex(() => CtpsNumero, dr, alias);
			CtpsSerie = SqlFunction.getIndex(() => CtpsSerie, dr, alias);
			CtpsUf = SqlFunction.getIndex(() => CtpsUf, dr, alias);
			OsIdentificador2 = SqlFunction.getIndex(() => OsIdentificador2, dr, alias);
			OsIdentificador3 = SqlFunction.getIndex(() => OsIdentificador3, dr, alias);
			OsIdentificador4 = SqlFunction.getIndex(() => OsIdentificador4, dr, alias);
			OsIdentificador5 = SqlFunction.getIndex(() => OsIdentificador5, dr, alias);
			OsIdentificador6 = SqlFunction.getIndex(() => OsIdentificador6, dr, alias);
			OsIdentificador7 = SqlFunction.getIndex(() => OsIdentificador7, dr, alias);
			OsIdentificador8 = SqlFunction.getIndex(() => OsIdentificador8, dr, alias);
			OsIdentificador9 = SqlFunction.getIndex(() => OsIdentificador9, dr, alias);
			OsIdentificador10 = SqlFunction.getIndex(() => OsIdentificador10, dr, alias);
			AcrescimoPercentual = SqlFunction.getIndex(() => AcrescimoPercentual, dr, alias);
			Funcao__Ide = SqlFunction.getIndex(() => Funcao__Ide, dr, alias);
			// The last ordinal assignment here matches the last column in allFields. Every field
			// listed in allFields needs a line here, or fill reads that field from ordinal 0.
			IdNuvemShop = SqlFunction.getIndex(() => IdNuvemShop, dr, alias);
        }

		/// <summary>
		/// Prepara os indexs de um registro com join, usado no FillInstanceJoin. Não é possivel otimizar/guardar o build em variavel fora do fill, pois ele necessita do SqlDataReader
		/// que é trocado de posição a cada registro lido.
		/// </summary>
		/// <param name="dr">Classe SqlDataReader após executar a consulta</param>
		/// <param name="alias">Alias da tabela principal</param>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
			// The main table's ordinals are resolved with the caller's alias, but the joined
			// records are resolved with no alias. Their columns must therefore be findable in the
			// reader without a table prefix. This must run before fillJoin on the same reader,
			// because fillJoin reads through these stored ordinals.
			buildIndex(dr, alias);
			// Only four joined records are indexed here: cities, vehicle, salesperson and job
			// role. These match the four that fillJoin fills. Adding a join to fillJoin without
			// also indexing it here leaves that record's ordinals at whatever they last held.
			CidadesDR.buildIndex(dr);
			// The vehicle ordinals are resolved in the same unaliased way as cities. The vehicle
			// table's own column names must therefore be present in the joined select.
			VeiculoDR.buildIndex(dr);
			Vendedor_ObrigatorioDR.buildIndex(dr);
			// Job-role ordinals are built last. The order among the joined records does not
			// matter, because each lookup is independent. It only matters that all of them run
			// before fillJoin.
			FuncaoDR.buildIndex(dr);
			
        }

		/// <summary>
		/// Retorna todos os campos da tabela <see cref="Cli_For"/> para ser usado no comando SQL e converte para SQL.
		/// </summary>
		/// <param name="alias">Nome do alias da tabela</param>
        public override string allFields(string alias = null) { return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Codigo, alias)},
                {SqlField.get(() => Nome, alias)},
                {SqlField.get(() => Tipo, alias)},
                {SqlField.get(() => Fantasia, alias)},
                {SqlField.get(() => Endereco, alias)},
                {SqlField.get(() => Numero, alias)},
                {SqlField.get(() => Complemento, alias)},
                {SqlField.get(() => Bairro, alias)},
                {SqlField.get(() => Cidade, alias)},
                {SqlField.get(() => UF, alias)},
                {SqlField.get(() => CEP, alias)},
                {SqlField.get(() => FisicaJuridica, alias)},
                {SqlField.get(() => CNPJ, alias)},
                {SqlField.get(() => Inscricao, alias)},
                {SqlField.get(() => Obs, alias)},
                {SqlField.get(() => Fone1, alias)},
                {SqlField.get(() => Fone2, alias)},
                {SqlField.get(() => Fax, alias)},
                {SqlField.get(() => Email, alias)},
                {SqlField.get(() => EmailNFe, alias)},
                {SqlField.get(() => Contato, alias)},
                {SqlField.get(() => Nascimento, alias)},
                {SqlField.get(() => Inativo, alias)},
                {SqlField.get(() => Bloqueado, alias)},
                {SqlField.get(() => DataCadastro, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Tipo_IE, alias)},
                {SqlField.get(() => Nao_Mala_Direta, alias)},
                {SqlField.get(() => DataLembrete, alias)},
                {SqlField.get(() => Limite_Credito, alias)},
                {SqlField.get(() => Dia_Base, alias)},
                {SqlField.get(() => Desc_Percentual, alias)},
                {SqlField.get(() => NomeContador, alias)},
                {SqlField.get(() => EmailContador, alias)},
                {SqlField.get(() => PontoReferencia, alias)},
                {SqlField.get(() => Passaporte, alias)},
                {SqlField.get(() => Frete_Conta, alias)},
                {SqlField.get(() => Frete_Valor, alias)},
                {SqlField.get(() => Frete_Perc, alias)},
                {SqlField.get(() => Pais__Ide, alias)},
                {SqlField.get(() => Veiculo__Ide, alias)},
                {SqlField.get(() => Tabela_Obrigatoria__Ide, alias)},
                {SqlField.get(() => CadastradoPor, alias)},
                {SqlField.get(() => Cadastrado_Por__Ide, alias)},
                {SqlField.get(() => AlteradoPor, alias)},
                {SqlField.get(() => Alterado_Por__Ide, alias)},
                {SqlField.get(() => Vendedor_Obrigatorio__Ide, alias)},
                {SqlField.get(() => TipoArredondamento, alias)},
                {SqlField.get(() => ValorArredondamento, alias)},
                {SqlField.get(() => SituacaoSpc, alias)},
                {SqlField.get(() => CodigoConsultaSpc, alias)},
                {SqlField.get(() => DataConsultaSpc, alias)},
                {SqlField.get(() => DataValidadeConsultaSpc, alias)},
                {SqlField.get(() => Salario, alias)},
                {SqlField.get(() => Classe, alias)},
                {SqlField.get(() => Subclasse, alias)},
                {SqlField.get(() => Grupo, alias)},
                {SqlField.get(() => Familia, alias)},
                {SqlField.get(() => Marca, alias)},
                {SqlField.get(() => Area_Impressao, alias)},
                {SqlField.get(() => Classificacao_Mercadologica, alias)},
                {SqlField.get(() => Classe_Imposto, alias)},
                {SqlField.get(() => Indicador_Escala, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => InscricaoEstadualPf, alias)},
                {SqlField.get(() => ObsFinanceiro, alias)},
                {SqlField.get(() => IdMercos, alias)},
                {SqlField.get(() => IdIfood, alias)},
                {SqlField.get(() => CodigoCcmPedido, alias)},
                {SqlField.get(() => InscricaoMunicipal, alias)},
                {SqlField.get(() => Comissao, alias)},
                {SqlField.get(() => FiliacaoPai, alias)},
                {SqlField.get(() => FiliacaoMae, alias)},
                {SqlField.get(() => OsIdentificador1, alias)},
                {SqlField.get(() => Sexo, alias)},
                {SqlField.get(() => Profissao, alias)},
                {SqlField.get(() => EmpresaTrabalho, alias)},
                {SqlField.get(() => Cargo, alias)},
                {SqlField.get(() => Admissao, alias)},
                {SqlField.get(() => Foto__RelacionadoIde, alias)},
                {SqlField.get(() => Raca, alias)},
                {SqlField.get(() => GrauInstrucao, alias)},
                {SqlField.get(() => SituacaoEstadoCivil, alias)},
                {SqlField.get(() => RegimeComunhao, alias)},
                {SqlField.get(() => NumeroDependentes, alias)},
                {SqlField.get(() => RgOrgaoExpeditor, alias)},
                {SqlField.get(() => RgUfExpeditor, alias)},
                {SqlField.get(() => RgEmissao, alias)},
                {SqlField.get(() => CnhNumero, alias)},
                {SqlField.get(() => CnhOrgaoExpeditor, alias)},
                {SqlField.get(() => CnhEmissao, alias)},
                {SqlField.get(() => CnhValidade, alias)},
                {SqlField.get(() => CnhCategoria, alias)},
                {SqlField.get(() => CtpsNumero, alias)},
                {SqlField.get(() => CtpsSerie, alias)},
                {SqlField.get(() => CtpsUf, alias)},
                {SqlField.get(() => OsIdentificador2, alias)},
                {SqlField.get(() => OsIdentificador3, alias)},
                {SqlField.get(() => OsIdentificador4, alias)},
                {SqlField.get(() => OsIdentificador5, alias)},
                {SqlField.get(() => OsIdentificador6, alias)},
                {SqlField.get(() => OsIdentificador7, alias)},
                {SqlField.get(() => OsIdentificador8, alias)},
                {SqlField.get(() => OsIdentificador9, alias)},
                {SqlField.get(() => OsIdentificador10, alias)},
                {SqlField.get(() => AcrescimoPercentual, alias)},
                {SqlField.get(() => Funcao__Ide, alias)},
                {SqlField.get(() => IdNuvemShop, alias)}
                "; }
    }
}
