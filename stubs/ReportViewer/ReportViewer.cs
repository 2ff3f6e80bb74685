// Stand-in for Microsoft's ReportViewer control (assembly Microsoft.ReportViewer.WinForms), which no
// package registry here serves. It is not a renderer and lays out nothing: RefreshReport reads the local
// report's definition (.rdlc) and lists the rows of its data set in a grid, one column per field, under
// a caption with the report's name. Only the members that ImprimeHorario calls are here.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode { PrintLayout }

    public enum ZoomMode { FullPage }

    public class ReportDataSource
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class LocalReport
    {
        private string recurso;

        // The report definition is read from the assembly that named it, as an embedded resource.
        internal Assembly Ensamblado { get; private set; }

        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        public string ReportEmbeddedResource
        {
            get { return recurso; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                recurso = value;
                Ensamblado = Assembly.GetCallingAssembly();
            }
        }
    }

    public class ReportViewer : Control
    {
        private readonly Label titulo = new Label { Dock = DockStyle.Top };
        private readonly DataGridView rejilla = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false
        };

        public ReportViewer()
        {
            Controls.Add(rejilla);
            Controls.Add(titulo);
        }

        public LocalReport LocalReport { get; } = new LocalReport();

        public ZoomMode ZoomMode { get; set; }

        public void SetDisplayMode(DisplayMode modo)
        {
        }

        public void RefreshReport()
        {
            string recurso = LocalReport.ReportEmbeddedResource;
            Stream flujo = LocalReport.Ensamblado?.GetManifestResourceStream(recurso ?? "");
            if (flujo == null)
                throw new InvalidOperationException("The report definition '" + recurso + "' is not an embedded resource.");
            XDocument definicion;
            using (flujo)
                definicion = XDocument.Load(flujo);
            XNamespace ns = definicion.Root.Name.Namespace;
            XElement dataSet = definicion.Root.Element(ns + "DataSets").Element(ns + "DataSet");
            string nombre = (string)dataSet.Attribute("Name");
            ReportDataSource fuente = LocalReport.DataSources.FirstOrDefault(f => f.Name == nombre);
            if (fuente == null)
                throw new InvalidOperationException("No report data source supplies the data set '" + nombre + "'.");

            string[] campos = dataSet.Element(ns + "Fields").Elements(ns + "Field")
                                     .Select(c => (string)c.Element(ns + "DataField")).ToArray();
            rejilla.Rows.Clear();
            rejilla.Columns.Clear();
            foreach (string campo in campos)
                rejilla.Columns.Add(campo, campo);
            foreach (object fila in (IList)ListBindingHelper.GetList(fuente.Value))
            {
                PropertyDescriptorCollection propiedades = TypeDescriptor.GetProperties(fila);
                rejilla.Rows.Add(campos.Select(c => propiedades[c]?.GetValue(fila)).ToArray());
            }
            titulo.Text = Path.GetFileNameWithoutExtension(recurso);
        }
    }
}
