/*
 * Base for the response models, giving JSON conversion through Json.NET. ToJson writes camelCase
 * names, leaves out nulls and adds type entries, and it wraps any failure in ApiInvalidException.
 * FromJson and FromJsonList read without type names and skip JSON members that the target lacks.
 * Api uses these two readers for every reply body.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;

namespace ApiPlugNotas
{
    [Serializable]
    public class ModelBasePlugNotas
    {
        public string ToJson()
        {
            JsonSerializerSettings jsonSetting = new JsonSerializerSettings();

            jsonSetting.MissingMemberHandling =  MissingMemberHandling.Ignore;
            jsonSetting.NullValueHandling =  NullValueHandling.Ignore;
            jsonSetting.MissingMemberHandling = MissingMemberHandling.Ignore;
            // TypeNameHandling.Objects adds a $type member to each object, so this output differs
            // from the request bodies Api sends, which use their own settings without type names.
            jsonSetting.TypeNameHandling = TypeNameHandling.Objects;
            jsonSetting.ContractResolver = new CamelCasePropertyNamesContractResolver();
            try
            {
                return JsonConvert.SerializeObject(this, Formatting.Indented, jsonSetting);
            }
            catch (Exception ex)
            {
                throw new ApiInvalidException(this, ex);
            }
        }

        public static T FromJson<T>(string jsonObject)
        {
            try
            {
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings();
                jsonSetting.TypeNameHandling = TypeNameHandling.None;
                jsonSetting.ContractResolver = new CamelCasePropertyNamesContractResolver();
                jsonSetting.Formatting = Formatting.None;

                jsonSetting.NullValueHandling = NullValueHandling.Ignore;
                // Unknown JSON members are skipped instead of causing a failure. With
                // NullValueHandling.Ignore, a null leaves the member at its constructor value, for
                // example an empty string in BaseResponse.message.
                jsonSetting.MissingMemberHandling = MissingMemberHandling.Ignore;

                return JsonConvert.DeserializeObject<T>(jsonObject, jsonSetting);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        public static List<T> FromJsonList<T>(string jsonObject)
        {
            try
            {
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings();
                jsonSetting.TypeNameHandling = TypeNameHandling.None;
                jsonSetting.ContractResolver = new CamelCasePropertyNamesContractResolver();
                jsonSetting.Formatting = Formatting.None;

                jsonSetting.NullValueHandling = NullValueHandling.Ignore;
                jsonSetting.MissingMemberHandling = MissingMemberHandling.Ignore;

                // The body must be a JSON array; a single object makes Json.NET throw, and that
                // exception is rethrown unchanged.
                return JsonConvert.DeserializeObject<List<T>>(jsonObject, jsonSetting);
            }
            catch (System.Exception)
            {
                throw;
            }
        }

    }
}
