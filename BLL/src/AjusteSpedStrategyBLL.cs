/*
 * Forwards listing and update calls unchanged to whichever AjusteSpedBLL subclass the caller
 * passes, such as the CFOP or ICMS CST adjusters.
 */
using System.Collections.ObjectModel;
using Util.Collections;

namespace BLL {
	namespace AjusteSped {
		public class AjusteSpedStrategyBLL {
			public ObservableCollection<FromToCollection> getFields(AjusteSpedBLL strategy, DateRange periodo) {
				return strategy.getFields(periodo);
			}

			public void updateFields(AjusteSpedBLL strategy, ObservableCollection<FromToCollection> fromTo, DateRange periodo) {
				strategy.updateFields(fromTo, periodo);
			}
		}
	}
}
