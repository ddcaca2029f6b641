/*
 * Validates and saves product records, along with the records that hang off a product. isValid
 * applies field rules in order and throws ExceptionFP with a user-facing message at the first rule
 * that fails. save cleans up the codes, assigns an Ide, validates, inserts or updates through
 * ProdutoDAL, then saves prices, extra codes, validity dates, commissions, suppliers, related
 * products, promotions and Imendes data. save rolls back through the shared DbHelper.get when
 * anything fails, and saveTransaction wraps save in a begin/commit on that helper. Several rules
 * read session state from Entity.Login.get: the branch's code priority, the IsSyncBridge flag and
 * the PDV scale margin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using Util.Exceptions;
using Util.Enumerators;
using Util.Constants;
using Util.Extensions;
using System.Linq.Expressions;
using System.Data.Common;
using System.Data.SqlTypes;
using Newtonsoft.Json;

namespace BLL
{
    public partial class ProdutoBLL
    {
        /// <summary>
        /// Returns nothing and throws at the first broken rule. The database lookups come after the
        /// pure field checks. exceptCodigo skips the priority-code check, validEan turns on the
        /// isValidEan check, and bloqueiaEan rejects an EAN that checkEanDuplicado finds on another
        /// product.
        /// </summary>
        public static void isValid(Entity.Produto o, bool exceptCodigo, bool validEan, bool bloqueiaEan)
        {
            // None of the four codes may start with a restrictChars entry. Only Codigo is checked
            // for restrictWords (at-sign, quotes, backtick), and those are rejected anywhere in
            // it.
            string[] restrictChars = { "-", "+", "*" };
            string[] restrictWords = { "@", "'", "‘", "’", "`", "\"" };
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (string.IsNullOrEmpty(o.Codigo)) throw new ExceptionFP("Código é obrigatório");
            // "000" is rejected here because every character is '0'; "0012" passes.
            if (!string.IsNullOrEmpty(o.Codigo) && o.Codigo.All(i => i == '0')) throw new ExceptionFP("Código não pode ser zerado");
            if (restrictChars.Any(prefixo => o.Codigo.StartsWith(prefixo))) throw new ExceptionFP("Código não pode começar com -, + ou *");
            if (restrictWords.Any(i => o.Codigo.Contains(i))) throw new ExceptionFP("Código principal inválido");
            if (restrictChars.Any(prefixo => o.Codigo_EAN.StartsWith(prefixo))) throw new ExceptionFP("Código EAN não pode começar com -, + ou *");
            if (!string.IsNullOrEmpty(o.Codigo_EAN) && o.Codigo_EAN.All(i => i == '0')) throw new ExceptionFP("Codigo EAN não pode ser zerado");
            if (restrictChars.Any(prefixo => o.Codigo_Fabricante1.StartsWith(prefixo))) throw new ExceptionFP("Código Fabricante 1 não pode começar com -, + ou *");
            if (!string.IsNullOrEmpty(o.Codigo_Fabricante1) && o.Codigo_Fabricante1.All(i => i == '0')) throw new ExceptionFP("Codigo Fabricante 1 não pode ser zerado");
            if (restrictChars.Any(prefixo => o.Codigo_Fabricante2.StartsWith(prefixo))) throw new ExceptionFP("Código Fabricante 2 não pode começar com -, + ou *");
            if (!string.IsNullOrEmpty(o.Codigo_Fabricante2) && o.Codigo_Fabricante2.All(i => i == '0')) throw new ExceptionFP("Codigo Fabricante 2 não pode ser zerado");
            // A code of exactly 30 characters is accepted. This matches the 30-character padding
            // used for the ordering columns in save.
            if (o.Codigo.Length > 30) throw new ExceptionFP("Código deve ser inferior a 30 caracteres");
            if (o.Codigo_EAN.Length > 30) throw new ExceptionFP("Código EAN deve ser inferior a 30 caracteres");
            if (o.Codigo_Fabricante1.Length > 30) throw new ExceptionFP("Código Fabricante 1 deve ser inferior a 30 caracteres");
            if (o.Codigo_Fabricante2.Length > 30) throw new ExceptionFP("Código Fabricante 2 deve ser inferior a 30 caracteres");
            if (string.IsNullOrEmpty(o.Nome)) throw new ExceptionFP("Nome é obrigatório");
            if (string.IsNullOrEmpty(o.Tipo)) throw new ExceptionFP("Tipo é obrigatório");
            if (o.ClasseImposto.Ide.isEmpty()) throw new ExceptionFP("Classe de imposto é obrigatório");
            if (o.Unidade.Ide == Guid.Empty) throw new ExceptionFP("Unidade de venda é obrigatório");
            if (string.IsNullOrEmpty(o.NCM)) throw new ExceptionFP("NCM é obrigatório");
            // Together with the next check, the accepted commission percentage is 0 to 99.99, both
            // ends included.
            if (o.Comissao_Perc > 99.99m) throw new ExceptionFP("A comissão(%) deve ser menor que 99,99%");
            if (o.Comissao_Perc < 0) throw new ExceptionFP("A comissão(%) deve ser maior ou igual a 0%");
            if (o.Comissao_Valor > int.MaxValue) throw new ExceptionFP("A comissão(R$) excede o valor máximo");
            if (o.Comissao_Valor < 0) throw new ExceptionFP("A comissão(R$) deve ser maior ou igual a 0");
            if (string.IsNullOrEmpty(o.Codigo.Replace("0", string.Empty))) throw new ExceptionFP("Não é permitido cadastrar um produto só com zeros");
            // A promotion type other than SEM_PROMOCAO needs at least one active promotion entry.
            // Sync bridge sessions are exempt from this rule.
            if (!o.Tipo_Promocao.Equals(EnumExtension.toInt(Entity.ProdutoPromocao.TIPO.SEM_PROMOCAO)) && !o.Promocao_OnlyActive.Any() && !Entity.Login.get.IsSyncBridge) throw new ExceptionFP("Produto em promoção, é obrigatório inserir uma configuração.");
            // Indicador_Escala "N" makes CNPJ_Fabricante mandatory.
            if (o.Indicador_Escala.Equals('N'.ToString()) && string.IsNullOrEmpty(o.CNPJ_Fabricante)) throw new ExceptionFP("Produto sem escala relevante o CNPJ do fabricante deve ser preenchido.");

            #region Empresa de combustivel

            // Produto_Especifico 1 needs an ANP code of at least 9 characters and an ANP
            // description of at least 2. The else-if after the region binds to this if, so the
            // conflict between balança export and sale by price is only checked when
            // Produto_Especifico is not 1.
            if (o.Produto_Especifico.Equals(1))
            {
                if (o.CProdANP.Length < 9) throw new ExceptionFP("Combustível é obrigatório Código ANP (min: 9 char)");
                if (o.Desc_ANP.Length < 2) throw new ExceptionFP("Combustível é obrigatório Descrição ANP (min: 2 char)");
            }
            #endregion

            else if (o.Exportar_Balanca && o.Venda_Por_Preco)
            {
                throw new ExceptionFP("Não é possível marcar Exportar para balança e Venda por preço ao mesmo tempo");
            }


            // Filial.PriorizarCodigo decides which extra code is mandatory and must be unique.
            // valCodigoPrioritarioExists returns a product, and a non-empty Codigo on it names the
            // product that already holds the code. Any other PriorizarCodigo value skips this
            // block.
            if (!exceptCodigo)
            {
                if (Entity.Login.get.Filial.PriorizarCodigo.Equals("Codigo_Fabricante1"))
                {
                    if (string.IsNullOrEmpty(o.Codigo_Fabricante1)) throw new ExceptionFP("Código do fabricante 1 é obrigatório");
                    var resultCodigoRepetido = valCodigoPrioritarioExists(o);
                    if (!string.IsNullOrEmpty(resultCodigoRepetido.Codigo)) throw new ExceptionFP("Código do fabricante 1 já informado no produto " + resultCodigoRepetido.Codigo);
                }
                else if (Entity.Login.get.Filial.PriorizarCodigo.Equals("Codigo_Fabricante2"))
                {
                    if (string.IsNullOrEmpty(o.Codigo_Fabricante2)) throw new ExceptionFP("Código do fabricante 2 é obrigatório");
                    var resultCodigoRepetido = valCodigoPrioritarioExists(o);
                    if (!string.IsNullOrEmpty(resultCodigoRepetido.Codigo)) throw new ExceptionFP("Código do fabricante 2 já informado no produto " + resultCodigoRepetido.Codigo);
                }
                else if (Entity.Login.get.Filial.PriorizarCodigo.Equals("Codigo_EAN"))
                {
                    if (string.IsNullOrEmpty(o.Codigo_EAN)) throw new ExceptionFP("Código EAN é obrigatório");
                    var resultCodigoRepetido = valCodigoPrioritarioExists(o);
                    if (!string.IsNullOrEmpty(resultCodigoRepetido.Codigo)) throw new ExceptionFP("Código EAN já informado no produto " + resultCodigoRepetido.Codigo);
                }
            }

            // The main code must be unique only while the product's status is not apagado.
            if (o.Status.isNotApagado() && valExistsCodigo(o)) throw new ExceptionFP("Código principal já cadastrado para outro produto.");

            if (validEan && o.Codigo_EAN.isNotEmpty() && !isValidEan(o.Codigo_EAN)) throw new ExceptionFP("EAN inválido.");
            // checkEanDuplicado receives the product's own Codigo with the EAN. A non-empty result
            // means another product already carries this EAN.
            if (o.Codigo_EAN.isNotEmpty() & bloqueiaEan && checkEanDuplicado(o.Codigo, o.Codigo_EAN).isNotEmpty()) throw new ExceptionFP("Já existe um produto cadastrado com esse EAN.");

            // Products exported to the scale may not have any of the four codes starting with '0'.
            if(o.Exportar_Balanca)
                if ((o.Codigo.StartsWith("0") || o.Codigo_Fabricante1.StartsWith("0") || o.Codigo_Fabricante2.StartsWith("0")) || o.Codigo_EAN.StartsWith("0"))
                    throw new ExceptionFP("Produto que exporta para balança não pode ter códigos começando com zero");
            
            #region MyRegion
            // Fator and Fator_Unidade must be set together. Fator 2 with an empty unit fails here;
            // Fator 0 with a unit chosen fails on the next check.
            if (o.Fator > 0 && o.Fator_Unidade.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Unidade de fator de conversão é obrigatória");
            if (o.Fator.Equals(0) && !o.Fator_Unidade.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("O fator de conversão é obrigatório");

            // Throws only when all three hold: the product is not fractional, has a conversion
            // factor and has more than one decimal place.
            if (!o.Fracionado && o.Fator > 0 && o.Qtde_Decimal > 1)
                throw new ExceptionFP("Fator conversão só para produtos de qtde fracionada e acima de 1 decimal");

            if (o.Venda_Por_Preco && o.Fator > 0)
                throw new ExceptionFP("Não é permitido fator de conversão para produtos vendidos por preço");

            // Combined products need a maximum of at least 1 and a combination classification.
            if (o.Combinado && o.Combinado_Qtde_Maxima < 1)
                throw new ExceptionFP("Necessário preencher a quantidade máxima de combinações dos produtos combinados");

            if (o.Combinado && o.Combinado_Classificacao.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Necessário selecionar classificação utilizada nas combinações");

            // Service products must satisfy every rule in validProdutosTipoServico.
            if (o.isServico())
                validProdutosTipoServico(o);

            // A manufactured product may be neither disaggregated nor an add-on.
            if (o.Fabricado && o.Desagregado)
                throw new ExceptionFP("Não é permitido a um produto ser fabricado e desagregado.");

            if (o.Fabricado && o.Adicional)
                throw new ExceptionFP("Não é permitido a um produto ser fabricado e adicional.");

            // Products set to sync with iFood must have a Classificacao_Mercadologica.
            if (o.SincronizarIfood.isNotZero() && o.Classificacao_Mercadologica.Ide.isEmpty())
                throw new ExceptionFP("Necessário preencher a Classificação Mercadológica para produtos marcados para sincronizar com iFood.");

            // Weight confirmation requires both Fracionado and Exportar_Balanca.
            if (o.ConfirmarPeso && (!o.Fracionado || !o.Exportar_Balanca))
                throw new ExceptionFP("Confirmação de peso só é possível para produtos fracionados e exportáveis para balança.");

            // UnidadeTributavel and its factor must be both set or both unset, checked in each
            // direction.
            if (o.UnidadeTributavelFator.isGreaterThanZero() && o.UnidadeTributavel.Ide.isEmpty())
                throw new ExceptionFP("Unidade tributável é obrigatória");

            if (o.UnidadeTributavel.Ide.isNotEmpty() && o.UnidadeTributavelFator.isZero())
                throw new ExceptionFP("Fator da unidade tributável é obrigatório");

            // Sale by dimension cannot have a conversion factor, must be fractional and cannot be
            // sale by price.
            if (o.Fator.isGreaterThanZero() && o.isVendaPorDimensao())
                throw new ExceptionFP("Um produto não pode ter fator de conversão e venda por dimensão ao mesmo tempo");

            if (!o.Fracionado && o.isVendaPorDimensao())
                throw new ExceptionFP("Produtos com venda por dimensão precisam ser fracionados.");

            if (o.Venda_Por_Preco && o.isVendaPorDimensao())
                throw new ExceptionFP("Não é permitida venda por dimensão para produtos vendidos por preço.");

            #endregion

        }
        /// <summary>
        /// When the label returns a price, the weight is derived as price ÷ table price, rounded to
        /// Qtde_Decimal. For example, a label of 10.00 at 20.00/kg with 3 decimals gives 0.500. A
        /// confirmed 0.480 is a difference of 0.020, which passes with a margin of 0.05 and fails
        /// with 0.01.
        /// </summary>
        public static void validConfirmacaoPeso(Entity.Produto produto, Entity.TabelaPreco tabelaPreco, Entity.Configs.Saida_Config.ETIQUETA_RETORNO tipoRetornoEtiqueta, decimal valorEtiqueta, decimal confirmada)
        {
            var valEtiqueta = tipoRetornoEtiqueta.Equals(Entity.Configs.Saida_Config.ETIQUETA_RETORNO.PESO) ? valorEtiqueta : (valorEtiqueta / produto.getPrecoTabela(tabelaPreco)).getRound(produto.Qtde_Decimal);
            
            if (Math.Abs(valEtiqueta - confirmada) > Entity.Login.get.PDV.MargemErroBalanca) throw new ExceptionFP("Peso incompatível com a etiqueta.");
        }
        /// <summary>
        /// Lists the other products that share this product's Relacionado_Ide. The product itself
        /// is left out by Codigo, and rows with status Apagado are left out. Any exception is
        /// rethrown unchanged.
        /// </summary>
        internal static List<Entity.Produto> listRelacionadosForEtiquetas(Entity.Produto produto)
        {
            try
            {
                var db = new DAL.ProdutoDAL();
                db.select = db.tbl.allFields() ?? "";
                db.where = SqlFilter.equal(() => db.tbl.Relacionado_Ide) + " AND \r\n                              " +
                           SqlFilter.notEqual(() => db.tbl.Codigo) + " AND \r\n                              " +
                           SqlFilter.notEqual(() => db.tbl.Status) + " ";
                // Each parameter is named through SqlFilter.get on the same column used in the
                // where clause, so the names line up with the placeholders. The Status parameter
                // carries the Apagado value, which notEqual excludes.
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Relacionado_Ide), SqlDbType.UniqueIdentifier, produto.Relacionado_Ide)
                                                  , SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, produto.Codigo)
                                                  , SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };

                return db.list();
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Service products may not have stock control, fractional quantity, scale export, a
        /// department, couvert, add-on or combined flags and counts, a combination classification,
        /// or weights. The first violation throws.
        /// </summary>
        private static void validProdutosTipoServico(Entity.Produto o)
        {
            if (o.Controlar_Estoque) throw new ExceptionFP("Não é possível controlar estoque de produtos do tipo serviço");
            if (o.Fracionado) throw new ExceptionFP("Produtos do tipo serviço não podem ser fracionados");
            if (o.Exportar_Balanca) throw new ExceptionFP("Produtos do tipo serviço não podem ser exportados para balança");
            if (!o.Departamento.Equals(0)) throw new ExceptionFP("Produtos do tipo serviço não podem ter departamento definido");
            if (o.Produto_Couvert) throw new ExceptionFP("Produtos do tipo serviço não podem ter utilizados como couvert");
            if (o.Adicional) throw new ExceptionFP("Produtos do tipo serviço não podem ter utilizados como adicional");
            if (o.Combinado) throw new ExceptionFP("Produtos do tipo serviço não podem ter utilizados como combinado");
            if (!o.Adicional_Max.Equals(0)) throw new ExceptionFP("Produtos do tipo serviço não podem ter adicionais");
            if (!o.Combinado_Qtde_Maxima.Equals(0)) throw new ExceptionFP("Produtos do tipo serviço não podem ter combinações");
            if (!o.Combinado_Classificacao.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Produtos do tipo serviço não podem ter classificação de combinação");
            if (!o.Peso_Liquido.Equals(0)) throw new ExceptionFP("Não é possível definir peso líquido de produtos do tipo serviço");
            if (!o.Peso_Bruto.Equals(0)) throw new ExceptionFP("Não é possível definir peso bruto de produtos do tipo serviço");
        }
        /// <summary>
        /// Throws a plain Exception, not ExceptionFP, for a product that is not a variant or that
        /// has none of the three variation type Ides.
        /// </summary>
        public static void validContemTipoVariacao(Entity.Produto produto)
        {

            if (!produto.isVariante()) throw new Exception("Produto não é do tipo variante.");
            if (produto.TipoVariacao1__Ide.isEmpty() && produto.TipoVariacao2__Ide.isEmpty() && produto.TipoVariacao3__Ide.isEmpty()) throw new Exception("Selecione pelo menos um tipo de variação.");
        }
        /// <summary>
        /// Writes the product with only Ultima_Alteracao stamped. It skips validation, code cleanup
        /// and related records. save uses it for each related product.
        /// </summary>
        public static void saveLight(Entity.Produto obj)
        {
            obj.Ultima_Alteracao = DateTime.Now;
            DAL.ProdutoDAL db = new DAL.ProdutoDAL();
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }
        /// <summary>
        /// Order matters. Codes are cleaned before isValid, so the length and uniqueness checks see
        /// uppercase trimmed values. Ide is generated before the related records copy it as their
        /// foreign key. save opens no transaction of its own but calls Rollback on failure, so
        /// callers such as saveTransaction supply the transaction.
        /// </summary>
        public static Entity.Produto save(Entity.Produto obj, bool exceptCodigo = false, bool validEan = false, bool bloqueiaEan = false, bool saveFull = false)
        {
            try
            {
                // For example, " ab12 " becomes "AB12".
                obj.Codigo = obj.Codigo.ToUpper().Trim();
                obj.Codigo_Fabricante1 = obj.Codigo_Fabricante1.ToUpper().Trim();
                obj.Codigo_Fabricante2 = obj.Codigo_Fabricante2.ToUpper().Trim();
                obj.Codigo_EAN = obj.Codigo_EAN.ToUpper().Trim();

                obj.Ide = obj.Ide.genGuidIfEmpty();
                // Foto__RelacionadoIde gets a Guid only when photos exist, before FotoBLL.save
                // runs later.
                if (obj.Fotos.Any()) obj.Foto__RelacionadoIde = obj.Foto__RelacionadoIde.genGuidIfEmpty();

                isValid(obj, exceptCodigo, validEan, bloqueiaEan);

                // Runs only after validation passes and before the product row is written.
                upRelacionadosByNewIde(obj);


                // Sync bridge sessions keep the incoming Ultima_Alteracao and AlteradoPor instead
                // of stamping the local time and user.
                if (!Entity.Login.get.IsSyncBridge)
                {
                    obj.Ultima_Alteracao = DateTime.Now;
                    obj.AlteradoPor = Entity.Login.get.User;
                }

                // Ordering columns drop leading zeros and left-pad with '+' to 30 characters.
                // "0042" becomes 28 '+' characters followed by "42". '+' sorts before the digits
                // in ordinal order, so shorter numbers sort first, as they would numerically. An
                // empty EAN becomes 30 '+' characters.
                obj.Codigo_Ordenacao = obj.Codigo.TrimStart('0').PadLeft(30, '+');
                obj.Codigo_Fabricante1_Ordenacao = obj.Codigo_Fabricante1.TrimStart('0').PadLeft(30, '+');
                obj.Codigo_Fabricante2_Ordenacao = obj.Codigo_Fabricante2.TrimStart('0').PadLeft(30, '+');
                obj.Codigo_EAN_Ordenacao = obj.Codigo_EAN.TrimStart('0').PadLeft(30, '+');

                var db = new DAL.ProdutoDAL();

                // Only new products get stock rows from Estoque_AtualBLL.genEstoque; updates leave
                // stock untouched.
                if (valNotExists(obj))
                {
                    db.insert(obj);
                    Estoque_AtualBLL.genEstoque(obj);
                }
                else db.update(obj);

                // Runs after the product row exists, for inserts and updates alike.
                FotoBLL.save(obj);

                #region Related 

                // Prices, additional codes and validity dates are not saved in sync bridge
                // sessions. Custo médio prices are always skipped.
                if (!Entity.Login.get.IsSyncBridge)
                {
                    foreach (var preco in obj.Precos.Where(i => !i.isCustoMedio()))
                    {
                        preco.Produto__Codigo = obj.Codigo;
                        preco.Produto__Ide = obj.Ide;
                        ProdutoPrecoBLL.save(preco, obj);
                    }



                    foreach (var codigoAuxiliar in obj.CodigoAdicional)
                    {
                        codigoAuxiliar.Produto__Ide = obj.Ide;
                        ProdutoCodigoAdicionalBLL.save(codigoAuxiliar);
                    }

                    foreach (var validade in obj.ProdutoValidade)
                    {
                        validade.Produto__Codigo = obj.Codigo;
                        validade.Produto__Ide = obj.Ide;
                        ProdutoValidadeBLL.save(validade);
                    }
                }

                // Active commissions are saved and inactive ones deleted, so clearing Ativo
                // removes the stored row.
                foreach (var comissao in obj.Comissoes)
                {
                    comissao.Produto__Ide = obj.Ide;
                    if (comissao.Ativo) Produto_ComissaoBLL.save(comissao);
                    else Produto_ComissaoBLL.del(comissao);
                }

                foreach (var ide in obj.Fornecedores)
                {
                    ide.Produto__Ide = obj.Ide;
                    Produto_FornecedoresBLL.save(ide);
                }

                // Related products go through saveLight, so isValid is not applied to them.
                foreach (var item in obj.Relacionados)
                {
                    saveLight(item);
                }
                #endregion

                #region Promocao
                // Promotions are saved in every session, sync bridge included. Each one is stamped
                // with the product's current Codigo and Ide.
                foreach (var item in obj.Promocao)
                {
                    item.Produto__Codigo = obj.Codigo;
                    item.Produto__Ide = obj.Ide;

                    ProdutoPromocaoBLL.save(item, obj);
                }

                #endregion

                #region Produto Imendes
                // Imendes data is saved when it already has an Ide or reports itself ready to
                // save.
                if (obj.ProdutoImendes.Ide.isNotEmpty() || obj.ProdutoImendes.habilitadoParaSalvar())
                {
                    obj.ProdutoImendes.Produto__Ide = obj.Ide;
                    ProdutoImendesBLL.save(obj.ProdutoImendes);
                }

                #endregion

                return obj;
            }
            catch (Exception)
            {
                // When called from saveTransaction, its catch also calls Rollback after this
                // rethrow.
                DbHelper.get.Rollback();
                throw;
            }
        }
        /// <summary>
        /// Returns the same instance, already updated by save. saveFull is passed through to save
        /// unchanged.
        /// </summary>
        public static Entity.Produto saveTransaction(Entity.Produto obj, bool exceptCodigo = false, bool validEan = false, bool bloqueiaEan = false, bool saveFull = false)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj, exceptCodigo, validEan, bloqueiaEan, saveFull);
                DbHelper.get.Commit();

                return obj;
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        public static void validTipoVariacao(Entity.Produto obj)
        {
            List<Entity.TipoVariacao> items = new List<Entity.TipoVariacao>() {
                obj.TipoVariacao1,
                obj.TipoVariacao2,
                obj.TipoVariacao3
            };

            // For slot 1's Ide, then slot 2's, counts how many of the three slots hold it, and a
            // count above 1 is a duplicate. Example: slots 1 and 3 share an Ide, so the count is 2
            // and it throws. Empty slot 1 or 2 Ides are skipped.
            if (items.Where(i => obj.TipoVariacao1__Ide.isNotEmpty() && i.Ide.Equals(obj.TipoVariacao1__Ide)).Count() > 1 ||
                items.Where(i => obj.TipoVariacao2__Ide.isNotEmpty() && i.Ide.Equals(obj.TipoVariacao2__Ide)).Count() > 1)
            {
                throw new ExceptionFP("O tipo de variação está duplicado. Selecione outro.");
            }
        }
        /// <summary>
        /// Nutritional information is saved before saveTransaction calls BeginTransaction, so it is
        /// outside that transaction. exceptCodigo is false, so the priority-code check always runs.
        /// The config flags set the EAN validation and blocking.
        /// </summary>
        public static void saveForProdutoUITransaction(Entity.Produto obj, Entity.Configs.ProdutoConfig config)
        {
            saveInformacaoNutricional(obj);
            saveTransaction(obj, false, config.ValidarEan, config.BloquearEan, true);
        }
        /// <summary>
        /// Only the unit is updated, through oldProdutoDAL.upUnidade, with no validation.
        /// </summary>
        internal static void saveUnidadeWithoutEF(Entity.Produto obj)
        {
            oldProdutoDAL.upUnidade(obj);
        }
        /// <summary>
        /// Every product holding ideAntigo as ClasseImposto__Ide is switched to ideNovo. The "old"
        /// suffix gives the second parameter on the same column its own name.
        /// </summary>
        internal static void updateClasseImpostoIde(Guid ideAntigo, Guid ideNovo)
        {
            var db = new DAL.ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide, "old") + ")";
            db.param = new List<SqlParameter> { 
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, ideNovo)
                , SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)};
            db.updateField();
        }
        /// <summary>
        /// Same pattern on the Ide column itself: the row with ideAntigo receives ideNovo.
        /// </summary>
        private static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            var db = new DAL.ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide, "old") + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideNovo)
                , SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)};
            db.updateField();
        }
    }
}
