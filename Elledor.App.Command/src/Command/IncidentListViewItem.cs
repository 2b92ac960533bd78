using System;
using System.Windows.Forms;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.Command
{
	/// <summary>
	/// A class to represent an incident row in the export form's list view.
	/// </summary>
	sealed class IncidentListViewItem : ListViewItem
	{
		public IncidentListViewItem(Incident incidentRecord)
			: base(incidentRecord.Name)
		{
			// IncidentId casts Tag back to int, so Tag must stay the incident ID.
			Tag = incidentRecord.IncidentID;

			// Add the SubItems
			// First a subitem for the run number
			ListViewSubItem subItem = new ListViewSubItem();
			subItem.Text = incidentRecord.RunNumber;
			subItem.Tag = subItem.Text;
			SubItems.Add(subItem);

			// Next the start date
			subItem = new ListViewSubItem();
			subItem.Tag = incidentRecord.StartDate;
			// MinValue and MaxValue are left blank in the list, but the raw date is still kept in
			// Tag for the StartDate and EndDate properties.
			if (incidentRecord.StartDate > DateTime.MinValue && incidentRecord.StartDate < DateTime.MaxValue)
			{
				subItem.Text = incidentRecord.StartDate.ToString();
			}

			SubItems.Add(subItem);

			// Next the end date
			subItem = new ListViewSubItem();
			subItem.Tag = incidentRecord.EndDate;
			if (incidentRecord.EndDate > DateTime.MinValue && incidentRecord.EndDate < DateTime.MaxValue)
			{
				subItem.Text = incidentRecord.EndDate.ToString();
			}
			SubItems.Add(subItem);

			// Lastly, the IsTraining
			subItem = new ListViewSubItem();
			subItem.Text = incidentRecord.IsTraining.ToString();
			subItem.Tag = incidentRecord.IsTraining;
			SubItems.Add(subItem);
		}

		public int IncidentId
		{
			get
			{
				return (int)Tag;
			}
		}

		public string Description
		{
			get
			{
				return Text;
			}
		}

		public string RunNumber
		{
			get
			{
				// Sub-item indexes follow the order they are added in the constructor: 1 run
				// number, 2 start, 3 end, 4 training. Reordering the adds breaks these getters.
				return SubItems[1].Text;
			}
		}

		public DateTime StartDate
		{
			get
			{
				return (DateTime)SubItems[2].Tag;
			}
		}

		public DateTime EndDate
		{
			get
			{
				return (DateTime)SubItems[3].Tag;
			}
		}

		public bool IsTraining
		{
			get
			{
				return (bool)SubItems[4].Tag;
			}
		}
	}
}
