/*
 * IncidentInfo is a mutable copy of an incident and its device. It is built empty, from another
 * IIncidentInfo, or from a NewRemoteIncident. Its numeric and text setters pass values through
 * ItemInfo.GetIntValue and GetStringValue. IsReadOnly has no setter and changes only through the
 * constructors and CopyFrom. IncidentLogEntry is a read-only view of an IncidentLog row that Set
 * fills.
 */
using Elledor.App.Command.Remoting;
using Elledor.DataAccess.Views.Incident;
using System;

namespace Elledor.App.Command.Conduit
{
	internal sealed class IncidentInfo : IIncidentInfo, ICloneable
	{
		/// <summary>
		/// Int32.MinValue marks an ID that has not been set.
		/// </summary>
		private int _deviceID = Int32.MinValue;
		private int _id = Int32.MinValue;
		private bool _isTraining;
		private bool _isSelected;
		private bool _isInProgress;
		private bool _isReadOnly;
		private string _dUID;
		private string _dName;
		private string _iName;
		private string _iNum;


		public IncidentInfo() { }

		public IncidentInfo(IIncidentInfo incident) {
			CopyFrom(incident);
		}

		/// <summary>
		/// A parented incident comes out read-only and preselected; any other incident keeps both
		/// flags false.
		/// </summary>
		public IncidentInfo(NewRemoteIncident incident)
		{
			ID = incident.IncidentID;
			Name = incident.IncidentName;
			Number = incident.IncidentNumber;
			DeviceID = incident.IncidentDeviceID;
			DeviceUID = incident.DeviceUID;
			DeviceName = incident.DeviceName;
			IsTraining = incident.IsTrainingIncident;
			IsInProgress = incident.IsInProgress;
			if(incident.IsParented)
			{
				_isReadOnly = true;
				IsSelected = true;
			}
		}


		public int DeviceID
		{
			get { return _deviceID; }
			set { _deviceID = ItemInfo.GetIntValue(value); }
		}

		public int ID
		{
			get { return _id; }
			set { _id = ItemInfo.GetIntValue(value); }
		}

		public string DeviceUID
		{
			get { return _dUID; }
			set { _dUID = ItemInfo.GetStringValue(value); }
		}

		public string DeviceName
		{
			get { return _dName; }
			set { _dName = ItemInfo.GetStringValue(value); }
		}

		public string Name
		{
			get { return _iName; }
			set { _iName = ItemInfo.GetStringValue(value); }
		}

		public string Number
		{
			get { return _iNum; }
			set { _iNum = ItemInfo.GetStringValue(value); }
		}

		public bool IsReadOnly { get { return _isReadOnly; } }

		public bool IsTraining
		{
			get { return _isTraining; }
			set { _isTraining = value; }
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set { _isSelected = value; }
		}

		public bool IsInProgress
		{
			get { return _isInProgress; }
			set { _isInProgress = value; }
		}


		/// <summary>
		/// Copies every field including the read-only flag, which is otherwise reachable only
		/// through the constructors.
		/// </summary>
		public void CopyFrom(IIncidentInfo incident)
		{
			ID = incident.ID;
			Name = incident.Name;
			Number = incident.Number;
			DeviceID = incident.DeviceID;
			DeviceUID = incident.DeviceUID;
			DeviceName = incident.DeviceName;
			IsTraining = incident.IsTraining;
			IsSelected = incident.IsSelected;
			IsInProgress = incident.IsInProgress;
			_isReadOnly = incident.IsReadOnly;
		}

		/// <summary>
		/// All state is value types and strings, so the clone shares nothing mutable with the
		/// source.
		/// </summary>
		public object Clone() { return new IncidentInfo(this); }
	}

	#region "IIncidentLogEntry"

	internal class IncidentLogEntry : IIncidentLogEntry
	{
		/// <summary>
		/// Defaults mark an entry that Set has not filled: IDs Int32.MinValue, time
		/// DateTime.MinValue, text empty.
		/// </summary>
		int _logId = Int32.MinValue;
		int _incidentId = Int32.MinValue;
		DateTime _ts = DateTime.MinValue;
		string _entry = String.Empty;
		string _type = String.Empty;


		public IncidentLogEntry() { }

		public IncidentLogEntry(Elledor.DataAccess.Model.Incident.IncidentLog logEntry)
		{
			Set(logEntry);
		}


		public int IncidentLogId { get { return _logId; } }

		public int IncidentId { get { return _incidentId; } }

		public DateTime EntryTime { get { return _ts; } }

		public string Entry { get { return _entry; } }

		public string TypeCode { get { return _type; } }


		/// <summary>
		/// Can be called again to overwrite every field. EntryTime comes from the row's RowVersion.
		/// </summary>
		public void Set(Elledor.DataAccess.Model.Incident.IncidentLog logEntry)
		{
			_logId = logEntry.IncidentLogID;
			_incidentId = logEntry.IncidentID;
			_ts = logEntry.RowVersion;
			_entry = logEntry.Entry;
			_type = logEntry.TypeCode;
		}
	}


	#endregion
}
