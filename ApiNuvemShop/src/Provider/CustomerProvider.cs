/*
 * Reads one page of customers: the URI joins the base URL, the connected user's id and the
 * customers endpoint, then adds the page number from CustomerPage.
 */
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using System.Collections.Generic;
using System.Text;

namespace ApiNuvemShop.Provider
{
    public class CustomerProvider : Api
    {
        public List<CustomerResponse> getCustomer(CustomerRequest parameter)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, CustomerRequest.CustomerEndPoint);
            addUriParameter(uri, CustomerRequest.Page, parameter.CustomerPage.ToString());
            // Page size is fixed at five, so larger result sets need repeated calls with
            // increasing CustomerPage.
            addUriParameter(uri, Model.ModelBaseNuvemShop.PerPage, "5");           

            return requestGetList<CustomerResponse>(uri);
        }
    }
}
