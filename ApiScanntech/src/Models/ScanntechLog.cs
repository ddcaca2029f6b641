/*
 * Log entry pairing a request model with its response, stamped with the local time at construction
 * and serialized through DataContract under lowercase names.
 */
using ApiScanntech.Response;
using System;
using System.Runtime.Serialization;

namespace ApiScanntech.Models {
    [DataContract]
    public class ScanntechLog {
        public ScanntechLog() { }

        public ScanntechLog(ModelBaseScanntech request, BaseResponseScanntech response) {
            this.Data       = DateTime.Now;
            this.Request    = request;
            this.Response   = response;
        }

        [DataMember(Name = "data")]
        public DateTime Data { get; set; }

        /// <summary>
        /// Typed as Object, so it holds any model.
        /// </summary>
        [DataMember(Name = "request")]
        public Object Request { get; set; }

        [DataMember(Name = "response")]
        public BaseResponseScanntech Response { get; set; }
    }
}
