/*
 * Static extension helpers link DevExpress WPF editors, grids, reports and an on-screen keyboard
 * to the application's enums and entities. The fillFrom_ methods store each enum value as an
 * integer string in ItemCombobox.Value, and the combo getters and selectIndex methods read that
 * same string back, so fillers and readers must agree on it. The editor readers parse DisplayText,
 * and many fall back to zero, empty or a default date instead of throwing. Grid helpers turn the
 * selection into row handles, cell texts, Guids or row objects, several after checking how many
 * rows are selected. Other groups write pipe-delimited SPED fields, flatten exception chains and
 * build touch keyboards whose Shift and Caps handling shares three static lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Validation;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Utils;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using WindowsInput;
using System.Data;
using Util.CustomClasses;
using Util.Extensions;
using Enums = Entity.Enumerators;
using WpfKb.Controls;
using WpfKb.LogicalKeys;
using DateTimeExtension = Util.Extensions.DateTimeExtension;
using Exceptions = Util.Exceptions;
using StringExtension = Util.Extensions.StringExtension;
using IntExtension = Util.Extensions.IntExtension;
using ObjectExtension = Util.Extensions.ObjectExtension;
using EnumExtension = Util.Extensions.EnumExtension;

namespace Entity {
    /// <summary>
    /// Holds no instance state. The only static state is the three keyboard lists below, which
    /// criaTecladoAlpha rebuilds and the key-press handlers read.
    /// </summary>
    public static class Extensions {
        /// <summary>
        /// Every OnScreenKey of the most recently built alpha keyboard. It is used only to attach
        /// the press handler to each key.
        /// </summary>
        private static List<OnScreenKey> _allOnScreenKeys;
        /// <summary>
        /// The logical keys behind those on-screen keys. The Shift and Caps handlers scan this list
        /// for CaseSensitiveKey and ShiftSensitiveKey instances and switch their shown labels.
        /// </summary>
        private static List<ILogicalKey> _allLogicalKeys;
        /// <summary>
        /// The subset of logical keys that are modifiers, the Shift and Caps keys of the layout.
        /// They are kept so their shown state can be synchronised with the real keyboard after each
        /// press.
        /// </summary>
        private static List<ModifierKeyBase> _modifierKeys;

        /// <summary>
        /// Fills a from/to pair of date editors from the shortcut chosen in the combo, measured
        /// from today's midnight. The combo's selected value is read as an integer, so the combo
        /// must have been filled with AtalhoData values, as fillShortcutData does. getIntValue
        /// gives -1 when nothing is selected.
        /// </summary>
        public static void setDataEdits(this ComboBoxEdit cbe, DateEdit datain, DateEdit datafn) {
            // Taking .Date drops the current time, so the ranges that start from today begin at
            // midnight. The end editors get endOfDay or a period end, so the last day is included.
            var dtRef = DateTime.Now.Date;
            var select = (Enums.AtalhoData)cbe.getIntValue();
            
            if (select.Equals(Enums.AtalhoData.Hoje)) {
                datain.EditValue = dtRef.Date;
                datafn.EditValue = dtRef.endOfDay();
            }  else if (select.Equals(Enums.AtalhoData.Ontem)) {
                datain.EditValue = dtRef.Date.AddDays(-1);
                datafn.EditValue = dtRef.Date.AddDays(-1).endOfDay();
            }  else if (select.Equals(Enums.AtalhoData.EssaSemana)) {
                // Weeks are taken as starting on Monday for both ends of the range.
                datain.EditValue = dtRef.startOfWeek(DayOfWeek.Monday);
                datafn.EditValue = dtRef.endOfWeek(DayOfWeek.Monday);
            }  else if (select.Equals(Enums.AtalhoData.EsseAno)) {
                datain.EditValue = dtRef.startOfYear();
                datafn.EditValue = dtRef.endOfYear();
            }  else if (select.Equals(Enums.AtalhoData.EsseMes)) {
                datain.EditValue = dtRef.startOfMonth();
                // endOfDay is applied on top of endOfMonth here and in the other month branches.
                // The year and week branches use endOfYear and endOfWeek as they stand.
                datafn.EditValue = dtRef.endOfMonth().endOfDay();
            }  else if (select.Equals(Enums.AtalhoData.ProximaSemana)) {
                // Next and last week reuse the current Monday-based week and shift both ends by
                // seven days, so the range always lines up with a whole week.
                datain.EditValue = dtRef.startOfWeek(DayOfWeek.Monday).AddDays(7);
                datafn.EditValue = dtRef.endOfWeek(DayOfWeek.Monday).AddDays(7);
            }  else if (select.Equals(Enums.AtalhoData.ProximoAno)) {
                // The year is shifted before its start and end are taken, so the range is the
                // whole next calendar year, not twelve months from today.
                datain.EditValue = dtRef.AddYears(1).startOfYear();
                datafn.EditValue = dtRef.AddYears(1).endOfYear();
            }  else if (select.Equals(Enums.AtalhoData.ProximoMes)) {
                datain.EditValue = dtRef.AddMonths(1).startOfMonth();
                datafn.EditValue = dtRef.AddMonths(1).endOfMonth().endOfDay();
            }  else if (select.Equals(Enums.AtalhoData.UltimaSemana)) {
                datain.EditValue = dtRef.startOfWeek(DayOfWeek.Monday).AddDays(-7);
                datafn.EditValue = dtRef.endOfWeek(DayOfWeek.Monday).AddDays(-7);
            }  else if (select.Equals(Enums.AtalhoData.Ultimos7Dias)) {
                // Today counts as one of the days. With today as day 10, AddDays(-6) starts on day
                // 4, and days 4 through 10 make seven days.
                datain.EditValue = dtRef.AddDays(-6);
                datafn.EditValue = dtRef.endOfDay();
            }  else if (select.Equals(Enums.AtalhoData.Ultimos30Dias)) {
                // The same rule applies for thirty days: AddDays(-29) plus today gives 30 calendar
                // days.
                datain.EditValue = dtRef.AddDays(-29);
                datafn.EditValue = dtRef.endOfDay();
            }  else if (select.Equals(Enums.AtalhoData.UltimoAno)) {
                datain.EditValue = dtRef.AddYears(-1).startOfYear();
                datafn.EditValue = dtRef.AddYears(-1).endOfYear();
            }  else if (select.Equals(Enums.AtalhoData.UltimoMes)) {
                datain.EditValue = dtRef.AddMonths(-1).startOfMonth();
                datafn.EditValue = dtRef.AddMonths(-1).endOfMonth().endOfDay();
            }  else if (select.Equals(Enums.AtalhoData.Customizado)) {
                // The custom choice clears both editors so that the user types the range.
                datain.EditValue = null;
                datafn.EditValue = null;
            }  else {
                // Any value not matched by the branches above ends here with an ExceptionFP.
                throw new Exceptions.ExceptionFP("Não foi possível determinar o atalho");
            }
        }

        /// <summary>
        /// Reads the editor's display text, not its EditValue. A masked but empty editor shows only
        /// slashes and underscores, so an empty string after removing them means no date, and the
        /// fixed 1900-01-01 is returned without parsing. Any other text goes to DateTime.Parse with
        /// the current culture, which throws a FormatException when the text is not a date.
        /// </summary>
        public static DateTime toDateTime(this DateEdit txtDate) {
            if (string.IsNullOrEmpty(txtDate.DisplayText.Replace("/", string.Empty).Replace("_", string.Empty)))
                return new DateTime(1900, 1, 1);
            return DateTime.Parse(txtDate.DisplayText);
        }


        /// <summary>
        /// Returns the last second of the editor's day. 10:20 on day D becomes midnight of D, then
        /// midnight of D+1, then 23:59:59 on D. An empty editor gives 23:59:59 on the 1900 fallback
        /// day.
        /// </summary>
        public static DateTime getEndOfDay(this DateEdit txtDate) {
            var dateTime = txtDate.toDateTime();
            dateTime = dateTime.Date;
            dateTime = dateTime.AddDays(1);
            return dateTime.AddSeconds(-1);
        }


        /// <summary>
        /// Returns midnight of the date in the editor, or of the 1900 fallback when the editor is
        /// empty.
        /// </summary>
        public static DateTime getStartOfDay(this DateEdit txtDate) {
            return txtDate.toDateTime().Date;
        }

        /// <summary>
        /// A null editor, empty text, or text that DateTime.TryParse rejects all yield
        /// Util.Tool.getDefaultDateTime(). Otherwise the text is converted by the string toDateTime
        /// extension, so the successful TryParse acts only as a check.
        /// </summary>
        public static DateTime getDateTimeValue(this DateEdit txt) {
            return txt != null ? StringExtension.isEmpty(txt.DisplayText) ? Util.Tool.getDefaultDateTime() : DateTime.TryParse(txt.DisplayText, out var dt) ? txt.DisplayText.toDateTime() : Util.Tool.getDefaultDateTime() : Util.Tool.getDefaultDateTime();
        }
        #region ComboBox
        /// <summary>
        /// Like the other fillFrom_ methods below, adds one ItemCombobox per enum value, with the
        /// description as text and the integer value as a string. getIntValue and
        /// selectIndexFromIntValue read that format back. The items are not cleared first, so
        /// calling it twice lists every value twice.
        /// </summary>
        public static void fillFrom_TIPO_CONTATO(this ComboBoxEdit cbe) {
            foreach (var a in (Cli_For_Contato.TipoContato[])Enum.GetValues(typeof(Cli_For_Contato.TipoContato))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_COBRANCA_COUVERT(this ComboBoxEdit cbe) {
            foreach (var a in (Entity.Configs.Gourmet_Config.TIPO_COBRANCA_COUVERT[])Enum.GetValues(typeof(Entity.Configs.Gourmet_Config.TIPO_COBRANCA_COUVERT))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_APOS_EFETIVAR_ToGourmet(this ComboBoxEdit cbe) {
            // Enum.GetValues returns one entry per member name, so members that share a number
            // would appear more than once. Distinct keeps each number once, while the fillers
            // without Distinct list every alias.
            foreach (var a in ((Entity.Configs.Gourmet_Config.APOS_EFETIVAR[])Enum.GetValues(typeof(Entity.Configs.Gourmet_Config.APOS_EFETIVAR))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_APOS_EFETIVAR_ToPdv(this ComboBoxEdit cbe) {
            foreach (var a in ((Entity.Configs.Saida_Config.APOS_EFETIVAR[])Enum.GetValues(typeof(Entity.Configs.Saida_Config.APOS_EFETIVAR))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_DATA_REAJUSTE(this ComboBoxEdit cbe) {
            foreach (var a in ((Produto.TIPO_DATA_REAJUSTE[])Enum.GetValues(typeof(Produto.TIPO_DATA_REAJUSTE))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_IMPRESSAO_AUTO_ITEM(this ComboBoxEdit cbe) {
            foreach (var a in ((Entity.Enumerators.TipoImpressaoRallenorItem[])Enum.GetValues(typeof(Entity.Enumerators.TipoImpressaoRallenorItem))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_IMPRESSAO_AUTO_MOV(this ComboBoxEdit cbe) {
            foreach (var a in ((Entity.Enumerators.TipoImpressaoRallenorMovimento[])Enum.GetValues(typeof(Entity.Enumerators.TipoImpressaoRallenorMovimento))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_MODO_ABERTURA(this ComboBoxEdit cbe) {
            foreach (var a in ((Entity.Configs.Gourmet_Config.MODO_ABERTURA[])Enum.GetValues(typeof(Entity.Configs.Gourmet_Config.MODO_ABERTURA))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_STATUS_MESA(this ComboBoxEdit cbe) {
            foreach (var a in ((Movimento_Mesa.STATUS_MESA[])Enum.GetValues(typeof(Movimento_Mesa.STATUS_MESA))).Distinct()) {
                // The FECHADA member gets a fixed label instead of its description; every other
                // member uses its description.
                var item = new ItemCombobox {
                    Text = a.Equals(Movimento_Mesa.STATUS_MESA.FECHADA)
                        ? "Fechada"
                        : a.toStringDescription(),
                    Value = a.toInt().ToString()
                };
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_MESA(this ComboBoxEdit cbe) {
            foreach (var a in ((Mesa.TIPO_MESA[])Enum.GetValues(typeof(Mesa.TIPO_MESA))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();

                // ENTREGADOR is compared by its integer value and left out of the list. The item
                // is built anyway and then discarded.
                if (!EnumExtension.toInt(a).Equals(EnumExtension.toInt(Mesa.TIPO_MESA.ENTREGADOR)))
                    cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_ADICIONAL(this ComboBoxEdit cbe) {
            foreach (var a in ((Adicional.TIPO_ADICIONAL[])Enum.GetValues(typeof(Adicional.TIPO_ADICIONAL))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        /// <summary>
        /// Multi-select filler. The enum's default member, the one with value 0, is skipped. Every
        /// other day is both added and selected, so the combo starts with all of those days
        /// checked.
        /// </summary>
        public static void fillFromDiasSemanaSql(this ComboBoxEdit cbe) {
            foreach (Util.Enumerators.DiasSemanaSql a in Enum.GetValues(typeof(Util.Enumerators.DiasSemanaSql))) {
                if (!a.Equals(default(Util.Enumerators.DiasSemanaSql))) {
                    ItemCombobox item = new ItemCombobox();
                    item.Text = EnumExtension.toStringDescription(a);
                    item.Value = EnumExtension.toInt(a).ToString();
                    cbe.Items.Add(item);
                    cbe.SelectedItems.Add(item);
                }
            }
        }

        public static void fillFrom_COBRANCA_TAXA_ENTREGA(this ComboBoxEdit cbe) {
            foreach (var a in ((Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA[])Enum.GetValues(typeof(Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA(this ComboBoxEdit cbe) {
            foreach (var a in ((Entity.Configs.Gourmet_Config.FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA[])Enum.GetValues(typeof(Entity.Configs.Gourmet_Config.FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_MODO_CARREGAR_ITENS(this ComboBoxEdit cbe) {
            foreach (var a in ((Entity.Configs.Gourmet_Config.MODO_CARREGAR_ITENS[])Enum.GetValues(typeof(Entity.Configs.Gourmet_Config.MODO_CARREGAR_ITENS))).Distinct()) {
                ItemCombobox item = new ItemCombobox {
                    Text = a.toStringDescription(),
                    Value = a.toInt().ToString()
                };
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_VEICULO(this ComboBoxEdit cbe) {
            foreach (var a in (Veiculo.TIPO_VEICULO[])Enum.GetValues(typeof(Veiculo.TIPO_VEICULO))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_BALANCA_MARCA(this ComboBoxEdit cbe) {
            foreach (var a in (Impressoras.BALANCA_MARCA[])Enum.GetValues(typeof(Impressoras.BALANCA_MARCA))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_COMBUSTIVEL(this ComboBoxEdit cbe) {
            foreach (var a in (Veiculo.TIPO_COMBUSTIVEL[])Enum.GetValues(typeof(Veiculo.TIPO_COMBUSTIVEL))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_ORIGEM_MERCADORIA(this ComboBoxEdit cbe) {
            foreach (var a in (Produto.ORIGEM_MERCADORIA[])Enum.GetValues(typeof(Produto.ORIGEM_MERCADORIA))) {
                ItemCombobox item = new ItemCombobox();
                // The text shows the number before the description, as in "2 - description", while
                // Value holds the number alone.
                item.Text = EnumExtension.toInt(a) + " - " + EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_PERFIL_SPED(this ComboBoxEdit cbe) {
            foreach (var a in ((Filial.PERFIL_APRESENTACAO_SPED[])Enum.GetValues(typeof(Filial.PERFIL_APRESENTACAO_SPED))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_INDICADOR_ATIVIDADE_SPED(this ComboBoxEdit cbe) {
            foreach (var a in ((Filial.INDICADOR_ATIVIDADE_SPED[])Enum.GetValues(typeof(Filial.INDICADOR_ATIVIDADE_SPED))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_REGIME_INCIDENCIA_TRIBUTARIA(this ComboBoxEdit cbe) {
            foreach (var a in ((Filial.REGIME_INCIDENCIA_TRIBUTARIA[])Enum.GetValues(typeof(Filial.REGIME_INCIDENCIA_TRIBUTARIA))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_INDICADOR_NATUREZA_PESSOA_JURIDICA(this ComboBoxEdit cbe) {
            foreach (var a in (Filial.INDICADOR_NATUREZA_PESSOA_JURIDICA[])Enum.GetValues(typeof(Filial.INDICADOR_NATUREZA_PESSOA_JURIDICA))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_CONTRIBUICAO_APURADA(this ComboBoxEdit cbe) {
            foreach (var a in (Filial.TIPO_CONTRIBUICAO_APURADA[])Enum.GetValues(typeof(Filial.TIPO_CONTRIBUICAO_APURADA))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        /// <summary>
        /// With firstItemEmpty, a blank item whose Value is "0" comes first, and getIntValue
        /// returns 0 when it is chosen. Its Text is never set.
        /// </summary>
        public static void fillFrom_PRIORIDADE(this ComboBoxEdit cbe, bool firstItemEmpty = false) {
            if (firstItemEmpty)
                cbe.Items.Add(new ItemCombobox { Value = "0" });
            foreach (var a in (Movimento_OS.PRIORIDADE[])Enum.GetValues(typeof(Movimento_OS.PRIORIDADE))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_BAIXA_ESTOQUE(this ComboBoxEdit cbe) {
            foreach (var a in (Operacao.TIPO_BAIXA_ESTOQUE[])Enum.GetValues(typeof(Operacao.TIPO_BAIXA_ESTOQUE))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_DATA_OS(this ComboBoxEdit cbe) {
            foreach (var a in ((Movimento_OS.TIPO_DATA_OS[])Enum.GetValues(typeof(Movimento_OS.TIPO_DATA_OS))).Distinct()) {
                var item = new ItemCombobox {
                    Text = EnumExtension.toStringDescription(a),
                    Value = EnumExtension.toInt(a).ToString()
                };
                cbe.Items.Add(item);
            }
        }

        /// <summary>
        /// Adds a blank first entry with Value "0", the same shape as the optional entry in
        /// fillFrom_PRIORIDADE.
        /// </summary>
        private static void insertEmptyValue(this ComboBoxEdit cbe) {
            cbe.Items.Add(new ItemCombobox {
                Text = string.Empty,
                Value = 0.ToString()
            });
        }

        public static void fillFrom_PRECO_CALCULO_COMBINACOES(this ComboBoxEdit cbe) {
            foreach (var a in ((Entity.Configs.Gourmet_Config.TIPO_CALCULO_COMBINACOES[])Enum.GetValues(typeof(Entity.Configs.Gourmet_Config.TIPO_CALCULO_COMBINACOES))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_CAMPO_ORDENACAO(this ComboBoxEdit cbe) {
            foreach (var a in (LayoutImpressao.CAMPO_ORDENACAO[])Enum.GetValues(typeof(LayoutImpressao.CAMPO_ORDENACAO))) {
                ItemCombobox item = new ItemCombobox {
                    Text = a.toStringDescription(),
                    Value = a.toInt().ToString()
                };
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_VALOR_ARREDONDAMENTO(this ComboBoxEdit cbe) {
            foreach (var a in (ProdutoPreco.VALOR_ARREDONDAMENTO[])Enum.GetValues(typeof(ProdutoPreco.VALOR_ARREDONDAMENTO))) {
                ItemCombobox item = new ItemCombobox {
                    Text = a.toStringDescription(),
                    Value = a.toInt().ToString()
                };
                cbe.Items.Add(item);
            }
        }

        /// <summary>
        /// Clears and refills the date shortcuts, then selects the logged-in user's default. That
        /// default is used as a list position, not an enum value. The positions follow
        /// Enum.GetValues, which orders members by value.
        /// </summary>
        public static void fillShortcutData(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            foreach (var a in (Entity.Enumerators.AtalhoData[])Enum.GetValues(typeof(Entity.Enumerators.AtalhoData))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }

            cbe.SelectedIndex = Login.get.User.DefaultShortcutData;
        }

        public static void fillFrom_TIPO_DATA_COMPLETO(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            // Distinct: the other spellings of a date share its value and would repeat it.
            foreach (var a in ((Util.Enumerators.TipoData[])Enum.GetValues(typeof(Util.Enumerators.TipoData))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
            // Fillers that clear their items also preselect the first entry, so a value is chosen
            // from the start.
            cbe.SelectedIndex = 0;
        }

        public static void fillFrom_TIPO_DATA(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            foreach (var a in (Entity.Reports.RelVendas.TIPO_DATA[])Enum.GetValues(typeof(Entity.Reports.RelVendas.TIPO_DATA))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
            cbe.SelectedIndex = 0;
        }

        public static void fillFrom_TIPO_BUSCA_MOVIMENTO(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            foreach (var a in ((Movimento.TIPO_BUSCA_MOVIMENTO[])Enum.GetValues(typeof(Movimento.TIPO_BUSCA_MOVIMENTO))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
            cbe.SelectedIndex = 0;
        }

        public static void fillFrom_MODELO_SAT(this ComboBoxEdit cbe) {
            foreach (var a in ((Filial.MODELO_SAT[])Enum.GetValues(typeof(Filial.MODELO_SAT))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TECNICO_RESPONSAVEL(this ComboBoxEdit cbe) {
            foreach (var a in (Filial.RESPONSAVEL_TECNICO[])Enum.GetValues(typeof(Filial.RESPONSAVEL_TECNICO))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_SITUACAO_BUSCA_VENDA(this ComboBoxEdit cbe) {
            foreach (var a in ((Movimento_NFe.SITUACAO_BUSCA_VENDA[])Enum.GetValues(typeof(Movimento_NFe.SITUACAO_BUSCA_VENDA))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TOTALIZADOR_VENDAS_ORDER_BY(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            foreach (var a in (Entity.Reports.RelTotalizadorVendas.TOTALIZADOR_VENDAS_ORDER_BY[])Enum.GetValues(typeof(Entity.Reports.RelTotalizadorVendas.TOTALIZADOR_VENDAS_ORDER_BY))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_TIPO_DATA_RELATORIO(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            foreach (var a in ((Movimento_NFe.TIPO_DATA_RELATORIO[])Enum.GetValues(typeof(Movimento_NFe.TIPO_DATA_RELATORIO))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
            cbe.SelectedIndex = 0;
        }

        public static void fillFrom_filtroCartao(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            foreach (var a in ((Financeiro_Conta.FILTRO_CARTAO[])Enum.GetValues(typeof(Financeiro_Conta.FILTRO_CARTAO))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
            cbe.SelectedIndex = 0;
        }

        public static void fillFrom_SituacaoSpc(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            foreach (var a in (Cli_For.SITUACAO_SPC[])Enum.GetValues(typeof(Cli_For.SITUACAO_SPC))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
            cbe.SelectedIndex = 0;
        }

        public static void fillFrom_MODO_DE_ENVIO(this ComboBoxEdit cbe) {
            foreach (var a in (Filial.MODO_DE_ENVIO[])Enum.GetValues(typeof(Filial.MODO_DE_ENVIO))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_ModeloImpressaoNfce(this ComboBoxEdit cbe) {
            cbe.Items.Clear();
            foreach (var a in ((Filial.MODELO_IMPRESSAO_NFCE[])Enum.GetValues(typeof(Filial.MODELO_IMPRESSAO_NFCE))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = EnumExtension.toInt(a).ToString();
                cbe.Items.Add(item);
            }
            cbe.SelectedIndex = 0;
        }

        public static void fillFrom_TIPO_NATUREZA_OPERACAO(this ComboBoxEdit cbe) {
            insertEmptyValue(cbe);

            foreach (var a in ((Entity.Sintegra.Sintegra.TIPO_NATUREZA_OPERACAO[])Enum.GetValues(typeof(Entity.Sintegra.Sintegra.TIPO_NATUREZA_OPERACAO))).Distinct()) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = ((int)a).ToString();
                cbe.Items.Add(item);
            }
        }

        public static void fillFrom_ORDENACAO_ESTOQUE(this ComboBoxEdit cbe) {
            foreach (var a in (Entity.Enumerators.OrdenacaoEstoque[])Enum.GetValues(typeof(Entity.Enumerators.OrdenacaoEstoque))) {
                ItemCombobox item = new ItemCombobox();
                item.Text = EnumExtension.toStringDescription(a);
                item.Value = ((int)a).ToString();
                cbe.Items.Add(item);
            }
        }

        /// <summary>
        /// Parses the selected item's Value as a Guid. Guid.Parse throws a FormatException when
        /// that Value is not a Guid, for example in combos filled with integer strings. No
        /// selection gives Guid.Empty.
        /// </summary>
        public static Guid getGuidValue(this ComboBoxEdit cbe) {
            return cbe.SelectedItem != null ? Guid.Parse(((ItemCombobox)cbe.SelectedItem ?? new ItemCombobox()).Value) : Guid.Empty;
        }

        /// <summary>
        /// For multi-select combos, whose EditValue is read as a list of value strings. Entries
        /// that are not Guids are skipped silently, and no selection gives an empty list rather
        /// than null.
        /// </summary>
        public static List<Guid> getGuidValues(this ComboBoxEdit cbe) {
            var values = new List<Guid>();
            if (cbe.EditValue != null) {
                foreach (var x in cbe.EditValue as List<object>) {
                    if (Guid.TryParse((string)x, out var guid))
                        values.Add(guid);
                }
            }
            return values;
        }

        /// <summary>
        /// Returns -1 both when nothing is selected and when the Value is not an integer, so a -1
        /// result cannot tell those cases apart from an enum member valued -1.
        /// </summary>
        public static int getIntValue(this ComboBoxEdit cbe) {
            if (cbe.SelectedItem != null) {
                if (int.TryParse(((ItemCombobox)cbe.SelectedItem ?? new ItemCombobox()).Value, out var value))
                    return value;
                return -1;
            }
            return -1;
        }
        
        /// <summary>
        /// Multi-select counterpart of getIntValue. Values that fail int.TryParse are dropped, so
        /// the list can be shorter than the selection.
        /// </summary>
        public static List<int> getIntValues(this ComboBoxEdit cbe) {
            var values = new List<int>();
            if (cbe.EditValue != null) {
                foreach (var x in cbe.EditValue as List<object>) {
                    if (int.TryParse((string)x, out var guid))
                        values.Add(guid);
                }
            }
            return values;
        }

        /// <summary>
        /// Returns the raw Value string, for example "3", not the display text. The result is an
        /// empty string when nothing is selected.
        /// </summary>
        public static string getStringValue(this ComboBoxEdit cbe) {
            return cbe.SelectedItem != null ? ((ItemCombobox)cbe.SelectedItem ?? new ItemCombobox()).Value : string.Empty;
        }
        
        /// <summary>
        /// Unlike the Guid, int and char list readers, this one casts every entry to string without
        /// filtering.
        /// </summary>
        public static List<string> getStringValues(this ComboBoxEdit cbe) {
            var values = new List<string>();
            if (cbe.EditValue != null) values = (cbe.EditValue as List<object>).Cast<string>().ToList();
            return values;
        }

        /// <summary>
        /// Returns the first character of the Value, or '\0' when nothing is selected or the Value
        /// is empty. Longer values are cut to their first character.
        /// </summary>
        public static char getCharValue(this ComboBoxEdit cbe) {
            if (cbe.SelectedItem != null) {
                var charByte = ((ItemCombobox)cbe.SelectedItem ?? new ItemCombobox()).Value.ToCharArray();
                return charByte.Length.isGreaterThanZero() ? charByte[0] : '\0';
            }
            return '\0';
        }
        
        /// <summary>
        /// char.TryParse accepts only one-character strings, so longer values are dropped from the
        /// list.
        /// </summary>
        public static List<char> getCharValues(this ComboBoxEdit cbe) {
            var values = new List<char>();
            if (cbe.EditValue != null) {
                foreach (var x in cbe.EditValue as List<object>) {
                    if (char.TryParse((string)x, out var guid))
                        values.Add(guid);
                }
            }
            return values;
        }

        /// <summary>
        /// Selects the first item whose Value equals the given string, using an ordinal comparison;
        /// every item must be an ItemCombobox. When no item matches, the loop ends with index equal
        /// to the item count and the first item is selected.
        /// </summary>
        public static void selectIndexFromStringValue(this ComboBoxEdit combo, string value) {
            var index = 0;
            foreach (ItemCombobox item in combo.Items) {
                if (item.Value.Equals(value)) {
                    combo.SelectedIndex = index;
                    return;
                }
                index++;
            }

            if (index == combo.Items.Count) {
                combo.SelectedIndex = 0;
            } else {
                combo.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Makes the selection match the list exactly. Items whose Value is in values are added and
        /// all others removed, so earlier selections missing from the list are cleared.
        /// </summary>
        public static void selectIndexFromStringValues(this ComboBoxEdit combo, List<string> values) {
            foreach (ItemCombobox item in combo.Items) {
                if (values.Contains(item.Value))
                    combo.SelectedItems.Add(item);
                else
                    combo.SelectedItems.Remove(item);
            }
        }

        /// <summary>
        /// Matches on the decimal string of the number, for example 3 becomes "3", the form the
        /// fillers store.
        /// </summary>
        public static void selectIndexFromIntValue(this ComboBoxEdit combo, int value) => combo.selectIndexFromStringValue(value.ToString());

        /// <summary>
        /// Adjusts the masks of a from/to pair to the date type chosen in cb. setDefault forces the
        /// date-only mask without reading the combo. Date types other than the three tested here
        /// leave masks and values unchanged.
        /// </summary>
        public static void changeMaskDate(this ComboBoxEdit cb, DateEdit txtSearch_DataIN, DateEdit txtSearch_DataFN, bool setDefault = false) {
            if (setDefault) {
                txtSearch_DataIN.Mask = "dd/MM/yyyy";
                txtSearch_DataFN.Mask = "dd/MM/yyyy";
            } else {
                // The selected value is cast to TipoData, so the combo is expected to be filled
                // from that enum, for example by fillFrom_TIPO_DATA_COMPLETO.
                var type = (Util.Enumerators.TipoData)cb.getIntValue();
                if (type.Equals(Util.Enumerators.TipoData.CompetenciaFiscalEntrada)) {
                    txtSearch_DataIN.Mask = txtSearch_DataFN.Mask = "dd/MM/yyyy";
                } else if (type.Equals(Util.Enumerators.TipoData.DataEntrada) || type.Equals(Util.Enumerators.TipoData.DataSaida)) {
                    // Entry and exit dates switch to a mask with time, and the current values are
                    // widened to the start of the first day and the end of the last. A range from
                    // day D to day E then covers D 00:00:00 to E 23:59:59.
                    txtSearch_DataIN.Mask = txtSearch_DataFN.Mask = "dd/MM/yyyy HH:mm:ss";
                    DateTime dtIni = txtSearch_DataIN.getStartOfDay();
                    DateTime dtFin = txtSearch_DataFN.getEndOfDay();
                    // Values are written back only when isNotDefaultDate accepts them, so dates it
                    // treats as default are not put into the editors.
                    if (dtIni.isNotDefaultDate())
                        txtSearch_DataIN.EditValue = dtIni;

                    if (dtFin.isNotDefaultDate())
                        txtSearch_DataFN.EditValue = dtFin;
                }
            }
        }

        /// <summary>
        /// Casts the selected item itself, usually an ItemCombobox, to T. With no selection it
        /// returns default(T), which is null for reference types and the zero value for value
        /// types.
        /// </summary>
        public static T toObj<T>(this ComboBoxEdit cb) {
            var obj = cb.SelectedItem;
            if (obj == null) 
                obj = default(T);
            return (T)obj;
        }
        #endregion
        #region SpinEdit
        /// <summary>
        /// Parses the displayed text. A display that int.TryParse rejects, such as one with a
        /// decimal part, gives 0, as do a null editor and null text.
        /// </summary>
        public static int getIntValue(this SpinEdit txt) {
            return txt != null && txt.DisplayText != null && int.TryParse(txt.DisplayText.ToString(), out var intValue) ? intValue : 0;
        }

        /// <summary>
        /// A null editor passes null to short.TryParse, which fails, so the result is 0. Values
        /// outside the short range also give 0.
        /// </summary>
        public static short getShortValue(this SpinEdit txt) {
            return short.TryParse(txt?.DisplayText, out var value) ? value : (short)0;
        }
        #endregion
        #region TextEdit
        /// <summary>
        /// A null editor, empty text, or text that is not an int under the current culture all give
        /// 0.
        /// </summary>
        public static int getIntValue(this TextEdit txt) {
            return txt != null ? string.IsNullOrEmpty(txt.DisplayText) ? 0 : int.TryParse(txt.DisplayText, out var intValue) ? intValue : 0 : 0;
        }

        /// <summary>
        /// Uses the same fallbacks as the int reader. decimal.TryParse uses the current culture, so
        /// "1,5" and "1.5" read differently depending on the machine's settings.
        /// </summary>
        public static decimal getDecimalValue(this TextEdit txt) {
            return txt != null ? string.IsNullOrEmpty(txt.DisplayText) ? 0.0M : decimal.TryParse(txt.DisplayText, out decimal decValue) ? decValue : 0.0M : 0.0M;
        }

        /// <summary>
        /// Converts EditValue using separators worked out from the display text; the display must
        /// first parse as a decimal, or the result is 0. If the decimal separator is still the
        /// default dot and the mask is a letter plus a digit count, such as n2, the character at
        /// that count plus one from the end becomes the separator. For 1.234,56 with n2, length 8,
        /// position 8 - 3 = 5 is the comma, and the group separator becomes a dot.
        /// </summary>
        public static decimal getDecimalValueEditValue(this TextEdit value, string separadorDecimal = ".", string separadorMilhar = ",") {
            if (value != null && decimal.TryParse(value.DisplayText, out var rst)) {
                // A mask ending in 0 has no decimal digits, and a display no longer than the digit
                // count has no separator to find, so in both cases the passed separators are kept.
                if (separadorDecimal.Equals(".") && value.Mask.Length > 1 && !value.Mask.Substring(1).Equals("0") && value.DisplayText.Length > value.Mask.Substring(1).toInt()) {
                    separadorDecimal = value.DisplayText.Substring(value.DisplayText.Length - (value.Mask.Substring(1).toInt() + 1), 1);
                    if (separadorDecimal.Equals(","))
                        separadorMilhar = ".";
                }

                // Convert.ToDecimal applies the format info only when EditValue is a string.
                // Numeric EditValues are converted directly.
                return Convert.ToDecimal(value.EditValue, new NumberFormatInfo { NumberDecimalSeparator = separadorDecimal, NumberGroupSeparator = separadorMilhar });
            }

            return 0.0M;
        }

        /// <summary>
        /// Uses the same null, empty and parse fallbacks as the int reader, with long range.
        /// </summary>
        public static long getLongValue(this TextEdit txt) {
            return txt != null ? string.IsNullOrEmpty(txt.DisplayText) ? 0 : long.TryParse(txt.DisplayText, out long longValue) ? longValue : 0 : 0;
        }

        public static DateTime getDateTimeValue(this TextEdit txt) {
            return txt != null ? string.IsNullOrEmpty(txt.DisplayText) ? Util.Tool.getDefaultDateTime() : DateTime.TryParse(txt.DisplayText, out var dt) ? dt : Util.Tool.getDefaultDateTime() : Util.Tool.getDefaultDateTime();
        }

        public static string getStringValue(this TextEdit value) {
            // Returns the formatted DisplayText, but only when EditValue holds something. A null
            // or empty EditValue gives an empty string even if the display shows mask characters.
            return value != null ? value.EditValue == null || value.EditValue.ToString().isEmpty() ? string.Empty : value.DisplayText : string.Empty;
        }

        /// <summary>
        /// Returns the raw EditValue as text, without the editor's formatting.
        /// </summary>
        public static string getStringEditValue(this TextEdit value) => value?.EditValue != null ? value.EditValue.ToString() : string.Empty;

        /// <summary>
        /// Parses a time-only display by putting a fixed date in front of it, so "14:30" becomes
        /// 14:30 on 1900-01-01. Text that still fails to parse gives the default date.
        /// </summary>
        public static DateTime getHourValue(this TextEdit txt) {
            return txt != null ? string.IsNullOrEmpty(txt.DisplayText) ? Util.Tool.getDefaultDateTime() : DateTime.TryParse("1900-1-1 " + txt.DisplayText, out var dt) ? dt : Util.Tool.getDefaultDateTime() : Util.Tool.getDefaultDateTime();
        }

        public static Guid getGuidValue(this TextEdit txt) {
            return txt != null ? string.IsNullOrEmpty(txt.DisplayText) ? Guid.Empty : Guid.TryParse(txt.DisplayText, out var a) ? a : Guid.Empty : Guid.Empty;
        }

        /// <summary>
        /// Focus comes first so that the selection applies to the focused editor.
        /// </summary>
        public static void focusAndSelectAll(this TextEdit txt) {
            txt.Focus();
            txt.SelectAll();
        }

        public static void selectAllAndFocus(this TextEdit value) => value.focusAndSelectAll();

        /// <summary>
        /// Converts a span to hours with a fraction: 90 minutes gives 90 / 60 = 1.5. The double is
        /// then turned into a decimal by toDecimal with the given separator arguments.
        /// </summary>
        public static decimal toHora(this TimeSpan timeSpan) {
            return (timeSpan.TotalMinutes / 60).toDecimal(",", ".");
        }

        public static float getFloatValue(this TextEdit txt) {
            // A null editor gives null text, which float.TryParse rejects, so the result is 0.
            return float.TryParse(txt?.DisplayText, out float sRet) ? sRet : 0;
        }

        public static decimal getDecimalValue(this Label txt) {
            // Reads the label's Content as text and parses it under the current culture. Empty or
            // non-numeric text gives 0.
            return txt != null ? string.IsNullOrEmpty(txt.Content.ToString()) ? 0.0M : decimal.TryParse(txt.Content.ToString(), out decimal decValue) ? decimal.Parse(txt.Content.ToString()) : 0.0M : 0.0M;
        }
        #endregion
        #region GridControl
        /// <summary>
        /// Focuses the grid, moves the view's focus to the first row, and selects the row whose
        /// handle is 0.
        /// </summary>
        public static void selectFirstItem(this GridControl gridControl) {
            gridControl.Focus();
            gridControl.View.MoveFirstRow();
            gridControl.SelectItem(0);
        }

        /// <summary>
        /// Reads a cell's display text, not its value, and converts it when T is Guid, string or
        /// int; for any other T the text is cast directly. With rowIndex -1 the first selected row
        /// handle of table.Grid is used. Otherwise rowIndex is a visible index and is turned into a
        /// handle.
        /// </summary>
        public static T getValueFromRow<T>(this GridControl gridControl, TableView table, string fieldName, int rowIndex = -1) {
            int rowHandle = 0;
            var typeObj = typeof(T);

            // The selected handles come back as an Array, so the first one is read through
            // GetValue and parsed from its string form.
            if (rowIndex.Equals(-1))
                rowHandle = int.Parse(table.Grid.GetSelectedRowHandles().GetValue(0).ToString());
            else
                rowHandle = gridControl.GetRowHandleByVisibleIndex(rowIndex);

            // The column is looked up on table.Grid but the text is read from gridControl, so both
            // must be the same grid for the handle and column to match.
            GridColumn tbColumn = table.Grid.Columns[fieldName];
            var gridValue = gridControl.GetCellDisplayText(rowHandle, tbColumn);
            object val = gridValue;

            if (typeObj == typeof(Guid)) val = new Guid(val.ToString());
            else if (typeObj == typeof(string)) val = val.ToString();
            else if (typeObj == typeof(int)) val = int.Parse(val.ToString());

            return (T)val;
        }

        /// <summary>
        /// Reads the cell's underlying value rather than its text and converts it with
        /// Convert.ChangeType. With rowIndex -1, First() takes the first selected handle and throws
        /// when nothing is selected. Otherwise the visible index is turned into a handle, stored
        /// back in rowIndex.
        /// </summary>
        public static T getValueFromRow<T>(this GridControl gridControl, string fieldName, int rowIndex = -1) {
            if (rowIndex.Equals(-1))
                rowIndex = gridControl.GetSelectedRowHandles().First();
            else
                rowIndex = gridControl.GetRowHandleByVisibleIndex(rowIndex);

            var gridValue = gridControl.GetCellValue(rowIndex, gridControl.Columns[fieldName]);

            return (T)Convert.ChangeType(gridValue, typeof(T));
        }

        /// <summary>
        /// Requires exactly one selected row. Zero or several rows throw a plain Exception carrying
        /// a message for the user.
        /// </summary>
        public static void validSelectedRow(this GridControl grid) {
            if (grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        /// <summary>
        /// Requires at least one selected row.
        /// </summary>
        public static void validSelectedRows(this GridControl grid) {
            if (grid.GetSelectedRowHandles().Length.isLessThanEqualToZero())
                throw new Exception("Selecione um registro.");
        }

        /// <summary>
        /// Rejects only several selected rows; zero selected rows pass.
        /// </summary>
        public static void validSelectedUnicoRegistro(this GridControl grid) {
            if (grid.GetSelectedRowHandles().Length > 1)
                throw new Exception("Selecione apenas um registro.");
        }

        /// <summary>
        /// Takes the first selected row handle, converts it to string and back to int, and returns
        /// that row's display text for the named column.
        /// </summary>
        public static string getStringValueFromSelectedItem(this GridControl grid, string fieldName) => grid.GetCellDisplayText(grid.GetSelectedRowHandles().GetValue(0).ToString().toInt(), grid.Columns[fieldName]).ToString();

        /// <summary>
        /// The display text is converted by toGuid, so the column must display a Guid string.
        /// </summary>
        public static Guid getGuidValueFromSelectedItem(this GridControl grid, string fieldName) => grid.GetCellDisplayText(grid.GetSelectedRowHandles().GetValue(0).ToString().toInt(), grid.Columns[fieldName]).toGuid();

        /// <summary>
        /// Checks that exactly one row is selected, then reads the Ide column unless another field
        /// is named.
        /// </summary>
        public static Guid getIdeFromSelectedItemAndValidateRow(this GridControl value, string fieldName = "Ide") {
            value.validSelectedRow();
            return value.getGuidValueFromSelectedItem(fieldName);
        }

        public static string getStringValueFromSelectedItemAndValidateRow(this GridControl grid, string fieldName) {
            grid.validSelectedRow();
            return grid.GetCellDisplayText(grid.GetSelectedRowHandles().GetValue(0).ToString().toInt(), grid.Columns[fieldName]).ToString();
        }

        /// <summary>
        /// Returns the row object for a row handle.
        /// </summary>
        private static object getSelectedItem(this GridControl value, int tableViewFocusedRowHandled) => value.GetRow(tableViewFocusedRowHandled);

        /// <summary>
        /// Uses CurrentItem, the focused row, not the selection, so the result can differ from the
        /// selected rows in multi-select grids.
        /// </summary>
        public static T getSelectedItem<T>(this GridControl value) => (T)value.CurrentItem;

        /// <summary>
        /// Builds the list from the selected row handles through GetRow, in the order the grid
        /// returns the handles.
        /// </summary>
        public static List<T> getListSelectedItens<T>(this GridControl value) => value.GetSelectedRowHandles().Select(i => (T)value.GetRow(i)).ToList();

        public static List<T> getListSelectedItensAndValidateRows<T>(this GridControl value) {
            value.validSelectedRows();
            return value.GetSelectedRowHandles().Select(i => (T)value.GetRow(i)).ToList();
        }

        /// <summary>
        /// Reads the grid's SelectedItems collection instead of row handles and casts each entry.
        /// </summary>
        public static List<T> getListSelectedItems<T>(this GridControl value) => value.SelectedItems.Cast<T>().ToList();

        public static string getStringValueFromSelectedItem(this GridControl grid, int rowHandle, string fieldName) => grid.GetCellDisplayText(rowHandle, grid.Columns[fieldName]).ToString();

        public static int getIntValueFromSelectedItem(this GridControl grid, string fieldName) => int.Parse(grid.getStringValueFromSelectedItem(fieldName));

        public static int getIntValueFromSelectedItemAndValidateRow(this GridControl value, string fieldName) {
            value.validSelectedRow();
            return value.getIntValueFromSelectedItem(fieldName);
        }

        public static decimal getDecimalValueFromSelectedItem(this GridControl grid, string fieldName) => decimal.Parse(grid.getStringValueFromSelectedItem(fieldName));

        public static Guid getGuidValueFromSelectedItem(this GridControl grid, int rowHandle, string fieldName) => grid.GetCellDisplayText(rowHandle, grid.Columns[fieldName]).toGuid();

        /// <summary>
        /// Returns one Guid per selected row handle, read from the display text of the named
        /// column.
        /// </summary>
        public static List<Guid> listGuidFromSelectedRows(this GridControl grid, string fieldName) => grid.GetSelectedRowHandles().Select(i => grid.getGuidValueFromSelectedItem(i, fieldName)).ToList();

        public static List<Guid> listIdesFromSelectedRows(this GridControl grid) => grid.listGuidFromSelectedRows("Ide");

        public static List<Guid> getListIdesFromSelectedItemsAndValidateRow(this GridControl grid) {
            grid.validSelectedRows();
            return grid.listIdesFromSelectedRows();
        }

        /// <summary>
        /// Makes the same check as validSelectedRow but throws ExceptionFP, so a caller catching
        /// that type specifically sees this case.
        /// </summary>
        public static void validRegistroSelecionado(this GridControl grid) {
            if (grid.GetSelectedRowHandles().Length != 1)
                throw new Exceptions.ExceptionFP("Selecione um registro.");
        }

        /// <summary>
        /// Delegates to the DataViewBase helper below, which scrolls first and then focuses the
        /// row.
        /// </summary>
        public static void scrollToRowHandle(this GridControl grid, int rowHandle) => grid.View.scrollToRowHandle(rowHandle);
        #endregion
        #region StringBuilder (SPED)
        /// <summary>
        /// Appends one SPED field and its closing pipe; first also writes the opening pipe, so
        /// first 0000 then X builds |0000|X|. A null value writes an empty field. Text is cleaned
        /// by removeCaracteresEspeciaisSPED, passed to formatMaxLenght when maxLenght is not 0, and
        /// then trimmed.
        /// </summary>
        public static void writeSPEDField(this StringBuilder str, string valor, bool first = false, int maxLenght = 0) {
            if (first)
                str.Append("|");

            if (valor == null)
                str.Append("|");
            else if (maxLenght.Equals(0))
                str.Append(valor.removeCaracteresEspeciaisSPED().Trim() + "|");
            else
                str.Append(valor.removeCaracteresEspeciaisSPED().formatMaxLenght(maxLenght).Trim() + "|");
        }

        /// <summary>
        /// casas is a minimum width padded with zeros, so 7 with casas 3 writes 007|. PadLeft never
        /// shortens, so 12345 stays 12345|. casas 0 writes the number as it is.
        /// </summary>
        public static void writeSPEDField(this StringBuilder str, int valor, int casas = 0) {
            if (casas.Equals(0))
                str.Append(valor + "|");
            else
                str.Append(valor.ToString().PadLeft(casas, '0') + "|");
        }

        /// <summary>
        /// Nullable form: no value writes an empty field; otherwise it behaves like the int
        /// overload.
        /// </summary>
        public static void writeSPEDField(this StringBuilder str, int? valor, int casas = 0) {
            if (!valor.HasValue)
                str.Append("|");
            else if (casas.Equals(0))
                str.Append(valor.Value + "|");
            else
                str.Append(valor.Value.ToString().PadLeft(casas, '0') + "|");
        }

        /// <summary>
        /// Writes a comma as the decimal separator and no group separator, so 1234.5 with two
        /// places writes 1234,50|. The n format always shows exactly casasDecimais decimal places.
        /// </summary>
        public static void writeSPEDField(this StringBuilder str, decimal valor, int casasDecimais = 2) {
            var nfi = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "" };
            str.Append(valor.ToString($"n{casasDecimais}", nfi) + "|");
        }

        /// <summary>
        /// Nullable form: no value writes an empty field; otherwise it uses the same comma format
        /// as the decimal overload.
        /// </summary>
        public static void writeSPEDField(this StringBuilder str, decimal? valor, int casasDecimais = 2) {
            if (!valor.HasValue)
                str.Append("|");
            else {
                var nfi = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "" };
                str.Append(valor.Value.ToString($"n{casasDecimais}", nfi) + "|");
            }
        }

        /// <summary>
        /// Dates are written as eight digits, day then month then year, with no separators. No
        /// value writes an empty field.
        /// </summary>
        public static void writeSPEDField(this StringBuilder str, DateTime? valor) {
            if (valor.HasValue)
                str.Append(valor.GetValueOrDefault().ToString("ddMMyyyy") + "|");
            else
                str.Append("|");
        }

        /// <summary>
        /// Uses the same eight-digit format, without a null case.
        /// </summary>
        public static void writeSPEDField(this StringBuilder str, DateTime valor) => str.Append(valor.ToString("ddMMyyyy") + "|");
        #endregion
        #region ScrollViewer
        /// <summary>
        /// Finds the ScrollViewer hosting the table's rows through the presenter's TemplatedParent
        /// and scrolls it. The presenter must be a ScrollContentPresenter inside a ScrollViewer
        /// template for the casts to succeed.
        /// </summary>
        public static void scrollDown(this TableView tableView, int range) {
            var child = tableView.ScrollContentPresenter as ScrollContentPresenter;
            var scr = (ScrollViewer)child.TemplatedParent;
            scr.scrollDown(range);
        }

        public static void scrollUp(this TableView tableView, int range) {
            var child = tableView.ScrollContentPresenter as ScrollContentPresenter;
            var scr = (ScrollViewer)child.TemplatedParent;
            scr.scrollUp(range);
        }

        /// <summary>
        /// Scrolls the row into view before focusing it.
        /// </summary>
        public static void scrollToRowHandle(this DataViewBase tableView, int rowHandle) {
            tableView.ScrollIntoView(rowHandle);
            tableView.FocusedRowHandle = rowHandle;
        }
        #endregion
        #region PasswordBoxEdit
        /// <summary>
        /// Unlike the TextEdit readers, this one does not catch non-numeric text. Convert.ToInt32
        /// throws a FormatException for such text and an OverflowException for numbers outside the
        /// int range.
        /// </summary>
        public static int getIntValue(this PasswordBoxEdit txt) {
            return txt != null ? string.IsNullOrEmpty(txt.Text) ? 0 : Convert.ToInt32(txt.Text) : 0;
        }
        #endregion
        #region Exception
        /// <summary>
        /// Asks whether to remove the item named by the text (OK or Cancel), over the owner window.
        /// </summary>
        public static MessageBoxResult MessageConfirmationDialog(this string text, Window owner) {
            // The text argument becomes the message body, and the fixed removal question becomes
            // the caption.
            return DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(owner, text, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
        }

        /// <summary>
        /// Flattens an exception into one message. An entity validation exception, matched by exact
        /// type, returns its message followed by every validation error joined with semicolons.
        /// Otherwise the method recurses to the innermost exception. The type check repeats at each
        /// level, so a validation exception wrapped inside others is still expanded when it is
        /// reached.
        /// </summary>
        public static string getExceptionMessage(this Exception ex) {
            if (ex.GetType() == typeof(DbEntityValidationException)) {
                IEnumerable<string> errorMessages = ((DbEntityValidationException)ex).EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage);
                var fullError = string.Join(";", errorMessages);
                return ex.Message + " Entity validation exceptions: " + fullError;
            }

            // The innermost message is split on both CR and LF characters, empty pieces are
            // dropped, and at most the first 15 lines are kept.
            return ex.InnerException == null ? string.Join(Environment.NewLine, ex.Message.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Take(15).ToArray()) : ex.InnerException.getExceptionMessage();
        }

        /// <summary>
        /// Joins the outer message with the flattened innermost one, leaving out the levels in
        /// between. With A wrapping B wrapping C, the result is A's message, then " - ", then C's
        /// message.
        /// </summary>
        public static string getCompleteExceptionMessage(this Exception ex) {
            return ex.InnerException == null ? ex.Message : ex.Message + " - " + ex.InnerException.getExceptionMessage();
        }

        /// <summary>
        /// Follows InnerException until it is null and returns that last exception, or ex itself
        /// when it has no inner exception.
        /// </summary>
        public static Exception getInnerException(this Exception ex) {
            return ex.InnerException == null ? ex : ex.InnerException.getInnerException();
        }
        #endregion
        #region Relatorios
        /// <summary>
        /// Binds the list as the report's data source. An empty list is refused with an
        /// ExceptionFP, so no report without rows is produced.
        /// </summary>
        public static void fillRelatorioFromList<T>(this XtraReport report, List<T> lo) {
            if (lo.Any())
                report.DataSource = lo;
            else
                throw new Exceptions.ExceptionFP("Não foram encontrados registros para o relatório.");
        }

        /// <summary>
        /// Serialises the report layout to bytes. fromByteArray loads such bytes back into a
        /// report, so the two methods together store and restore layouts.
        /// </summary>
        public static byte[] toByteArray(this XtraReport report) {
            using (var memStream = new MemoryStream()) {
                report.SaveLayout(memStream);
                return memStream.ToArray();
            }
        }

        /// <summary>
        /// The bytes must hold a layout as written by SaveLayout, for example from toByteArray.
        /// Errors from LoadLayout reach the caller.
        /// </summary>
        public static void fromByteArray(this XtraReport report, byte[] bytes) {
            try {
                var memStream = new MemoryStream(bytes);
                report.LoadLayout(memStream);

            }
            catch (Exception) {

                throw;
            }
        }
        #endregion
        /// <summary>
        /// Converte um objeto em BOOL, se falhar retorna o valor padrão desejado
        /// </summary>
        /// <param name="value">Objeto a ser convertido</param>
        /// <param name="defaultValue">Valor a ser retornado caso a conversão falhe</param>
        /// <returns></returns>
        public static bool toBoolOrDefault(this object value, bool defaultValue)
        {
            // value is turned into text first, so it must not be null. bool.TryParse accepts True
            // or False in any letter case, with surrounding spaces; anything else, such as 1 or
            // yes, returns defaultValue.
            return bool.TryParse(value.ToString(), out var res) ? res : defaultValue;
        }

        /// <summary>
        /// Converte o valor BOOL para DefaultBoolean.
        /// </summary>
        /// <param name="val">BOOL a ser convertido</param>
        /// <returns></returns>
        public static DefaultBoolean toDevExpressDefaultBoolean(this bool val) => val ? DefaultBoolean.True : DefaultBoolean.False;

        /// <summary>
        /// Converte o valor BOOL? para DefaultBoolean, Está computação considera True, False e Null.
        /// </summary>
        /// <param name="val">BOOL a ser convertido</param>
        /// <returns></returns>
        public static DefaultBoolean toDevExpressDefaultBoolean(this bool? val) => !val.HasValue ? DefaultBoolean.Default : val == true ? DefaultBoolean.True : DefaultBoolean.False;

        /// <summary>
        /// Encontra o Window que hospeda o UserControl e fecha a View e retorna um valor default de sucesso para o chamador
        /// </summary>
        /// <param name="userControl">View em questão</param>
        /// <param name="result">Realizado com sucesso (true)/(false)</param>
        public static void Close(this UserControl userControl, bool result = false)
        {
            // Acts only when the UserControl is directly the Window's content. Any other parent
            // leaves the window open, and the call does nothing.
            if (userControl.Parent is Window)
            {
                try
                {
                    var window = (Window)userControl.Parent;
                    // WPF lets DialogResult be set only on a window shown with ShowDialog and
                    // throws InvalidOperationException otherwise. That exception is rethrown to
                    // the caller.
                    window.DialogResult = result;
                    window.Close();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Jumpa pra cima em um control que implementa ScrollViewer (UserControl, Window, etc.)
        /// </summary>
        /// <param name="scr">Instancia do ScrollViewer</param>
        /// <param name="range">Aftanzamento do scroll</param>
        public static void scrollUp(this ScrollViewer scr, double range) {
            try {
                // Moves the offset back by range, measured in the units of the viewer's vertical
                // offset.
                scr.ScrollToVerticalOffset(scr.VerticalOffset - range);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Jumpa pra baixo em um control que implementa ScrollViewer (UserControl, Window, etc.)
        /// </summary>
        /// <param name="scr">Instancia do ScrollViewer</param>
        /// <param name="range">Aftanzamento do scroll</param>
        public static void scrollDown(this ScrollViewer scr, double range) {
            try {
                // Moves the offset forward by range, in the same units as scrollUp.
                scr.ScrollToVerticalOffset(scr.VerticalOffset + range);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct Pedido_Filial codes of the given products. Duplicates collapse in
        /// the set, and an empty list gives an empty set.
        /// </summary>
        public static HashSet<int> getFiliais_Pedido(this List<Movimento_Produto> lo) {
            var filiais = new HashSet<int>();
            lo.ForEach(i => {
                filiais.Add(i.Pedido_Filial);
            });

            return filiais;
        }

        /// <summary>
        /// Keeps the Filial entries whose Codigo is in the set, preserving list order. The set can
        /// come from getFiliais_Pedido.
        /// </summary>
        public static List<Filial> filterByIds(this List<Filial> lo, HashSet<int> filiais) {
            return lo.Where(i => filiais.Contains(i.Codigo)).Select(i => i).ToList();
        }

        /// <summary>
        /// Turns the grid's sort descriptors into a comma-separated sort list without the ORDER BY
        /// keyword. With alias m and sorts Nome ascending then Data descending, the result is
        /// m.Nome ASC, m.Data DESC. No sorts give an empty string, so the keyword belongs only with
        /// a non-empty result.
        /// </summary>
        public static string getOrderBy(this FetchRowsEventArgs val, string aliasTabela = "") {
            if (val.SortOrder.Length > 0) {
                string orderBy = string.Empty;

                // The dot is added once, to the local copy of the alias, before the loop.
                if (aliasTabela.isNotEmpty()) aliasTabela += ".";

                foreach (var order in val.SortOrder) {
                    // The separator is empty only for the first entry, so no leading comma is
                    // written.
                    var pto = string.IsNullOrEmpty(orderBy) ? string.Empty : ", ";
                    orderBy += order.Direction == System.ComponentModel.ListSortDirection.Ascending ? pto + aliasTabela + order.PropertyName + " ASC" : pto + aliasTabela + order.PropertyName + " DESC";
                }
                return orderBy;
            }
            return string.Empty;
        }

        #region Teclados Personalizados
        /// <summary>
        /// Cria um teclado numérico.
        /// Inclui , e + caso seja passado true na virgula e/ou no mais, respectivamente 
        /// </summary>
        /// <param name="keyboard"></param>
        /// <param name="incluiVirgula"></param>
        /// <param name="incluiMais"></param>
        public static void criaTecladoNumerico(this UniformOnScreenKeyboard keyboard, bool incluiVirgula = false, bool incluiMais = false) {
            // Builds a phone-style numeric pad. Rows 0 to 2 hold 7-8-9, 4-5-6 and 1-2-3, and row 3
            // holds Del, 0 and OK. Del sends the backspace key, and OK sends the F13 virtual key.
            ObservableCollection<OnScreenKey> keys = new ObservableCollection<OnScreenKey>() { 
                new OnScreenKey { GridRow = 0, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_7, "7") },
                new OnScreenKey { GridRow = 0, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_8, "8") },
                new OnScreenKey { GridRow = 0, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_9, "9") },
                new OnScreenKey { GridRow = 1, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_4, "4") },
                new OnScreenKey { GridRow = 1, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_5, "5") },
                new OnScreenKey { GridRow = 1, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_6, "6") },
                new OnScreenKey { GridRow = 2, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_1, "1") },
                new OnScreenKey { GridRow = 2, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_2, "2") },
                new OnScreenKey { GridRow = 2, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_3, "3") },
                new OnScreenKey { GridRow = 3, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.BACK, "Del") },
                new OnScreenKey { GridRow = 3, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_0, "0") },
                new OnScreenKey { GridRow = 3, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.F13, "OK") }
            };

            // The optional keys go in a fifth row, the comma in the left column and the plus in
            // the right, leaving the middle cell empty.
            if (incluiVirgula)
                keys.Add(new OnScreenKey { GridRow = 4, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.OEM_COMMA, ",") });

            if (incluiMais)
                keys.Add(new OnScreenKey { GridRow = 4, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.ADD, "+") });

            // Replaces the keyboard's whole key collection, so earlier keys are dropped.
            keyboard.Keys = keys;
        }

        /// <summary>
        /// Builds the alphanumeric layout and resets the three static lists, so only the keyboard
        /// built last is tracked by the Shift and Caps handling. Digits and punctuation are
        /// ShiftSensitiveKey, and letters are CaseSensitiveKey. Index 0 of each label list is the
        /// unshifted label, and index 1 is the shifted one.
        /// </summary>
        public static void criaTecladoAlpha(this OnScreenKeyboard keyboard) {
            _allOnScreenKeys = new List<OnScreenKey>();
            _allLogicalKeys = new List<ILogicalKey>();
            _modifierKeys = new List<ModifierKeyBase>();

            var topSection = new OnScreenKeyboardSection();
            // The layout has five rows: digits with Backspace, the q row with Shift, the a row
            // ending in ç with Enter, the z row with punctuation and Caps, and a wide space bar.
            // GridWidth values are star sizes relative to the plain keys.
            var topKeys = new ObservableCollection<OnScreenKey> {
                new OnScreenKey { GridRow = 0, GridColumn = 0, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_1, new List<string>{ "1", "!" })},
                new OnScreenKey { GridRow = 0, GridColumn = 1, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_2, new List<string>{ "2", "@" })},
                new OnScreenKey { GridRow = 0, GridColumn = 2, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_3, new List<string>{ "3", "#" })},
                new OnScreenKey { GridRow = 0, GridColumn = 3, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_4, new List<string>{ "4", "$" })},
                new OnScreenKey { GridRow = 0, GridColumn = 4, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_5, new List<string>{ "5", "%" })},
                new OnScreenKey { GridRow = 0, GridColumn = 5, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_6, new List<string>{ "6", "¨" })},
                new OnScreenKey { GridRow = 0, GridColumn = 6, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_7, new List<string>{ "7", "&" })},
                new OnScreenKey { GridRow = 0, GridColumn = 7, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_8, new List<string>{ "8", "*" })},
                new OnScreenKey { GridRow = 0, GridColumn = 8, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_9, new List<string>{ "9", "(" })},
                new OnScreenKey { GridRow = 0, GridColumn = 9, Key = new ShiftSensitiveKey(VirtualKeyCode.VK_0, new List<string>{ "0", ")" })},
                new OnScreenKey { GridRow = 0, GridColumn = 10, Key = new VirtualKey(VirtualKeyCode.BACK, "Bksp"), GridWidth = new GridLength(2, GridUnitType.Star) },

                new OnScreenKey { GridRow = 1, GridColumn = 0, Key = new CaseSensitiveKey (VirtualKeyCode.VK_Q, new List<string>{ "q", "Q" })},
                new OnScreenKey { GridRow = 1, GridColumn = 1, Key = new CaseSensitiveKey (VirtualKeyCode.VK_W, new List<string>{ "w", "W" })},
                new OnScreenKey { GridRow = 1, GridColumn = 2, Key = new CaseSensitiveKey (VirtualKeyCode.VK_E, new List<string>{ "e", "E" })},
                new OnScreenKey { GridRow = 1, GridColumn = 3, Key = new CaseSensitiveKey (VirtualKeyCode.VK_R, new List<string>{ "r", "R" })},
                new OnScreenKey { GridRow = 1, GridColumn = 4, Key = new CaseSensitiveKey (VirtualKeyCode.VK_T, new List<string>{ "t", "T" })},
                new OnScreenKey { GridRow = 1, GridColumn = 5, Key = new CaseSensitiveKey (VirtualKeyCode.VK_Y, new List<string>{ "y", "Y" })},
                new OnScreenKey { GridRow = 1, GridColumn = 6, Key = new CaseSensitiveKey (VirtualKeyCode.VK_U, new List<string>{ "u", "U" })},
                new OnScreenKey { GridRow = 1, GridColumn = 7, Key = new CaseSensitiveKey (VirtualKeyCode.VK_I, new List<string>{ "i", "I" })},
                new OnScreenKey { GridRow = 1, GridColumn = 8, Key = new CaseSensitiveKey (VirtualKeyCode.VK_O, new List<string>{ "o", "O" })},
                new OnScreenKey { GridRow = 1, GridColumn = 9, Key = new CaseSensitiveKey (VirtualKeyCode.VK_P, new List<string>{ "p", "P" })},
                new OnScreenKey { GridRow = 1, GridColumn = 10, Key = new InstantaneousModifierKey("Shift", VirtualKeyCode.SHIFT), GridWidth = new GridLength(1.6, GridUnitType.Star) },

                new OnScreenKey { GridRow = 2, GridColumn = 0, Key = new CaseSensitiveKey (VirtualKeyCode.VK_A, new List<string>{ "a", "A" })},
                new OnScreenKey { GridRow = 2, GridColumn = 1, Key = new CaseSensitiveKey (VirtualKeyCode.VK_S, new List<string>{ "s", "S" })},
                new OnScreenKey { GridRow = 2, GridColumn = 2, Key = new CaseSensitiveKey (VirtualKeyCode.VK_D, new List<string>{ "d", "D" })},
                new OnScreenKey { GridRow = 2, GridColumn = 3, Key = new CaseSensitiveKey (VirtualKeyCode.VK_F, new List<string>{ "f", "F" })},
                new OnScreenKey { GridRow = 2, GridColumn = 4, Key = new CaseSensitiveKey (VirtualKeyCode.VK_G, new List<string>{ "g", "G" })},
                new OnScreenKey { GridRow = 2, GridColumn = 5, Key = new CaseSensitiveKey (VirtualKeyCode.VK_H, new List<string>{ "h", "H" })},
                new OnScreenKey { GridRow = 2, GridColumn = 6, Key = new CaseSensitiveKey (VirtualKeyCode.VK_J, new List<string>{ "j", "J" })},
                new OnScreenKey { GridRow = 2, GridColumn = 7, Key = new CaseSensitiveKey (VirtualKeyCode.VK_K, new List<string>{ "k", "K" })},
                new OnScreenKey { GridRow = 2, GridColumn = 8, Key = new CaseSensitiveKey (VirtualKeyCode.VK_L, new List<string>{ "l", "L" })},
                new OnScreenKey { GridRow = 2, GridColumn = 9, Key = new CaseSensitiveKey (VirtualKeyCode.OEM_1, new List<string>{ "ç", "Ç" })},
                new OnScreenKey { GridRow = 2, GridColumn = 10, Key = new VirtualKey(VirtualKeyCode.RETURN, "Enter"), GridWidth = new GridLength(1.9, GridUnitType.Star) },

                new OnScreenKey { GridRow = 3, GridColumn = 0, Key = new CaseSensitiveKey (VirtualKeyCode.VK_Z, new List<string>{ "z", "Z" })},
                new OnScreenKey { GridRow = 3, GridColumn = 1, Key = new CaseSensitiveKey (VirtualKeyCode.VK_X, new List<string>{ "x", "X" })},
                new OnScreenKey { GridRow = 3, GridColumn = 2, Key = new CaseSensitiveKey (VirtualKeyCode.VK_C, new List<string>{ "c", "C" })},
                new OnScreenKey { GridRow = 3, GridColumn = 3, Key = new CaseSensitiveKey (VirtualKeyCode.VK_V, new List<string>{ "v", "V" })},
                new OnScreenKey { GridRow = 3, GridColumn = 4, Key = new CaseSensitiveKey (VirtualKeyCode.VK_B, new List<string>{ "b", "B" })},
                new OnScreenKey { GridRow = 3, GridColumn = 5, Key = new CaseSensitiveKey (VirtualKeyCode.VK_N, new List<string>{ "n", "N" })},
                new OnScreenKey { GridRow = 3, GridColumn = 6, Key = new CaseSensitiveKey (VirtualKeyCode.VK_M, new List<string>{ "m", "M" })},
                new OnScreenKey { GridRow = 3, GridColumn = 7, Key = new ShiftSensitiveKey(VirtualKeyCode.OEM_COMMA, new List<string>{ ",", "<" })},
                new OnScreenKey { GridRow = 3, GridColumn = 8, Key = new ShiftSensitiveKey(VirtualKeyCode.OEM_PERIOD, new List<string>{ ".", ">" })},
                new OnScreenKey { GridRow = 3, GridColumn = 9, Key = new ShiftSensitiveKey(VirtualKeyCode.MULTIPLY, new List<string>{ "*", "*" })},
                new OnScreenKey { GridRow = 3, GridColumn = 10, Key = new TogglingModifierKey("Caps", VirtualKeyCode.CAPITAL), GridWidth = new GridLength(1.6, GridUnitType.Star) },

                new OnScreenKey { GridRow = 4, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.SPACE, " "), GridWidth = new GridLength(5, GridUnitType.Star) }
            };

            // Create top section and add buttons
            topSection.Keys = topKeys;
            keyboard.Children.Add(topSection);

            // Create master list of OnScreenKeys and LogicalKeys
            _allOnScreenKeys.AddRange(topSection.Keys);
            // The modifier list is taken from these logical keys, so it holds the layout's Shift
            // key and its Caps key.
            _allLogicalKeys.AddRange(topKeys.Select(x => x.Key));
            _modifierKeys.AddRange(_allLogicalKeys.OfType<ModifierKeyBase>());

            // Subscribe to events
            _allOnScreenKeys.ForEach(x => x.OnScreenKeyPress += OnScreenKeyPress);

            // Make sure the modifier keys match the current keyboard state
            SynchroniseModifierKeyState();
        }

        /// <summary>
        /// Runs on every key press of the keys subscribed above. Shift and Caps update the labels
        /// of the letter and symbol keys. Any other key first releases a Shift that is still in
        /// effect, so Shift applies to a single key. The instantaneous modifiers are then
        /// synchronised with the real keyboard state.
        /// </summary>
        private static void OnScreenKeyPress(DependencyObject sender, OnScreenKeyEventArgs e) {
            if (e.OnScreenKey.Key is ModifierKeyBase) {
                var modifierKey = (ModifierKeyBase)e.OnScreenKey.Key;
                if (modifierKey.KeyCode == VirtualKeyCode.SHIFT)
                    HandleShiftKeyPressed(modifierKey);
                else if (modifierKey.KeyCode == VirtualKeyCode.CAPITAL)
                    HandleCapsLockKeyPressed(modifierKey);
            } else {
                ResetInstantaneousModifierKeys();
            }

            _modifierKeys.OfType<InstantaneousModifierKey>().ToList().ForEach(x => x.SynchroniseKeyState());
        }

        /// <summary>
        /// Matches each modifier key's shown state to the real keyboard state, for example when
        /// Caps Lock is already on as the keyboard is built.
        /// </summary>
        private static void SynchroniseModifierKeyState() {
            _modifierKeys.ToList().ForEach(x => x.SynchroniseKeyState());
        }

        /// <summary>
        /// Pressing an instantaneous modifier that is in effect turns it off.
        /// </summary>
        private static void ResetInstantaneousModifierKeys() {
            _modifierKeys.OfType<InstantaneousModifierKey>().ToList().ForEach(x => {
                if (x.IsInEffect)
                    x.Press();
            });
        }

        /// <summary>
        /// Letters show uppercase when exactly one of Caps Lock and Shift is on: Caps on with Shift
        /// off gives Q, and both on gives q. Symbol keys follow Shift alone, so Caps Lock never
        /// turns 1 into !.
        /// </summary>
        private static void HandleShiftKeyPressed(ModifierKeyBase shiftKey) {
            _allLogicalKeys.OfType<CaseSensitiveKey>().ToList().ForEach(x => x.SelectedIndex = InputSimulator.IsTogglingKeyInEffect(VirtualKeyCode.CAPITAL) ^ shiftKey.IsInEffect ? 1 : 0);
            _allLogicalKeys.OfType<ShiftSensitiveKey>().ToList().ForEach(x => x.SelectedIndex = shiftKey.IsInEffect ? 1 : 0);
        }

        private static void HandleCapsLockKeyPressed(ModifierKeyBase capsLockKey) {
            // Applies the same exclusive-or rule, with Shift read from the real key state. Symbol
            // keys are left as they are.
            _allLogicalKeys.OfType<CaseSensitiveKey>().ToList().ForEach(x => x.SelectedIndex = capsLockKey.IsInEffect ^ InputSimulator.IsKeyDownAsync(VirtualKeyCode.SHIFT) ? 1 : 0);
        }
        #endregion
    }
}
