/*
 * Maps the Caixas table to Caixa entities for the DataRecord base class. It supplies the table
 * name and alias, the primary-key filter, column text for SELECT, INSERT and UPDATE statements,
 * the SqlParameter array that carries an entity's values, and the code that turns a reader row
 * into a Caixa. The public int fields are the state an instance shares between calls: each holds
 * the int that SqlFunction.getIndex returned for its column, and each is also the lambda target
 * the SqlField, SqlFilter and SqlFunction helpers receive to identify that column. Reads must call
 * buildIndex (or buildIndexJoin) on a reader before fill (or fillJoin) on its rows. The 34 columns
 * are repeated in every method, so adding or removing one means editing each list together.
 */
using System;
using System.Data.SqlClient;

using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;
using System.Data;

namespace DALCore.DataRecords
{
    /// <summary>
    /// One instance is tied to the reader it was indexed against: the int fields store column
    /// lookups from the last buildIndex call, so reusing an instance on a reader with a different
    /// column layout would make fill read the wrong positions unless buildIndex runs again first.
    /// </summary>
    public class CaixaCoreDR : DataRecord<Caixa>
    {
        #region Overrides de Variaveis

        /// <summary>
        /// The key is a single column, Codigo, built with the same equalOnlyField helper that
        /// allUpdateValues uses for each assignment, so the key comparison and the Codigo
        /// assignment come from one helper.
        /// </summary>
        public override string PK { get { return SqlFilter.equalOnlyField(() => Codigo); } }

        /// <summary>
        /// Bare table name, with no alias attached.
        /// </summary>
        public override string TABLE_NAME { get; } = "Caixas";
        /// <summary>
        /// The alias matches the class name, so column references qualified with that alias point
        /// at this table when it appears in a larger query.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Caixas AS CaixaCoreDR";

        #endregion

        #region Overrides de metodos

