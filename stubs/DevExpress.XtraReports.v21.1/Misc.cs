// Stand-in for DevExpress v21.1 helpers outside WPF (DevExpress is not served by any registry): zip archives,
// object data sources, look-and-feel, bar code images and row proxies. Bar codes are not drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace DevExpress.Compression
{
    /// <summary>Files and folders gathered into a zip file on Save.</summary>
    public class ZipArchive : IDisposable
    {
        readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        /// <summary>Adds a file under its own name.</summary>
        public void AddFile(string fileName) => entries.Add(new KeyValuePair<string, string>(Path.GetFileName(fileName), fileName));

        /// <summary>Adds every file of a folder (and its subfolders) under the folder's name.</summary>
        public void AddDirectory(string sourceDirectory)
        {
            string dir = Path.GetFullPath(sourceDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string name = Path.GetFileName(dir);
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                entries.Add(new KeyValuePair<string, string>(name + "/" + file.Substring(dir.Length + 1).Replace('\\', '/'), file));
        }

        public void Save(string fileName)
        {
            if (File.Exists(fileName)) File.Delete(fileName);
            using (System.IO.Compression.ZipArchive zip = ZipFile.Open(fileName, ZipArchiveMode.Create))
                foreach (KeyValuePair<string, string> e in entries)
                    if (!string.Equals(Path.GetFullPath(e.Value), Path.GetFullPath(fileName), StringComparison.OrdinalIgnoreCase))
                        zip.CreateEntryFromFile(e.Value, e.Key);
        }

        public void Dispose() { }
    }
}

namespace DevExpress.DataAccess.ObjectBinding
{
    public class ObjectDataSource : Component, ISupportInitialize
    {
        public ObjectDataSource() { }
        public ObjectDataSource(IContainer container) { container?.Add(this); }
        public string Name { get; set; }
        public object DataSource { get; set; }
        public Type DataSourceType { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
    }
}

namespace DevExpress.Data.Async.Helpers
{
    /// <summary>A row read on another thread, standing for the original row object: its properties are the original's.</summary>
    public class ReadonlyThreadSafeProxyForObjectFromAnotherThread : CustomTypeDescriptor
    {
        public ReadonlyThreadSafeProxyForObjectFromAnotherThread(object originalRow)
            : base(originalRow == null ? null : TypeDescriptor.GetProvider(originalRow).GetTypeDescriptor(originalRow))
        {
            OriginalRow = originalRow;
        }

        public object OriginalRow { get; }

        public override object GetPropertyOwner(PropertyDescriptor pd) => OriginalRow;
    }
}

namespace DevExpress.BarCodes
{
    public enum Symbology { Code128, EAN13, QRCode }

    public class CodeTextOptions
    {
        public bool ShowCodeText { get; set; } = true;
    }

    public class BarCodeOptions
    {
        public CodeTextOptions Code128 { get; } = new CodeTextOptions();
        public CodeTextOptions EAN13 { get; } = new CodeTextOptions();
    }

    public class BarCode
    {
        public int ImageWidth { get; set; } = 200;
        public int ImageHeight { get; set; } = 100;
        public Symbology Symbology { get; set; }
        public string CodeText { get; set; }
        public BarCodeOptions Options { get; } = new BarCodeOptions();

        /// <summary>The bar code as an image of ImageWidth x ImageHeight; the stand-in draws no bars, so it is blank.</summary>
        public Bitmap BarCodeImage => new Bitmap(Math.Max(1, ImageWidth), Math.Max(1, ImageHeight));
    }
}
