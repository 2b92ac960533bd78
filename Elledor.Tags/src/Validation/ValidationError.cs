namespace Elledor.Tags.Validation
{
	using System;
	using System.Collections.Generic;
	using Elledor.Tags.Properties;

	#region Class: ValidationError

	/// <summary>
	/// Defines an object that represents a validation error.
	/// </summary>
	public sealed class ValidationError
	{
		private readonly ReadOnlyCollection<ValidationError> causes;
		private readonly Field field;
		private readonly ValidationResult result;
		private readonly Tag tag;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationError"/> class.
		/// </summary>
		/// <param name="tag">The source tag.</param>
		/// <param name="field">The source field.</param>
		/// <param name="result">The result.</param>
		public ValidationError(Tag tag, Field field, ValidationResult result)
		{
			this.tag = tag;
			this.field = field;
			this.result = result;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationError"/> class.
		/// </summary>
		/// <param name="tag">The source tag.</param>
		/// <param name="field">The source field.</param>
		/// <param name="cause">The cause.</param>
		public ValidationError(Tag tag, Field field, ValidationError cause)
		{
			this.tag = tag;
			this.field = field;
			result = ValidationResult.InvalidSubfield;
			// Only the cause-list constructors set InvalidSubfield, so Causes is non-null exactly
			// when the error wraps subfield errors.
			causes = new ReadOnlyCollection<ValidationError>(1);
			// The collection is filled before being marked read-only; adding after IsReadOnly is
			// set would not follow this pattern.
			causes.Add(cause);
			causes.IsReadOnly = true;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationError"/> class.
		/// </summary>
		/// <param name="tag">The source tag.</param>
		/// <param name="field">The source field.</param>
		/// <param name="causes">The causes.</param>
		public ValidationError(Tag tag, Field field, IEnumerable<ValidationError> causes)
		{
			this.tag = tag;
			this.field = field;
			result = ValidationResult.InvalidSubfield;
			// The causes are copied as given; an empty sequence yields an InvalidSubfield error
			// with no causes.
			this.causes = new ReadOnlyCollection<ValidationError>(causes);
		}

		/// <summary>
		/// Gets the causes.
		/// </summary>
		/// <value>
		/// The causes.
		/// </value>
		/// <remarks>
		/// <para>If result is InvalidSubfield, then this will be non-emtpy collection containing possible causes of the invalidity.</para>
		/// <para>Other result values will be null.</para>
		/// </remarks>
		public ICollection<ValidationError> Causes
		{
			get { return causes; }
		}

		/// <summary>
		/// Gets the field that is invalid.
		/// </summary>
		/// <value>
		/// The field.
		/// </value>
		public Field Field
		{
			get { return this.field; }
		}

		/// <summary>
		/// Gets the message to display or log for this result code.
		/// </summary>
		/// <value>
		/// The message.
		/// </value>
		public string Message
		{
			get
			{
				// Any result value not listed, such as a value cast from an out-of-range integer,
				// falls to the default message.
				switch (result)
				{
					default:
						return Resources.validate_default;

					case ValidationResult.InvalidContext:
						return Resources.validate_invalidcontext;

					case ValidationResult.InvalidLength:
						return Resources.validate_invalidlength;

					case ValidationResult.InvalidSubfield:
						return Resources.validate_invalidsubfield;

					case ValidationResult.OutOfRange:
						return Resources.validate_outofrange;

					case ValidationResult.Required:
						return Resources.validate_required;

					case ValidationResult.Ok:
						return Resources.validate_ok;
				}
			}
		}

		/// <summary>
		/// Gets the validation result.
		/// </summary>
		/// <value>
		/// The result.
		/// </value>
		public ValidationResult Result
		{
			get { return result; }
		}

		/// <summary>
		/// Gets the tag containing the field.
		/// </summary>
		/// <value>
		/// The tag.
		/// </value>
		public Tag Tag
		{
			get { return tag; }
		}
	}

	#endregion

	#region Class: LengthValidatedField

	/// <summary>
	/// Defines a <see cref="Field{T}"/> whose value can be validated by length.
	/// </summary>
	internal class LengthValidatedField<T> : Field<T>
	{
		private readonly int minl;
		private readonly int maxl;

		/// <summary>
		/// Initializes a new instance of the <see cref="LengthValidatedField&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="minimumLength">Minimum length.</param>
		/// <param name="maximumLength">Maximum length.</param>
		public LengthValidatedField(string name, int minimumLength, int maximumLength)
			: this(name, minimumLength, maximumLength, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LengthValidatedField&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="minimumLength">Minimum length.</param>
		/// <param name="maximumLength">Maximum length.</param>
		/// <param name="isRequired">if set to true [is required].</param>
		public LengthValidatedField(string name, int minimumLength, int maximumLength, bool isRequired)
			: base(name, isRequired)
		{
			// At least one bound must be positive. A non-positive bound means that side is
			// unchecked, so (0, 10) limits only the maximum and (3, 0) only the minimum.
			if (minimumLength < 1 && maximumLength < 1)
			{
				throw new ArgumentException(Resources.err_length_requireminmax);
			}
			// Order is only checked when a maximum exists, so (5, 0) passes as "at least 5".
			if (maximumLength > 0 && minimumLength > maximumLength)
			{
				throw new ArgumentException(Resources.err_length_minmaxorder);
			}
			// Negative bounds are stored as zero so Validate can treat zero as "no limit" on that
			// side.
			minl = minimumLength < 0 ? 0 : minimumLength;
			maxl = maximumLength < 0 ? 0 : maximumLength;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LengthValidatedField&lt;T&gt;"/> class
		/// that requires a specific length.
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="length">The required length.</param>
		public LengthValidatedField(string name, int length)
			: this(name, length, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LengthValidatedField&lt;T&gt;"/> class
		/// that requires a specific length.
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="length">The required length.</param>
		/// <param name="isRequired">if set to <c>true</c> [is required].</param>
		public LengthValidatedField(string name, int length, bool isRequired)
			: base(name, isRequired)
		{
			// A fixed length of zero or less would disable both checks, so it is rejected here.
			if (length < 1)
			{
				throw new ArgumentOutOfRangeException("length");
			}

			// Equal bounds make Validate accept only this exact length, for example 4 accepts
			// "ABCD" and rejects "ABC".
			minl = maxl = length;
		}

		/// <summary>
		/// Gets the maximum length.
		/// </summary>
		/// <value>
		/// The maximum length.
		/// </value>
		public int MaximumLength
		{
			get
			{
				return maxl;
			}
		}

		/// <summary>
		/// Gets the minimum length.
		/// </summary>
		/// <value>
		/// The minimum length.
		/// </value>
		public int MinimumLength
		{
			get
			{
				return minl;
			}
		}

		/// <summary>
		/// Gets the field value's length.
		/// </summary>
		/// <value>
		/// The length.
		/// </value>
		public virtual int Length
		{
			get
			{
				T t = Value;
				if (t == null)
				{
					return 0;
				}

				// The type is tested at run time because T is unconstrained; the cast through
				// object is needed to convert a generic value.
				if (t is System.Array)
				{
					return ((System.Array)(object)t).Length;
				}
				if (t is string)
				{
					return ((string)(object)t).Length;
				}
				if (t is System.Text.StringBuilder)
				{
					return ((System.Text.StringBuilder)(object)t).Length;
				}

				// Any other type is rejected when Length is read, not at construction, so it only
				// fails once a value is set and validated.
				throw new NotSupportedException(Resources.err_length_unsupported);
			}
		}

		/// <summary>
		/// Performs the type-specific validation logic.
		/// </summary>
		/// <param name="contextTag">The tag containing the field.</param>
		/// <returns>
		/// A <see cref="ValidationError"/> object containing the reason why this field is invalid,
		/// or null if it is valid.
		/// </returns>
		internal override ValidationError Validate(Tag contextTag)
		{
			// Base checks such as a missing required value take priority, and only the first error
			// is reported.
			ValidationError test = base.Validate(contextTag);
			if (test != null)
			{
				return test;
			}

			// An unset field is not length-checked, so an optional empty field passes even with a
			// minimum length.
			if (IsSet)
			{
				int len = Length;
				// With minimum 2 and maximum 5, lengths 0, 1 and 6 fail while 2 to 5 pass.
				if ((minl > 0 && len < minl) || (maxl > 0 && len > maxl))
				{
					return new ValidationError(contextTag, this, ValidationResult.InvalidLength);
				}
			}

			return null;
		}
	}

	#endregion

	/////////////////////////////////////////////////////////////////////////

	#region Class: StringField

	/// <summary>
	/// Defines a <see cref="LengthValidatedField&lt;string&gt;"/> with string-specific validation rules and
	/// a transformation delegate.
	/// </summary>
	internal class StringField : LengthValidatedField<string>
	{
		private Func<string, string> transform;
		private Elledor.Tags.Variables.Characters invalidCharacters;

		/// <summary>
		/// Initializes a new instance of the <see cref="StringField"/> class whose value may not
		/// hold characters of the given kinds (its length is not limited).
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="invalidCharacters">The kinds of characters the value may not hold.</param>
		public StringField(string name, Elledor.Tags.Variables.Characters invalidCharacters)
			: base(name, 0, int.MaxValue)
		{
			this.invalidCharacters = invalidCharacters;
		}

		internal override ValidationError Validate(Tag contextTag)
		{
			ValidationError test = base.Validate(contextTag);
			if (test == null && IsSet && (invalidCharacters & Elledor.Tags.Variables.Characters.Lowercase) != 0
				&& System.Linq.Enumerable.Any(Value, char.IsLower))
			{
				return new ValidationError(contextTag, this, ValidationResult.OutOfRange);
			}

			return test;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StringField"/> class.
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="minimumLength">Minimum length.</param>
		/// <param name="maximumLength">Maximum length.</param>
		public StringField(string name, int minimumLength, int maximumLength)
			: base(name, minimumLength, maximumLength)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="StringField"/> class.
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="minimumLength">Minimum length.</param>
		/// <param name="maximumLength">Maximum length.</param>
		/// <param name="isRequired">if set to <c>true</c> [is required].</param>
		public StringField(string name, int minimumLength, int maximumLength, bool isRequired)
			: base(name, minimumLength, maximumLength, isRequired)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="StringField"/> class.
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="length">The required length.</param>
		public StringField(string name, int length)
			: base(name, length)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="StringField"/> class.
		/// </summary>
		/// <param name="name">The field name.</param>
		/// <param name="length">The required length.</param>
		/// <param name="isRequired">if set to <c>true</c> [is required].</param>
		public StringField(string name, int length, bool isRequired)
			: base(name, length, isRequired)
		{ }

		/// <summary>
		/// Gets the field value's length.
		/// </summary>
		/// <remarks>
		/// This overrides the default behavior to check for null.
		/// </remarks>
		/// <value>
		/// The length.
		/// </value>
		public override int Length
		{
			get
			{
				// Null counts as length zero here rather than falling into the type tests of the
				// base property.
				return (Value ?? string.Empty).Length;
			}
		}

		/// <summary>
		/// Gets or sets the transformation.
		/// </summary>
		/// <value>
		/// The transformation.
		/// </value>
		public Func<string, string> Transform
		{
			get { return transform; }
			set { transform = value; }
		}

		/// <summary>
		/// Gets or sets the field's value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		/// <remarks>
		/// Setting this property will apply the assigned transformation before storing the data.
		/// </remarks>
		public override string Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				// The transformation is applied on every assignment, so the stored value may
				// differ from the assigned one.
				base.Value = StringExtensions.ParseIdentifier(value, transform);
			}
		}
	}

	#endregion

	/////////////////////////////////////////////////////////////////////////

	#region Class: DateField

	/// <summary>
	/// Defines a <see cref="Field&lt;DateTime?&gt;"/> that ensures the stored date value
	/// is a date (does not contain a time).
	/// </summary>
	internal sealed class DateField : Field<DateTime?>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DateField"/> class.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		/// <param name="isRequired">if set to <c>true</c> [is required].</param>
		public DateField(string name, bool isRequired)
			: base(name, isRequired)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="DateField"/> class.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		public DateField(string name)
			: base(name)
		{ }

		/// <summary>
		/// Gets or sets the field's value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		/// <remarks>
		/// Setting this will extract the date and drops the time to zero.
		/// </remarks>
		public override DateTime? Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				DateTime? dt;
				GetDate(value, out dt);
				base.Value = dt;
			}
		}

		/// <summary>
		/// Gets the date from the DateTime?, stripping off the time value but persisting
		/// that it is UTC or local.
		/// </summary>
		/// <param name="inValue">The input value.</param>
		/// <param name="outValue">The output value.</param>
		/// <returns>
		/// <c>true</c> if inValue had a value, otherwise <c>false</c>.
		/// </returns>
		public static bool GetDate(DateTime? inValue, out DateTime? outValue)
		{
			if (inValue.HasValue)
			{
				// Date keeps the Kind of the input, so a UTC value stays UTC and a local value
				// stays local with its time set to midnight.
				outValue = new DateTime?(inValue.Value.Date);
				return true;
			}
			// Null passes through unchanged and the method returns false.
			outValue = inValue;
			return false;
		}
	}

	#endregion

	/////////////////////////////////////////////////////////////////////////

	#region Class: DateTimeField

	/// <summary>
	/// Defines a <see cref="Field&lt;DateTime?&gt;"/> that ensures the stored value is in Utc.
	/// </summary>
	internal sealed class DateTimeField : Field<DateTime?>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DateTimeField"/> class.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		/// <param name="isRequired">if set to <c>true</c> [is required].</param>
		public DateTimeField(string name, bool isRequired)
			: base(name, isRequired)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="DateTimeField"/> class.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		public DateTimeField(string name)
			: base(name)
		{ }

		/// <summary>
		/// Gets or sets the field's value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		/// <remarks>
		/// Setting this will convert the date and time to Utc.
		/// </remarks>
		public override DateTime? Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				DateTime? dt;
				GetDateTime(value, out dt);
				base.Value = dt;
			}
		}

		/// <summary>
		/// Gets the Utc DateTime from the DateTime?, converting from local time as necessary.
		/// </summary>
		/// <param name="inValue">The input value.</param>
		/// <param name="outValue">The output value.</param>
		/// <returns>
		/// <c>true</c> if inValue was null or already an UTC DateTime, otherwise <c>false</c>.
		/// </returns>
		public static bool GetDateTime(DateTime? inValue, out DateTime? outValue)
		{
			// Values that are already UTC and null are stored unchanged; Local and Unspecified
			// kinds are converted.
			if (!inValue.HasValue || inValue.Value.Kind == DateTimeKind.Utc)
			{
				outValue = inValue;
				return true;
			}
			// ToUniversalTime treats an Unspecified kind as local time, so such values are shifted
			// by the machine's offset.
			outValue = new DateTime?(inValue.Value.ToUniversalTime());
			return false;
		}
	}

	#endregion
}