        /// <summary>
        /// Builds one parameter per column, 34 in all: Codigo and Caixa_Destino as Int, Nome as
        /// VarChar, Data_Alteracao as DateTime and the remaining 30 flags as Bit. Each parameter's
        /// name comes from the same SqlFilter.get call that allInsertValues uses, which lets the
        /// placeholders in the INSERT text line up with these parameters.
        /// </summary>
        public override SqlParameter[] getParameters(Caixa obj)
        {
            // Each value is read straight from the Caixa passed in; nothing here converts or
            // defaults it, so whatever obj holds, including a null Nome, is passed to
            // SqlDbParameter.create as is.
            SqlParameter[] arrayParameter = {   SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                                                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                                                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                                                SqlDbParameter.create(SqlFilter.get(() => Caixa_Destino), SqlDbType.Int,obj.Caixa_Destino),
                                                SqlDbParameter.create(SqlFilter.get(() => Confere_Dinheiro), SqlDbType.Bit, obj.Confere_Dinheiro),
                                                SqlDbParameter.create(SqlFilter.get(() => Confere_Cheque), SqlDbType.Bit, obj.Confere_Cheque),
                                                SqlDbParameter.create(SqlFilter.get(() => Confere_Cartao), SqlDbType.Bit, obj.Confere_Cartao),
                                                SqlDbParameter.create(SqlFilter.get(() => Confere_Parcelamento_Boleto), SqlDbType.Bit, obj.Confere_Parcelamento_Boleto),
                                                SqlDbParameter.create(SqlFilter.get(() => Confere_Parcelamento_Carne), SqlDbType.Bit, obj.Confere_Parcelamento_Carne),
                                                SqlDbParameter.create(SqlFilter.get(() => Confere_Parcelamento_Carteira), SqlDbType.Bit, obj.Confere_Parcelamento_Carteira),
                                                SqlDbParameter.create(SqlFilter.get(() => Confere_Outros), SqlDbType.Bit, obj.Confere_Outros),
                                                SqlDbParameter.create(SqlFilter.get(() => Resumo_Vendedor), SqlDbType.Bit, obj.Resumo_Vendedor),
                                                SqlDbParameter.create(SqlFilter.get(() => Resumo_Modo_Consumo), SqlDbType.Bit, obj.Resumo_Modo_Consumo),
                                                SqlDbParameter.create(SqlFilter.get(() => Resumo_Movimento_Aberto), SqlDbType.Bit, obj.Resumo_Movimento_Aberto),
                                                SqlDbParameter.create(SqlFilter.get(() => Detalhamento_Cancelamento_Mov), SqlDbType.Bit, obj.Detalhamento_Cancelamento_Mov),
                                                SqlDbParameter.create(SqlFilter.get(() => Detalhamento_Cancelamento_Item), SqlDbType.Bit, obj.Detalhamento_Cancelamento_Item),
                                                SqlDbParameter.create(SqlFilter.get(() => Isencao_Taxa_Servico), SqlDbType.Bit, obj.Isencao_Taxa_Servico),
                                                SqlDbParameter.create(SqlFilter.get(() => Resumo_Produtos_Vendidos), SqlDbType.Bit, obj.Resumo_Produtos_Vendidos),
                                                SqlDbParameter.create(SqlFilter.get(() => Informacao_Sobre_Pessoas), SqlDbType.Bit, obj.Informacao_Sobre_Pessoas),
                                                SqlDbParameter.create(SqlFilter.get(() => Computado), SqlDbType.Bit, obj.Computado),
                                                SqlDbParameter.create(SqlFilter.get(() => Fundo_Troco), SqlDbType.Bit, obj.Fundo_Troco),
                                                SqlDbParameter.create(SqlFilter.get(() => Resumo_Vendas), SqlDbType.Bit, obj.Resumo_Vendas),
                                                SqlDbParameter.create(SqlFilter.get(() => Resumo_Caixa), SqlDbType.Bit, obj.Resumo_Caixa),
                                                SqlDbParameter.create(SqlFilter.get(() => ResumoFormaPagamento), SqlDbType.Bit, obj.ResumoFormaPagamento),
                                                SqlDbParameter.create(SqlFilter.get(() => ResumoDelivery), SqlDbType.Bit, obj.ResumoDelivery),
                                                SqlDbParameter.create(SqlFilter.get(() => CaixaPadraoBridge), SqlDbType.Bit, obj.CaixaPadraoBridge),
                                                SqlDbParameter.create(SqlFilter.get(() => DetalhamentoRetiradas), SqlDbType.Bit, obj.DetalhamentoRetiradas),
                                                SqlDbParameter.create(SqlFilter.get(() => ResumoFormaPagamentoTrocoAbateDinheiro), SqlDbType.Bit, obj.ResumoFormaPagamentoTrocoAbateDinheiro),
                                                SqlDbParameter.create(SqlFilter.get(() => BloquearFechamentoMesaAberto), SqlDbType.Bit, obj.BloquearFechamentoMesaAberto),
                                                SqlDbParameter.create(SqlFilter.get(() => BloquearFechamentoPedidoAberto), SqlDbType.Bit, obj.BloquearFechamentoPedidoAberto),
                                                SqlDbParameter.create(SqlFilter.get(() => BloquearFechamentoDeliveryAberto), SqlDbType.Bit, obj.BloquearFechamentoDeliveryAberto),
                                                SqlDbParameter.create(SqlFilter.get(() => ResumoTotalTaxaEntrega), SqlDbType.Bit, obj.ResumoTotalTaxaEntrega),
                                                SqlDbParameter.create(SqlFilter.get(() => EnviarEmailFechamento), SqlDbType.Bit, obj.EnviarEmailFechamento),
                                                SqlDbParameter.create(SqlFilter.get(() => VendasIfood), SqlDbType.Bit, obj.VendasIfood),
            };

            // The array order is not the order used in allInsert: CaixaPadraoBridge comes before
            // DetalhamentoRetiradas here and after it there, so the two lists are not matched by
            // position.
            return arrayParameter;
        }

