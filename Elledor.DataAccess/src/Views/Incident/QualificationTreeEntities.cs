using System;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class QualificationTreeEntities : View
	{
		/// <summary>
		///  Create new instance of QualificationTreeEntities
		/// </summary>
		public QualificationTreeEntities() : base("Incident","Labels")
		{

		} //end constructor

		//### Public Methods

        public void GetLabelsInUse()
        {
            var sbSQL = new StringBuilder();
            // Returns each label entity id used in the qualification tree once, regardless of how
            // many tree rows reference it.
            sbSQL.Append(string.Format("SELECT DISTINCT {0}", QualificationTree.C_ENTITYID));
            sbSQL.Append(string.Format(" FROM QualificationTree"));
            sbSQL.Append(string.Format(" WHERE {0}={1}", QualificationTree.C_ENTITYTYPECODE, Convert.ToInt32(Enum_EntityTypeCode.Label) ));

            this.SelectCommandText = sbSQL.ToString();
            // Any error from Fill is passed on to the caller, so a failed query is not
            // mistaken for the real set of labels in use.
            try
            {
                Fill();
            }
            catch (Exception)
            {
                throw;
            }
        }//end GetLabelsInUse

	}//end class
}//end namespace
