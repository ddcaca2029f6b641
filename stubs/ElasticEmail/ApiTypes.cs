// Stand-in for the ElasticEmail API client's data types (not served by any registry): an attachment, and what a send and a status query return.
using System.Collections.Generic;
using System;
using System.IO;

namespace ElasticEmail.ApiTypes
{
    /// <summary>Transfer encoding of the message body; None leaves it to the service.</summary>
    public enum EncodingType
    {
        None = 0
    }

    public class FileData
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }
        public string ContentType { get; set; }

        /// <summary>Loads the file's bytes and takes its name; the type stays as set, else binary.</summary>
        public void ReadFrom(string pathWithFileName)
        {
            Content = File.ReadAllBytes(pathWithFileName);
            FileName = Path.GetFileName(pathWithFileName);
            if (string.IsNullOrEmpty(ContentType))
                ContentType = "application/octet-stream";
        }
    }

    /// <summary>Answer to a send: the job's transaction id.</summary>
    public class EmailSend
    {
        public string TransactionID { get; set; }
    }

    /// <summary>Status of a send job: the ids of the messages it made.</summary>
    public class EmailJobStatus
    {
        public List<string> MessageIDs { get; set; } = new List<string>();
    }

    /// <summary>Status of one message: its recipient, status code and when that status was reached.</summary>
    public class EmailStatus
    {
        public string To { get; set; }
        public int Status { get; set; }
        public DateTime StatusChangeDate { get; set; }
    }
}
