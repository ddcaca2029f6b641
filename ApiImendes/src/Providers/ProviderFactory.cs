/*
 * Static dispatch on RequestType that receives the request URI builder and the entity; for
 * Tributos it returns without altering either.
 */
using ApiImendes.Enums;
using ApiImendes.Models;
using ApiImendes.Requests;
using System.Text;

namespace ApiImendes.Providers
{
    public class ProviderFactory
    {
        public static void makeFactory(StringBuilder requestUri, RequestType requestType, ModelBaseImendes entity)
        {
            switch (requestType)
            {
                case RequestType.Tributos:
                    break;
            }
        }
    }
}
