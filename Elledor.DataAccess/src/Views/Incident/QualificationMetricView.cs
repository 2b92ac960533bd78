/*
 * Loads the metrics of one qualification definition, each joined to its metric type, into the
 * "Incident" / "QualificationMetric" view. The method clears earlier select parameters, builds the
 * query, stores it in SelectCommandText and then calls Fill.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
    public class QualificationMetricView : View
    {
        public QualificationMetricView()
            : base("Incident", "QualificationMetric")
        {
        }

        public void FillByQualificationDefinitionWithTypesByQualDef(int qualificationDefinitionID)
        {

            ClearSelectParameters();
            StringBuilder sb = new StringBuilder();

            Parameter qualificationDefinitionPK = new Parameter(QualificationDefinition.C_QUALIFICATIONDEFINITIONID, Parameter.DataType.Int32, qualificationDefinitionID, "@QualificationDefinitionID");
            sb.Append("SELECT qm.*, qmt.* ");
            sb.Append("FROM QualificationMetric qm ");
            // The LEFT JOIN keeps a metric whose type ID has no match; that row's qmt columns come
            // back null.
            sb.Append("LEFT JOIN QualificationMetricType qmt ON qm.QualificationMetricTypeID = qmt.QualificationMetricTypeID ");
            sb.Append(" WHERE ");
            sb.Append(qualificationDefinitionPK.Clause);
            

            SelectCommandText = sb.ToString();
            Fill();
        }
    }
}
