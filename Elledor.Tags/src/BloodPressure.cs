using System;
using System.Text.RegularExpressions;
using ProtoBuf;

namespace Elledor.Tags
{
	/// <summary>
	/// Tag representing blood pressure as systolic over diastolic.
	/// </summary>
	[ProtoContract]
	public sealed class BloodPressure : ICloneable, IEquatable<BloodPressure>
	{
		#region Constants

		private const int TAG_SYSTOLIC = 1;
		private const int TAG_DIASTOLIC = 2;

		#endregion

		private int systolic;
		private int diastolic;

		/// <summary>
		/// Initializes a new <see cref="BloodPressure"/> instance.
		/// </summary>
		public BloodPressure() { }

		/// <summary>
		/// Creates a new <see cref="BloodPressure"/> instance from the given string.
		/// </summary>
		/// <param name="bp">The string to be parsed.</param>
		/// <exception cref="ArgumentNullException"><paramref name="bp"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="bp"/> is in the wrong format.</exception>
		public BloodPressure(string bp)
		{
			if (bp == null) throw new ArgumentNullException();
			// The shortest accepted input, such as "1/2", has three characters, so anything
			// shorter is rejected before the regex runs.
			if (bp.Length < 3) throw new ArgumentException();
			// Each side takes one to three digits, with optional whitespace around the numbers and
			// the slash, so parsed values range from 0 to 999; signs and decimals fail.
			var m = Regex.Match(bp, @"\A\s*(?<sys>\d{1,3})\s*/\s*(?<dia>\d{1,3})\s*\z", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			if (!m.Success) throw new ArgumentException();
			// Fields are set directly, skipping the setters' clamp; the digits-only pattern
			// already rules out negatives.
			systolic = int.Parse(m.Groups["sys"].Value);
			diastolic = int.Parse(m.Groups["dia"].Value);
		}

		/// <summary>
		/// Creates a new <see cref="BloodPressure"/> instance that is a copy of another instance.
		/// </summary>
		/// <param name="other">The instance to be copied.</param>
		public BloodPressure(BloodPressure other)
		{
			systolic = other.systolic;
			diastolic = other.diastolic;
		}

		/// <summary>
		/// Creates a new <see cref="BloodPressure"/> instance that is a copy of this one.
		/// </summary>
		/// <returns>A new <see cref="System.Object"/>.</returns>
		object ICloneable.Clone()
		{
			return new BloodPressure(this);
		}

		/// <summary>
		/// IsRequired makes protobuf-net write the value even when it is zero. Deserialization goes
		/// through the setter, so a negative value is stored as 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true)]
		public int Systolic
		{
			get { return systolic; }
			set { systolic = value < 0 ? 0 : value; }
		}

		[ProtoMember(2, IsRequired = true)]
		public int Diastolic
		{
			get { return diastolic; }
			set { diastolic = value < 0 ? 0 : value; }
		}

		#region IEquatable<BloodPressure> Members

		/// <summary>
		/// Indicates whether the current <see cref="BloodPressure"/> compares equal to another object.
		/// </summary>
		/// <param name="other">An object to be compared to the current <see cref="BloodPressure"/> instance.</param>
		/// <returns><c>true</c> if <paramref name="other"/> equals the current instance.</returns>
		public bool Equals(BloodPressure other)
		{
			return !ReferenceEquals(other, null) && systolic == other.systolic && diastolic == other.diastolic;
		}

		#endregion

		/// <summary>
		/// Indicates whether the current <see cref="BloodPressure"/> compares equal to another object.
		/// </summary>
		/// <param name="obj">An object to be compared to the current <see cref="BloodPressure"/> instance.</param>
		/// <returns><c>true</c> if <paramref name="obj"/> compares equal to the current instance; <c>false</c> otherwise.</returns>
		public override bool Equals(object obj)
		{
			return (obj is BloodPressure) && Equals((BloodPressure)obj);
		}

		public override int GetHashCode()
		{
			// Parses as (17 + systolic) ^ (11 + diastolic); 120/80 gives 137 ^ 91 = 210. Equal
			// instances always hash alike.
			return 17 + systolic ^ 11 + diastolic;
		}

		public override string ToString()
		{
			// Yields "120/80" with no spaces, which the string constructor parses back to an equal
			// instance.
			return systolic.ToString() + '/' + diastolic.ToString();
		}

		#region Explicit Operators

		/// <summary>
		/// Explicitly converts the given <see cref="BloodPressure"/> instance to a string.
		/// </summary>
		/// <param name="bp">The <see cref="BloodPressure"/> instance to convert.</param>
		/// <returns>The string value of <paramref name="bp"/>.</returns>
		public static explicit operator string(BloodPressure bp)
		{
			return !ReferenceEquals(bp, null) ? bp.ToString() : null;
		}

		/// <summary>
		/// Explicitly converts the given string to a <see cref="BloodPressure"/> instance.
		/// </summary>
		/// <param name="bp">The string value to convert.</param>
		/// <returns>A new <see cref="BloodPressure"/> instance.</returns>
		public static explicit operator BloodPressure(string bp)
		{
			// Null, empty and malformed strings yield null instead of throwing.
			if (!string.IsNullOrEmpty(bp))
			{
				try { return new BloodPressure(bp); }
				catch (ArgumentException) { }
			}
			return null;
		}

		#endregion

		public static bool operator ==(BloodPressure l, BloodPressure r)
		{
			// Two nulls compare equal; null against an instance is false.
			return ReferenceEquals(l, r) || (!ReferenceEquals(l, null) && l.Equals(r));
		}

		public static bool operator !=(BloodPressure l, BloodPressure r)
		{
			return !ReferenceEquals(l, r) && (ReferenceEquals(l, null) || !l.Equals(r));
		}
	}
}
