/*
 * Translates between Produto objects and rows of the Produto table for a SQL Server data layer.
 * Writes use getParameters together with allInsert and allInsertValues, or with allUpdateValues
 * and PK as the row filter, and every placeholder is named from the same member lambda as its
 * parameter. Reads take two steps: buildIndex, or buildIndexJoin for joined selects, stores each
 * column's ordinal in the matching int field, and then fill or fillJoin converts the current row
 * using those ordinals. The ordinals are mutable state on the instance, so the index step must
 * come before any fill against a new result layout.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data;
using System.Data.SqlClient;
using Entity;
using System.Linq.Expressions;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Maps the Produto table to Produto objects. The int fields below hold column ordinals in the
    /// current reader, not product values. getParameters, allInsert, allInsertValues,
    /// allUpdateValues, allFields, buildIndex and fill each list the same columns by hand, so
    /// adding or removing a column means editing every one of them.
    /// </summary>
    public class ProdutoCoreDR : DataRecord<Produto>
    {
        /// <summary>
        /// Builds the primary-key condition from the Ide column in the same equality form that
        /// allUpdateValues uses for each assignment.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField((() => this.Ide));

        /// <summary>
        /// Creates one typed parameter per writable column, named by SqlFilter.get so each name
        /// matches a placeholder produced by allInsertValues and allUpdateValues. Every placeholder
        /// in those statements needs a parameter here, or the command fails when it runs. Id has no
        /// parameter because it is only read back, never written.
        /// </summary>
        public override SqlParameter[] getParameters(Produto obj)
        {
            // Each entry pairs a name taken from a field of this record with a value taken from
            // the matching property of obj. Here only the member name of the field is used, never
            // the ordinal stored in it. The SqlDbType given to an entry has to suit both the
            // Produto property and the table column: Decimal for prices and measures,
            // UniqueIdentifier for the __Ide references, Bit for flags and VarChar for text. A
            // null obj throws NullReferenceException at the first property read, before any
            // parameter exists.
            SqlParameter[] parms =
            {
                SqlDbParameter.create(SqlFilter.get(() => this.Codigo), SqlDbType.VarChar, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => this.Codigo_Ordenacao), SqlDbType.VarChar, obj.Codigo_Ordenacao),
                SqlDbParameter.create(SqlFilter.get(() => this.Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => this.Tipo), SqlDbType.VarChar, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => this.Adicional), SqlDbType.Bit, obj.Adicional),
                SqlDbParameter.create(SqlFilter.get(() => this.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, obj.Classificacao_Mercadologica__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Venda_Por_Preco), SqlDbType.Bit, obj.Venda_Por_Preco),
                SqlDbParameter.create(SqlFilter.get(() => this.Classe), SqlDbType.Int, obj.Classe),
                SqlDbParameter.create(SqlFilter.get(() => this.Subclasse), SqlDbType.Int, obj.Subclasse),
                SqlDbParameter.create(SqlFilter.get(() => this.Grupo), SqlDbType.Int, obj.Grupo),
                SqlDbParameter.create(SqlFilter.get(() => this.Familia), SqlDbType.Int, obj.Familia),
                SqlDbParameter.create(SqlFilter.get(() => this.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, obj.ClasseImposto__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Area_Impressao__Ide), SqlDbType.UniqueIdentifier, obj.Area_Impressao__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.NCM), SqlDbType.VarChar, obj.NCM),
                SqlDbParameter.create(SqlFilter.get(() => this.Controlar_Estoque), SqlDbType.Bit, obj.Controlar_Estoque),
                SqlDbParameter.create(SqlFilter.get(() => this.Fracionado), SqlDbType.Bit, obj.Fracionado),
                SqlDbParameter.create(SqlFilter.get(() => this.Inativo), SqlDbType.Bit, obj.Inativo),
                SqlDbParameter.create(SqlFilter.get(() => this.Complemento), SqlDbType.Bit, obj.Complemento),
                SqlDbParameter.create(SqlFilter.get(() => this.Obs), SqlDbType.VarChar, obj.Obs),
                SqlDbParameter.create(SqlFilter.get(() => this.Codigo_Fabricante1), SqlDbType.VarChar, obj.Codigo_Fabricante1),
                SqlDbParameter.create(SqlFilter.get(() => this.Codigo_Fabricante2), SqlDbType.VarChar, obj.Codigo_Fabricante2),
                SqlDbParameter.create(SqlFilter.get(() => this.Custo1), SqlDbType.Decimal, obj.Custo1),
                SqlDbParameter.create(SqlFilter.get(() => this.Preco1), SqlDbType.Decimal, obj.Preco1),
                SqlDbParameter.create(SqlFilter.get(() => this.Preco2), SqlDbType.Decimal, obj.Preco2),
                SqlDbParameter.create(SqlFilter.get(() => this.Preco3), SqlDbType.Decimal, obj.Preco3),
                SqlDbParameter.create(SqlFilter.get(() => this.Preco4), SqlDbType.Decimal, obj.Preco4),
                SqlDbParameter.create(SqlFilter.get(() => this.Preco5), SqlDbType.Decimal, obj.Preco5),
                SqlDbParameter.create(SqlFilter.get(() => this.Preco6), SqlDbType.Decimal, obj.Preco6),
                SqlDbParameter.create(SqlFilter.get(() => this.Data_Cadastro), SqlDbType.DateTime, obj.Data_Cadastro),
                SqlDbParameter.create(SqlFilter.get(() => this.Ultima_Alteracao), SqlDbType.DateTime, obj.Ultima_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => this.Comissao_Sobrepoe), SqlDbType.Bit, obj.Comissao_Sobrepoe),
                SqlDbParameter.create(SqlFilter.get(() => this.Comissao_Perc), SqlDbType.Decimal, obj.Comissao_Perc),
                SqlDbParameter.create(SqlFilter.get(() => this.Comissao_Valor), SqlDbType.Decimal, obj.Comissao_Valor),
                SqlDbParameter.create(SqlFilter.get(() => this.Exportar_Balanca), SqlDbType.Bit, obj.Exportar_Balanca),
                SqlDbParameter.create(SqlFilter.get(() => this.Departamento), SqlDbType.Int, obj.Departamento),
                SqlDbParameter.create(SqlFilter.get(() => this.Margem), SqlDbType.Decimal, obj.Margem),
                SqlDbParameter.create(SqlFilter.get(() => this.Localizacao), SqlDbType.VarChar, obj.Localizacao),
                SqlDbParameter.create(SqlFilter.get(() => this.CEST), SqlDbType.UniqueIdentifier, obj.CEST),
                SqlDbParameter.create(SqlFilter.get(() => this.Insumo), SqlDbType.Bit, obj.Insumo),
                SqlDbParameter.create(SqlFilter.get(() => this.Fabricado), SqlDbType.Bit, obj.Fabricado),
                SqlDbParameter.create(SqlFilter.get(() => this.Produto_Especifico), SqlDbType.Int, obj.Produto_Especifico),
                SqlDbParameter.create(SqlFilter.get(() => this.CProdANP), SqlDbType.VarChar, obj.CProdANP),
                SqlDbParameter.create(SqlFilter.get(() => this.UFCons), SqlDbType.VarChar, obj.UFCons),
                SqlDbParameter.create(SqlFilter.get(() => this.Marca), SqlDbType.UniqueIdentifier, obj.Marca),
                SqlDbParameter.create(SqlFilter.get(() => this.Codigo_EAN), SqlDbType.VarChar, obj.Codigo_EAN),
                SqlDbParameter.create(SqlFilter.get(() => this.Codigo_Fabricante1_Ordenacao), SqlDbType.VarChar, obj.Codigo_Fabricante1_Ordenacao),
                SqlDbParameter.create(SqlFilter.get(() => this.Codigo_Fabricante2_Ordenacao), SqlDbType.VarChar, obj.Codigo_Fabricante2_Ordenacao),
                SqlDbParameter.create(SqlFilter.get(() => this.Codigo_EAN_Ordenacao), SqlDbType.VarChar, obj.Codigo_EAN_Ordenacao),
                SqlDbParameter.create(SqlFilter.get(() => this.Unidade_Venda__Ide), SqlDbType.UniqueIdentifier, obj.Unidade_Venda__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Tipo_Comissao), SqlDbType.Int, obj.Tipo_Comissao),
                SqlDbParameter.create(SqlFilter.get(() => this.Utiliza_Mais_De_2_Casas_Decimais), SqlDbType.Bit, obj.Utiliza_Mais_De_2_Casas_Decimais),
                SqlDbParameter.create(SqlFilter.get(() => this.Qtde_Decimal), SqlDbType.Int, obj.Qtde_Decimal),
                SqlDbParameter.create(SqlFilter.get(() => this.Preco_Decimal), SqlDbType.Int, obj.Preco_Decimal),
                SqlDbParameter.create(SqlFilter.get(() => this.Produto_Couvert), SqlDbType.Bit, obj.Produto_Couvert),
                SqlDbParameter.create(SqlFilter.get(() => this.Relacionado_Ide), SqlDbType.UniqueIdentifier, obj.Relacionado_Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Tipo_Promocao), SqlDbType.Int, obj.Tipo_Promocao),
                SqlDbParameter.create(SqlFilter.get(() => this.Adicional_Max), SqlDbType.Int, obj.Adicional_Max),
                SqlDbParameter.create(SqlFilter.get(() => this.Fator), SqlDbType.Decimal, obj.Fator),
                SqlDbParameter.create(SqlFilter.get(() => this.Fator_Unidade__Ide), SqlDbType.UniqueIdentifier, obj.Fator_Unidade__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Indicador_Escala), SqlDbType.VarChar, obj.Indicador_Escala),
                SqlDbParameter.create(SqlFilter.get(() => this.CNPJ_Fabricante), SqlDbType.VarChar, obj.CNPJ_Fabricante),
                SqlDbParameter.create(SqlFilter.get(() => this.Beneficio_UF), SqlDbType.VarChar, obj.Beneficio_UF),
                SqlDbParameter.create(SqlFilter.get(() => this.Validade_Dias), SqlDbType.Int, obj.Validade_Dias),
                SqlDbParameter.create(SqlFilter.get(() => this.Bloqueado), SqlDbType.Bit, obj.Bloqueado),
                SqlDbParameter.create(SqlFilter.get(() => this.Desc_ANP), SqlDbType.VarChar, obj.Desc_ANP),
                SqlDbParameter.create(SqlFilter.get(() => this.pGLP), SqlDbType.Decimal, obj.pGLP),
                SqlDbParameter.create(SqlFilter.get(() => this.pGNn), SqlDbType.Decimal, obj.pGNn),
                SqlDbParameter.create(SqlFilter.get(() => this.pGNi), SqlDbType.Decimal, obj.pGNi),
                SqlDbParameter.create(SqlFilter.get(() => this.vPart), SqlDbType.Decimal, obj.vPart),
                SqlDbParameter.create(SqlFilter.get(() => this.Peso_Liquido), SqlDbType.Decimal, obj.Peso_Liquido),
                SqlDbParameter.create(SqlFilter.get(() => this.Peso_Bruto), SqlDbType.Decimal, obj.Peso_Bruto),
                SqlDbParameter.create(SqlFilter.get(() => this.Origem_Mercadoria), SqlDbType.Int, obj.Origem_Mercadoria),
                SqlDbParameter.create(SqlFilter.get(() => this.Desconto_Maximo_Perc), SqlDbType.Decimal, obj.Desconto_Maximo_Perc),
                SqlDbParameter.create(SqlFilter.get(() => this.Combinado), SqlDbType.Bit, obj.Combinado),
                SqlDbParameter.create(SqlFilter.get(() => this.Combinado_Qtde_Maxima), SqlDbType.Int, obj.Combinado_Qtde_Maxima),
                SqlDbParameter.create(SqlFilter.get(() => this.Combinado_Classificacao__Ide), SqlDbType.UniqueIdentifier, obj.Combinado_Classificacao__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.xPed), SqlDbType.VarChar, obj.xPed),
                SqlDbParameter.create(SqlFilter.get(() => this.nItemPed), SqlDbType.VarChar, obj.nItemPed),
                SqlDbParameter.create(SqlFilter.get(() => this.Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => this.UtilizaKit), SqlDbType.Bit, obj.UtilizaKit),
                SqlDbParameter.create(SqlFilter.get(() => this.PermiteAlterarKit), SqlDbType.Bit, obj.PermiteAlterarKit),
                SqlDbParameter.create(SqlFilter.get(() => this.MedAbc), SqlDbType.VarChar, obj.MedAbc),
                SqlDbParameter.create(SqlFilter.get(() => this.MedNegPos), SqlDbType.VarChar, obj.MedNegPos),
                SqlDbParameter.create(SqlFilter.get(() => this.MedCodigoAnvisa), SqlDbType.VarChar, obj.MedCodigoAnvisa),
                SqlDbParameter.create(SqlFilter.get(() => this.MedPrincipioAtivo), SqlDbType.VarChar, obj.MedPrincipioAtivo),
                SqlDbParameter.create(SqlFilter.get(() => this.Compra_Por_Preco), SqlDbType.Bit, obj.Compra_Por_Preco),
                SqlDbParameter.create(SqlFilter.get(() => this.ImprimeDataEmbalagem), SqlDbType.Bit, obj.ImprimeDataEmbalagem),
                SqlDbParameter.create(SqlFilter.get(() => this.NomeApelido), SqlDbType.VarChar, obj.NomeApelido),
                SqlDbParameter.create(SqlFilter.get(() => this.NomeNF), SqlDbType.VarChar, obj.NomeNF),
                SqlDbParameter.create(SqlFilter.get(() => this.MedPrecoMaximoConsumidor), SqlDbType.Decimal, obj.MedPrecoMaximoConsumidor),
                SqlDbParameter.create(SqlFilter.get(() => this.Desagregado), SqlDbType.Bit, obj.Desagregado),
                SqlDbParameter.create(SqlFilter.get(() => this.BloqueadoParaVenda), SqlDbType.Bit, obj.BloqueadoParaVenda),
                SqlDbParameter.create(SqlFilter.get(() => this.EditarFator), SqlDbType.Bit, obj.EditarFator),
                SqlDbParameter.create(SqlFilter.get(() => this.IdMercos), SqlDbType.Int, obj.IdMercos),
                SqlDbParameter.create(SqlFilter.get(() => this.NatRecPisCofins), SqlDbType.VarChar, obj.NatRecPisCofins),
                SqlDbParameter.create(SqlFilter.get(() => this.SincronizarIfood), SqlDbType.Bit, obj.SincronizarIfood),
                SqlDbParameter.create(SqlFilter.get(() => this.SincronizaWeb), SqlDbType.Bit, obj.SincronizaWeb),
                SqlDbParameter.create(SqlFilter.get(() => this.Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.IdIfood), SqlDbType.UniqueIdentifier, obj.IdIfood),
                SqlDbParameter.create(SqlFilter.get(() => this.IssCodTributacao), SqlDbType.VarChar, obj.IssCodTributacao),
                SqlDbParameter.create(SqlFilter.get(() => this.IssCnae), SqlDbType.VarChar, obj.IssCnae),
                SqlDbParameter.create(SqlFilter.get(() => this.NomeServico), SqlDbType.VarChar, obj.NomeServico),
                SqlDbParameter.create(SqlFilter.get(() => this.ConfirmarPeso), SqlDbType.Bit, obj.ConfirmarPeso),
                SqlDbParameter.create(SqlFilter.get(() => this.CodigoServico), SqlDbType.VarChar, obj.CodigoServico),
                SqlDbParameter.create(SqlFilter.get(() => this.PermiteAlterarImposto), SqlDbType.Bit, obj.PermiteAlterarImposto),
                SqlDbParameter.create(SqlFilter.get(() => this.InformacaoNutricional__Ide), SqlDbType.UniqueIdentifier, obj.InformacaoNutricional__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Comprimento), SqlDbType.Decimal, obj.Comprimento),
                SqlDbParameter.create(SqlFilter.get(() => this.Largura), SqlDbType.Decimal, obj.Largura),
                SqlDbParameter.create(SqlFilter.get(() => this.Altura), SqlDbType.Decimal, obj.Altura),
                SqlDbParameter.create(SqlFilter.get(() => this.PreCadastro), SqlDbType.Bit, obj.PreCadastro),
                SqlDbParameter.create(SqlFilter.get(() => this.AnexoSimplesNacional), SqlDbType.Int, obj.AnexoSimplesNacional),
                SqlDbParameter.create(SqlFilter.get(() => this.UnidadeTributavel__Ide), SqlDbType.UniqueIdentifier, obj.UnidadeTributavel__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.UnidadeTributavelFator), SqlDbType.Decimal, obj.UnidadeTributavelFator),
                SqlDbParameter.create(SqlFilter.get(() => this.VendaPorDimensao), SqlDbType.Int, obj.VendaPorDimensao),
                SqlDbParameter.create(SqlFilter.get(() => this.ImpressaoIndividual), SqlDbType.Bit, obj.ImpressaoIndividual),
                SqlDbParameter.create(SqlFilter.get(() => this.ExibirObsVenda), SqlDbType.Bit, obj.ExibirObsVenda),
                SqlDbParameter.create(SqlFilter.get(() => this.AlteradoPor__Ide), SqlDbType.UniqueIdentifier, obj.AlteradoPor__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Foto__RelacionadoIde), SqlDbType.UniqueIdentifier, obj.Foto__RelacionadoIde),
                SqlDbParameter.create(SqlFilter.get(() => this.SincronizarNuvemShop), SqlDbType.Bit, obj.SincronizarNuvemShop),
                SqlDbParameter.create(SqlFilter.get(() => this.IdNuvemShop), SqlDbType.Int, obj.IdNuvemShop),
                SqlDbParameter.create(SqlFilter.get(() => this.IdVariantNuvemShop), SqlDbType.Int, obj.IdVariantNuvemShop),
                SqlDbParameter.create(SqlFilter.get(() => this.TipoVariacao1__Ide), SqlDbType.UniqueIdentifier, obj.TipoVariacao1__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.TipoVariacao2__Ide), SqlDbType.UniqueIdentifier, obj.TipoVariacao2__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.TipoVariacao3__Ide), SqlDbType.UniqueIdentifier, obj.TipoVariacao3__Ide),
                SqlDbParameter.create(SqlFilter.get(() => this.Variavel), SqlDbType.Bit, obj.Variavel)
            };
            // Builds a new array on each call, so parameters are never shared between commands.
            return parms;
        }
        /// <summary>
        /// Lists the insert columns. The position of each column must match the placeholder at the
        /// same position in allInsertValues, because INSERT pairs columns with values by position.
        /// Swapping two lines in only one of the lists would store each value in the other column
        /// without any error.
        /// </summary>
        public override string allInsert()
        {
            // The verbatim interpolated string keeps its newlines and indentation, which SQL
            // ignores between column names. Every entry except the last ends in a comma, so
            // appending a column after Variavel also means adding a comma to the Variavel entry
            // here and in allInsertValues, allUpdateValues and allFields. Ide is written along
            // with the other columns, so a new row's key is whatever obj.Ide holds when the insert
            // runs, and nothing in this class generates it. Id is absent, so its value is left to
            // the table.
            return
 $@"
                    {SqlField.onlyField((() => this.Codigo))},
                    {SqlField.onlyField((() => this.Codigo_Ordenacao))},
                    {SqlField.onlyField((() => this.Nome))},
                    {SqlField.onlyField((() => this.Tipo))},
                    {SqlField.onlyField((() => this.Adicional))},
                    {SqlField.onlyField((() => this.Classificacao_Mercadologica__Ide))},
                    {SqlField.onlyField((() => this.Venda_Por_Preco))},
                    {SqlField.onlyField((() => this.Classe))},
                    {SqlField.onlyField((() => this.Subclasse))},
                    {SqlField.onlyField((() => this.Grupo))},
                    {SqlField.onlyField((() => this.Familia))},
                    {SqlField.onlyField((() => this.ClasseImposto__Ide))},
                    {SqlField.onlyField((() => this.Area_Impressao__Ide))},
                    {SqlField.onlyField((() => this.NCM))},
                    {SqlField.onlyField((() => this.Controlar_Estoque))},
                    {SqlField.onlyField((() => this.Fracionado))},
                    {SqlField.onlyField((() => this.Inativo))},
                    {SqlField.onlyField((() => this.Complemento))},
                    {SqlField.onlyField((() => this.Obs))},
                    {SqlField.onlyField((() => this.Codigo_Fabricante1))},
                    {SqlField.onlyField((() => this.Codigo_Fabricante2))},
                    {SqlField.onlyField((() => this.Custo1))},
                    {SqlField.onlyField((() => this.Preco1))},
                    {SqlField.onlyField((() => this.Preco2))},
                    {SqlField.onlyField((() => this.Preco3))},
                    {SqlField.onlyField((() => this.Preco4))},
                    {SqlField.onlyField((() => this.Preco5))},
                    {SqlField.onlyField((() => this.Preco6))},
                    {SqlField.onlyField((() => this.Data_Cadastro))},
                    {SqlField.onlyField((() => this.Ultima_Alteracao))},
                    {SqlField.onlyField((() => this.Comissao_Sobrepoe))},
                    {SqlField.onlyField((() => this.Comissao_Perc))},
                    {SqlField.onlyField((() => this.Comissao_Valor))},
                    {SqlField.onlyField((() => this.Exportar_Balanca))},
                    {SqlField.onlyField((() => this.Departamento))},
                    {SqlField.onlyField((() => this.Margem))},
                    {SqlField.onlyField((() => this.Localizacao))},
                    {SqlField.onlyField((() => this.CEST))},
                    {SqlField.onlyField((() => this.Insumo))},
                    {SqlField.onlyField((() => this.Fabricado))},
                    {SqlField.onlyField((() => this.Produto_Especifico))},
                    {SqlField.onlyField((() => this.CProdANP))},
                    {SqlField.onlyField((() => this.UFCons))},
                    {SqlField.onlyField((() => this.Marca))},
                    {SqlField.onlyField((() => this.Codigo_EAN))},
                    {SqlField.onlyField((() => this.Codigo_Fabricante1_Ordenacao))},
                    {SqlField.onlyField((() => this.Codigo_Fabricante2_Ordenacao))},
                    {SqlField.onlyField((() => this.Codigo_EAN_Ordenacao))},
                    {SqlField.onlyField((() => this.Unidade_Venda__Ide))},
                    {SqlField.onlyField((() => this.Tipo_Comissao))},
                    {SqlField.onlyField((() => this.Utiliza_Mais_De_2_Casas_Decimais))},
                    {SqlField.onlyField((() => this.Qtde_Decimal))},
                    {SqlField.onlyField((() => this.Preco_Decimal))},
                    {SqlField.onlyField((() => this.Produto_Couvert))},
                    {SqlField.onlyField((() => this.Relacionado_Ide))},
                    {SqlField.onlyField((() => this.Tipo_Promocao))},
                    {SqlField.onlyField((() => this.Adicional_Max))},
                    {SqlField.onlyField((() => this.Fator))},
                    {SqlField.onlyField((() => this.Fator_Unidade__Ide))},
                    {SqlField.onlyField((() => this.Indicador_Escala))},
                    {SqlField.onlyField((() => this.CNPJ_Fabricante))},
                    {SqlField.onlyField((() => this.Beneficio_UF))},
                    {SqlField.onlyField((() => this.Validade_Dias))},
                    {SqlField.onlyField((() => this.Bloqueado))},
                    {SqlField.onlyField((() => this.Desc_ANP))},
                    {SqlField.onlyField((() => this.pGLP))},
                    {SqlField.onlyField((() => this.pGNn))},
                    {SqlField.onlyField((() => this.pGNi))},
                    {SqlField.onlyField((() => this.vPart))},
                    {SqlField.onlyField((() => this.Peso_Liquido))},
                    {SqlField.onlyField((() => this.Peso_Bruto))},
                    {SqlField.onlyField((() => this.Origem_Mercadoria))},
                    {SqlField.onlyField((() => this.Desconto_Maximo_Perc))},
                    {SqlField.onlyField((() => this.Combinado))},
                    {SqlField.onlyField((() => this.Combinado_Qtde_Maxima))},
                    {SqlField.onlyField((() => this.Combinado_Classificacao__Ide))},
                    {SqlField.onlyField((() => this.xPed))},
                    {SqlField.onlyField((() => this.nItemPed))},
                    {SqlField.onlyField((() => this.Status))},
                    {SqlField.onlyField((() => this.UtilizaKit))},
                    {SqlField.onlyField((() => this.PermiteAlterarKit))},
                    {SqlField.onlyField((() => this.MedAbc))},
                    {SqlField.onlyField((() => this.MedNegPos))},
                    {SqlField.onlyField((() => this.MedCodigoAnvisa))},
                    {SqlField.onlyField((() => this.MedPrincipioAtivo))},
                    {SqlField.onlyField((() => this.Compra_Por_Preco))},
                    {SqlField.onlyField((() => this.ImprimeDataEmbalagem))},
                    {SqlField.onlyField((() => this.NomeApelido))},
                    {SqlField.onlyField((() => this.NomeNF))},
                    {SqlField.onlyField((() => this.MedPrecoMaximoConsumidor))},
                    {SqlField.onlyField((() => this.Desagregado))},
                    {SqlField.onlyField((() => this.BloqueadoParaVenda))},
                    {SqlField.onlyField((() => this.EditarFator))},
                    {SqlField.onlyField((() => this.IdMercos))},
                    {SqlField.onlyField((() => this.NatRecPisCofins))},
                    {SqlField.onlyField((() => this.SincronizarIfood))},
                    {SqlField.onlyField((() => this.SincronizaWeb))},
                    {SqlField.onlyField((() => this.Ide))},
                    {SqlField.onlyField((() => this.IdIfood))},
                    {SqlField.onlyField((() => this.IssCodTributacao))},
                    {SqlField.onlyField((() => this.IssCnae))},
                    {SqlField.onlyField((() => this.NomeServico))},
                    {SqlField.onlyField((() => this.ConfirmarPeso))},
                    {SqlField.onlyField((() => this.CodigoServico))},
                    {SqlField.onlyField((() => this.PermiteAlterarImposto))},
                    {SqlField.onlyField((() => this.InformacaoNutricional__Ide))},
                    {SqlField.onlyField((() => this.Comprimento))},
                    {SqlField.onlyField((() => this.Largura))},
                    {SqlField.onlyField((() => this.Altura))},
                    {SqlField.onlyField((() => this.PreCadastro))},
                    {SqlField.onlyField((() => this.AnexoSimplesNacional))},
                    {SqlField.onlyField((() => this.UnidadeTributavel__Ide))},
                    {SqlField.onlyField((() => this.UnidadeTributavelFator))},
                    {SqlField.onlyField((() => this.VendaPorDimensao))},
                    {SqlField.onlyField((() => this.ImpressaoIndividual))},
                    {SqlField.onlyField((() => this.ExibirObsVenda))},
                    {SqlField.onlyField((() => this.AlteradoPor__Ide))},
                    {SqlField.onlyField((() => this.Foto__RelacionadoIde))},
                    {SqlField.onlyField((() => this.SincronizarNuvemShop))},
                    {SqlField.onlyField((() => this.IdNuvemShop))},
                    {SqlField.onlyField((() => this.IdVariantNuvemShop))},
                    {SqlField.onlyField((() => this.TipoVariacao1__Ide))},
                    {SqlField.onlyField((() => this.TipoVariacao2__Ide))},
                    {SqlField.onlyField((() => this.TipoVariacao3__Ide))},
                    {SqlField.onlyField((() => this.Variavel))}
                    ";
        }
        /// <summary>
        /// Lists the value placeholders for the insert, in the same order as allInsert. Each
        /// placeholder is filled by the parameter of the same name from getParameters. Id is left
        /// out, as in allInsert.
        /// </summary>
        public override string allInsertValues()
        {
            // Each placeholder comes from the same SqlFilter.get call that names its parameter in
            // getParameters. For Nome, for example, both sides come from SqlFilter.get(() =>
            // this.Nome), so they match by construction. What can drift is membership: an entry
            // removed from getParameters but left here gives a placeholder with no value, and the
            // command fails when it runs. Ide sits at the same position as in allInsert, so its
            // column receives the Ide parameter.
            return
 $@"
                    {SqlFilter.get(() => this.Codigo)},
                    {SqlFilter.get(() => this.Codigo_Ordenacao)},
                    {SqlFilter.get(() => this.Nome)},
                    {SqlFilter.get(() => this.Tipo)},
                    {SqlFilter.get(() => this.Adicional)},
                    {SqlFilter.get(() => this.Classificacao_Mercadologica__Ide)},
                    {SqlFilter.get(() => this.Venda_Por_Preco)},
                    {SqlFilter.get(() => this.Classe)},
                    {SqlFilter.get(() => this.Subclasse)},
                    {SqlFilter.get(() => this.Grupo)},
                    {SqlFilter.get(() => this.Familia)},
                    {SqlFilter.get(() => this.ClasseImposto__Ide)},
                    {SqlFilter.get(() => this.Area_Impressao__Ide)},
                    {SqlFilter.get(() => this.NCM)},
                    {SqlFilter.get(() => this.Controlar_Estoque)},
                    {SqlFilter.get(() => this.Fracionado)},
                    {SqlFilter.get(() => this.Inativo)},
                    {SqlFilter.get(() => this.Complemento)},
                    {SqlFilter.get(() => this.Obs)},
                    {SqlFilter.get(() => this.Codigo_Fabricante1)},
                    {SqlFilter.get(() => this.Codigo_Fabricante2)},
                    {SqlFilter.get(() => this.Custo1)},
                    {SqlFilter.get(() => this.Preco1)},
                    {SqlFilter.get(() => this.Preco2)},
                    {SqlFilter.get(() => this.Preco3)},
                    {SqlFilter.get(() => this.Preco4)},
                    {SqlFilter.get(() => this.Preco5)},
                    {SqlFilter.get(() => this.Preco6)},
                    {SqlFilter.get(() => this.Data_Cadastro)},
                    {SqlFilter.get(() => this.Ultima_Alteracao)},
                    {SqlFilter.get(() => this.Comissao_Sobrepoe)},
                    {SqlFilter.get(() => this.Comissao_Perc)},
                    {SqlFilter.get(() => this.Comissao_Valor)},
                    {SqlFilter.get(() => this.Exportar_Balanca)},
                    {SqlFilter.get(() => this.Departamento)},
                    {SqlFilter.get(() => this.Margem)},
                    {SqlFilter.get(() => this.Localizacao)},
                    {SqlFilter.get(() => this.CEST)},
                    {SqlFilter.get(() => this.Insumo)},
                    {SqlFilter.get(() => this.Fabricado)},
                    {SqlFilter.get(() => this.Produto_Especifico)},
                    {SqlFilter.get(() => this.CProdANP)},
                    {SqlFilter.get(() => this.UFCons)},
                    {SqlFilter.get(() => this.Marca)},
                    {SqlFilter.get(() => this.Codigo_EAN)},
                    {SqlFilter.get(() => this.Codigo_Fabricante1_Ordenacao)},
                    {SqlFilter.get(() => this.Codigo_Fabricante2_Ordenacao)},
                    {SqlFilter.get(() => this.Codigo_EAN_Ordenacao)},
                    {SqlFilter.get(() => this.Unidade_Venda__Ide)},
                    {SqlFilter.get(() => this.Tipo_Comissao)},
                    {SqlFilter.get(() => this.Utiliza_Mais_De_2_Casas_Decimais)},
                    {SqlFilter.get(() => this.Qtde_Decimal)},
                    {SqlFilter.get(() => this.Preco_Decimal)},
                    {SqlFilter.get(() => this.Produto_Couvert)},
                    {SqlFilter.get(() => this.Relacionado_Ide)},
                    {SqlFilter.get(() => this.Tipo_Promocao)},
                    {SqlFilter.get(() => this.Adicional_Max)},
                    {SqlFilter.get(() => this.Fator)},
                    {SqlFilter.get(() => this.Fator_Unidade__Ide)},
                    {SqlFilter.get(() => this.Indicador_Escala)},
                    {SqlFilter.get(() => this.CNPJ_Fabricante)},
                    {SqlFilter.get(() => this.Beneficio_UF)},
                    {SqlFilter.get(() => this.Validade_Dias)},
                    {SqlFilter.get(() => this.Bloqueado)},
                    {SqlFilter.get(() => this.Desc_ANP)},
                    {SqlFilter.get(() => this.pGLP)},
                    {SqlFilter.get(() => this.pGNn)},
                    {SqlFilter.get(() => this.pGNi)},
                    {SqlFilter.get(() => this.vPart)},
                    {SqlFilter.get(() => this.Peso_Liquido)},
                    {SqlFilter.get(() => this.Peso_Bruto)},
                    {SqlFilter.get(() => this.Origem_Mercadoria)},
                    {SqlFilter.get(() => this.Desconto_Maximo_Perc)},
                    {SqlFilter.get(() => this.Combinado)},
                    {SqlFilter.get(() => this.Combinado_Qtde_Maxima)},
                    {SqlFilter.get(() => this.Combinado_Classificacao__Ide)},
                    {SqlFilter.get(() => this.xPed)},
                    {SqlFilter.get(() => this.nItemPed)},
                    {SqlFilter.get(() => this.Status)},
                    {SqlFilter.get(() => this.UtilizaKit)},
                    {SqlFilter.get(() => this.PermiteAlterarKit)},
                    {SqlFilter.get(() => this.MedAbc)},
                    {SqlFilter.get(() => this.MedNegPos)},
                    {SqlFilter.get(() => this.MedCodigoAnvisa)},
                    {SqlFilter.get(() => this.MedPrincipioAtivo)},
                    {SqlFilter.get(() => this.Compra_Por_Preco)},
                    {SqlFilter.get(() => this.ImprimeDataEmbalagem)},
                    {SqlFilter.get(() => this.NomeApelido)},
                    {SqlFilter.get(() => this.NomeNF)},
                    {SqlFilter.get(() => this.MedPrecoMaximoConsumidor)},
                    {SqlFilter.get(() => this.Desagregado)},
                    {SqlFilter.get(() => this.BloqueadoParaVenda)},
                    {SqlFilter.get(() => this.EditarFator)},
                    {SqlFilter.get(() => this.IdMercos)},
                    {SqlFilter.get(() => this.NatRecPisCofins)},
                    {SqlFilter.get(() => this.SincronizarIfood)},
                    {SqlFilter.get(() => this.SincronizaWeb)},
                    {SqlFilter.get(() => this.Ide)},
                    {SqlFilter.get(() => this.IdIfood)},
                    {SqlFilter.get(() => this.IssCodTributacao)},
                    {SqlFilter.get(() => this.IssCnae)},
                    {SqlFilter.get(() => this.NomeServico)},
                    {SqlFilter.get(() => this.ConfirmarPeso)},
                    {SqlFilter.get(() => this.CodigoServico)},
                    {SqlFilter.get(() => this.PermiteAlterarImposto)},
                    {SqlFilter.get(() => this.InformacaoNutricional__Ide)},
                    {SqlFilter.get(() => this.Comprimento)},
                    {SqlFilter.get(() => this.Largura)},
                    {SqlFilter.get(() => this.Altura)},
                    {SqlFilter.get(() => this.PreCadastro)},
                    {SqlFilter.get(() => this.AnexoSimplesNacional)},
                    {SqlFilter.get(() => this.UnidadeTributavel__Ide)},
                    {SqlFilter.get(() => this.UnidadeTributavelFator)},
                    {SqlFilter.get(() => this.VendaPorDimensao)},
                    {SqlFilter.get(() => this.ImpressaoIndividual)},
                    {SqlFilter.get(() => this.ExibirObsVenda)},
                    {SqlFilter.get(() => this.AlteradoPor__Ide)},
                    {SqlFilter.get(() => this.Foto__RelacionadoIde)},
                    {SqlFilter.get(() => this.SincronizarNuvemShop)},
                    {SqlFilter.get(() => this.IdNuvemShop)},
                    {SqlFilter.get(() => this.IdVariantNuvemShop)},
                    {SqlFilter.get(() => this.TipoVariacao1__Ide)},
                    {SqlFilter.get(() => this.TipoVariacao2__Ide)},
                    {SqlFilter.get(() => this.TipoVariacao3__Ide)},
                    {SqlFilter.get(() => this.Variavel)}
                    ";
        }
        /// <summary>
        /// Lists the "column = placeholder" assignments for an UPDATE. Here each pair is matched by
        /// name, so order does not matter, but each placeholder still needs its parameter from
        /// getParameters. The row to update is chosen by PK.
        /// </summary>
        public override string allUpdateValues()
        {
            // Every writable column is assigned on each update, not only those that changed. The
            // Produto handed to getParameters must therefore carry the current values of all
            // columns, which usually means loading it through fill first. A Produto created fresh
            // with only Nome set would write the defaults of its other properties over the stored
            // row. Ide is assigned as well, and PK builds the same expression, so both read the
            // one Ide parameter and the row is rewritten with the key it was matched on.
            return
 $@"
                    {SqlFilter.equalOnlyField((()=>this.Codigo))},
                    {SqlFilter.equalOnlyField((()=>this.Codigo_Ordenacao))},
                    {SqlFilter.equalOnlyField((()=>this.Nome))},
                    {SqlFilter.equalOnlyField((()=>this.Tipo))},
                    {SqlFilter.equalOnlyField((()=>this.Adicional))},
                    {SqlFilter.equalOnlyField((()=>this.Classificacao_Mercadologica__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.Venda_Por_Preco))},
                    {SqlFilter.equalOnlyField((()=>this.Classe))},
                    {SqlFilter.equalOnlyField((()=>this.Subclasse))},
                    {SqlFilter.equalOnlyField((()=>this.Grupo))},
                    {SqlFilter.equalOnlyField((()=>this.Familia))},
                    {SqlFilter.equalOnlyField((()=>this.ClasseImposto__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.Area_Impressao__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.NCM))},
                    {SqlFilter.equalOnlyField((()=>this.Controlar_Estoque))},
                    {SqlFilter.equalOnlyField((()=>this.Fracionado))},
                    {SqlFilter.equalOnlyField((()=>this.Inativo))},
                    {SqlFilter.equalOnlyField((()=>this.Complemento))},
                    {SqlFilter.equalOnlyField((()=>this.Obs))},
                    {SqlFilter.equalOnlyField((()=>this.Codigo_Fabricante1))},
                    {SqlFilter.equalOnlyField((()=>this.Codigo_Fabricante2))},
                    {SqlFilter.equalOnlyField((()=>this.Custo1))},
                    {SqlFilter.equalOnlyField((()=>this.Preco1))},
                    {SqlFilter.equalOnlyField((()=>this.Preco2))},
                    {SqlFilter.equalOnlyField((()=>this.Preco3))},
                    {SqlFilter.equalOnlyField((()=>this.Preco4))},
                    {SqlFilter.equalOnlyField((()=>this.Preco5))},
                    {SqlFilter.equalOnlyField((()=>this.Preco6))},
                    {SqlFilter.equalOnlyField((()=>this.Data_Cadastro))},
                    {SqlFilter.equalOnlyField((()=>this.Ultima_Alteracao))},
                    {SqlFilter.equalOnlyField((()=>this.Comissao_Sobrepoe))},
                    {SqlFilter.equalOnlyField((()=>this.Comissao_Perc))},
                    {SqlFilter.equalOnlyField((()=>this.Comissao_Valor))},
                    {SqlFilter.equalOnlyField((()=>this.Exportar_Balanca))},
                    {SqlFilter.equalOnlyField((()=>this.Departamento))},
                    {SqlFilter.equalOnlyField((()=>this.Margem))},
                    {SqlFilter.equalOnlyField((()=>this.Localizacao))},
                    {SqlFilter.equalOnlyField((()=>this.CEST))},
                    {SqlFilter.equalOnlyField((()=>this.Insumo))},
                    {SqlFilter.equalOnlyField((()=>this.Fabricado))},
                    {SqlFilter.equalOnlyField((()=>this.Produto_Especifico))},
                    {SqlFilter.equalOnlyField((()=>this.CProdANP))},
                    {SqlFilter.equalOnlyField((()=>this.UFCons))},
                    {SqlFilter.equalOnlyField((()=>this.Marca))},
                    {SqlFilter.equalOnlyField((()=>this.Codigo_EAN))},
                    {SqlFilter.equalOnlyField((()=>this.Codigo_Fabricante1_Ordenacao))},
                    {SqlFilter.equalOnlyField((()=>this.Codigo_Fabricante2_Ordenacao))},
                    {SqlFilter.equalOnlyField((()=>this.Codigo_EAN_Ordenacao))},
                    {SqlFilter.equalOnlyField((()=>this.Unidade_Venda__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.Tipo_Comissao))},
                    {SqlFilter.equalOnlyField((()=>this.Utiliza_Mais_De_2_Casas_Decimais))},
                    {SqlFilter.equalOnlyField((()=>this.Qtde_Decimal))},
                    {SqlFilter.equalOnlyField((()=>this.Preco_Decimal))},
                    {SqlFilter.equalOnlyField((()=>this.Produto_Couvert))},
                    {SqlFilter.equalOnlyField((()=>this.Relacionado_Ide))},
                    {SqlFilter.equalOnlyField((()=>this.Tipo_Promocao))},
                    {SqlFilter.equalOnlyField((()=>this.Adicional_Max))},
                    {SqlFilter.equalOnlyField((()=>this.Fator))},
                    {SqlFilter.equalOnlyField((()=>this.Fator_Unidade__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.Indicador_Escala))},
                    {SqlFilter.equalOnlyField((()=>this.CNPJ_Fabricante))},
                    {SqlFilter.equalOnlyField((()=>this.Beneficio_UF))},
                    {SqlFilter.equalOnlyField((()=>this.Validade_Dias))},
                    {SqlFilter.equalOnlyField((()=>this.Bloqueado))},
                    {SqlFilter.equalOnlyField((()=>this.Desc_ANP))},
                    {SqlFilter.equalOnlyField((()=>this.pGLP))},
                    {SqlFilter.equalOnlyField((()=>this.pGNn))},
                    {SqlFilter.equalOnlyField((()=>this.pGNi))},
                    {SqlFilter.equalOnlyField((()=>this.vPart))},
                    {SqlFilter.equalOnlyField((()=>this.Peso_Liquido))},
                    {SqlFilter.equalOnlyField((()=>this.Peso_Bruto))},
                    {SqlFilter.equalOnlyField((()=>this.Origem_Mercadoria))},
                    {SqlFilter.equalOnlyField((()=>this.Desconto_Maximo_Perc))},
                    {SqlFilter.equalOnlyField((()=>this.Combinado))},
                    {SqlFilter.equalOnlyField((()=>this.Combinado_Qtde_Maxima))},
                    {SqlFilter.equalOnlyField((()=>this.Combinado_Classificacao__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.xPed))},
                    {SqlFilter.equalOnlyField((()=>this.nItemPed))},
                    {SqlFilter.equalOnlyField((()=>this.Status))},
                    {SqlFilter.equalOnlyField((()=>this.UtilizaKit))},
                    {SqlFilter.equalOnlyField((()=>this.PermiteAlterarKit))},
                    {SqlFilter.equalOnlyField((()=>this.MedAbc))},
                    {SqlFilter.equalOnlyField((()=>this.MedNegPos))},
                    {SqlFilter.equalOnlyField((()=>this.MedCodigoAnvisa))},
                    {SqlFilter.equalOnlyField((()=>this.MedPrincipioAtivo))},
                    {SqlFilter.equalOnlyField((()=>this.Compra_Por_Preco))},
                    {SqlFilter.equalOnlyField((()=>this.ImprimeDataEmbalagem))},
                    {SqlFilter.equalOnlyField((()=>this.NomeApelido))},
                    {SqlFilter.equalOnlyField((()=>this.NomeNF))},
                    {SqlFilter.equalOnlyField((()=>this.MedPrecoMaximoConsumidor))},
                    {SqlFilter.equalOnlyField((()=>this.Desagregado))},
                    {SqlFilter.equalOnlyField((()=>this.BloqueadoParaVenda))},
                    {SqlFilter.equalOnlyField((()=>this.EditarFator))},
                    {SqlFilter.equalOnlyField((()=>this.IdMercos))},
                    {SqlFilter.equalOnlyField((()=>this.NatRecPisCofins))},
                    {SqlFilter.equalOnlyField((()=>this.SincronizarIfood))},
                    {SqlFilter.equalOnlyField((()=>this.SincronizaWeb))},
                    {SqlFilter.equalOnlyField((()=>this.Ide))},
                    {SqlFilter.equalOnlyField((()=>this.IdIfood))},
                    {SqlFilter.equalOnlyField((()=>this.IssCodTributacao))},
                    {SqlFilter.equalOnlyField((()=>this.IssCnae))},
                    {SqlFilter.equalOnlyField((()=>this.NomeServico))},
                    {SqlFilter.equalOnlyField((()=>this.ConfirmarPeso))},
                    {SqlFilter.equalOnlyField((()=>this.CodigoServico))},
                    {SqlFilter.equalOnlyField((()=>this.PermiteAlterarImposto))},
                    {SqlFilter.equalOnlyField((()=>this.InformacaoNutricional__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.Comprimento))},
                    {SqlFilter.equalOnlyField((()=>this.Largura))},
                    {SqlFilter.equalOnlyField((()=>this.Altura))},
                    {SqlFilter.equalOnlyField((()=>this.PreCadastro))},
                    {SqlFilter.equalOnlyField((()=>this.AnexoSimplesNacional))},
                    {SqlFilter.equalOnlyField((()=>this.UnidadeTributavel__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.UnidadeTributavelFator))},
                    {SqlFilter.equalOnlyField((()=>this.VendaPorDimensao))},
                    {SqlFilter.equalOnlyField((()=>this.ImpressaoIndividual))},
                    {SqlFilter.equalOnlyField((()=>this.ExibirObsVenda))},
                    {SqlFilter.equalOnlyField((()=>this.AlteradoPor__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.Foto__RelacionadoIde))},
                    {SqlFilter.equalOnlyField((()=>this.SincronizarNuvemShop))},
                    {SqlFilter.equalOnlyField((()=>this.IdNuvemShop))},
                    {SqlFilter.equalOnlyField((()=>this.IdVariantNuvemShop))},
                    {SqlFilter.equalOnlyField((()=>this.TipoVariacao1__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.TipoVariacao2__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.TipoVariacao3__Ide))},
                    {SqlFilter.equalOnlyField((()=>this.Variavel))}
                    ";
        }

        /// <summary>
        /// Reads one row into a new Produto, using the ordinals that buildIndex stored. buildIndex
        /// must run first against a reader with the same column layout. Otherwise every ordinal
        /// keeps its default of 0, and all properties read the first column. Conversion of NULL
        /// columns is left to the reader extensions.
        /// </summary>
        public override Produto fill(SqlDataReader dr)
        {
            // A new Produto on each call gives every row its own object, so callers can collect
            // the results in a list. fill never calls dr.Read. The caller positions the reader on
            // a row first and advances it between calls. Calling fill before the first Read, or
            // after Read has returned false, fails inside the reader.
            Produto ctrl = new Produto();
            // On each line the argument, such as Codigo, is this record's int field holding an
            // ordinal, while ctrl.Codigo is the Produto property that receives the value. When the
            // select list starts with allFields() and nothing comes before it, Codigo resolves to
            // ordinal 0, so this line reads column 0 as a string.
            ctrl.Codigo = dr.toString(Codigo);
            ctrl.Codigo_Ordenacao = dr.toString(Codigo_Ordenacao);
            // Nome is read by its own ordinal, which is 2 in the layout above. The joined
            // classification records also look up a column by the same member name, which is why
            // buildIndexJoin gives those records aliases.
            ctrl.Nome = dr.toString(Nome);
            ctrl.Tipo = dr.toString(Tipo);
            // getParameters sends Adicional as Bit, and this line reads it back with toBool. Every
            // column keeps such a pair: its SqlDbType in getParameters and its converter here.
            // Changing a column's type means changing both places, or reads and writes will
            // disagree on the form of the value.
            ctrl.Adicional = dr.toBool(Adicional);
            // Properties ending in __Ide hold the Guid of a row in another table. fill only copies
            // that Guid. The related object, such as Classificacao_Mercadologica, is filled only
            // by fillJoin, through its own child record and ordinals.
            ctrl.Classificacao_Mercadologica__Ide = dr.toGuid(Classificacao_Mercadologica__Ide);
            ctrl.Venda_Por_Preco = dr.toBool(Venda_Por_Preco);
            // Classe, Subclasse, Grupo and Familia are read as plain ints. For the first three,
            // fillJoin also sets objClasse, objSubclasse and objGrupo from the same row. Those
            // objects sit beside these ints rather than replacing them, so both forms are set
            // after a joined read.
            ctrl.Classe = dr.toInt(Classe);
            ctrl.Subclasse = dr.toInt(Subclasse);
            ctrl.Grupo = dr.toInt(Grupo);
            ctrl.Familia = dr.toInt(Familia);
            ctrl.ClasseImposto__Ide = dr.toGuid(ClasseImposto__Ide);
            ctrl.Area_Impressao__Ide = dr.toGuid(Area_Impressao__Ide);
            // NCM is stored and read as text, so leading zeros and any punctuation survive the
            // round trip unchanged. No format is checked here.
            ctrl.NCM = dr.toString(NCM);
            ctrl.Controlar_Estoque = dr.toBool(Controlar_Estoque);
            ctrl.Fracionado = dr.toBool(Fracionado);
            ctrl.Inativo = dr.toBool(Inativo);
            ctrl.Complemento = dr.toBool(Complemento);
            // Obs goes through toString like the other VarChar columns. Whatever the converter
            // returns for a NULL column is what callers see in place of an empty note.
            ctrl.Obs = dr.toString(Obs);
            ctrl.Codigo_Fabricante1 = dr.toString(Codigo_Fabricante1);
            ctrl.Codigo_Fabricante2 = dr.toString(Codigo_Fabricante2);
            // Custo1 and Preco1 to Preco6 are read with toDecimal, matching the Decimal parameters
            // that write them. Each price column has its own ordinal field, so the six prices are
            // independent values with no relation enforced here.
            ctrl.Custo1 = dr.toDecimal(Custo1);
            ctrl.Preco1 = dr.toDecimal(Preco1);
            ctrl.Preco2 = dr.toDecimal(Preco2);
            ctrl.Preco3 = dr.toDecimal(Preco3);
            ctrl.Preco4 = dr.toDecimal(Preco4);
            ctrl.Preco5 = dr.toDecimal(Preco5);
            ctrl.Preco6 = dr.toDecimal(Preco6);
            // Data_Cadastro and Ultima_Alteracao travel as DateTime in both directions. Nothing in
            // this class stamps Ultima_Alteracao, so an update stores exactly the value carried by
            // the Produto passed to getParameters.
            ctrl.Data_Cadastro = dr.toDateTime(Data_Cadastro);
            ctrl.Ultima_Alteracao = dr.toDateTime(Ultima_Alteracao);
            ctrl.Comissao_Sobrepoe = dr.toBool(Comissao_Sobrepoe);
            ctrl.Comissao_Perc = dr.toDecimal(Comissao_Perc);
            ctrl.Comissao_Valor = dr.toDecimal(Comissao_Valor);
            ctrl.Exportar_Balanca = dr.toBool(Exportar_Balanca);
            // Departamento is read as an int and written as Int. fill does not resolve it to any
            // other object, and fillJoin does not either.
            ctrl.Departamento = dr.toInt(Departamento);
            ctrl.Margem = dr.toDecimal(Margem);
            ctrl.Localizacao = dr.toString(Localizacao);
            // CEST is read as a Guid, so the product stores a reference to another row rather than
            // the code text. CESTDR below is the record type for that row.
            ctrl.CEST = dr.toGuid(CEST);
            ctrl.Insumo = dr.toBool(Insumo);
            ctrl.Fabricado = dr.toBool(Fabricado);
            ctrl.Produto_Especifico = dr.toInt(Produto_Especifico);
            ctrl.CProdANP = dr.toString(CProdANP);
            ctrl.UFCons = dr.toString(UFCons);
            // Marca is read as the Guid of the brand row. The brand object itself is attached by
            // fillJoin as objMarca through MarcaDR, whose ordinals buildIndexJoin stores
            // separately.
            ctrl.Marca = dr.toGuid(Marca);
            ctrl.Codigo_EAN = dr.toString(Codigo_EAN);
            // The three _Ordenacao columns are read and written like any other string. This class
            // does not derive them from Codigo_Fabricante1, Codigo_Fabricante2 or Codigo_EAN, so
            // whoever saves a Produto supplies both the code and its _Ordenacao value.
            ctrl.Codigo_Fabricante1_Ordenacao = dr.toString(Codigo_Fabricante1_Ordenacao);
            ctrl.Codigo_Fabricante2_Ordenacao = dr.toString(Codigo_Fabricante2_Ordenacao);
            ctrl.Codigo_EAN_Ordenacao = dr.toString(Codigo_EAN_Ordenacao);
            ctrl.Unidade_Venda__Ide = dr.toGuid(Unidade_Venda__Ide);
            ctrl.Tipo_Comissao = dr.toInt(Tipo_Comissao);
            // Utiliza_Mais_De_2_Casas_Decimais, Qtde_Decimal and Preco_Decimal are stored settings
            // only. fill copies them and applies no rounding to the quantities or prices it reads
            // from the same row.
            ctrl.Utiliza_Mais_De_2_Casas_Decimais = dr.toBool(Utiliza_Mais_De_2_Casas_Decimais);
            ctrl.Qtde_Decimal = dr.toInt(Qtde_Decimal);
            ctrl.Preco_Decimal = dr.toInt(Preco_Decimal);
            ctrl.Produto_Couvert = dr.toBool(Produto_Couvert);
            // Relacionado_Ide has a single underscore, unlike the __Ide references. Its member
            // name is what the column lookups use, so it has to keep that spelling.
            ctrl.Relacionado_Ide = dr.toGuid(Relacionado_Ide);
            ctrl.Tipo_Promocao = dr.toInt(Tipo_Promocao);
            ctrl.Adicional_Max = dr.toInt(Adicional_Max);
            // Fator is a decimal, and its unit reference Fator_Unidade__Ide is read separately two
            // lines below. No check ties the two together here.
            ctrl.Fator = dr.toDecimal(Fator);
            ctrl.Fator_Unidade__Ide = dr.toGuid(Fator_Unidade__Ide);
            ctrl.Indicador_Escala = dr.toString(Indicador_Escala);
            ctrl.CNPJ_Fabricante = dr.toString(CNPJ_Fabricante);
            ctrl.Beneficio_UF = dr.toString(Beneficio_UF);
            ctrl.Validade_Dias = dr.toInt(Validade_Dias);
            ctrl.Bloqueado = dr.toBool(Bloqueado);
            ctrl.Desc_ANP = dr.toString(Desc_ANP);
            ctrl.pGLP = dr.toDecimal(pGLP);
            ctrl.pGNn = dr.toDecimal(pGNn);
            ctrl.pGNi = dr.toDecimal(pGNi);
            ctrl.vPart = dr.toDecimal(vPart);
            // Peso_Liquido and Peso_Bruto are read as decimals. Nothing here compares them, so a
            // net weight above the gross weight passes through unchanged.
            ctrl.Peso_Liquido = dr.toDecimal(Peso_Liquido);
            ctrl.Peso_Bruto = dr.toDecimal(Peso_Bruto);
            ctrl.Origem_Mercadoria = dr.toInt(Origem_Mercadoria);
            ctrl.Desconto_Maximo_Perc = dr.toDecimal(Desconto_Maximo_Perc);
            ctrl.Combinado = dr.toBool(Combinado);
            ctrl.Combinado_Qtde_Maxima = dr.toInt(Combinado_Qtde_Maxima);
            ctrl.Combinado_Classificacao__Ide = dr.toGuid(Combinado_Classificacao__Ide);
            ctrl.xPed = dr.toString(xPed);
            ctrl.nItemPed = dr.toString(nItemPed);
            // Status is read with toInt, and fill applies no filter on it, so a row with any
            // Status value comes back as a Produto. Any filtering by status has to be done in the
            // query.
            ctrl.Status = dr.toInt(Status);
            ctrl.UtilizaKit = dr.toBool(UtilizaKit);
            ctrl.PermiteAlterarKit = dr.toBool(PermiteAlterarKit);
            ctrl.MedAbc = dr.toString(MedAbc);
            ctrl.MedNegPos = dr.toString(MedNegPos);
            ctrl.MedCodigoAnvisa = dr.toString(MedCodigoAnvisa);
            ctrl.MedPrincipioAtivo = dr.toString(MedPrincipioAtivo);
            ctrl.Compra_Por_Preco = dr.toBool(Compra_Por_Preco);
            ctrl.ImprimeDataEmbalagem = dr.toBool(ImprimeDataEmbalagem);
            ctrl.NomeApelido = dr.toString(NomeApelido);
            ctrl.NomeNF = dr.toString(NomeNF);
            ctrl.MedPrecoMaximoConsumidor = dr.toDecimal(MedPrecoMaximoConsumidor);
            ctrl.Desagregado = dr.toBool(Desagregado);
            ctrl.BloqueadoParaVenda = dr.toBool(BloqueadoParaVenda);
            ctrl.EditarFator = dr.toBool(EditarFator);
            ctrl.IdMercos = dr.toInt(IdMercos);
            ctrl.NatRecPisCofins = dr.toString(NatRecPisCofins);
            ctrl.SincronizarIfood = dr.toInt(SincronizarIfood);
            ctrl.SincronizaWeb = dr.toBool(SincronizaWeb);
            // Ide is the key. PK filters on it and the insert writes it, so the value read here is
            // what a later update will match when this Produto is saved again.
            ctrl.Ide = dr.toGuid(Ide);
            // Id is read here even though no write path sends it, so it is set only on objects
            // loaded from the database.
            ctrl.Id = dr.toInt(Id);
            ctrl.IdIfood = dr.toGuid(IdIfood);
            ctrl.IssCodTributacao = dr.toString(IssCodTributacao);
            ctrl.IssCnae = dr.toString(IssCnae);
            ctrl.NomeServico = dr.toString(NomeServico);
            ctrl.ConfirmarPeso = dr.toBool(ConfirmarPeso);
            ctrl.CodigoServico = dr.toString(CodigoServico);
            ctrl.PermiteAlterarImposto = dr.toBool(PermiteAlterarImposto);
            ctrl.InformacaoNutricional__Ide = dr.toGuid(InformacaoNutricional__Ide);
            // Comprimento, Largura and Altura are read as decimals in their own columns.
            // VendaPorDimensao, read further down, is an int setting that fill stores without
            // using it in any calculation.
            ctrl.Comprimento = dr.toDecimal(Comprimento);
            ctrl.Largura = dr.toDecimal(Largura);
            ctrl.Altura = dr.toDecimal(Altura);
            ctrl.PreCadastro = dr.toBool(PreCadastro);
            ctrl.AnexoSimplesNacional = dr.toInt(AnexoSimplesNacional);
            // UnidadeTributavel__Ide and UnidadeTributavelFator are read independently of each
            // other. Neither one is checked against the other, nor against Unidade_Venda__Ide.
            ctrl.UnidadeTributavel__Ide = dr.toGuid(UnidadeTributavel__Ide);
            ctrl.UnidadeTributavelFator = dr.toDecimal(UnidadeTributavelFator);
            ctrl.VendaPorDimensao = dr.toInt(VendaPorDimensao);
            ctrl.ImpressaoIndividual = dr.toBool(ImpressaoIndividual);
            ctrl.ExibirObsVenda = dr.toBool(ExibirObsVenda);
            ctrl.AlteradoPor__Ide = dr.toGuid(AlteradoPor__Ide);
            // Foto__RelacionadoIde keeps a double underscore before RelacionadoIde. The lookup
            // uses the member name exactly as written.
            ctrl.Foto__RelacionadoIde = dr.toGuid(Foto__RelacionadoIde);
            ctrl.SincronizarNuvemShop = dr.toBool(SincronizarNuvemShop);
            ctrl.IdNuvemShop = dr.toInt(IdNuvemShop);
            ctrl.IdVariantNuvemShop = dr.toInt(IdVariantNuvemShop);
            // The three TipoVariacao references each have their own ordinal field. In a select
            // that contains all three, each Guid lands in its own property and not in another's.
            ctrl.TipoVariacao1__Ide = dr.toGuid(TipoVariacao1__Ide);
            ctrl.TipoVariacao2__Ide = dr.toGuid(TipoVariacao2__Ide);
            ctrl.TipoVariacao3__Ide = dr.toGuid(TipoVariacao3__Ide);
            // Variavel is the last property read. Properties of Produto that have no line in fill
            // keep their defaults on objects loaded through this record.
            ctrl.Variavel = dr.toBool(Variavel);

            // The reader is left on the same row. fillJoin relies on this when it passes dr to the
            // child records right after this call returns.
            return ctrl;
        }
        /// <summary>
        /// Fills the product and then the joined objects from the same row. It relies on
        /// buildIndexJoin having stored the ordinals for each child record first. Joins that
        /// fillJoin does not read are not filled.
        /// </summary>
        public override Produto fillJoin(SqlDataReader dr)
        {
            // The base fill runs first, so the joined objects are attached to the Produto it
            // returns.
            var ctrl = fill(dr);
            // Each child fill builds a new object from the same current row, using the ordinals
            // its own record instance stored in buildIndexJoin. Classificacao_MercadologicaDR was
            // indexed under the ClassMercad alias, so it reads that alias's columns and not the
            // product's own columns of the same name.
            ctrl.Classificacao_Mercadologica = Classificacao_MercadologicaDR.fill(dr);
            // objClasse, objSubclasse and objGrupo are filled from records indexed without an
            // alias. Their ordinals point at wherever their column names resolved in this reader.
            ctrl.objClasse = ClasseDR.fill(dr);
            ctrl.objSubclasse = SubclasseDR.fill(dr);
            ctrl.objGrupo = GrupoDR.fill(dr);
            // MarcaDR fills objMarca in the same way. ctrl.Marca and the object filled here come
            // from different columns of the same row.
            ctrl.objMarca = MarcaDR.fill(dr);
            // Uses its own record instance, separate from Classificacao_MercadologicaDR, so each
            // classification keeps its own ordinals when both come from the same row.
            ctrl.Combinado_Classificacao = Combinado_ClassificacaoDR.fill(dr);
            // AlteradoPor is filled from a FuncionarioCoreDR instance that was indexed without an
            // alias, in the same way as ClasseDR.
            ctrl.AlteradoPor = AlteradoPorDR.fill(dr);
            
            // The returned Produto carries both the Guid and int references read by fill and the
            // child objects filled here, so callers can use either form.
            return ctrl;
        }
        /// <summary>
        /// Looks up and stores the ordinal of each column in this reader, optionally qualified by
        /// alias. The ordinals belong to one result-set layout. Run it again for each new query
        /// shape before calling fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The alias passed in qualifies every lookup below. For a select list made of
            // allFields() alone, this gives Codigo ordinal 0, Codigo_Ordenacao 1 and Nome 2, and
            // those numbers stay in the fields until the next call to buildIndex.
            Codigo = SqlFunction.getIndex(() => this.Codigo, dr, alias);
            Codigo_Ordenacao = SqlFunction.getIndex(() => this.Codigo_Ordenacao, dr, alias);
            Nome = SqlFunction.getIndex(() => this.Nome, dr, alias);
            Tipo = SqlFunction.getIndex(() => this.Tipo, dr, alias);
            Adicional = SqlFunction.getIndex(() => this.Adicional, dr, alias);
            Classificacao_Mercadologica__Ide = SqlFunction.getIndex(() => this.Classificacao_Mercadologica__Ide, dr, alias);
            Venda_Por_Preco = SqlFunction.getIndex(() => this.Venda_Por_Preco, dr, alias);
            Classe = SqlFunction.getIndex(() => this.Classe, dr, alias);
            Subclasse = SqlFunction.getIndex(() => this.Subclasse, dr, alias);
            Grupo = SqlFunction.getIndex(() => this.Grupo, dr, alias);
            Familia = SqlFunction.getIndex(() => this.Familia, dr, alias);
            // Each line overwrites the previous ordinal. A record indexed for one query and then
            // used against a reader of another layout reads the wrong columns unless buildIndex
            // runs again in between.
            ClasseImposto__Ide = SqlFunction.getIndex(() => this.ClasseImposto__Ide, dr, alias);
            Area_Impressao__Ide = SqlFunction.getIndex(() => this.Area_Impressao__Ide, dr, alias);
            NCM = SqlFunction.getIndex(() => this.NCM, dr, alias);
            Controlar_Estoque = SqlFunction.getIndex(() => this.Controlar_Estoque, dr, alias);
            Fracionado = SqlFunction.getIndex(() => this.Fracionado, dr, alias);
            Inativo = SqlFunction.getIndex(() => this.Inativo, dr, alias);
            Complemento = SqlFunction.getIndex(() => this.Complemento, dr, alias);
            Obs = SqlFunction.getIndex(() => this.Obs, dr, alias);
            Codigo_Fabricante1 = SqlFunction.getIndex(() => this.Codigo_Fabricante1, dr, alias);
            Codigo_Fabricante2 = SqlFunction.getIndex(() => this.Codigo_Fabricante2, dr, alias);
            // Custo1 and the six prices are found by name, one lookup each. A select list that
            // places them in a different order still produces correct ordinals.
            Custo1 = SqlFunction.getIndex(() => this.Custo1, dr, alias);
            Preco1 = SqlFunction.getIndex(() => this.Preco1, dr, alias);
            Preco2 = SqlFunction.getIndex(() => this.Preco2, dr, alias);
            Preco3 = SqlFunction.getIndex(() => this.Preco3, dr, alias);
            Preco4 = SqlFunction.getIndex(() => this.Preco4, dr, alias);
            Preco5 = SqlFunction.getIndex(() => this.Preco5, dr, alias);
            Preco6 = SqlFunction.getIndex(() => this.Preco6, dr, alias);
            Data_Cadastro = SqlFunction.getIndex(() => this.Data_Cadastro, dr, alias);
            Ultima_Alteracao = SqlFunction.getIndex(() => this.Ultima_Alteracao, dr, alias);
            Comissao_Sobrepoe = SqlFunction.getIndex(() => this.Comissao_Sobrepoe, dr, alias);
            Comissao_Perc = SqlFunction.getIndex(() => this.Comissao_Perc, dr, alias);
            Comissao_Valor = SqlFunction.getIndex(() => this.Comissao_Valor, dr, alias);
            Exportar_Balanca = SqlFunction.getIndex(() => this.Exportar_Balanca, dr, alias);
            Departamento = SqlFunction.getIndex(() => this.Departamento, dr, alias);
            Margem = SqlFunction.getIndex(() => this.Margem, dr, alias);
            Localizacao = SqlFunction.getIndex(() => this.Localizacao, dr, alias);
            CEST = SqlFunction.getIndex(() => this.CEST, dr, alias);
            Insumo = SqlFunction.getIndex(() => this.Insumo, dr, alias);
            Fabricado = SqlFunction.getIndex(() => this.Fabricado, dr, alias);
            Produto_Especifico = SqlFunction.getIndex(() => this.Produto_Especifico, dr, alias);
            CProdANP = SqlFunction.getIndex(() => this.CProdANP, dr, alias);
            UFCons = SqlFunction.getIndex(() => this.UFCons, dr, alias);
            // This Marca is the product's own reference column. The columns of the brand table get
            // their ordinals separately, from MarcaDR in buildIndexJoin.
            Marca = SqlFunction.getIndex(() => this.Marca, dr, alias);
            Codigo_EAN = SqlFunction.getIndex(() => this.Codigo_EAN, dr, alias);
            Codigo_Fabricante1_Ordenacao = SqlFunction.getIndex(() => this.Codigo_Fabricante1_Ordenacao, dr, alias);
            Codigo_Fabricante2_Ordenacao = SqlFunction.getIndex(() => this.Codigo_Fabricante2_Ordenacao, dr, alias);
            Codigo_EAN_Ordenacao = SqlFunction.getIndex(() => this.Codigo_EAN_Ordenacao, dr, alias);
            Unidade_Venda__Ide = SqlFunction.getIndex(() => this.Unidade_Venda__Ide, dr, alias);
            Tipo_Comissao = SqlFunction.getIndex(() => this.Tipo_Comissao, dr, alias);
            Utiliza_Mais_De_2_Casas_Decimais = SqlFunction.getIndex(() => this.Utiliza_Mais_De_2_Casas_Decimais, dr, alias);
            Qtde_Decimal = SqlFunction.getIndex(() => this.Qtde_Decimal, dr, alias);
            Preco_Decimal = SqlFunction.getIndex(() => this.Preco_Decimal, dr, alias);
            Produto_Couvert = SqlFunction.getIndex(() => this.Produto_Couvert, dr, alias);
            Relacionado_Ide = SqlFunction.getIndex(() => this.Relacionado_Ide, dr, alias);
            Tipo_Promocao = SqlFunction.getIndex(() => this.Tipo_Promocao, dr, alias);
            Adicional_Max = SqlFunction.getIndex(() => this.Adicional_Max, dr, alias);
            // Fator and Fator_Unidade__Ide are looked up as two separate columns, matching the two
            // separate reads in fill.
            Fator = SqlFunction.getIndex(() => this.Fator, dr, alias);
            Fator_Unidade__Ide = SqlFunction.getIndex(() => this.Fator_Unidade__Ide, dr, alias);
            Indicador_Escala = SqlFunction.getIndex(() => this.Indicador_Escala, dr, alias);
            CNPJ_Fabricante = SqlFunction.getIndex(() => this.CNPJ_Fabricante, dr, alias);
            Beneficio_UF = SqlFunction.getIndex(() => this.Beneficio_UF, dr, alias);
            Validade_Dias = SqlFunction.getIndex(() => this.Validade_Dias, dr, alias);
            Bloqueado = SqlFunction.getIndex(() => this.Bloqueado, dr, alias);
            Desc_ANP = SqlFunction.getIndex(() => this.Desc_ANP, dr, alias);
            pGLP = SqlFunction.getIndex(() => this.pGLP, dr, alias);
            pGNn = SqlFunction.getIndex(() => this.pGNn, dr, alias);
            pGNi = SqlFunction.getIndex(() => this.pGNi, dr, alias);
            vPart = SqlFunction.getIndex(() => this.vPart, dr, alias);
            Peso_Liquido = SqlFunction.getIndex(() => this.Peso_Liquido, dr, alias);
            Peso_Bruto = SqlFunction.getIndex(() => this.Peso_Bruto, dr, alias);
            Origem_Mercadoria = SqlFunction.getIndex(() => this.Origem_Mercadoria, dr, alias);
            Desconto_Maximo_Perc = SqlFunction.getIndex(() => this.Desconto_Maximo_Perc, dr, alias);
            Combinado = SqlFunction.getIndex(() => this.Combinado, dr, alias);
            Combinado_Qtde_Maxima = SqlFunction.getIndex(() => this.Combinado_Qtde_Maxima, dr, alias);
            // Combinado_Classificacao__Ide is the product's own reference column. The joined
            // classification's columns are indexed under ClassMercadComb by
            // Combinado_ClassificacaoDR.
            Combinado_Classificacao__Ide = SqlFunction.getIndex(() => this.Combinado_Classificacao__Ide, dr, alias);
            xPed = SqlFunction.getIndex(() => this.xPed, dr, alias);
            nItemPed = SqlFunction.getIndex(() => this.nItemPed, dr, alias);
            Status = SqlFunction.getIndex(() => this.Status, dr, alias);
            UtilizaKit = SqlFunction.getIndex(() => this.UtilizaKit, dr, alias);
            PermiteAlterarKit = SqlFunction.getIndex(() => this.PermiteAlterarKit, dr, alias);
            MedAbc = SqlFunction.getIndex(() => this.MedAbc, dr, alias);
            MedNegPos = SqlFunction.getIndex(() => this.MedNegPos, dr, alias);
            MedCodigoAnvisa = SqlFunction.getIndex(() => this.MedCodigoAnvisa, dr, alias);
            MedPrincipioAtivo = SqlFunction.getIndex(() => this.MedPrincipioAtivo, dr, alias);
            Compra_Por_Preco = SqlFunction.getIndex(() => this.Compra_Por_Preco, dr, alias);
            ImprimeDataEmbalagem = SqlFunction.getIndex(() => this.ImprimeDataEmbalagem, dr, alias);
            NomeApelido = SqlFunction.getIndex(() => this.NomeApelido, dr, alias);
            NomeNF = SqlFunction.getIndex(() => this.NomeNF, dr, alias);
            MedPrecoMaximoConsumidor = SqlFunction.getIndex(() => this.MedPrecoMaximoConsumidor, dr, alias);
            Desagregado = SqlFunction.getIndex(() => this.Desagregado, dr, alias);
            BloqueadoParaVenda = SqlFunction.getIndex(() => this.BloqueadoParaVenda, dr, alias);
            EditarFator = SqlFunction.getIndex(() => this.EditarFator, dr, alias);
            IdMercos = SqlFunction.getIndex(() => this.IdMercos, dr, alias);
            NatRecPisCofins = SqlFunction.getIndex(() => this.NatRecPisCofins, dr, alias);
            SincronizarIfood = SqlFunction.getIndex(() => this.SincronizarIfood, dr, alias);
            SincronizaWeb = SqlFunction.getIndex(() => this.SincronizaWeb, dr, alias);
            // Ide is indexed with the same lambda that PK and the write lists use, so every one of
            // them resolves to a single column name.
            Ide = SqlFunction.getIndex(() => this.Ide, dr, alias);
            // Id is indexed here because allFields selects it. A custom select list has to include
            // Id as well for this lookup, and the matching read in fill, to find the column.
            Id = SqlFunction.getIndex(() => this.Id, dr, alias);
            IdIfood = SqlFunction.getIndex(() => this.IdIfood, dr, alias);
            IssCodTributacao = SqlFunction.getIndex(() => this.IssCodTributacao, dr, alias);
            IssCnae = SqlFunction.getIndex(() => this.IssCnae, dr, alias);
            NomeServico = SqlFunction.getIndex(() => this.NomeServico, dr, alias);
            ConfirmarPeso = SqlFunction.getIndex(() => this.ConfirmarPeso, dr, alias);
            CodigoServico = SqlFunction.getIndex(() => this.CodigoServico, dr, alias);
            PermiteAlterarImposto = SqlFunction.getIndex(() => this.PermiteAlterarImposto, dr, alias);
            // InformacaoNutricional__Ide is only indexed here as a Guid column.
            // InformacaoNutricionalDR has its own separate ordinals.
            InformacaoNutricional__Ide = SqlFunction.getIndex(() => this.InformacaoNutricional__Ide, dr, alias);
            Comprimento = SqlFunction.getIndex(() => this.Comprimento, dr, alias);
            Largura = SqlFunction.getIndex(() => this.Largura, dr, alias);
            Altura = SqlFunction.getIndex(() => this.Altura, dr, alias);
            PreCadastro = SqlFunction.getIndex(() => this.PreCadastro, dr, alias);
            AnexoSimplesNacional = SqlFunction.getIndex(() => this.AnexoSimplesNacional, dr, alias);
            UnidadeTributavel__Ide = SqlFunction.getIndex(() => this.UnidadeTributavel__Ide, dr, alias);
            UnidadeTributavelFator = SqlFunction.getIndex(() => this.UnidadeTributavelFator, dr, alias);
            VendaPorDimensao = SqlFunction.getIndex(() => this.VendaPorDimensao, dr, alias);
            ImpressaoIndividual = SqlFunction.getIndex(() => this.ImpressaoIndividual, dr, alias);
            ExibirObsVenda = SqlFunction.getIndex(() => this.ExibirObsVenda, dr, alias);
            AlteradoPor__Ide = SqlFunction.getIndex(() => this.AlteradoPor__Ide, dr, alias);
            Foto__RelacionadoIde = SqlFunction.getIndex(() => this.Foto__RelacionadoIde, dr, alias);
            SincronizarNuvemShop = SqlFunction.getIndex(() => this.SincronizarNuvemShop, dr, alias);
            IdNuvemShop = SqlFunction.getIndex(() => this.IdNuvemShop, dr, alias);
            IdVariantNuvemShop = SqlFunction.getIndex(() => this.IdVariantNuvemShop, dr, alias);
            // The three TipoVariacao lookups differ only by their digit, which is part of each
            // member name and so part of each column name.
            TipoVariacao1__Ide = SqlFunction.getIndex(() => this.TipoVariacao1__Ide, dr, alias);
            TipoVariacao2__Ide = SqlFunction.getIndex(() => this.TipoVariacao2__Ide, dr, alias);
            TipoVariacao3__Ide = SqlFunction.getIndex(() => this.TipoVariacao3__Ide, dr, alias);
            // Variavel ends the lookups. The order of these lines has no effect on the ordinals
            // found, since each column is looked up by its name.
            Variavel = SqlFunction.getIndex(() => this.Variavel, dr, alias);
        }
        /// <summary>
        /// Stores the ordinals for the product and for each joined record that fillJoin reads. The
        /// child records are indexed without an alias, so the query must make their column names
        /// resolvable without one, except the two classifications: both come from the same table,
        /// so they are indexed under the "ClassMercad" and "ClassMercadComb" aliases. The set and
        /// order of child calls should match fillJoin.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The product's own columns use the caller's alias, while the child records use fixed
            // aliases or none. The joined query therefore has to alias the product as the caller
            // says and the two classifications as ClassMercad and ClassMercadComb.
            buildIndex(dr, alias);
            // Both classification records look up the same column names, because they map the same
            // table. Without the two aliases both lookups would resolve to the same ordinals, and
            // Combinado_Classificacao would receive a copy of Classificacao_Mercadologica.
            Classificacao_MercadologicaDR.buildIndex(dr, "ClassMercad");
            // ClasseDR, SubclasseDR, GrupoDR and MarcaDR are indexed without an alias. The joined
            // query has to expose their columns in a form that the unaliased lookup can find.
            ClasseDR.buildIndex(dr);
            SubclasseDR.buildIndex(dr);
            GrupoDR.buildIndex(dr);
            MarcaDR.buildIndex(dr);
            // ClassMercadComb keeps this classification apart from the ClassMercad one. Each alias
            // here must match the alias given to that join in the query.
            Combinado_ClassificacaoDR.buildIndex(dr, "ClassMercadComb");
            // AlteradoPorDR is indexed without an alias. A join added to fillJoin needs a matching
            // buildIndex call here, or its record reads every column at the default ordinal of 0.
            AlteradoPorDR.buildIndex(dr);
        }

        /// <summary>
        /// Builds the SELECT list, prefixed with alias when one is given. Unlike the insert and
        /// update lists, this one includes Id, so fill can read it.
        /// </summary>
        public override string allFields(string alias = null)
        {
            // The alias prefixes every column, so a call with an alias yields qualified columns
            // while allFields() leaves them bare, and buildIndex takes the same kind of alias for
            // its lookups. The select list and the write lists are separate texts, so a column can
            // be readable without being writable, as Id shows.
            return
            $@"
                {SqlField.get(() => this.Codigo, alias)},
                {SqlField.get(() => this.Codigo_Ordenacao, alias)},
                {SqlField.get(() => this.Nome, alias)},
                {SqlField.get(() => this.Tipo, alias)},
                {SqlField.get(() => this.Adicional, alias)},
                {SqlField.get(() => this.Classificacao_Mercadologica__Ide, alias)},
                {SqlField.get(() => this.Venda_Por_Preco, alias)},
                {SqlField.get(() => this.Classe, alias)},
                {SqlField.get(() => this.Subclasse, alias)},
                {SqlField.get(() => this.Grupo, alias)},
                {SqlField.get(() => this.Familia, alias)},
                {SqlField.get(() => this.ClasseImposto__Ide, alias)},
                {SqlField.get(() => this.Area_Impressao__Ide, alias)},
                {SqlField.get(() => this.NCM, alias)},
                {SqlField.get(() => this.Controlar_Estoque, alias)},
                {SqlField.get(() => this.Fracionado, alias)},
                {SqlField.get(() => this.Inativo, alias)},
                {SqlField.get(() => this.Complemento, alias)},
                {SqlField.get(() => this.Obs, alias)},
                {SqlField.get(() => this.Codigo_Fabricante1, alias)},
                {SqlField.get(() => this.Codigo_Fabricante2, alias)},
                {SqlField.get(() => this.Custo1, alias)},
                {SqlField.get(() => this.Preco1, alias)},
                {SqlField.get(() => this.Preco2, alias)},
                {SqlField.get(() => this.Preco3, alias)},
                {SqlField.get(() => this.Preco4, alias)},
                {SqlField.get(() => this.Preco5, alias)},
                {SqlField.get(() => this.Preco6, alias)},
                {SqlField.get(() => this.Data_Cadastro, alias)},
                {SqlField.get(() => this.Ultima_Alteracao, alias)},
                {SqlField.get(() => this.Comissao_Sobrepoe, alias)},
                {SqlField.get(() => this.Comissao_Perc, alias)},
                {SqlField.get(() => this.Comissao_Valor, alias)},
                {SqlField.get(() => this.Exportar_Balanca, alias)},
                {SqlField.get(() => this.Departamento, alias)},
                {SqlField.get(() => this.Margem, alias)},
                {SqlField.get(() => this.Localizacao, alias)},
                {SqlField.get(() => this.CEST, alias)},
                {SqlField.get(() => this.Insumo, alias)},
                {SqlField.get(() => this.Fabricado, alias)},
                {SqlField.get(() => this.Produto_Especifico, alias)},
                {SqlField.get(() => this.CProdANP, alias)},
                {SqlField.get(() => this.UFCons, alias)},
                {SqlField.get(() => this.Marca, alias)},
                {SqlField.get(() => this.Codigo_EAN, alias)},
                {SqlField.get(() => this.Codigo_Fabricante1_Ordenacao, alias)},
                {SqlField.get(() => this.Codigo_Fabricante2_Ordenacao, alias)},
                {SqlField.get(() => this.Codigo_EAN_Ordenacao, alias)},
                {SqlField.get(() => this.Unidade_Venda__Ide, alias)},
                {SqlField.get(() => this.Tipo_Comissao, alias)},
                {SqlField.get(() => this.Utiliza_Mais_De_2_Casas_Decimais, alias)},
                {SqlField.get(() => this.Qtde_Decimal, alias)},
                {SqlField.get(() => this.Preco_Decimal, alias)},
                {SqlField.get(() => this.Produto_Couvert, alias)},
                {SqlField.get(() => this.Relacionado_Ide, alias)},
                {SqlField.get(() => this.Tipo_Promocao, alias)},
                {SqlField.get(() => this.Adicional_Max, alias)},
                {SqlField.get(() => this.Fator, alias)},
                {SqlField.get(() => this.Fator_Unidade__Ide, alias)},
                {SqlField.get(() => this.Indicador_Escala, alias)},
                {SqlField.get(() => this.CNPJ_Fabricante, alias)},
                {SqlField.get(() => this.Beneficio_UF, alias)},
                {SqlField.get(() => this.Validade_Dias, alias)},
                {SqlField.get(() => this.Bloqueado, alias)},
                {SqlField.get(() => this.Desc_ANP, alias)},
                {SqlField.get(() => this.pGLP, alias)},
                {SqlField.get(() => this.pGNn, alias)},
                {SqlField.get(() => this.pGNi, alias)},
                {SqlField.get(() => this.vPart, alias)},
                {SqlField.get(() => this.Peso_Liquido, alias)},
                {SqlField.get(() => this.Peso_Bruto, alias)},
                {SqlField.get(() => this.Origem_Mercadoria, alias)},
                {SqlField.get(() => this.Desconto_Maximo_Perc, alias)},
                {SqlField.get(() => this.Combinado, alias)},
                {SqlField.get(() => this.Combinado_Qtde_Maxima, alias)},
                {SqlField.get(() => this.Combinado_Classificacao__Ide, alias)},
                {SqlField.get(() => this.xPed, alias)},
                {SqlField.get(() => this.nItemPed, alias)},
                {SqlField.get(() => this.Status, alias)},
                {SqlField.get(() => this.UtilizaKit, alias)},
                {SqlField.get(() => this.PermiteAlterarKit, alias)},
                {SqlField.get(() => this.MedAbc, alias)},
                {SqlField.get(() => this.MedNegPos, alias)},
                {SqlField.get(() => this.MedCodigoAnvisa, alias)},
                {SqlField.get(() => this.MedPrincipioAtivo, alias)},
                {SqlField.get(() => this.Compra_Por_Preco, alias)},
                {SqlField.get(() => this.ImprimeDataEmbalagem, alias)},
                {SqlField.get(() => this.NomeApelido, alias)},
                {SqlField.get(() => this.NomeNF, alias)},
                {SqlField.get(() => this.MedPrecoMaximoConsumidor, alias)},
                {SqlField.get(() => this.Desagregado, alias)},
                {SqlField.get(() => this.BloqueadoParaVenda, alias)},
                {SqlField.get(() => this.EditarFator, alias)},
                {SqlField.get(() => this.IdMercos, alias)},
                {SqlField.get(() => this.NatRecPisCofins, alias)},
                {SqlField.get(() => this.SincronizarIfood, alias)},
                {SqlField.get(() => this.SincronizaWeb, alias)},
                {SqlField.get(() => this.Ide, alias)},
                {SqlField.get(() => this.Id, alias)},
                {SqlField.get(() => this.IdIfood, alias)},
                {SqlField.get(() => this.IssCodTributacao, alias)},
                {SqlField.get(() => this.IssCnae, alias)},
                {SqlField.get(() => this.NomeServico, alias)},
                {SqlField.get(() => this.ConfirmarPeso, alias)},
                {SqlField.get(() => this.CodigoServico, alias)},
                {SqlField.get(() => this.PermiteAlterarImposto, alias)},
                {SqlField.get(() => this.InformacaoNutricional__Ide, alias)},
                {SqlField.get(() => this.Comprimento, alias)},
                {SqlField.get(() => this.Largura, alias)},
                {SqlField.get(() => this.Altura, alias)},
                {SqlField.get(() => this.PreCadastro, alias)},
                {SqlField.get(() => this.AnexoSimplesNacional, alias)},
                {SqlField.get(() => this.UnidadeTributavel__Ide, alias)},
                {SqlField.get(() => this.UnidadeTributavelFator, alias)},
                {SqlField.get(() => this.VendaPorDimensao, alias)},
                {SqlField.get(() => this.ImpressaoIndividual, alias)},
                {SqlField.get(() => this.ExibirObsVenda, alias)},
                {SqlField.get(() => this.AlteradoPor__Ide, alias)},
                {SqlField.get(() => this.Foto__RelacionadoIde, alias)},
                {SqlField.get(() => this.SincronizarNuvemShop, alias)},
                {SqlField.get(() => this.IdNuvemShop, alias)},
                {SqlField.get(() => this.IdVariantNuvemShop, alias)},
                {SqlField.get(() => this.TipoVariacao1__Ide, alias)},
                {SqlField.get(() => this.TipoVariacao2__Ide, alias)},
                {SqlField.get(() => this.TipoVariacao3__Ide, alias)},
                {SqlField.get(() => this.Variavel, alias)}
                ";
        }

        /// <summary>
        /// The base table name used in statements.
        /// </summary>
        public override string TABLE_NAME { get; } = "Produto";
        /// <summary>
        /// The table with its alias. The alias is the class name, which is the name joined selects
        /// are expected to use.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Produto AS ProdutoCoreDR";

        /// <summary>
        /// Each of these fields is set to a column ordinal by buildIndex and read by fill. The
        /// default value of 0 points at the first column.
        /// </summary>
        public int Codigo;
        /// <summary>
        /// Like every field in this block, Codigo_Ordenacao holds the position of its column in the
        /// last indexed reader, not the value used for sorting. That value lives in
        /// Produto.Codigo_Ordenacao.
        /// </summary>
        public int Codigo_Ordenacao;
        public int Nome;
        public int Tipo;
        public int Adicional;
        public int Classificacao_Mercadologica__Ide;
        public int Venda_Por_Preco;
        public int Classe;
        public int Subclasse;
        public int Grupo;
        public int Familia;
        public int ClasseImposto__Ide;
        public int Area_Impressao__Ide;
        public int NCM;
        public int Controlar_Estoque;
        public int Fracionado;
        public int Inativo;
        public int Complemento;
        public int Obs;
        public int Codigo_Fabricante1;
        public int Codigo_Fabricante2;
        public int Custo1;
        /// <summary>
        /// Preco1 to Preco6 hold six separate ordinals. A query that reads only some prices still
        /// needs buildIndex to find each one that fill reads.
        /// </summary>
        public int Preco1;
        public int Preco2;
        public int Preco3;
        public int Preco4;
        public int Preco5;
        public int Preco6;
        public int Data_Cadastro;
        public int Ultima_Alteracao;
        public int Comissao_Sobrepoe;
        public int Comissao_Perc;
        public int Comissao_Valor;
        public int Exportar_Balanca;
        public int Departamento;
        public int Margem;
        public int Localizacao;
        public int CEST;
        public int Insumo;
        public int Fabricado;
        public int Produto_Especifico;
        public int CProdANP;
        public int UFCons;
        public int Marca;
        public int Codigo_EAN;
        public int Codigo_Fabricante1_Ordenacao;
        public int Codigo_Fabricante2_Ordenacao;
        public int Codigo_EAN_Ordenacao;
        /// <summary>
        /// Unidade_Venda__Ide, Fator_Unidade__Ide and UnidadeTributavel__Ide are three separate
        /// ordinals for three reference columns. The three UnidadesCoreDR instances below keep
        /// separate ordinals in the same way.
        /// </summary>
        public int Unidade_Venda__Ide;
        public int Tipo_Comissao;
        public int Utiliza_Mais_De_2_Casas_Decimais;
        public int Qtde_Decimal;
        public int Preco_Decimal;
        public int Produto_Couvert;
        public int Relacionado_Ide;
        public int Tipo_Promocao;
        public int Adicional_Max;
        /// <summary>
        /// Fator holds the ordinal of the decimal factor column, not the factor itself. fill uses
        /// it to read the value into Produto.Fator.
        /// </summary>
        public int Fator;
        public int Fator_Unidade__Ide;
        public int Indicador_Escala;
        public int CNPJ_Fabricante;
        public int Beneficio_UF;
        public int Validade_Dias;
        public int Bloqueado;
        public int Desc_ANP;
        public int pGLP;
        public int pGNn;
        public int pGNi;
        public int vPart;
        public int Peso_Liquido;
        public int Peso_Bruto;
        public int Origem_Mercadoria;
        public int Desconto_Maximo_Perc;
        public int Combinado;
        public int Combinado_Qtde_Maxima;
        public int Combinado_Classificacao__Ide;
        public int xPed;
        public int nItemPed;
        public int Status;
        public int UtilizaKit;
        public int PermiteAlterarKit;
        public int MedAbc;
        public int MedNegPos;
        public int MedCodigoAnvisa;
        public int MedPrincipioAtivo;
        public int Compra_Por_Preco;
        public int ImprimeDataEmbalagem;
        public int NomeApelido;
        public int NomeNF;
        public int MedPrecoMaximoConsumidor;
        public int Desagregado;
        public int BloqueadoParaVenda;
        public int EditarFator;
        public int IdMercos;
        public int NatRecPisCofins;
        public int SincronizarIfood;
        public int SincronizaWeb;
        /// <summary>
        /// The name of the Ide field feeds the PK filter, the insert column, the update assignment
        /// and the select list, so renaming it changes the key column in all of them at once.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is the only field in this block that is read but appears in no write list, so its
        /// ordinal matters only to fill.
        /// </summary>
        public int Id;
        public int IdIfood;
        public int IssCodTributacao;
        public int IssCnae;
        public int NomeServico;
        public int ConfirmarPeso;
        public int CodigoServico;
        public int PermiteAlterarImposto;
        public int InformacaoNutricional__Ide;
        public int Comprimento;
        public int Largura;
        public int Altura;
        public int PreCadastro;
        public int AnexoSimplesNacional;
        public int UnidadeTributavel__Ide;
        public int UnidadeTributavelFator;
        public int VendaPorDimensao;
        public int ImpressaoIndividual;
        public int ExibirObsVenda;
        public int AlteradoPor__Ide;
        public int Foto__RelacionadoIde;
        public int SincronizarNuvemShop;
        public int IdNuvemShop;
        public int IdVariantNuvemShop;
        public int TipoVariacao1__Ide;
        public int TipoVariacao2__Ide;
        public int TipoVariacao3__Ide;
        public int Variavel;

        /// <summary>
        /// Records for related tables, each keeping its own ordinals. Types used for more than one
        /// role, such as the three UnidadesCoreDR instances, have one instance per role so that
        /// their ordinals do not overwrite each other.
        /// </summary>
        public CESTCoreDR CESTDR = new CESTCoreDR();
        /// <summary>
        /// Child records keep their ordinals as instance state. One ProdutoCoreDR and its children
        /// therefore serve one reader layout at a time, and using the same instance for two readers
        /// at once lets one buildIndexJoin overwrite the ordinals the other is reading with.
        /// </summary>
        public ClasseCoreDR ClasseDR = new ClasseCoreDR();
        /// <summary>
        /// Classificacao_MercadologicaDR and Combinado_ClassificacaoDR share a type but not an
        /// instance. That is what lets buildIndexJoin give them different aliases and different
        /// ordinals.
        /// </summary>
        public Classificacao_MercadologicaCoreDR Classificacao_MercadologicaDR = new Classificacao_MercadologicaCoreDR();
        public SubclasseCoreDR SubclasseDR = new SubclasseCoreDR();
        public GrupoCoreDR GrupoDR = new GrupoCoreDR();
        public MarcaCoreDR MarcaDR = new MarcaCoreDR();
        public FamiliaCoreDR FamiliaDR = new FamiliaCoreDR();
        public Classificacao_MercadologicaCoreDR Combinado_ClassificacaoDR = new Classificacao_MercadologicaCoreDR();
        public Produto_FornecedoresCoreDR Produto_FornecedorDR = new Produto_FornecedoresCoreDR();
        public UnidadesCoreDR Unidade_VendaDR = new UnidadesCoreDR();
        public UnidadesCoreDR Unidade_FatorDR = new UnidadesCoreDR();
        public UnidadesCoreDR UnidadeTributavelDR = new UnidadesCoreDR();
        public ProdutoGradeCoreDR ProdutoGradeDR = new ProdutoGradeCoreDR();
        public ProdutoPrecoCoreDR ProdutoPrecoDR = new ProdutoPrecoCoreDR();
        public ClasseImpostoCoreDR ClasseImpostoDR = new ClasseImpostoCoreDR();
        /// <summary>
        /// This field has the same name as its type. Inside this class the name resolves to the
        /// field when it is used as a value and to the type when it is used as a type.
        /// </summary>
        public ClasseImpostoOperacaoCoreDR ClasseImpostoOperacaoCoreDR = new ClasseImpostoOperacaoCoreDR();
        public Area_ImpressaoCoreDR Area_ImpressaoDR = new Area_ImpressaoCoreDR();
        public ProdutoPromocaoCoreDR Produto_PromocaoDR = new ProdutoPromocaoCoreDR();
        public NcmCoreDR NcmDR = new NcmCoreDR();
        /// <summary>
        /// AlteradoPorDR is the record that fillJoin uses to fill AlteradoPor. It is a single
        /// instance, so it holds ordinals for one joined row of that table per reader.
        /// </summary>
        public FuncionarioCoreDR AlteradoPorDR = new FuncionarioCoreDR();
        /// <summary>
        /// This field also has the same name as its type, so the C# rule for such names applies to
        /// it as it does to ClasseImpostoOperacaoCoreDR above.
        /// </summary>
        public ClasseImpostoOperacaoUfCoreDR ClasseImpostoOperacaoUfCoreDR = new ClasseImpostoOperacaoUfCoreDR();
        /// <summary>
        /// ProdutoImendesCoreDR also shares its type's name. Like the other child records created
        /// here, it starts with all ordinals at their default value.
        /// </summary>
        public ProdutoImendesCoreDR ProdutoImendesCoreDR = new ProdutoImendesCoreDR();
        /// <summary>
        /// InformacaoNutricionalDR is created with the object, so it is never null, but its
        /// ordinals stay at 0 until something calls its buildIndex.
        /// </summary>
        public InformacaoNutricionalCoreDR InformacaoNutricionalDR = new InformacaoNutricionalCoreDR();
        /// <summary>
        /// These two are not initialized here and stay null until something assigns them.
        /// </summary>
        public AdicionalCoreDR AdicionalDR;
        /// <summary>
        /// Estoque_AtualDR, like AdicionalDR, starts as null. Calling buildIndex or fill on it
        /// before an instance is assigned throws NullReferenceException.
        /// </summary>
        public Estoque_AtualCoreDR Estoque_AtualDR;
    }
}
