/*
 * Base class for the request models. It derives the two service root URLs from API.URL and
 * converts models to and from JSON with Newtonsoft.Json, using camel-case property names. Each
 * provider starts its request URI from MovimientoUrl or PromocionUrl on the request object it is
 * given.
 */
using ApiScanntech.Providers;
using ApiScanntech.Response;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;

namespace ApiScanntech.Models {
    public class ModelBaseScanntech {
        /// <summary>
        /// Both getters rebuild the URL from API.URL on every read, so a later change to API.URL
        /// affects later requests.
        /// </summary>
        public string MovimientoUrl { get => API.URL + "/api-minoristas/api/v2/"; }
        public string PromocionUrl  { get => API.URL + "/pmkt-rest-api/";         }

        /// <summary>
        /// Serializes the runtime type as indented JSON and leaves out null properties; for
        /// example, a PromocionRequest with only Estado set yields "estado" but no "fecha".
        /// </summary>
        public string ToJson() {
            try {
                JsonSerializerSettings          settings                = new JsonSerializerSettings();
                settings.MissingMemberHandling  = MissingMemberHandling.Ignore;
                settings.NullValueHandling      = NullValueHandling.Ignore;
                settings.MissingMemberHandling  = MissingMemberHandling.Ignore;
                // Auto writes a $type property only where an object's runtime type differs from
                // its declared type.
                settings.TypeNameHandling       = TypeNameHandling.Auto;
                settings.ContractResolver       = new CamelCasePropertyNamesContractResolver();
                return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, settings);
            } catch(Exception ex) { throw ex; }
        }

        /// <summary>
        /// Reads with the same camel-case resolver; TypeNameHandling None means $type properties in
        /// the input do not select the created type.
        /// </summary>
        public static T fromJson<T>(string jsonObject) {
            JsonSerializerSettings      settings                = new JsonSerializerSettings();
            settings.TypeNameHandling                           = TypeNameHandling.None;
            settings.ContractResolver                           = new CamelCasePropertyNamesContractResolver();
            settings.Formatting                                 = Newtonsoft.Json.Formatting.None;
            return JsonConvert.DeserializeObject<T>(jsonObject, settings);
        }

        /// <summary>
        /// Same settings as fromJson, but the input must be a JSON array, which is returned as a
        /// List&lt;T&gt;.
        /// </summary>
        public static List<T> fromJsonList<T>(string jsonObject) {
            string                      json                    = jsonObject;
            JsonSerializerSettings      settings                = new JsonSerializerSettings();
            settings.TypeNameHandling                           = TypeNameHandling.None;
            settings.ContractResolver                           = new CamelCasePropertyNamesContractResolver();
            settings.Formatting                                 = Newtonsoft.Json.Formatting.None;
            return JsonConvert.DeserializeObject<List<T>>(json, settings);
        }
    }
}
