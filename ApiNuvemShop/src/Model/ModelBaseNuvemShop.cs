/*
 * Shared base for request and response models. It holds the id and timestamps every model carries,
 * the app's OAuth settings as mutable static fields, and Newtonsoft helpers that write a model as
 * JSON and read one object or a list back. ToJson and the two readers each build their own
 * settings, so the rules for writing and reading differ.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Serialization;

namespace ApiNuvemShop.Model
{
    public class ModelBaseNuvemShop
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("updated_at")]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Rebuilt on every read, so it reflects CLIENT_ID as it is set at that moment.
        /// </summary>
        public static string AUTHORIZATION_CODE_URL { get { return "https://www.tiendanube.com/apps/" + CLIENT_ID + "/authorize"; } }

        public static string PerPage = "&per_page=";

        public static string URL = "https://www.tiendanube.com/apps/authorize/token";

        public static string CLIENT_ID = "YOUR_CLIENT_ID";

        public static string CLIENT_SECRET = "YOUR_CLIENT_SECRET";

        public string ToJson()
        {
            var settings = new JsonSerializerSettings();

            settings.MissingMemberHandling = MissingMemberHandling.Ignore;
            // Null properties are left out of the output; value-type fields such as ints, decimals
            // and DateTimes are still written with their defaults.
            settings.NullValueHandling = NullValueHandling.Ignore;
            settings.MissingMemberHandling = MissingMemberHandling.Ignore;
            // Auto adds a $type entry only where an object's runtime type differs from its
            // declared type.
            settings.TypeNameHandling = TypeNameHandling.Auto;
            settings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            try
            {
                return JsonConvert.SerializeObject(this, Formatting.Indented, settings);
            }
            catch
            {
                throw;
            }
        }

        public static T fromJson<T>(string jsonObject)
        {
            var settings = new JsonSerializerSettings();

            settings.TypeNameHandling = TypeNameHandling.None;
            settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
            settings.Formatting = Formatting.None;
            // Unlike fromJsonList, this reader uses pt-BR as its culture.
            settings.Culture = new CultureInfo("pt-BR");
            return JsonConvert.DeserializeObject<T>(jsonObject, settings);
        }

        public static List<T> fromJsonList<T>(string jsonObject)
        {
            var settings = new JsonSerializerSettings();

            settings.TypeNameHandling = TypeNameHandling.None;
            settings.ContractResolver = new CamelCasePropertyNamesContractResolver();
            settings.Formatting = Formatting.None;
            // JSON nulls are skipped, so the matching properties keep their default values.
            settings.NullValueHandling = NullValueHandling.Ignore;

            return JsonConvert.DeserializeObject<List<T>>(jsonObject, settings);
        }
    }

    [JsonObject(MemberSerialization.OptOut)]
    public class Language
    {
        [JsonProperty("pt")]
        public string Pt { get; set; }
    }

}