        /// <summary>
        /// Returns the comma-separated INSERT column list, one SqlField.onlyField entry per column,
        /// with no table alias.
        /// </summary>
        public override string allInsert()
        {
            // The entries must stay in the same order as allInsertValues, because an INSERT pairs
            // the nth column with the nth value. The last entry has no trailing comma, so a column
            // added at the end needs a comma added to the entry before it.
            return @"
                    " + SqlField.onlyField(() => Codigo) + @",
                    " + SqlField.onlyField(() => Nome) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Caixa_Destino) + @",
                    " + SqlField.onlyField(() => Confere_Dinheiro) + @",
                    " + SqlField.onlyField(() => Confere_Cheque) + @",
                    " + SqlField.onlyField(() => Confere_Cartao) + @",
                    " + SqlField.onlyField(() => Confere_Parcelamento_Boleto) + @",
                    " + SqlField.onlyField(() => Confere_Parcelamento_Carne) + @",
                    " + SqlField.onlyField(() => Confere_Parcelamento_Carteira) + @",
                    " + SqlField.onlyField(() => Confere_Outros) + @",
                    " + SqlField.onlyField(() => Resumo_Vendedor) + @",
                    " + SqlField.onlyField(() => Resumo_Modo_Consumo) + @",
                    " + SqlField.onlyField(() => Resumo_Movimento_Aberto) + @",
                    " + SqlField.onlyField(() => Detalhamento_Cancelamento_Mov) + @",
                    " + SqlField.onlyField(() => Detalhamento_Cancelamento_Item) + @",
                    " + SqlField.onlyField(() => Isencao_Taxa_Servico) + @",
                    " + SqlField.onlyField(() => Resumo_Produtos_Vendidos) + @",
                    " + SqlField.onlyField(() => Informacao_Sobre_Pessoas) + @",
                    " + SqlField.onlyField(() => Computado) + @",
                    " + SqlField.onlyField(() => Fundo_Troco) + @",
                    " + SqlField.onlyField(() => Resumo_Vendas) + @",
                    " + SqlField.onlyField(() => Resumo_Caixa) + @",
                    " + SqlField.onlyField(() => ResumoFormaPagamento) + @",
                    " + SqlField.onlyField(() => ResumoDelivery) + @",
                    " + SqlField.onlyField(() => DetalhamentoRetiradas) + @",
                    " + SqlField.onlyField(() => CaixaPadraoBridge) + @",
                    " + SqlField.onlyField(() => ResumoFormaPagamentoTrocoAbateDinheiro) + @",
                    " + SqlField.onlyField(() => BloquearFechamentoMesaAberto) + @",
                    " + SqlField.onlyField(() => BloquearFechamentoPedidoAberto) + @",
                    " + SqlField.onlyField(() => BloquearFechamentoDeliveryAberto) + @",
                    " + SqlField.onlyField(() => ResumoTotalTaxaEntrega) + @",
                    " + SqlField.onlyField(() => EnviarEmailFechamento) + @",
                    " + SqlField.onlyField(() => VendasIfood) + @"
                    ";
        }

