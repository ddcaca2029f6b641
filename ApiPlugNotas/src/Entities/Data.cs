/*
 * Carries a campo string, a fields map of string keys to string values, a protocol Guid and an id,
 * as referenced from Error.data.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using ApiPlugNotas.Models;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Data : BaseEntity
    {
        public string campo { get; set; }
        public Dictionary<string, string> fields { get; set; }

        public Guid protocol { get; set; }
        public string id { get; set; }
        /// <summary>
        /// The constructor gives every property a non-null start value, with protocol as
        /// Guid.Empty, so callers can read fields and campo without null checks.
        /// </summary>
        public Data()
        {
            campo = string.Empty;
            fields = new Dictionary<string, string>();
            protocol = Guid.Empty;
            id = string.Empty;
        }

    }
}
