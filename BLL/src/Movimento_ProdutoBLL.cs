/*
 * Validates, saves and updates movement item rows, and computes their totals. The save paths first
 * give the item an Ide and, for grade products, copy the selected grade's data. They then run
 * isValid and insert or update, depending on whether a stored row with that Ide exists. Most
 * targeted writes build a Movimento_ProdutoDAL with field, where and param set and call
 * updateField, so only the named columns change on the matching rows. Read helpers load items per
 * movement, related lines and summed quantities. The login state (IsSyncBridge, ModoBridge, the
 * user) changes which checks run and how the bridge flags are kept.
 */
using BLL.ImpostoBLL;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.Repositorys;
using Entity;
using Util.Enumerators;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Util;
using Util.Extensions;
using Util.Exceptions;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace BLL
{
    public partial class Movimento_ProdutoBLL
    {
        public static void isValid(Entity.Movimento_Produto o, bool skipValidPreco = false, bool validIdeRelacionado = true, bool validQuant = true, bool validFator = false)
        {
            if (string.IsNullOrEmpty(o.Produto.Codigo))
                throw new Util.Exceptions.ExceptionFP("Produto é obrigatório.");
            else if(o.Ide.Equals(System.Guid.Empty))
                throw new Util.Exceptions.ExceptionFP("Não foi gerado o identificador para o item " + o.Linha.ToString());
            else if(o.Movimento__Ide.Equals(System.Guid.Empty))
                throw new Util.Exceptions.ExceptionFP("Não possui identificador para o movimento");
            // Grade products need a grade Ide, a grade code different from the product code, a
            // size or a colour, and a product type. save fills these from SelectedGrade before
            // calling, so they normally pass there. Non-grade items instead need a seller code
            // other than 0.
            if (o.Produto.isGrade())
            {
                // An empty grade Ide is refused, and so is a grade code equal to the product's own
                // code.
                if(o.ProdutoGrade__Ide.isEmpty() ||  o.Produto.Codigo.Equals(o.Produto__Codigo_Grade)) 
                    throw new Util.Exceptions.ExceptionFP("Código de grade do produto não informado, ou igual ao código de localização");
                // Only both codes at 0 is refused: size 3 with colour 0 passes.
                if (o.Produto__Tamanho == 0 && o.Produto__Cor == 0)
                    throw new Util.Exceptions.ExceptionFP("Produto com grade precisa de ao menos um código de tamanho ou cor");

                // Produto__Tipo is copied from the product by the save methods just before
                // validation, so this catches callers that skip that step.
                if (string.IsNullOrEmpty(o.Produto__Tipo))
                    throw new Util.Exceptions.ExceptionFP("Tipo do produto não definido para produto com grade");
            }
            else
                if (o.Vendedor.Codigo == 0)
                throw new Util.Exceptions.ExceptionFP("Vendedor é obrigatório no item");

            // The line, quantity, total and price rules apply only to types E and S; other types
            // go straight to the related-Ide check.
            if (o.Tipo == TipoMovProduto.E.ToString() || o.Tipo == TipoMovProduto.S.ToString())
            {
                if (o.Linha == 0)
                    throw new Util.Exceptions.ExceptionFP("Linha é obrigatório.");
                else if (o.Qtde <= 0 & validQuant)
                    throw new Util.Exceptions.ExceptionFP("Quantidade deve ser maior que zero.");

                // The percentage computed between Qtde times Valor_Unit and Valor_Total must stay
                // within -20 to 20, both ends included. A result of exactly 20 passes and 20.01
                // throws, so a stored total far from the quantity times the unit price is refused.
                decimal perc = (o.Qtde * o.Valor_Unit).calcPercBetweenValues(o.Valor_Total);

                if (perc > 20 || perc < -20)
                    throw new Util.Exceptions.ExceptionFP("Valor total não confere com o Qtde x V.Unit");

                // With skipValidPreco none of the three price rules run. Without it, the unit
                // price must be above zero. The total must be above zero only when validQuant is
                // true, and the final value must always be above zero.
                if (!skipValidPreco)
                {
                    if (o.Valor_Unit <= 0)
                        throw new Util.Exceptions.ExceptionFP("Valor unitário deve ser maior que zero.");
                    else if (o.Valor_Total <= 0 & validQuant)//Warning: Obrigatório para cálculos de duplicatas (validar situações de órgão público)
                        throw new Util.Exceptions.ExceptionFP("Valor total deve ser maior que zero.");
                    else if (o.Valor_Final.isLessThanEqualToZero())
                        throw new Util.Exceptions.ExceptionFP("Preço final do produto deve ser superior a zero");
                }

                // The blocked-product check is skipped when running as the sync bridge, so rows
                // arriving through sync are not refused on the product's blocked flag.
                if (!Login.get.IsSyncBridge)
                {
                    if (o.Produto.Bloqueado)
                        throw new ExceptionFP($"Produto {o.Produto.getCodigo_PadraoFilial} encontra-se bloqueado para movimento.");
                }
            }

            if (validIdeRelacionado && (o.Tipo == TipoMovProduto.I.ToString() || o.Tipo == TipoMovProduto.A.ToString()))
            {
                if (o.Relacionado__Ide.Equals(System.Guid.Empty))
                    throw new Util.Exceptions.ExceptionFP("É necessário informar o Ide do movimento produto relacionado.");
            }

            // An Adicional_Max of 0 or below means no limit. Otherwise the quantities of the
            // add-ons in AdicionaisTipoComNaoCancelados are summed and compared: with max 3,
            // add-ons of 2 and 2 sum to 4 and throw, while 2 and 1 pass.
            int maxAdicional = o.Produto.Adicional_Max;
            if (maxAdicional > 0)
            {
                decimal totalQtdeAdicional = o.AdicionaisTipoComNaoCancelados.Sum(i => i.Qtde);
                if (totalQtdeAdicional > maxAdicional)
                {
                    throw new ExceptionFP($"O item {o.Linha} ultrapassou o limite de adicionais permitidos");
                }
            }
            if (validFator)
            {
                validFatorConversao(o);
            }
        }

        /// <summary>
        /// When the product's Fator is above zero, the quantity must be a whole multiple of it.
        /// With Fator 6, Qtde 12 leaves remainder 0 and passes, and Qtde 10 leaves 4 and throws. A
        /// Fator of zero or below skips the check, so the modulo never runs with a zero divisor.
        /// </summary>
        public static void validFatorConversao(Entity.Movimento_Produto obj)
        {
            if (obj.Produto.Fator.isGreaterThanZero() && (obj.Qtde % obj.Produto.Fator).isNotZero())
                throw new ExceptionFP("A quantidade informada não condiz com o fator de conversão do produto");
        }
        /// <summary>
        /// True when no stored row has obj.Ide, whatever its status; saveLight uses this to choose
        /// between insert and update.
        /// </summary>
        public static bool valNotExists(Entity.Movimento_Produto obj)
        {
            DAL.Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        /// <summary>
        /// True when any row references the given cancellation reason. The filter has no status
        /// condition, so rows of any Status count.
        /// </summary>
        public static bool verifAnyByMotivoCancelamento(Guid motivoIde)
        {
            DAL.Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
            db.where = $"{SqlFilter.equal(() => db.tbl.MotivoCancelamento__Ide)}" ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MotivoCancelamento__Ide), SqlDbType.UniqueIdentifier, motivoIde)
            };
            return db.exists();
        }

        /// <summary>
        /// A negative value throws a plain Exception for any field. Zero is refused only when
        /// fieldName is one of the four listed, and that rule throws ExceptionFP. Only fieldName
        /// and valor decide the outcome.
        /// </summary>
        public static void validCellToEditImposto(Entity.Movimento_Produto obj, string columnName, string fieldName, decimal valor)
        {
            if(valor.isLessThanZero())
                throw new Exception("Este valor não pode ser negativo");
            List<string> listValid = new List<string>()
            {
                "Valor_Unit",
                "Qtde",   "Valor_Total",
                 "Valor_Final"
            };
            if (listValid.Contains(fieldName) && valor.isLessThanEqualToZero())
                throw new ExceptionFP("Valor deve ser maior que 0 (zero)");
        }

        /// <summary>
        /// Gives the item an Ide when it has none and copies grade data, then validates. It reads
        /// the stored row with the same Ide: an empty Ide on the result means none exists and the
        /// item is inserted, otherwise it is updated. The result of getOnlyMovimentoProduto is read
        /// without a null check, so that call must return an object, with an empty Ide when nothing
        /// is stored.
        /// </summary>
        public static void save(Entity.Movimento_Produto obj, bool skipValidPreco = false, bool validIdeRelacionado = true, bool validarLiberacao = false, bool fromServerBridge = false, bool validQuant = true, bool validFator = false)
        {
            obj.setSaveProperties();
            if (obj.Ide.isEmpty())
                obj.Ide = System.Guid.NewGuid();

            // Under the sync bridge the grade fields are kept as received rather than overwritten
            // from SelectedGrade.
            if (!Login.get.IsSyncBridge && obj.Produto.isGrade())
            {
                obj.Produto__Tipo = obj.Produto.Tipo;//Obrigatório seta o produto tipo para validar no isValid
                // For grade products outside the bridge, SelectedGrade and its Tamanho and Cor
                // must be set, because their values are read here before validation.
                obj.ProdutoGrade__Ide = obj.Produto.SelectedGrade.Ide;
                obj.Produto__Codigo_Grade = obj.Produto.SelectedGrade.Codigo;
                obj.Produto__Tamanho = obj.Produto.SelectedGrade.Tamanho.Codigo;
                obj.Produto__Cor = obj.Produto.SelectedGrade.Cor.Codigo;
            }
            // Validation runs after the Ide and grade fields are filled, so the grade and Ide
            // checks see those values.
            isValid(obj, skipValidPreco, validIdeRelacionado, validQuant, validFator);

            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            Entity.Movimento_Produto old = getOnlyMovimentoProduto(obj);
            if (old.Ide.isEmpty())
                db.insert(obj);
            else
            {
                // In bridge mode, when the incoming item is effectivated (or reversed) but its
                // bridge flag is false, the stored bridge flag is copied in. A save therefore does
                // not clear a bridge mark already in the database.
                if (Login.get.ModoBridge)
                {
                    if (obj.Efetivado_Estoque && !obj.Efetivado_Estoque_Bridge)
                        obj.Efetivado_Estoque_Bridge = old.Efetivado_Estoque_Bridge;

                    if (obj.Desefetivado_Estoque && !obj.Desefetivado_Estoque_Bridge)
                        obj.Desefetivado_Estoque_Bridge = old.Desefetivado_Estoque_Bridge;
                }

                // With validarLiberacao, the update happens only when checkLiberacaoMovimento
                // returns true for the new and stored Liberar_Movimento values. Otherwise the
                // method returns without writing and without raising an error. Inserts are never
                // subject to this check.
                if (validarLiberacao)
                {
                    if (MovimentoBLL.checkLiberacaoMovimento(obj.Liberar_Movimento, old.Liberar_Movimento, fromServerBridge))
                        db.update(obj);
                }
                else
                    db.update(obj);
            }
        }
        
        /// <summary>
        /// Follows the same steps as save, but reads, adds and updates through the unit of work's
        /// context, then commits at the end.
        /// </summary>
        public static void old_save(Entity.Movimento_Produto o, DAL.Repositorys.UnitOfWork unitOfWork, bool skipValidPreco = false, bool validIdeRelacionado = true, bool validarLiberacao = false, bool fromServerBridge = false, bool validQuant = true, bool validFator = false)
        {
            o.setSaveProperties();
            if (o.Ide.Equals(System.Guid.Empty))
                o.Ide = System.Guid.NewGuid();

            if (!Login.get.IsSyncBridge && o.Produto.isGrade())
            {
                o.Produto__Tipo = o.Produto.Tipo;//Obrigatório seta o produto tipo para validar no isValid
                o.ProdutoGrade__Ide = o.Produto.SelectedGrade.Ide;
                o.Produto__Codigo_Grade = o.Produto.SelectedGrade.Codigo;
                o.Produto__Tamanho = o.Produto.SelectedGrade.Tamanho.Codigo;
                o.Produto__Cor = o.Produto.SelectedGrade.Cor.Codigo;
            }
            isValid(o, skipValidPreco, validIdeRelacionado, validQuant, validFator);


            // When no row is found, a new entity with an empty Ide stands in for it, which sends
            // the item to Add.
            Entity.Movimento_Produto old = db.First(i => i.Ide.Equals(o.Ide), unitOfWork.Context) ?? new Entity.Movimento_Produto();
            if (old.Ide.Equals(System.Guid.Empty))
                db.Add(o, unitOfWork.Context);
            else
            {
                if (Login.get.ModoBridge)
                {
                    if (o.Efetivado_Estoque && !o.Efetivado_Estoque_Bridge)
                        o.Efetivado_Estoque_Bridge = old.Efetivado_Estoque_Bridge;

                    if (o.Desefetivado_Estoque && !o.Desefetivado_Estoque_Bridge)
                        o.Desefetivado_Estoque_Bridge = old.Desefetivado_Estoque_Bridge;
                }

                if (validarLiberacao)
                {
                    if (MovimentoBLL.checkLiberacaoMovimento(o.Liberar_Movimento, old.Liberar_Movimento, fromServerBridge))
                        db.Update(o, unitOfWork.Context);
                }
                else
                    db.Update(o, unitOfWork.Context);
            }
            // Commit runs in every path, including when the liberação check blocked the update.
            db.Commit();
        }

        /// <summary>
        /// Writes only Impressao_Data and Impressao_Por on the row with this Ide. There is no
        /// validation, and every other column stays as stored.
        /// </summary>
        public static void saveImpressaoFields(Entity.Movimento_Produto movimentoProduto)
        {
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.Impressao_Data)},
                          {SqlFilter.equalOnlyField(() => db.tbl.Impressao_Por)}";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Impressao_Data), SqlDbType.DateTime, movimentoProduto.Impressao_Data),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Impressao_Por), SqlDbType.Int, movimentoProduto.Impressao_Por),

                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Ide), SqlDbType.UniqueIdentifier, movimentoProduto.Ide),

            };
            db.updateField();
        }

        /// <summary>
        /// Takes the same preparation steps as save, but the existence check comes from
        /// valNotExists. There is no bridge-flag merge and no liberação check, and
        /// validIdeRelacionado stays at its default true.
        /// </summary>
        public static void saveLight(Entity.Movimento_Produto o, bool skipValidPreco = false, bool validQuant = true, bool validFator = false)
        {
            o.setSaveProperties();
            if (o.Ide.Equals(System.Guid.Empty))
                o.Ide = System.Guid.NewGuid();

            if (!Login.get.IsSyncBridge && o.Produto.isGrade())
            {
                o.Produto__Tipo = o.Produto.Tipo;//Obrigatório seta o produto tipo para validar no isValid
                o.ProdutoGrade__Ide = o.Produto.SelectedGrade.Ide;
                o.Produto__Codigo_Grade = o.Produto.SelectedGrade.Codigo;
                o.Produto__Tamanho = o.Produto.SelectedGrade.Tamanho.Codigo;
                o.Produto__Cor = o.Produto.SelectedGrade.Cor.Codigo;
            }

            isValid(o, skipValidPreco, validQuant:validQuant, validFator:validFator);
            
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();

            if (valNotExists(o))
                db.insert(o);
            else
                db.update(o);
        }
        
        /// <summary>
        /// Works in this order: total, cost, commission, taxes, final value, commission added to
        /// the final value, approximate taxes. Each step reads values set by the ones before it, so
        /// Valor_Final must come after the tax calculation, and the approximate taxes after both.
        /// </summary>
        public void calcularTotais(Entity.Movimento movimento, Entity.Movimento_Produto movimentoProduto, bool calculaComissao = true, bool manterValorCusto = false, bool skipCalcImposto = false)
        {
            // Only products accepted by isValidForAlterarValorTotal get a recomputed total,
            // rounded with getRound: 3 × 2.50 gives 7.50. Other products keep their Valor_Total.
            if (movimentoProduto.Produto.isValidForAlterarValorTotal())
                movimentoProduto.Valor_Total = (movimentoProduto.Valor_Unit * movimentoProduto.Qtde).getRound();

            // manterValorCusto keeps the existing Total_Custo. Otherwise the cost is Custo1 times
            // Qtde without rounding, so Custo1 4.10 with Qtde 3 gives 12.30.
            if (!manterValorCusto)
                movimentoProduto.Total_Custo = movimentoProduto.Produto.Custo1 * movimentoProduto.Qtde;

            // Commission is calculated only when all three hold: the calculaComissao argument, the
            // operation's Comissao flag and the item's Calcula_Comissao. The percentage comes from
            // the item by product type.
            if (calculaComissao && movimento.Operacao.Comissao && movimentoProduto.Calcula_Comissao)
                movimentoProduto.calcComissao(movimentoProduto.getPercComissaoByProdutoTipo);//Aplica a comissão se houver 

            // With skipCalcImposto the tax fields keep their earlier values, and the final value
            // below is built from them.
            if (!skipCalcImposto)
                new CalculadoraImpostoStrategyBLL().calcularImposto(movimento, movimentoProduto);

            // The final value is the total with taxes, rounded, and it replaces whatever
            // Valor_Final held before.
            movimentoProduto.Valor_Final = (movimentoProduto.getTotal_Com_Impostos).getRound();

            // With SomaComissao the rounded commission is added on top: a final value of 100.00
            // with a commission of 5.00 becomes 105.00.
            if (movimentoProduto.SomaComissao)
                movimentoProduto.Valor_Final += movimentoProduto.Comissao.getRound();//Soma com Comissão no preço final

            // Runs last so the approximate taxes use the TotalBaseImposto left by the tax
            // calculation.
            atualizaValorAproximadoTributo(movimentoProduto);
        }


        /// <summary>
        /// Reads the tax load for the product's NCM and applies its national, state and municipal
        /// rates to TotalBaseImposto. Each call asks calcValorDesconto for 2 decimals with
        /// MidpointRounding.ToEven, under which a midpoint goes to the even digit, so 0.125 becomes
        /// 0.12 and 0.135 becomes 0.14.
        /// </summary>
        public static void atualizaValorAproximadoTributo(Entity.Movimento_Produto mProduto)
        {
            Entity.Carga_Tributaria carga = Carga_TributariaBLL.get(mProduto.Produto.NCM);

            mProduto.Valor_Aprox_Trib = mProduto.TotalBaseImposto.calcValorDesconto(carga.Aliq_Nacional, 2, MidpointRounding.ToEven);
            mProduto.ValorAproximadoTributosEstadual = mProduto.TotalBaseImposto.calcValorDesconto(carga.AliqEstadual, 2, MidpointRounding.ToEven);
            mProduto.ValorAproximadoTributosMunicipal = mProduto.TotalBaseImposto.calcValorDesconto(carga.AliqMunicipal, 2, MidpointRounding.ToEven);
        }

        /// <summary>
        /// Repoints every row that has the old product Ide to the new one, whatever the row's
        /// status. The "old" suffix gives the where parameter a name distinct from the set
        /// parameter on the same column, so both values can be bound in one statement.
        /// </summary>
        public static void updateProdutoIde(System.Guid ideAntigo, System.Guid ideNovo)
        {
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide)}" ?? "";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Does the same for the grade Ide: every row with the old grade Ide receives the new one,
        /// with no status filter.
        /// </summary>
        public static void updateProdutoGradeIde(System.Guid ideAntigo, System.Guid ideNovo)
        {
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.ProdutoGrade__Ide)}" ?? "";
            db.where = $@"{SqlFilter.equalOnlyField(() => db.tbl.ProdutoGrade__Ide, "old")}" ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoGrade__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoGrade__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }
        /// <summary>
        /// An employee Ide appears in two columns of the item, the seller and the canceller, so
        /// both are repointed, one updateField call each.
        /// </summary>
        public static void updateForeignKeysFuncionario(System.Guid ideAntigo, System.Guid ideNovo)
        {
            updateVendedor__Ide(ideAntigo, ideNovo);
            updateCancelado_Funcionario__Ide(ideAntigo, ideNovo);
        }

        /// <summary>
        /// Repoints the seller column from the old to the new employee Ide on all rows, using the
        /// "old" suffix for the where parameter.
        /// </summary>
        public static void updateVendedor__Ide(System.Guid ideAntigo, System.Guid ideNovo)
        {
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.Vendedor__Ide)}" ?? "";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Vendedor__Ide, "old")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Vendedor__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Vendedor__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// Repoints the canceller column from the old to the new employee Ide on all rows, in the
        /// same way.
        /// </summary>
        public static void updateCancelado_Funcionario__Ide(System.Guid ideAntigo, System.Guid ideNovo)
        {
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.Cancelado_Funcionario__Ide)}" ?? "";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Cancelado_Funcionario__Ide, "old")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Cancelado_Funcionario__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Cancelado_Funcionario__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        /// <summary>
        /// True when any row has this product code, regardless of status or movement.
        /// </summary>
        public static bool hasAnyByProduto__Codigo(string codProduto)
        {
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Produto__Codigo)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Produto__Codigo), SqlDbType.VarChar, codProduto)
            };
            return db.exists();
        }

        /// <summary>
        /// Counts the items whose Produto__Codigo_Grade equals codigograde.
        /// </summary>
        public static int countByGrade(string codigograde)
        {
            int count = db.Get(i => i.Produto__Codigo_Grade.Equals(codigograde)).Count();
            return count;
        }

        /// <summary>
        /// Deletes no row: every item of the movement gets Status CANCELADO. The readers here
        /// (fillMovimentoProdutoInMovimento, listRelacionados, listByMovimentoForContagem) exclude
        /// only Status Apagado, so they still return these rows.
        /// </summary>
        public static void delByMovimento(Guid ideMovimento)
        {
            DAL.Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
            db.field = $@"{SqlFilter.equalOnlyField(()=> db.tbl.Status)}" ?? "";
            db.where = $@"{SqlFilter.equalOnlyField(()=> db.tbl.Movimento__Ide)}" ?? "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.CANCELADO.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, ideMovimento)
            };
            db.updateField();
        }

        /// <summary>
        /// Stamps who, when and where the item's stock was moved: the effectivation fields, or the
        /// reversal (desefetivação) fields when estorno is set. Stock transfers and adjustments
        /// record the same data as a sale.
        /// </summary>
        public static void setaDadosDeEfetivacao(Movimento_Produto mp, bool isTransferencia, bool estorno)
        {
            // A reversal writes only the Desefetivado fields and leaves the Efetivado fields as
            // they were, so a reversed line keeps its earlier effectivation stamp.
            if (estorno)
            {
                mp.Desefetivado_Estoque = true;
                // DateTime.Now records local machine time, and the user, MAC address, machine name
                // and version come from the current login.
                mp.Desefetivado_Estoque_Data = DateTime.Now;
                mp.Desefetivado_Estoque_Por = Login.get.User.Ide;
                mp.Desefetivado_Estoque_Machine_Mac = Login.get.Machine_Mac;
                mp.Desefetivado_Estoque_Machine_Name = Login.get.Machine_Name;
                mp.Desefetivado_Estoque_Versao = Login.get.AppVersion;
            }
            else
            {
                mp.Efetivado_Estoque = true;
                mp.Efetivado_Estoque_Data = DateTime.Now;
                mp.Efetivado_Estoque_Por = Login.get.User.Ide;
                mp.Efetivado_Estoque_Machine_Mac = Login.get.Machine_Mac;
                mp.Efetivado_Estoque_Machine_Name = Login.get.Machine_Name;
                mp.Efetivado_Estoque_Versao = Login.get.AppVersion;
            }
        }

        /// <summary>
        /// Marks the item's stock as moved (or, with estorno, as moved back) after its stock row was
        /// adjusted, and writes the effectivation columns when updateItemDB is set. Nothing is
        /// stamped when the adjustment neither effects nor reverses.
        /// </summary>
        public static void efetivarMovimento_Produto(Movimento_Produto mp, bool saida, bool efetivar, bool estorno, bool updateItemDB)
        {
            // When neither efetivar nor estorno is set, the item is not stamped. With updateItemDB
            // set, its current effectivation values are still written to the database.
            if (efetivar || estorno)
                setaDadosDeEfetivacao(mp, false, estorno);

            if (updateItemDB)
                updateEfetivacao(mp);
        }

        /// <summary>
        /// Forwards to efetivarMovimento_Produto, which writes through updateEfetivacao with its
        /// own DAL.
        /// </summary>
        public static void old_efetivarMovimento_Produto(Movimento_Produto mp, bool saida, bool efetivar, bool estorno, UnitOfWork unitOfWork, bool updateItemDB)
        {
            efetivarMovimento_Produto(mp, saida, efetivar, estorno, updateItemDB);
        }

        /// <summary>
        /// Bridge sync: the station's item takes over the server's effectivation, so both bridge
        /// flags follow the stock flags and the columns are written.
        /// </summary>
        public static void upEfetivacaoBridge(Movimento_Produto mp)
        {
            // Both bridge flags are copied before the write, so they reach the database in the
            // same update as the stock flags.
            mp.Efetivado_Estoque_Bridge = mp.Efetivado_Estoque;
            mp.Desefetivado_Estoque_Bridge = mp.Desefetivado_Estoque;
            updateEfetivacao(mp);
        }

        /// <summary>
        /// Writes all fourteen effectivation columns, seven for effectivation and seven for
        /// reversal, bridge flags included, on the row with this Ide. Null MAC, machine-name and
        /// version strings are sent as empty strings. Every call overwrites both sets, so the
        /// in-memory item must hold the full current state.
        /// </summary>
        private static void updateEfetivacao(Movimento_Produto mp)
        {
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = string.Join(", ", new List<string>
            {
                SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque),
                SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Data),
                SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Por),
                SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Machine_Mac),
                SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Machine_Name),
                SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Versao),
                SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Bridge),
                SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Estoque),
                SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Estoque_Data),
                SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Estoque_Por),
                SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Estoque_Machine_Mac),
                SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Estoque_Machine_Name),
                SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Estoque_Versao),
                SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Estoque_Bridge)
            });
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque), SqlDbType.Bit, mp.Efetivado_Estoque),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Data), SqlDbType.DateTime, mp.Efetivado_Estoque_Data),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Por), SqlDbType.UniqueIdentifier, mp.Efetivado_Estoque_Por),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Machine_Mac), SqlDbType.VarChar, mp.Efetivado_Estoque_Machine_Mac ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Machine_Name), SqlDbType.VarChar, mp.Efetivado_Estoque_Machine_Name ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Versao), SqlDbType.VarChar, mp.Efetivado_Estoque_Versao ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Bridge), SqlDbType.Bit, mp.Efetivado_Estoque_Bridge),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Estoque), SqlDbType.Bit, mp.Desefetivado_Estoque),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Estoque_Data), SqlDbType.DateTime, mp.Desefetivado_Estoque_Data),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Estoque_Por), SqlDbType.UniqueIdentifier, mp.Desefetivado_Estoque_Por),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Estoque_Machine_Mac), SqlDbType.VarChar, mp.Desefetivado_Estoque_Machine_Mac ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Estoque_Machine_Name), SqlDbType.VarChar, mp.Desefetivado_Estoque_Machine_Name ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Estoque_Versao), SqlDbType.VarChar, mp.Desefetivado_Estoque_Versao ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Estoque_Bridge), SqlDbType.Bit, mp.Desefetivado_Estoque_Bridge),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, mp.Ide)
            };
            db.updateField();
        }

        /// <summary>
        /// Loads the items of each movement in one query and hands each movement its own lines,
        /// in line order.
        /// </summary>
        public static void fillMovimentoProdutoInMovimento(List<Movimento> movimentos)
        {
            // An empty list returns before any query, so the IN filter is never built without
            // values.
            if (!movimentos.Any()) return;
            var db = new DAL.Movimento_ProdutoDAL();
            // One query over the distinct movement Ides. Only Apagado rows are excluded, so
            // cancelled items are loaded too.
            db.where = $"({SqlFilter.inForGuid(() => db.tbl.Movimento__Ide, movimentos.Select(i => i.Ide).Distinct())}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Linha) ?? "";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };
            List<Movimento_Produto> itens = db.listOrderBy();
            // Every movement's Produtos is replaced. A movement with no rows ends with an empty
            // list, and a movement listed twice gets the same items in each entry.
            foreach (Movimento movimento in movimentos)
                movimento.Produtos = itens.Where(i => i.Movimento__Ide.Equals(movimento.Ide)).ToList();
        }

        /// <summary>
        /// Items of each movement loaded into it (see fillMovimentoProdutoInMovimento); the same list
        /// comes back.
        /// </summary>
        public static List<Movimento> fillMovimentoProdutoJoinInMovimento(List<Movimento> movimentos)
        {
            // Fills the list in place and returns that same list object.
            fillMovimentoProdutoInMovimento(movimentos);
            return movimentos;
        }

        /// <summary>
        /// Writes the item's line number, after the lines of its movement were renumbered.
        /// </summary>
        public static void atualizaLinhaDb(Movimento_Produto mp)
        {
            // Writes only Linha on the row with this Ide.
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Linha);
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Linha), SqlDbType.Int, mp.Linha),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, mp.Ide)
            };
            db.updateField();
        }

        /// <summary>
        /// Forwards to atualizaLinhaDb, which uses its own DAL.
        /// </summary>
        public static void old_atualizaLinhasDB(Movimento_Produto mp, UnitOfWork unitOfWork)
        {
            atualizaLinhaDb(mp);
        }

        /// <summary>
        /// Direction of the item's stock: a transfer moves out only on its exit movement, any
        /// other movement by the item type.
        /// </summary>
        public static bool isSaida(Movimento movimento, Movimento_Produto item)
        {
            // 'T' marks a transfer. Such a movement counts as an exit only when Tipo_Operacao
            // matches the transfer-exit description, so the entry side returns false whatever the
            // item's own type says.
            if (movimento.Tipo.Equals('T'.ToString()))
                return movimento.Tipo_Operacao.Equals(Operacao.TIPO.TRANSFERENCIA_SAIDA.toStringDescription());
            return item.isSaida();
        }

        /// <summary>
        /// Sets the item's discount. With validarDesconto the product's and the user's maximum
        /// discount apply, as when the item is added.
        /// </summary>
        public static void aplicarDesconto(Movimento movimento, Movimento_Produto item, decimal desconto, bool validarDesconto, bool calcularTotais = true)
        {
            // Zero is accepted and clears any earlier discount.
            if (desconto.isLessThanZero())
                throw new ExceptionFP("O valor de desconto não pode ser negativo.");

            // Both limits compare the discount as a percentage of Valor_Total, computed by
            // calcPercByValor. The product limit applies only when its Desconto_Maximo_Perc is
            // above 0, while the user's DescontoMaximo is always compared, even when it is 0.
            if (validarDesconto && desconto.isGreaterThanZero())
            {
                if (item.Produto.Desconto_Maximo_Perc > 0 && desconto.calcPercByValor(item.Valor_Total) > item.Produto.Desconto_Maximo_Perc)
                    throw new ExceptionFP("Desconto superior ao permitido pelo cadastro do produto.");

                if (desconto.calcPercByValor(item.Valor_Total) > Login.get.User.DescontoMaximo)
                    throw new ExceptionFP("Desconto superior ao permitido pelo cadastro do funcionário.");
            }

            // The discount is stored before the totals run, so calcularTotais builds the taxes and
            // final value with it.
            item.Desc_Valor = desconto;

            // The recalculation runs with commission on, Total_Custo recomputed from Custo1, and
            // taxes calculated.
            if (calcularTotais)
                new Movimento_ProdutoBLL().calcularTotais(movimento, item, true, false, false);
        }

        /// <summary>
        /// Lines of a stock count with product and grid, in line order; take 0 lists them all.
        /// </summary>
        public static List<Movimento_Produto> listByMovimentoForContagem(Guid ideMovimento, int skip = 0, int take = 0)
        {
            // skip and take go to the DAL and apply over the Linha order. Only Apagado rows are
            // excluded.
            var db = new DAL.Movimento_ProdutoDAL();
            // The select and join add product and grade columns to each line.
            db.select = db.tbl.selectJoinProdutoAndGrade();
            db.join = db.tbl.joinProdutoAndGrade();
            db.where = $"({SqlFilter.equal(() => db.tbl.Movimento__Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, ideMovimento),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            // The ordering uses the table-qualified Linha column, so it is unambiguous next to the
            // joined tables.
            db.orderby = SqlField.tableAndField(() => db.tbl.Linha);
            db.skip = skip;
            db.take = take;
            return db.listByMovimentoForContagem();
        }

        /// <summary>
        /// Writes only the ISS values of a service line, after the rounding adjustment before the
        /// NFS-e is sent.
        /// </summary>
        public static void updateIssImpostosParaAjuste(Movimento_Produto mp)
        {
            // Writes only the eight ISS value columns on the row with this Ide. Other taxes,
            // totals and the final value stay as stored.
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = string.Join(", ", new List<string>
            {
                SqlFilter.equalOnlyField(() => db.tbl.IssValor),
                SqlFilter.equalOnlyField(() => db.tbl.IssPisValor),
                SqlFilter.equalOnlyField(() => db.tbl.IssCofinsValor),
                SqlFilter.equalOnlyField(() => db.tbl.IssInssValor),
                SqlFilter.equalOnlyField(() => db.tbl.IssIrValor),
                SqlFilter.equalOnlyField(() => db.tbl.IssCsllValor),
                SqlFilter.equalOnlyField(() => db.tbl.IssOutrasValor),
                SqlFilter.equalOnlyField(() => db.tbl.IssCppValor)
            });
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IssValor), SqlDbType.Decimal, mp.IssValor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IssPisValor), SqlDbType.Decimal, mp.IssPisValor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IssCofinsValor), SqlDbType.Decimal, mp.IssCofinsValor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IssInssValor), SqlDbType.Decimal, mp.IssInssValor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IssIrValor), SqlDbType.Decimal, mp.IssIrValor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IssCsllValor), SqlDbType.Decimal, mp.IssCsllValor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IssOutrasValor), SqlDbType.Decimal, mp.IssOutrasValor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IssCppValor), SqlDbType.Decimal, mp.IssCppValor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, mp.Ide)
            };
            db.updateField();
        }

        /// <summary>
        /// Writes only the item's note (complemento).
        /// </summary>
        public static void updateComplemento(Movimento movimento, Movimento_Produto mp)
        {
            // The filter also requires the movement Ide, so an item Ide under a different movement
            // is left unchanged.
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Complemento);
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)}) AND ({SqlFilter.equalOnlyField(() => db.tbl.Movimento__Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Complemento), SqlDbType.VarChar, mp.Complemento ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, mp.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, movimento.Ide)
            };
            db.updateField();
        }

        /// <summary>
        /// True when the stored line has its stock posted.
        /// </summary>
        public static bool isEfetivadoEstoqueDb(Movimento_Produto mp)
        {
            // A row that is not found, or a null result, counts as not effectivated.
            return (getOnlyMovimentoProduto(mp) ?? new Movimento_Produto()).Efetivado_Estoque;
        }

        /// <summary>
        /// Forwards to isEfetivadoEstoqueDb, which reads through the SQL DAL.
        /// </summary>
        [Obsolete("Migrado para o isEfetivadoEstoqueDb que está em SQL")]
        public static bool old_isEfetivadoEstoqueDB(Movimento_Produto mp, UnitOfWork unitOfWork)
        {
            return isEfetivadoEstoqueDb(mp);
        }

        /// <summary>
        /// Refuses a cancelled line.
        /// </summary>
        public static void validItemCancelado(Movimento_Produto mp)
        {
            // The list of cancelled types from Movimento_Produto decides which item types count as
            // cancelled.
            if (Movimento_Produto.listTiposCancelados().Contains(mp.Tipo))
                throw new ExceptionFP("O item já se encontra cancelado");
        }

        /// <summary>
        /// Loads the class, subclass, group, family and brand of a product that carries only their
        /// codes.
        /// </summary>
        public static void carregaObjsProdutos(Produto produto)
        {
            // fillClassificacoesItens works on lists of items, so the product is wrapped in a
            // throwaway item.
            fillClassificacoesItens(new List<Movimento_Produto> { new Movimento_Produto { Produto = produto } });
        }

        /// <summary>
        /// A DAL preset with the select, joins and ordering of a complete item (product, seller,
        /// units, classifications, grid, composition); the caller supplies the filter.
        /// </summary>
        public static DAL.Movimento_ProdutoDAL createDalForMovimentoProdutoComplete()
        {
            // Only select, join and orderby are set; the caller must set where and param before
            // listing.
            DAL.Movimento_ProdutoDAL db = new DAL.Movimento_ProdutoDAL();
            db.select = db.tbl.selectForMovimentoProdutoComplete();
            db.join = db.tbl.joinForMovimentoProdutoComplete();
            db.orderby = db.tbl.orderByForMovimentoProdutoComplete();
            return db;
        }

        /// <summary>
        /// One item with its add-ons, combinations, kit items and the add-ons of those, read from
        /// the database; an item that is not found comes back with an empty Ide.
        /// </summary>
        public static Movimento_Produto getWithListAdicionaisECombinados(Guid ide)
        {
            // The lookup goes by Ide alone. A null result is replaced by an empty entity, and its
            // empty Ide ends the method.
            var mp = getOnlyMovimentoProduto(new Movimento_Produto { Ide = ide }) ?? new Movimento_Produto();
            if (mp.Ide.isEmpty())
                return mp;

            fill(mp);
            // Related lines are loaded two levels deep: the lines hanging from the item, then the
            // lines hanging from those, such as the add-ons of kit items. Deeper levels are not
            // loaded.
            var relacionados = listRelacionados(new List<Guid> { mp.Ide });
            relacionados.AddRange(listRelacionados(relacionados.Select(i => i.Ide).ToList()));

            // A throwaway movement holds the item and its related lines so fillRelacionados can
            // attach them. Only the item is returned.
            var movimento = new Movimento();
            movimento.Produtos.Add(mp);
            movimento.Produtos.AddRange(relacionados);
            fillRelacionados(movimento, mp);
            return mp;
        }

        /// <summary>
        /// The lines hanging directly from the given line (kit items, combinations, add-ons), with
        /// product.
        /// </summary>
        public List<Movimento_Produto> getMovimentoProdutoKitCombinadoModificador(Guid ide)
        {
            // Returns only the direct children of the given line, with Apagado rows excluded.
            return listRelacionados(new List<Guid> { ide });
        }

        /// <summary>
        /// The lines hanging directly from any of the given lines, read in one query.
        /// </summary>
        public List<Movimento_Produto> getMovimentoProdutoKitCombinadoModificador(List<Movimento_Produto> itens)
        {
            // Duplicate item Ides are dropped before the query, and an empty list returns an empty
            // result without querying.
            return listRelacionados(itens.Select(i => i.Ide).Distinct().ToList());
        }

        /// <summary>
        /// An empty Ide list returns a new empty list without querying. Otherwise the method reads
        /// lines whose Relacionado__Ide is in the list, excluding Apagado rows, ordered by Linha,
        /// and completes them with fillList.
        /// </summary>
        private static List<Movimento_Produto> listRelacionados(List<Guid> ides)
        {
            if (!ides.Any()) return new List<Movimento_Produto>();
            var db = new DAL.Movimento_ProdutoDAL();
            db.where = $"({SqlFilter.inForGuid(() => db.tbl.Relacionado__Ide, ides)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Linha) ?? "";
            return fillList(db.listOrderBy());
        }

        /// <summary>
        /// Hands each line related to another (an input of a manufactured item, a kit item) its
        /// parent line.
        /// </summary>
        public static void fillRelacionadosProducao(List<Movimento_ProdutoWrapper> lista)
        {
            // Only lines with a non-empty Relacionado__Ide take part, and their parents are read
            // in one query. A parent that is not found is set as an empty Movimento_Produto rather
            // than null.
            var idesPai = lista.Where(i => i.Movimento_Produto.Relacionado__Ide.isNotEmpty()).Select(i => i.Movimento_Produto.Relacionado__Ide).Distinct().ToList();
            if (!idesPai.Any()) return;

            var pais = listOnlyMovimentoProdutoByIdes(idesPai);
            foreach (var item in lista.Where(i => i.Movimento_Produto.Relacionado__Ide.isNotEmpty()))
                item.Movimento_Produto_Relacionado_Pai = pais.FirstOrDefault(i => i.Ide.Equals(item.Movimento_Produto.Relacionado__Ide)) ?? new Movimento_Produto();
        }

        /// <summary>
        /// Effective purchases and sales of the given products in the period, quantity summed per
        /// branch, day, operation and product.
        /// </summary>
        public static List<MovimentoPedidoCompraVendaWrapper> listByCodigoProduto(List<Guid> ideProdutos, Util.Collections.DateRange periodo)
        {
            // The selected columns are branch, effectivation date, operation type and product,
            // plus the summed quantity.
            var db = new DAL.Movimento_ProdutoDAL();
            db.select = SqlField.get(() => db.tbl.MovimentoDR.Filial__Codigo) + ", " +
                        SqlField.get(() => db.tbl.MovimentoDR.Efetivado_Data) + ", " +
                        SqlField.get(() => db.tbl.MovimentoDR.Tipo_Operacao) + ", " +
                        SqlField.get(() => db.tbl.Produto__Ide) + ", " +
                        SqlFunction.getSum(() => db.tbl.Qtde, () => db.tbl.Qtde);
            // An inner join with the movement table, so items whose movement row is absent are
            // left out.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.TABLE_ALIAS);
            // The movement must be effectivated and not reversed, not Apagado, and dated between
            // periodo.StartDate and EndDate, which are bound as IN and FN. Only purchase-entry and
            // sale-exit operations count, and cancelled item types are excluded.
            db.where = $@"({SqlFilter.inForGuid(() => db.tbl.Produto__Ide, ideProdutos)}) AND
                          ({SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)}) AND
                          ({SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)}) AND
                          ({SqlFilter.between(() => db.tbl.MovimentoDR.Efetivado_Data, "IN", "FN")}) AND
                          ({SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, new List<string> { Operacao.TIPO.ENTRADA_COMPRA.toStringDescription(), Operacao.TIPO.SAIDA_VENDA.toStringDescription() })}) AND
                          ({SqlFilter.notInForString(() => db.tbl.Tipo, Movimento_Produto.listTiposCancelados())})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado_Data, "IN"), SqlDbType.DateTime, periodo.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado_Data, "FN"), SqlDbType.DateTime, periodo.EndDate)
            };
            // The grouping repeats every selected column except the sum, as SQL requires for the
            // aggregate, so rows share a total only when branch, Efetivado_Data, operation and
            // product all match exactly.
            db.groupby = SqlField.tableAndField(() => db.tbl.MovimentoDR.Filial__Codigo) + ", " +
                         SqlField.tableAndField(() => db.tbl.MovimentoDR.Efetivado_Data) + ", " +
                         SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo_Operacao) + ", " +
                         SqlField.tableAndField(() => db.tbl.Produto__Ide);
            return db.listByCodigoProdutoJoinMovimento();
        }
    }
}
