using System;
using ProtoBuf;

namespace Elledor.Tags
{
	/// <summary>
	/// A <see cref="BaseMedicalInformation"/> object represents information about a subject that is consistent across most sub-classes of <see cref="Tag"/>.
	/// </summary>
	[ProtoContract]
	public sealed class BaseMedicalInformation : ICloneable
	{
		#region Constants

		private const int TAG_BLOODPRESSURE = 1;
		private const int TAG_BLOODTYPE = 2;
		private const int TAG_RESTINGPULSE = 3;
		private const int TAG_RESPIRATIONS = 4;

		#endregion

		private BloodPressure bloodPressure;
		private BloodType bloodType;
		private int restingPulse;
		private int respirations;

		/// <summary>Creates a new <see cref="BaseMedicalInformation"/> instance.</summary>
		public BaseMedicalInformation() { }

		public BaseMedicalInformation(BaseMedicalInformation other)
		{
			bloodPressure = other.bloodPressure != null ? new BloodPressure(other.bloodPressure) : null;
			bloodType = other.bloodType;
			restingPulse = other.restingPulse;
			respirations = other.respirations;
		}

		/// <summary>
		/// Retreives a duplicate of this <see cref="BaseMedicalInformation"/> object.
		/// </summary>
		/// <returns>A new instance that is a copy of this one.</returns>
		#region ICloneable Members
		object ICloneable.Clone()
		{
			return new BaseMedicalInformation(this);
		}
		#endregion

		/// <summary>Gets or sets blood pressure.</summary>
		/// <value>The <see cref="BloodPressure"/> object that represents the systolic/diastolic pressure of this subject.</value>
		[ProtoMember(TAG_BLOODPRESSURE)]
		public BloodPressure BloodPressure
		{
			get { return bloodPressure; }
			set { bloodPressure = value; }
		}

		/// <summary>Gets or sets blood type.</summary>
		/// <value>The blood/factor type of subject.</value>
		/// <remarks>See <see cref="BloodType"/>.</remarks>
		public BloodType BloodType
		{
			get { return bloodType; }
			set { bloodType = value; }
		}

		[ProtoMember(TAG_BLOODTYPE, Name = "BloodType")]
		private int BloodType_
		{
			get { return (int)bloodType; }
			set { bloodType = (BloodType)value; }
		}

		/// <summary>Gets or sets resting pulse.</summary>
		/// <value>The resting pulse or heart rate of subject, in beats per minute (BPM).</value>
		[ProtoMember(TAG_RESTINGPULSE)]
		public int RestingPulse
		{
			get { return restingPulse; }
			set { restingPulse = value < 0 ? 0 : value; }
		}

		/// <summary>Gets or sets respirations.</summary>
		/// <value>The breathing rate of subject, in breaths per minute (BrPM).</value>
		[ProtoMember(TAG_RESPIRATIONS)]
		public int Respirations
		{
			get { return respirations; }
			set { respirations = value < 0 ? 0 : value; }
		}
	}
}