        /// <summary>
        /// Returns the VALUES list for the INSERT, using SqlFilter.get for each column, the same
        /// call that names the parameters in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            // Same 34 columns in the same order as allInsert, including DetalhamentoRetiradas
            // before CaixaPadraoBridge, so each value lines up with its column.
            return @"
                    " + SqlFilter.get(() => Codigo) + @",
                    " + SqlFilter.get(() => Nome) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Caixa_Destino) + @",
                    " + SqlFilter.get(() => Confere_Dinheiro) + @",
                    " + SqlFilter.get(() => Confere_Cheque) + @",
                    " + SqlFilter.get(() => Confere_Cartao) + @",
                    " + SqlFilter.get(() => Confere_Parcelamento_Boleto) + @",
                    " + SqlFilter.get(() => Confere_Parcelamento_Carne) + @",
                    " + SqlFilter.get(() => Confere_Parcelamento_Carteira) + @",
                    " + SqlFilter.get(() => Confere_Outros) + @",
                    " + SqlFilter.get(() => Resumo_Vendedor) + @",
                    " + SqlFilter.get(() => Resumo_Modo_Consumo) + @",
                    " + SqlFilter.get(() => Resumo_Movimento_Aberto) + @",
                    " + SqlFilter.get(() => Detalhamento_Cancelamento_Mov) + @",
                    " + SqlFilter.get(() => Detalhamento_Cancelamento_Item) + @",
                    " + SqlFilter.get(() => Isencao_Taxa_Servico) + @",
                    " + SqlFilter.get(() => Resumo_Produtos_Vendidos) + @",
                    " + SqlFilter.get(() => Informacao_Sobre_Pessoas) + @",
                    " + SqlFilter.get(() => Computado) + @",
                    " + SqlFilter.get(() => Fundo_Troco) + @",
                    " + SqlFilter.get(() => Resumo_Vendas) + @",
                    " + SqlFilter.get(() => Resumo_Caixa) + @",
                    " + SqlFilter.get(() => ResumoFormaPagamento) + @",
                    " + SqlFilter.get(() => ResumoDelivery) + @",
                    " + SqlFilter.get(() => DetalhamentoRetiradas) + @",
                    " + SqlFilter.get(() => CaixaPadraoBridge) + @",
                    " + SqlFilter.get(() => ResumoFormaPagamentoTrocoAbateDinheiro) + @",
                    " + SqlFilter.get(() => BloquearFechamentoMesaAberto) + @",
                    " + SqlFilter.get(() => BloquearFechamentoPedidoAberto) + @",
                    " + SqlFilter.get(() => BloquearFechamentoDeliveryAberto) + @",
                    " + SqlFilter.get(() => ResumoTotalTaxaEntrega) + @",
                    " + SqlFilter.get(() => EnviarEmailFechamento) + @",
                    " + SqlFilter.get(() => VendasIfood) + @"
                    ";
        }

        /// <summary>
        /// Returns the assignment list for an UPDATE, one equalOnlyField entry per column. Codigo,
        /// which PK also builds with equalOnlyField, is among the assignments, so the key column is
        /// assigned the same value it is matched on.
        /// </summary>
        public override string allUpdateValues()
        {
            // Every column is assigned, flags included, so an update writes all 34 values from the
            // parameters rather than only the ones that changed.
            return @"
                    " + SqlFilter.equalOnlyField(() => Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Nome) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Caixa_Destino) + @",
                    " + SqlFilter.equalOnlyField(() => Confere_Dinheiro) + @",
                    " + SqlFilter.equalOnlyField(() => Confere_Cheque) + @",
                    " + SqlFilter.equalOnlyField(() => Confere_Cartao) + @",
                    " + SqlFilter.equalOnlyField(() => Confere_Parcelamento_Boleto) + @",
                    " + SqlFilter.equalOnlyField(() => Confere_Parcelamento_Carne) + @",
                    " + SqlFilter.equalOnlyField(() => Confere_Parcelamento_Carteira) + @",
                    " + SqlFilter.equalOnlyField(() => Confere_Outros) + @",
                    " + SqlFilter.equalOnlyField(() => Resumo_Vendedor) + @",
                    " + SqlFilter.equalOnlyField(() => Resumo_Modo_Consumo) + @",
                    " + SqlFilter.equalOnlyField(() => Resumo_Movimento_Aberto) + @",
                    " + SqlFilter.equalOnlyField(() => Detalhamento_Cancelamento_Mov) + @",
                    " + SqlFilter.equalOnlyField(() => Detalhamento_Cancelamento_Item) + @",
                    " + SqlFilter.equalOnlyField(() => Isencao_Taxa_Servico) + @",
                    " + SqlFilter.equalOnlyField(() => Resumo_Produtos_Vendidos) + @",
                    " + SqlFilter.equalOnlyField(() => Informacao_Sobre_Pessoas) + @",
                    " + SqlFilter.equalOnlyField(() => Computado) + @",
                    " + SqlFilter.equalOnlyField(() => Fundo_Troco) + @",
                    " + SqlFilter.equalOnlyField(() => Resumo_Vendas) + @",
                    " + SqlFilter.equalOnlyField(() => Resumo_Caixa) + @",
                    " + SqlFilter.equalOnlyField(() => ResumoFormaPagamento) + @",
                    " + SqlFilter.equalOnlyField(() => ResumoDelivery) + @",
                    " + SqlFilter.equalOnlyField(() => DetalhamentoRetiradas) + @",
                    " + SqlFilter.equalOnlyField(() => CaixaPadraoBridge) + @",
                    " + SqlFilter.equalOnlyField(() => ResumoFormaPagamentoTrocoAbateDinheiro) + @",
                    " + SqlFilter.equalOnlyField(() => BloquearFechamentoMesaAberto) + @",
                    " + SqlFilter.equalOnlyField(() => BloquearFechamentoPedidoAberto) + @",
                    " + SqlFilter.equalOnlyField(() => BloquearFechamentoDeliveryAberto) + @",
                    " + SqlFilter.equalOnlyField(() => ResumoTotalTaxaEntrega) + @",
                    " + SqlFilter.equalOnlyField(() => EnviarEmailFechamento) + @",
                    " + SqlFilter.equalOnlyField(() => VendasIfood) + @"
                    ";
        }

