// Stand-in for Crystal Reports (CrystalDecisions.Web and CrystalDecisions.CrystalReports.Engine), a report
// renderer that cannot run here. A ReportDocument loads a report file (which must exist) and takes its data
// from a DataTable; the CrystalReportViewer renders the report's data rows as a plain HTML table of column
// name and value, in place of the report's layout.
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// Load here only checks that the file exists and never reads it, whereas Crystal Reports
    /// parses the report.
    /// </summary>
    public class ReportDocument : IDisposable
    {
        internal DataTable Data { get; private set; }

        public void Load(string filename)
        {
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("Report file not found", filename);
            }
        }

        public void SetDataSource(DataTable dataTable)
        {
            Data = dataTable;
        }

        // Lets go of the report's data once the page is done with it.
        public void Close()
        {
            Data = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}

namespace CrystalDecisions.Web
{
    using CrystalDecisions.CrystalReports.Engine;

    public class CrystalReportViewer : Control
    {
        public object ReportSource { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            ReportDocument report = ReportSource as ReportDocument;
            if (report == null || report.Data == null)
            {
                return;
            }
            foreach (DataRow row in report.Data.Rows)
            {
                writer.Write("<table id=\"" + ClientID + "\" class=\"report\">");
                foreach (DataColumn column in report.Data.Columns)
                {
                    writer.Write("<tr><th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th><td>"
                        + HttpUtility.HtmlEncode(row[column].ToString()) + "</td></tr>");
                }
                writer.Write("</table>");
            }
        }
    }
}
