/*
 * Holds triage data for a person. It can be built from another ITriageInfo or from a stored TRIAGE
 * medical-history row, mirroring the fields DBRowMaker writes. Numeric setters pass values through
 * ItemInfo.GetIntValue and text setters through GetStringValue. SetAgeFromDOB computes Age from a
 * birth date in the unit set in AgeUnit.
 */
using Elledor.App.Command.Remoting;
using Elledor.DataAccess.Model.Incident;
using System;

namespace Elledor.App.Command.Conduit
{
	internal sealed class TriageInfo : ITriageInfo, ICloneable
	{
		private int _needsId = Int32.MinValue;
		private int _transportId = Int32.MinValue;
		private int _eta = Int32.MinValue;
		private int _age = Int32.MinValue;
		private string _ageUnit;
		private string _complaint;
		private string _priorityCode;
		private string _priorityName;
		private string _level;
		private DateTime _triageTime = DateTime.MinValue;


		public TriageInfo() { }

		public TriageInfo(ITriageInfo triageInfo) { CopyFrom(triageInfo); }

		/// <summary>
		/// Maps the history row's columns back to the properties DBRowMaker reads when writing
		/// triage rows.
		/// </summary>
		public TriageInfo(IncidentTraxMedicalHistory triageInfo)
		{
			Age = triageInfo.TriageAge;
			AgeUnit = triageInfo.TriageAgeUnit;
			Complaint = triageInfo.TriageComplaintCode;
			Level = triageInfo.TriageLevelCode;
			PriorityCode = triageInfo.TriagePriorityCode;
			PriorityName = triageInfo.TriagePriority;
			SpecialNeedsRefID = triageInfo.TriageSpecialNeedsRefID;
			TransportETA = triageInfo.TransportETAMinutes;
			TransportTraxID = triageInfo.TransportEquipmentTraxID;
			TriageTime = triageInfo.ActivityDate;
		}


		public int SpecialNeedsRefID
		{
			get { return _needsId; }
			set { _needsId = ItemInfo.GetIntValue(value); }
		}

		public int TransportTraxID
		{
			get { return _transportId; }
			set { _transportId = ItemInfo.GetIntValue(value); }
		}

		public int TransportETA
		{
			get { return _eta; }
			set { _eta = ItemInfo.GetIntValue(value); }
		}

		public int Age
		{
			get { return _age; }
			set { _age = ItemInfo.GetIntValue(value); }
		}

		public string AgeUnit
		{
			get { return _ageUnit; }
			set { _ageUnit = ItemInfo.GetStringValue(value); }
		}

		public string Complaint
		{
			get { return _complaint; }
			set { _complaint = ItemInfo.GetStringValue(value); }
		}

		public string PriorityCode
		{
			get { return _priorityCode; }
			set { _priorityCode = ItemInfo.GetStringValue(value); }
		}

		public string PriorityName
		{
			get { return _priorityName; }
			set { _priorityName = ItemInfo.GetStringValue(value); }
		}

		public string Level
		{
			get { return _level; }
			set { _level = ItemInfo.GetStringValue(value); }
		}

		public DateTime TriageTime
		{
			get { return _triageTime; }
			set { _triageTime = value; }
		}


		public void CopyFrom(ITriageInfo triageInfo)
		{
			SpecialNeedsRefID = triageInfo.SpecialNeedsRefID;
			TransportTraxID = triageInfo.TransportTraxID;
			TransportETA = triageInfo.TransportETA;
			Age = triageInfo.Age;
			AgeUnit = triageInfo.AgeUnit;
			Complaint = triageInfo.Complaint;
			PriorityCode = triageInfo.PriorityCode;
			PriorityName = triageInfo.PriorityName;
			Level = triageInfo.Level;
			TriageTime = triageInfo.TriageTime;
		}

		public object Clone() { return new TriageInfo(this); }

		/// <summary>
		/// AgeUnit must be set before calling, because it picks the calculation.
		/// </summary>
		public void SetAgeFromDOB(DateTime birthDate)
		{
			// A missing birth date or unit clears Age to the unset marker rather than guessing.
			if(birthDate == DateTime.MinValue || string.IsNullOrEmpty(_ageUnit))
			{
				_age = Int32.MinValue;
				return;
			}

			// Uses local time, so Hours and Days results follow the machine's clock.
			DateTime now = DateTime.Now;

			// Counts whole calendar years and months. For example, with a 24-year difference, the
			// birthday in the current month but 10 days ahead: years drops to 23 and months goes
			// from 0 to -1 and then wraps to 11, giving 23 Years or 287 Months.
			if(_ageUnit == "Years" || _ageUnit == "Months")
			{
				int years = now.Year - birthDate.Year;
				int months = now.Month - birthDate.Month;
				int days = now.Day - birthDate.Day;

				if(months < 0 || months == 0 && days < 0) years -= 1;
				if(days < 0) months -= 1;
				if(months < 0) months += 12;

				_age = (_ageUnit == "Years") ? years : (years * 12) + months;
				return;
			}

			// "Days" floors the total days; any other unit floors total hours, so 36.5 hours gives
			// 36.
			var diff = now - birthDate;
			_age = (int) Math.Floor((_ageUnit == "Days") ? diff.TotalDays : diff.TotalHours);
		}
	}
}
