// Stand-in for Microsoft.Reporting.WinForms (Microsoft Report Viewer), which can't be had here: no package of it runs
// under Mono and the report definitions (RDLC) are missing from the code. Only the members 031 calls. The viewer shows
// what a report is given: its name, its parameters, and one read-only grid per data source.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>A named data source of a report: its value is a DataTable (or any list a grid can bind).</summary>
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    /// <summary>A report parameter: a name and its values.</summary>
    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new StringCollection();
            Values.Add(value);
        }

        public string Name { get; set; }

        public StringCollection Values { get; private set; }
    }

    /// <summary>The local report: which definition, its display name, data sources and parameters.</summary>
    public sealed class LocalReport
    {
        private readonly ReportDataSourceCollection _dataSources = new ReportDataSourceCollection();
        internal readonly List<ReportParameter> Parameters = new List<ReportParameter>();

        public string ReportEmbeddedResource { get; set; }

        public string DisplayName { get; set; }

        public ReportDataSourceCollection DataSources
        {
            get { return _dataSources; }
        }

        /// <summary>Sets the given parameters; a parameter set again replaces its earlier value.</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter p in parameters)
            {
                Parameters.RemoveAll(x => x.Name == p.Name);
                Parameters.Add(p);
            }
        }

        /// <summary>No report expressions run here, so there is no sandbox domain to grant permissions to.</summary>
        public void SetBasePermissionsForSandboxAppDomain(PermissionSet permissions)
        {
        }

        public void ReleaseSandboxAppDomain()
        {
        }
    }

    /// <summary>The viewer control: a header (report name and parameters) over one tab per data source.</summary>
    public class ReportViewer : UserControl
    {
        private readonly LocalReport _localReport = new LocalReport();
        private readonly Label _header;
        private readonly TabControl _tabs;

        public ReportViewer()
        {
            _tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };
            _header = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 40, Name = "header", Padding = new Padding(4) };
            Controls.Add(_tabs);
            Controls.Add(_header);
        }

        public bool ShowBackButton { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowParameterPrompts { get; set; }
        public bool ShowPromptAreaButton { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool ShowStopButton { get; set; }

        public LocalReport LocalReport
        {
            get { return _localReport; }
        }

        /// <summary>Shows the report as it now stands: the header, then a grid per data source.</summary>
        public void RefreshReport()
        {
            List<string> parms = new List<string>();
            foreach (ReportParameter p in _localReport.Parameters)
            {
                string[] values = new string[p.Values.Count];
                p.Values.CopyTo(values, 0);
                parms.Add(p.Name + " = " + string.Join(", ", values));
            }
            _header.Text = (_localReport.DisplayName ?? _localReport.ReportEmbeddedResource) + Environment.NewLine + string.Join("; ", parms.ToArray());

            _tabs.TabPages.Clear();
            foreach (ReportDataSource source in _localReport.DataSources)
            {
                TabPage page = new TabPage(source.Name) { Name = source.Name };
                DataGridView grid = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    DataSource = source.Value
                };
                page.Controls.Add(grid);
                _tabs.TabPages.Add(page);
            }
        }
    }
}