        /// <summary>
        /// Builds a new Caixa from the reader's current row, using each int field as the column
        /// argument to the matching reader extension. buildIndex must already have run for this
        /// reader; before that, every field still holds its default of 0, and every call would be
        /// passed 0.
        /// </summary>
        public override Caixa fill(SqlDataReader dr)
        {
            // A fresh entity is created per row, so no values carry over from an earlier row.
            Caixa obj = new Caixa();

            // Codigo and Caixa_Destino are read with toInt, matching their Int parameters in
            // getParameters.
            obj.Codigo = dr.toInt(Codigo);
            // The field Nome is an int used as the column argument, while obj.Nome receives the
            // string that toString returns for that column.
            obj.Nome = dr.toString(Nome);
            // Read with toDateTime, matching the DateTime parameter type used when writing.
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            // Same conversion as Codigo. The value is read as given, with no check that it matches
            // an existing row.
            obj.Caixa_Destino = dr.toInt(Caixa_Destino);
            // This and the remaining 29 assignments read Bit columns through toBool, mirroring the
            // 30 Bit parameters in getParameters.
            obj.Confere_Dinheiro = dr.toBool(Confere_Dinheiro);
            obj.Confere_Cheque = dr.toBool(Confere_Cheque);
            obj.Confere_Cartao = dr.toBool(Confere_Cartao);
            obj.Confere_Parcelamento_Boleto = dr.toBool(Confere_Parcelamento_Boleto);
            obj.Confere_Parcelamento_Carne = dr.toBool(Confere_Parcelamento_Carne);
            obj.Confere_Parcelamento_Carteira = dr.toBool(Confere_Parcelamento_Carteira);
            obj.Confere_Outros = dr.toBool(Confere_Outros);
            obj.Resumo_Vendedor = dr.toBool(Resumo_Vendedor);
            obj.Resumo_Modo_Consumo = dr.toBool(Resumo_Modo_Consumo);
            obj.Resumo_Movimento_Aberto = dr.toBool(Resumo_Movimento_Aberto);
            obj.Detalhamento_Cancelamento_Mov = dr.toBool(Detalhamento_Cancelamento_Mov);
            obj.Detalhamento_Cancelamento_Item = dr.toBool(Detalhamento_Cancelamento_Item);
            obj.Isencao_Taxa_Servico = dr.toBool(Isencao_Taxa_Servico);
            obj.Resumo_Produtos_Vendidos = dr.toBool(Resumo_Produtos_Vendidos);
            obj.Informacao_Sobre_Pessoas = dr.toBool(Informacao_Sobre_Pessoas);
            obj.Computado = dr.toBool(Computado);
            obj.Fundo_Troco = dr.toBool(Fundo_Troco);
            obj.Resumo_Vendas = dr.toBool(Resumo_Vendas);
            obj.Resumo_Caixa = dr.toBool(Resumo_Caixa);
            obj.ResumoFormaPagamento = dr.toBool(ResumoFormaPagamento);
            obj.ResumoDelivery = dr.toBool(ResumoDelivery);
            obj.DetalhamentoRetiradas = dr.toBool(DetalhamentoRetiradas);
            obj.CaixaPadraoBridge = dr.toBool(CaixaPadraoBridge);
            obj.ResumoFormaPagamentoTrocoAbateDinheiro = dr.toBool(ResumoFormaPagamentoTrocoAbateDinheiro);
            obj.BloquearFechamentoMesaAberto = dr.toBool(BloquearFechamentoMesaAberto);
            obj.BloquearFechamentoPedidoAberto = dr.toBool(BloquearFechamentoPedidoAberto);
            obj.BloquearFechamentoDeliveryAberto = dr.toBool(BloquearFechamentoDeliveryAberto);
            obj.ResumoTotalTaxaEntrega = dr.toBool(ResumoTotalTaxaEntrega);
            obj.EnviarEmailFechamento = dr.toBool(EnviarEmailFechamento);
            // Last of the 34 reads; it matches the last entry in every other column list.
            obj.VendasIfood = dr.toBool(VendasIfood);
            // Only the reader's current row is read, and the reader is never advanced here, so the
            // caller controls the loop over rows.
            return obj;
        }

