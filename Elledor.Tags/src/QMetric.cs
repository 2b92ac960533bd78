/*
 * Holds one numbered metric whose value may be a string, byte array, boolean, DateTime or a signed
 * or unsigned integer of up to 32 bits, and maps it to a protobuf-net contract. The value lives in
 * a private typed holder, CurrentValue<T>, reached through the untyped CurrentValue base so that
 * equality, hashing, cloning and ToString work without knowing T. Callers set values through
 * SetValue<T>, Create<T> or the Value property and read them with GetValue<T> or Value. The
 * private serialization accessors flatten the holder into a type code plus one field per kind of
 * value, and rebuild it from those fields on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Elledor.Tags
{
    /// <summary>
    /// Represents a tag metric.
    /// </summary>
    [ProtoContract]
    public sealed class QMetric
        : IEquatable<QMetric>,
        ICloneable
    {
        /// <summary>
        /// These numbers are the values stored in the ValueType field on the wire, so they must
        /// stay fixed for data already written.
        /// </summary>
        private enum MetricValueType
        {
            Binary = 0,
            Boolean = 1,
            DateTime = 2,
            Integer = 3,
            String = 4,
            UnsignedInteger = 5
        }

        /// <summary>
        /// Untyped view of the value holder; the base Equals and GetHashCode work only from
        /// ValueType and the boxed GetValue, and the generic subclass overrides them.
        /// </summary>
        private abstract class CurrentValue
            : ICloneable,
            IEquatable<CurrentValue>
        {

            public abstract object Clone();
            public override bool Equals(object obj)
            {
                return (obj is CurrentValue) && this.Equals((CurrentValue)obj);
            }

            public virtual bool Equals(CurrentValue other)
            {
                // Two holders match only when both the stored type and the boxed values agree, so
                // an Int16 of 5 and an Int32 of 5 are unequal.
                return other != null && other.ValueType == this.ValueType && object.Equals(other.GetValue(), this.GetValue());
            }

            public override int GetHashCode()
            {
                // Mixes the stored type with the value's hash; a null value leaves only the type
                // part.
                var h = 13 + this.ValueType.GetHashCode();
                var v = this.GetValue();
                if (v != null)
                    h ^= 7 + v.GetHashCode();

                return h;
            }

            public abstract object GetValue();
            public abstract Type ValueType { get; }
        }

        private sealed class CurrentValue<T>
            : CurrentValue,
            IEquatable<CurrentValue<T>>
        {
            T v;

            public CurrentValue()
            {
            }

            /// <summary>
            /// Values that implement ICloneable, such as byte arrays, are cloned so the copy does
            /// not share the array with the source; other values are copied as they are.
            /// </summary>
            public CurrentValue(CurrentValue<T> other)
            {
                if (other.v is ICloneable)
                    this.v = (T)((ICloneable)other.v).Clone();
                else
                    this.v = other.v;
            }

            public override object Clone()
            {
                return new CurrentValue<T>(this);
            }

            public override bool Equals(object obj)
            {
                // Tries the typed comparison first, then falls back to the base rule, which fails
                // on the type check for a holder of another T.
                return (obj is CurrentValue<T> && this.Equals((CurrentValue<T>)obj)) || base.Equals(obj);
            }

            public override bool Equals(CurrentValue other)
            {
                return (other is CurrentValue<T> && this.Equals((CurrentValue<T>)other)) || base.Equals(other);
            }

            public bool Equals(CurrentValue<T> other)
            {
                // byte[] values are compared by contents; other types use the default comparer.
                if (other == null)
                    return false;

                // The casts through object let a generic T be tested for byte[]; arrays are then
                // compared element by element, so two separate arrays with the same bytes are
                // equal.
                var a = (object)this.v as byte[];
                var b = (object)other.v as byte[];
                if (a != null && b != null)
                    return a.SequenceEqual(b);

                return EqualityComparer<T>.Default.Equals(this.v, other.v);
            }

            public override int GetHashCode()
            {
                var h = 13 + typeof(T).GetHashCode();
                // Byte arrays hash by content to stay consistent with the content-based Equals:
                // for bytes {1, 2} the loop gives 0*31+1 = 1, then 1*31+2 = 33.
                var bytes = (object)this.v as byte[];
                if (bytes != null)
                {
                    var bh = 0;
                    foreach (var x in bytes)
                        bh = bh * 31 + x;
                    h ^= 7 + bh;
                }
                else if (this.v != null)
                    h ^= 7 + this.v.GetHashCode();

                return h;
            }

            public override object GetValue()
            {
                return this.v;
            }

            public override string ToString()
            {
                // A null value prints as an empty string, so a metric with key 3 holding a null
                // string shows as (3,).
                if (this.v == null)
                    return String.Empty;

                return this.v.ToString();
            }

            public T Value
            {
                get { return this.v; }
                set { this.v = value; }
            }

            public override Type ValueType
            {
                get { return typeof(T); }
            }
        }

        /// <summary>
        /// Member names given to protobuf-net for each serialized field.
        /// </summary>
        const string FLD_BINARYVALUE = "BinaryValue";
        const string FLD_BOOLVALUE = "BoolValue";
        const string FLD_DATETIMEVALUE = "DateTimeValue";
        const string FLD_INTVALUE = "IntValue";
        const string FLD_KEY = "Key";
        const string FLD_STRINGVALUE = "StringValue";
        const string FLD_UINTVALUE = "UIntValue";
        const string FLD_VALUETYPE = "ValueType";

        /// <summary>
        /// Protobuf field numbers; they identify each field in stored data, so they must stay fixed
        /// for data already written.
        /// </summary>
        const int TAG_KEY = 1;
        const int TAG_VALUETYPE = 2;
        const int TAG_BOOLVALUE = 3;
        const int TAG_INTVALUE = 4;
        const int TAG_UINTVALUE = 5;
        const int TAG_STRINGVALUE = 6;
        const int TAG_BINARYVALUE = 7;
        const int TAG_DATETIMEVALUE = 8;

        int key;
        /// <summary>
        /// Null until a value is set; the holder's generic argument is the value's type as it was
        /// set.
        /// </summary>
        CurrentValue currentValue;

        /// <summary>
        /// Initializes a new instance of <see cref="QMetric"/>.
        /// </summary>
        public QMetric()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="QMetric"/>.
        /// </summary>
        /// <param name="key"></param>
        public QMetric(int key)
        {
            this.key = key;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="m"></param>
        public QMetric(QMetric m)
        {
            // A null source throws; otherwise the key is copied and the holder cloned, so later
            // SetValue calls on either metric leave the other untouched.
            if (m == null)
                throw new ArgumentNullException("m");

            this.key = m.key;
            if (m.currentValue != null)
                this.currentValue = (CurrentValue)m.currentValue.Clone();
        }

        #region ICloneable Members

        public object Clone()
        {
            return new QMetric(this);
        }

        #endregion

        /// <summary>
        /// Creates a QMetric with the given value.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static QMetric Create<T>(int key, T value)
        {
            // SetValue accepts any T, unlike the Value setter; a type not listed in ValueType_,
            // such as long, makes that getter throw NotSupportedException.
            var m = new QMetric(key);
            m.SetValue<T>(value);
            return m;
        }

        #region Object Members

        public override bool Equals(object obj)
        {
            return obj is QMetric && this.Equals((QMetric)obj);
        }

        public bool Equals(QMetric m)
        {
            if (m == null)
                return false;

            if (m.key != this.key)
                return false;

            // Metrics with the same key and no value are equal; when this one has a holder, its
            // Equals handles a null argument.
            if (this.currentValue == null)
                return m.currentValue == null;

            return this.currentValue.Equals(m.currentValue);
        }

        public override int GetHashCode()
        {
            // Combines the key with the holder's hash so that metrics equal under Equals hash
            // alike.
            var h = 19 + this.key.GetHashCode();
            if (this.currentValue != null)
                h ^= 11 + this.currentValue.GetHashCode();

            return h;
        }

        /// <summary>
        /// Gets a strongly typed copy of the value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetValue<T>()
        {
            // The stored type must be exactly T: a metric holding Int16 5 returns 0 from
            // GetValue<int>(), and any mismatch or missing value gives default(T).
            if (this.currentValue is CurrentValue<T>)
                return ((CurrentValue<T>)this.currentValue).Value;

            return default(T);
        }

        /// <summary>
        /// Gets the numeric identifier of this metric.
        /// </summary>
        public int Key
        {
            get { return this.key; }
        }

        public void SetValue<T>(T v)
        {
            // A holder of the same T is reused; any other type replaces the holder, so
            // SetValue<string> on an Int32 metric discards the integer.
            if (this.currentValue is CurrentValue<T>)
                ((CurrentValue<T>)this.currentValue).Value = v;
            else
                this.currentValue = new CurrentValue<T> { Value = v };
        }

        public override string ToString()
        {
            var k = this.key.ToString();
            var v = this.currentValue != null ? this.currentValue.ToString() : String.Empty;

            // The capacity fits exactly: key 3 with value abc gives (3,abc), 1 + 3 + 3 = 7
            // characters.
            var b = new System.Text.StringBuilder(k.Length + v.Length + 3);
            return b.Append('(').Append(k).Append(',').Append(v).Append(')').ToString();
        }
        #endregion

        /// <summary>
        /// Gets or sets the typed value of this metric.
        /// </summary>
        public object Value
        {
            get
            {
                if (this.currentValue == null)
                    return null;

                return this.currentValue.GetValue();
            }
            set
            {
                // Null clears the value; each supported boxed type is stored under its own runtime
                // type, so a boxed Int16 stays Int16 rather than becoming Int32, while types such
                // as Int64 or Double throw NotSupportedException.
                if (value == null)
                    this.currentValue = null;
                else if (value is Int32)
                    this.SetValue<Int32>((Int32)value);
                else if (value is UInt32)
                    this.SetValue<UInt32>((UInt32)value);
                else if (value is Int16)
                    this.SetValue<Int16>((Int16)value);
                else if (value is UInt16)
                    this.SetValue<UInt16>((UInt16)value);
                else if (value is Byte)
                    this.SetValue<Byte>((Byte)value);
                else if (value is SByte)
                    this.SetValue<SByte>((SByte)value);
                else if (value is Boolean)
                    this.SetValue<Boolean>((Boolean)value);
                else if (value is DateTime)
                    this.SetValue<DateTime>((DateTime)value);
                else if (value is byte[])
                    this.SetValue<byte[]>((byte[])value);
                else if (value is string)
                    this.SetValue<string>((string)value);
                else
                    throw new NotSupportedException(Elledor.Tags.Properties.Resources.err_qmetric_vtype);
            }
        }

        #region Serializaton Accessors

        /// <summary>
        /// Key has no public setter, so the serializer reads and writes the key through this
        /// private accessor.
        /// </summary>
        [ProtoMember(TAG_KEY, Name = FLD_KEY)]
        private int Key_
        {
            get { return this.key; }
            set
            {
                this.key = value;
            }
        }

        [ProtoMember(TAG_VALUETYPE, Name = FLD_VALUETYPE)]
        private MetricValueType ValueType_
        {
            get
            {
                // Checks run in order; a missing holder and a string holder both map to String, so
                // this field alone does not tell them apart.
                if (this.currentValue == null || this.currentValue.ValueType == typeof(String))
                    return MetricValueType.String;

                if (this.currentValue.ValueType == typeof(byte[]))
                    return MetricValueType.Binary;

                if (this.currentValue.ValueType == typeof(bool))
                    return MetricValueType.Boolean;

                if (this.currentValue.ValueType == typeof(DateTime))
                    return MetricValueType.DateTime;

                // Signed types narrower than 32 bits share the Integer code, and IntValue_ stores
                // Int32 on read, so an Int16 of 5 comes back as Int32 5.
                if (this.currentValue.ValueType == typeof(int) ||
                    this.currentValue.ValueType == typeof(Int16) ||
                    this.currentValue.ValueType == typeof(SByte))
                    return MetricValueType.Integer;

                // Likewise UInt16 and Byte share UnsignedInteger, so a Byte of 200 comes back as
                // UInt32 200.
                if (this.currentValue.ValueType == typeof(uint) ||
                    this.currentValue.ValueType == typeof(UInt16) ||
                    this.currentValue.ValueType == typeof(byte))
                    return MetricValueType.UnsignedInteger;

                throw new NotSupportedException(Elledor.Tags.Properties.Resources.err_qmetric_vtype);
            }
            // The incoming type sets a default value of that type when no value is held yet; a
            // value field read afterwards replaces it.
            set
            {
                // An existing holder is kept, so a value field read earlier is not overwritten;
                // String and Binary set nothing here and rely on their value fields.
                if (this.currentValue != null)
                    return;

                if (value == MetricValueType.Boolean)
                    this.SetValue<Boolean>(false);
                else if (value == MetricValueType.DateTime)
                    this.SetValue<DateTime>(default(DateTime));
                else if (value == MetricValueType.Integer)
                    this.SetValue<Int32>(0);
                else if (value == MetricValueType.UnsignedInteger)
                    this.SetValue<UInt32>(0);
            }
        }

        [ProtoMember(TAG_BOOLVALUE, Name = FLD_BOOLVALUE)]
        private Boolean BoolValue_
        {
            get
            {
                // Gives false when the holder is not Boolean, since GetValue<T> returns default on
                // a type mismatch.
                return GetValue<Boolean>();
            }
            set
            {
                this.SetValue<Boolean>(value);
            }
        }

        [ProtoMember(TAG_INTVALUE, Name = FLD_INTVALUE)]
        private Int32 IntValue_
        {
            get
            {
                // Widens the narrower signed types so they serialize in the Int32 field; any other
                // holder yields 0.
                if (this.currentValue is CurrentValue<Int32>)
                    return GetValue<Int32>();
                else if (this.currentValue is CurrentValue<Int16>)
                    return GetValue<Int16>();
                else if (this.currentValue is CurrentValue<SByte>)
                    return GetValue<SByte>();
                else
                    return default(Int32);
            }
            set
            {
                this.SetValue<Int32>(value);
            }
        }

        [ProtoMember(TAG_UINTVALUE, Name = FLD_UINTVALUE)]
        private UInt32 UIntValue_
        {
            get
            {
                // Widens Byte and UInt16 into the UInt32 field; any other holder yields 0.
                if (this.currentValue is CurrentValue<UInt32>)
                    return GetValue<UInt32>();
                else if (this.currentValue is CurrentValue<UInt16>)
                    return GetValue<UInt16>();
                else if (this.currentValue is CurrentValue<Byte>)
                    return GetValue<Byte>();
                else
                    return default(UInt32);
            }
            set
            {
                this.SetValue<UInt32>(value);
            }
        }

        [ProtoMember(TAG_STRINGVALUE, Name = FLD_STRINGVALUE)]
        private string StringValue_
        {
            get
            {
                // Null unless the holder is a string.
                return GetValue<string>();
            }
            set
            {
                this.SetValue<string>(value);
            }
        }

        [ProtoMember(TAG_BINARYVALUE, Name = FLD_BINARYVALUE)]
        private byte[] BinaryValue_
        {
            get
            {
                // Returns the stored array itself, not a copy; null unless the holder is byte[].
                return GetValue<byte[]>();
            }
            set
            {
                this.SetValue<byte[]>(value);
            }
        }

        [ProtoMember(TAG_DATETIMEVALUE, Name = FLD_DATETIMEVALUE)]
        private DateTime DateTimeValue_
        {
            get
            {
                // Gives default(DateTime) unless the holder is a DateTime.
                return GetValue<DateTime>();
            }
            set
            {
                // This field is written for every metric, so it is taken only when no value of
                // another type was read before it.
                if (this.currentValue == null || this.currentValue is CurrentValue<DateTime>)
                    this.SetValue<DateTime>(value);
            }
        }
        #endregion
    }
}
