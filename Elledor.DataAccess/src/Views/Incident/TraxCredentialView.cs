/*
 * Returns the metric text, value and metric ID for the qualifications attached to one
 * TraxCredential. It walks from TraxCredentialQual through the recorded metric values to each
 * metric and its type. The method clears earlier select parameters, sets SelectCommandText and
 * then calls Fill.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxCredentialView : View
    {
        public TraxCredentialView()
            : base("Incident", "CredentialMetric")
        {
        }

        public void GetCredentialMetricsByTraxCredentialID(int traxCredentialID)
        {

            ClearSelectParameters();
            StringBuilder sb = new StringBuilder();

            Parameter traxCredentialPK = new Parameter(TraxCredentialQual.C_TRAXCREDENTIALID, Parameter.DataType.Int32, traxCredentialID, "@TraxCredentialID");
            sb.Append("Select qmt.MetricText, tcqm.Value, tcqm.QualificationMetricID ");
            sb.Append("FROM TraxCredentialQual tcq ");
            // Every join is a LEFT JOIN, so a credential qualification with no recorded metric
            // value still produces a row, with Value, QualificationMetricID and MetricText null.
            sb.Append("LEFT JOIN TraxCredentialQualMetric tcqm on tcq.TraxCredentialQualID = tcqm.TraxCredentialQualID ");
            sb.Append("LEFT JOIN QualificationMetric qm on tcqm.QualificationMetricID = qm.QualificationMetricID ");
            sb.Append("LEFT JOIN QualificationMetricType qmt on qm.QualificationMetricTypeID = qmt.QualificationMetricTypeID ");
            sb.Append(" WHERE ");
            sb.Append(traxCredentialPK.Clause);

            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
