/*
 * Finds the highest RowVersion among a partner interface's elementdata rows and the
 * elementpropertydata rows attached to them. Fill registers two parameters with the same
 * PartnerInterfaceID value, one per branch of a union. It groups the union by partnerinterfaceid,
 * so the result has at most one row.
 */
using System.Text;
using System.Linq;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Views.Integration
{
	public class ElementDataDateView : View
	{
		public ElementDataDateView()
			: base("Integration", "ElementDataDate")
		{
		}

    public void Fill(int PartnerInterfaceID)
    {
      Parameter parmElem = new Parameter(ElementDataTable.PartnerInterfaceIDCol, PartnerInterfaceID);
      AddSelectParameter(parmElem);
      // This parameter uses the same column and value as parmElem, but has its own name and the d
      // alias, since the second branch joins elementdata as d.
      Parameter parmProp = new Parameter(ElementDataTable.PartnerInterfaceIDCol, PartnerInterfaceID,
                           Parameter.Operator.EQ, "@PartnerInterfaceID2", "d");
      AddSelectParameter(parmProp);

      StringBuilder ssql = new StringBuilder();

      ssql.Append(@"select partnerinterfaceid, max(RowVersion) as RowVersion
                        from (select partnerinterfaceid, RowVersion from elementdata where ");
      ssql.Append(parmElem.Clause);
      ssql.Append(@" union 
                         select d.partnerinterfaceid, p.RowVersion from elementpropertydata p
                         inner join elementdata d on d.elementdataid = p.elementdataid where ");
      ssql.Append(parmProp.Clause);
      ssql.Append(") x group by partnerinterfaceid order by max(RowVersion) desc");

      SelectCommandText = ssql.ToString();

      Fill();
    }
	}
}
