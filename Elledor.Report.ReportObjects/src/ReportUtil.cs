/*
 * Loads an RDLC report definition embedded in this assembly into a ReportViewer and sets its
 * TimeZoneId report parameter.
 */
using System.IO;
using System.Reflection;
using Microsoft.Reporting.WebForms;

namespace Elledor.Report.ReportObjects
{
    public class ReportUtil
    {
        public static void SetReportEmbeddedResource(ReportViewer rv, string resource)
        {

            // The resource name must match a manifest resource name exactly.
            Stream rdlcSteam = Assembly.GetAssembly(typeof(ReportUtil)).GetManifestResourceStream(resource);
            rv.LocalReport.LoadReportDefinition(rdlcSteam);
            rdlcSteam.Close();
        }

        public static void SetParameterTimeZoneId(ReportViewer rv, string timeZoneId)
        {
            ReportParameter rp = new ReportParameter("TimeZoneId", timeZoneId);
            rv.LocalReport.SetParameters(rp);
        }
    }
}
