// Stand-in for DevExpress XtraReports v21.1 layout files (DevExpress is not served by any registry): the stand-in's
// own plain XML form of a report's bands and controls, written by SaveLayout and read by LoadLayout.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraReports.UI
{
    static class ReportLayout
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Save(XtraReport report, Stream stream)
        {
            var root = new XElement("Report", new XAttribute("Name", report.Name ?? string.Empty), new XAttribute("DataMember", report.DataMember ?? string.Empty));
            foreach (Band band in report.Bands) root.Add(Write(band));
            new XDocument(root).Save(stream);
        }

        static XElement Write(XRControl c)
        {
            var e = new XElement("Control",
                new XAttribute("Type", c.GetType().FullName),
                new XAttribute("Name", c.Name ?? string.Empty),
                new XAttribute("Text", c.Text ?? string.Empty),
                new XAttribute("Location", string.Format(Inv, "{0};{1}", c.LocationFloat.X, c.LocationFloat.Y)),
                new XAttribute("Size", string.Format(Inv, "{0};{1}", c.SizeF.Width, c.SizeF.Height)));
            foreach (ExpressionBinding b in c.ExpressionBindings)
                e.Add(new XElement("Binding", new XAttribute("Event", b.EventName), new XAttribute("Property", b.PropertyName), new XAttribute("Expression", b.Expression ?? string.Empty)));
            foreach (XRControl child in c.Controls) e.Add(Write(child));
            return e;
        }

        public static void Load(XtraReport report, Stream stream)
        {
            XElement root = XDocument.Load(stream).Root;
            if (root == null || root.Name != "Report") throw new InvalidDataException("Not a report layout.");
            report.Name = (string)root.Attribute("Name");
            report.DataMember = (string)root.Attribute("DataMember");
            report.Bands.Clear();
            foreach (XElement e in root.Elements("Control"))
                if (Read(e) is Band band) report.Bands.Add(band);
        }

        static XRControl Read(XElement e)
        {
            Type type = typeof(XRControl).Assembly.GetType((string)e.Attribute("Type")) ?? typeof(XRControl);
            var c = (XRControl)Activator.CreateInstance(type);
            c.Name = (string)e.Attribute("Name");
            c.Text = (string)e.Attribute("Text");
            float[] loc = Floats((string)e.Attribute("Location"));
            float[] size = Floats((string)e.Attribute("Size"));
            c.LocationFloat = new PointFloat(loc[0], loc[1]);
            c.SizeF = new SizeF(size[0], size[1]);
            foreach (XElement b in e.Elements("Binding"))
                c.ExpressionBindings.Add(new ExpressionBinding((string)b.Attribute("Event"), (string)b.Attribute("Property"), (string)b.Attribute("Expression")));
            foreach (XElement child in e.Elements("Control")) c.Controls.Add(Read(child));
            return c;
        }

        static float[] Floats(string s)
        {
            string[] p = (s ?? "0;0").Split(';');
            return new[] { float.Parse(p[0], Inv), float.Parse(p[1], Inv) };
        }
    }
}