        /// <summary>
        /// For join queries this builds the entity exactly as fill does, because no other table's
        /// columns are read into the Caixa.
        /// </summary>
        public override Caixa fillJoin(SqlDataReader dr)
        {
            // Everything comes from fill, so any column added there is also picked up here.
            Caixa obj = fill(dr);
            
            return obj;
            
        }

        /// <summary>
        /// Records, for each column, the int that SqlFunction.getIndex returns when looking it up
        /// in dr under the given alias, and stores it in the field of the same name. fill later
        /// passes these ints back to the reader extensions, so this must run before the first fill
        /// on the same reader.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Passing alias lets the lookup find columns selected with a table prefix, such as the
            // CaixaCoreDR alias from TABLE_ALIAS, when allFields was called with the same alias.
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            // The field is an int like every other one here, even though the entity's Nome is a
            // string; the field stores the result of the column lookup, not the value.
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Caixa_Destino = SqlFunction.getIndex(() => Caixa_Destino, dr, alias);
            Confere_Dinheiro = SqlFunction.getIndex(() => Confere_Dinheiro, dr, alias);
            Confere_Cheque = SqlFunction.getIndex(() => Confere_Cheque, dr, alias);
            Confere_Cartao = SqlFunction.getIndex(() => Confere_Cartao, dr, alias);
            Confere_Parcelamento_Boleto = SqlFunction.getIndex(() => Confere_Parcelamento_Boleto, dr, alias);
            Confere_Parcelamento_Carne = SqlFunction.getIndex(() => Confere_Parcelamento_Carne, dr, alias);
            Confere_Parcelamento_Carteira = SqlFunction.getIndex(() => Confere_Parcelamento_Carteira, dr, alias);
            Confere_Outros = SqlFunction.getIndex(() => Confere_Outros, dr, alias);
            Resumo_Vendedor = SqlFunction.getIndex(() => Resumo_Vendedor, dr, alias);
            Resumo_Modo_Consumo = SqlFunction.getIndex(() => Resumo_Modo_Consumo, dr, alias);
            Resumo_Movimento_Aberto = SqlFunction.getIndex(() => Resumo_Movimento_Aberto, dr, alias);
            Detalhamento_Cancelamento_Mov = SqlFunction.getIndex(() => Detalhamento_Cancelamento_Mov, dr, alias);
            Detalhamento_Cancelamento_Item = SqlFunction.getIndex(() => Detalhamento_Cancelamento_Item, dr, alias);
            Isencao_Taxa_Servico = SqlFunction.getIndex(() => Isencao_Taxa_Servico, dr, alias);
            Resumo_Produtos_Vendidos = SqlFunction.getIndex(() => Resumo_Produtos_Vendidos, dr, alias);
            Informacao_Sobre_Pessoas = SqlFunction.getIndex(() => Informacao_Sobre_Pessoas, dr, alias);
            Computado = SqlFunction.getIndex(() => Computado, dr, alias);
            Fundo_Troco = SqlFunction.getIndex(() => Fundo_Troco, dr, alias);
            Resumo_Vendas = SqlFunction.getIndex(() => Resumo_Vendas, dr, alias);
            Resumo_Caixa = SqlFunction.getIndex(() => Resumo_Caixa, dr, alias);
            ResumoFormaPagamento = SqlFunction.getIndex(() => ResumoFormaPagamento, dr, alias);
            ResumoDelivery = SqlFunction.getIndex(() => ResumoDelivery, dr, alias);
            DetalhamentoRetiradas = SqlFunction.getIndex(() => DetalhamentoRetiradas, dr, alias);
            CaixaPadraoBridge = SqlFunction.getIndex(() => CaixaPadraoBridge, dr, alias);
            ResumoFormaPagamentoTrocoAbateDinheiro = SqlFunction.getIndex(() => ResumoFormaPagamentoTrocoAbateDinheiro, dr, alias);
            BloquearFechamentoMesaAberto = SqlFunction.getIndex(() => BloquearFechamentoMesaAberto, dr, alias);
            BloquearFechamentoPedidoAberto = SqlFunction.getIndex(() => BloquearFechamentoPedidoAberto, dr, alias);
            BloquearFechamentoDeliveryAberto = SqlFunction.getIndex(() => BloquearFechamentoDeliveryAberto, dr, alias);
            ResumoTotalTaxaEntrega = SqlFunction.getIndex(() => ResumoTotalTaxaEntrega, dr, alias);
            EnviarEmailFechamento = SqlFunction.getIndex(() => EnviarEmailFechamento, dr, alias);
            // Each of the 34 fields is set here, so after this call none of them keeps its default
            // of 0 unless getIndex itself returns 0.
            VendasIfood = SqlFunction.getIndex(() => VendasIfood, dr, alias);
        }

        /// <summary>
        /// The join variant only delegates, because this record pulls no columns from other tables;
        /// it keeps the same alias handling as buildIndex.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Passing alias through keeps prefixed lookups working when this table is joined under
            // an alias.
            buildIndex(dr, alias);

        }

        /// <summary>
        /// Returns the SELECT column list, with each column built by SqlField.get and the optional
        /// alias. When alias is null, that null is passed to SqlField.get for every column
        /// unchanged.
        /// </summary>
        public override string allFields(string alias = null)
        {
            // To have buildIndex find every column, the same alias must be used here and in the
            // later buildIndex call on the reader that this SELECT produces.
            return @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Caixa_Destino, alias) + @",
                " + SqlField.get(() => Confere_Dinheiro, alias) + @",
                " + SqlField.get(() => Confere_Cheque, alias) + @",
                " + SqlField.get(() => Confere_Cartao, alias) + @",
                " + SqlField.get(() => Confere_Parcelamento_Boleto, alias) + @",
                " + SqlField.get(() => Confere_Parcelamento_Carne, alias) + @",
                " + SqlField.get(() => Confere_Parcelamento_Carteira, alias) + @",
                " + SqlField.get(() => Confere_Outros, alias) + @",
                " + SqlField.get(() => Resumo_Vendedor, alias) + @",
                " + SqlField.get(() => Resumo_Modo_Consumo, alias) + @",
                " + SqlField.get(() => Resumo_Movimento_Aberto, alias) + @",
                " + SqlField.get(() => Detalhamento_Cancelamento_Mov, alias) + @",
                " + SqlField.get(() => Detalhamento_Cancelamento_Item, alias) + @",
                " + SqlField.get(() => Isencao_Taxa_Servico, alias) + @",
                " + SqlField.get(() => Resumo_Produtos_Vendidos, alias) + @",
                " + SqlField.get(() => Informacao_Sobre_Pessoas, alias) + @",
                " + SqlField.get(() => Computado, alias) + @",
                " + SqlField.get(() => Fundo_Troco, alias) + @",
                " + SqlField.get(() => Resumo_Vendas, alias) + @",
                " + SqlField.get(() => Resumo_Caixa, alias) + @",
                " + SqlField.get(() => ResumoFormaPagamento, alias) + @",
                " + SqlField.get(() => ResumoDelivery, alias) + @",
                " + SqlField.get(() => DetalhamentoRetiradas, alias) + @",
                " + SqlField.get(() => CaixaPadraoBridge, alias) + @",
                " + SqlField.get(() => ResumoFormaPagamentoTrocoAbateDinheiro, alias) + @",
                " + SqlField.get(() => BloquearFechamentoMesaAberto, alias) + @",
                " + SqlField.get(() => BloquearFechamentoPedidoAberto, alias) + @",
                " + SqlField.get(() => BloquearFechamentoDeliveryAberto, alias) + @",
                " + SqlField.get(() => ResumoTotalTaxaEntrega, alias) + @",
                " + SqlField.get(() => EnviarEmailFechamento, alias) + @",
                " + SqlField.get(() => VendasIfood, alias) + @"
                ";
        }
        #endregion

        #region Campos
        
        /// <summary>
        /// Each field below serves two purposes: its name identifies a column through the lambdas
        /// in every method above, and its value is the int that buildIndex stored for that column
        /// and fill reads with.
        /// </summary>
        public int Codigo;
        /// <summary>
        /// Declared as int even though the Caixa property is a string, because it holds the column
        /// lookup result, not the data.
        /// </summary>
        public int Nome;
        /// <summary>
        /// Also an int here, while the entity property is read as a DateTime in fill.
        /// </summary>
        public int Data_Alteracao;
        public int Caixa_Destino;
        public int Confere_Dinheiro;
        public int Confere_Cheque;
        public int Confere_Cartao;
        public int Confere_Parcelamento_Boleto;
        public int Confere_Parcelamento_Carne;
        public int Confere_Parcelamento_Carteira;
        public int Confere_Outros;
        public int Resumo_Vendedor;
        public int Resumo_Modo_Consumo;
        public int Resumo_Movimento_Aberto;
        public int Detalhamento_Cancelamento_Mov;
        public int Detalhamento_Cancelamento_Item;
        public int Isencao_Taxa_Servico;
        public int Resumo_Produtos_Vendidos;
        public int Informacao_Sobre_Pessoas;
        public int Computado;
        public int Fundo_Troco;
        public int Resumo_Vendas;
        public int Resumo_Caixa;
        public int ResumoFormaPagamento;
        public int ResumoDelivery;
        public int DetalhamentoRetiradas;
        /// <summary>
        /// This declaration order differs from the order in getParameters, in which
        /// CaixaPadraoBridge comes first; nothing here depends on declaration order, only on the
        /// names used in the lambdas.
        /// </summary>
        public int ResumoFormaPagamentoTrocoAbateDinheiro;
        public int CaixaPadraoBridge;
        public int BloquearFechamentoMesaAberto;
        public int BloquearFechamentoPedidoAberto;
        public int BloquearFechamentoDeliveryAberto;
        public int ResumoTotalTaxaEntrega;
        public int EnviarEmailFechamento;
        /// <summary>
        /// The last of 34 fields; adding a column means declaring a field here and adding it to
        /// getParameters, allInsert, allInsertValues, allUpdateValues, fill, buildIndex and
        /// allFields.
        /// </summary>
        public int VendasIfood;
        #endregion
    }
}
