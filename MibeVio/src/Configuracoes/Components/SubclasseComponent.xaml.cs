/*
 * A WPF user control for choosing a Subclasse by typing its code or through SubclasseSearchUI.
 * Both paths write the field and call fillSubclasse to show the code and name. Lookup failures
 * when focus leaves the code box go to the owner window as status text. Loaded only records that
 * owner window; no required-property check runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Entity;
using BLL;
using Util.Exceptions;
using Util.Extensions;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace MibeVio.Configuracoes.Components
{
	public partial class SubclasseComponent : UserControl
	{
		#region [Variáveis]
		/// <summary>
		/// Null until the setter, a search or a code lookup assigns it. fillSubclasse reads its
		/// members through the Subclasse property.
		/// </summary>
		Subclasse subclasse;
		Window owner;

		#region DependencyProperties
		/// <summary>
		/// Editor width, defaulting to 90.
		/// </summary>
		public static readonly DependencyProperty buttonEditWidthProperty =
			DependencyProperty.Register("buttonEditWidth",
				typeof(double),
				typeof(SubclasseComponent),
				new FrameworkPropertyMetadata((double)90.0));

		public static readonly DependencyProperty addButtonVisibilityProperty =
			DependencyProperty.Register("addButtonVisibility",
				typeof(Visibility),
				typeof(SubclasseComponent),
				new PropertyMetadata(Visibility.Collapsed));
		#endregion
		#endregion
		#region [GET-SET]
		public Subclasse Subclasse
		{
			get { return subclasse; }
			set
			{
				subclasse = value;
				fillSubclasse();
			}
		}
		public double buttonEditWidth
		{
			get { return (double)GetValue(buttonEditWidthProperty); }
			set { SetValue(buttonEditWidthProperty, value); }
		}
		public Visibility addButtonVisibility
		{
			get { return (Visibility)GetValue(addButtonVisibilityProperty); }
			set { SetValue(addButtonVisibilityProperty, value); }
		}
		#endregion
		//Métodos
		#region [Metódos]
		public SubclasseComponent()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Opens the search modally with the given starting filter and takes selectedObject
		/// whatever the dialog result.
		/// </summary>
		void callSubclasseSearch(string start_filtro)
		{
			using (MibeVio.Estoque.SubclasseUIs.SubclasseSearchUI frmSearch =
			  new MibeVio.Estoque.SubclasseUIs.SubclasseSearchUI(start_filtro))
			{
				frmSearch.ShowDialog();
				subclasse = frmSearch.selectedObject;
				fillSubclasse();
			}
		}
		#endregion
		//Eventos
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			owner = Window.GetWindow(this);
		}
		private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				// Looks up the integer typed in the box. The result replaces the selection and is
				// shown.
				subclasse = SubclasseBLL.get(((DevExpress.Xpf.Editors.TextEdit)txtSubclasse).getIntValue());
				fillSubclasse();
			}
			catch (Exception erro)
			{
				owner.callWithParameter("setStatus", erro.getExceptionMessage());
			}
		}
		private void searchSubclasse_Click(object sender, RoutedEventArgs e)
		{
			// Passes the editor's current text as the search's starting filter.
			callSubclasseSearch(((DevExpress.Xpf.Editors.TextEdit)txtSubclasse).getStringValue());
		}
		private void fillSubclasse()
		{
			// A zero code shows as empty text rather than "0".
			txtSubclasse.EditValue = Subclasse.Codigo.emptyIfZero();
			lblSubclasse__Nome.Label = Subclasse.Nome;
		}
		private void txtSubclasse_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Down))
				callSubclasseSearch(((DevExpress.Xpf.Editors.TextEdit)txtSubclasse).getStringValue());
		}
	}
}
