/*
 * Describes named fields that validate themselves against a tag, and a collection of them keyed by
 * name. Field<T>.Validate reports a missing required value first, then errors from a value that
 * implements IValidatable; EnumerableField adds per-element checks only when those pass. A null
 * result means the field is valid.
 */
using System;
using System.Collections.Generic;

namespace Elledor.Tags.Validation
{
    using Tags;

    /// <summary>
    /// Represents a field to be validated.
    /// </summary>
    public abstract class Field
    {
        /// <summary>
        /// False unless set through the two-argument constructor.
        /// </summary>
        private readonly bool isRequired;
        private readonly string name;

        protected Field(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            this.name = name;
        }

        protected Field(string name, bool isRequired)
            : this(name)
        {
            this.isRequired = isRequired;
        }

        public bool IsRequired
        {
            get { return this.isRequired; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public abstract Type ValueType { get; }
        public abstract bool IsSet { get; }

        internal abstract ValidationError Validate(Tag contextTag);
    }

    public class Field<T>
        : Field
    {
        private T v;

        public Field(string name, bool isRequired)
            : base(name, isRequired)
        {
        }

        public Field(string name)
            : base(name)
        {
        }

        public override bool IsSet
        {
            // A value equal to default(T) counts as unset, so a required Field<int> holding 0
            // fails with Required, as does a null reference.
            get { return !EqualityComparer<T>.Default.Equals(this.v, default(T)); }
        }

        public override Type ValueType
        {
            get { return typeof(T); }
        }

        internal override ValidationError Validate(Tag contextTag)
        {
            // The required check returns on its own, so an unset required field never reaches the
            // IValidatable check.
            if (this.IsRequired && !this.IsSet)
                return new ValidationError(contextTag, this, ValidationResult.Required);

            if (this.v is IValidatable)
            {
                var errors = ((IValidatable)this.v).Validate();
                // A null or empty error collection from the value counts as success.
                if (errors != null && errors.Count > 0)
                    return new ValidationError(contextTag, this, errors);
            }

            return null;
        }

        public virtual T Value
        {
            get
            {
                return this.v;
            }
            set
            {
                this.v = value;
            }
        }
    }

    internal sealed class EnumerableField<T>
        : Field<IEnumerable<T>>
    {
        private readonly Func<T, ValidationResult> elementValidator;

        public EnumerableField(string name)
            : this(name, false, null)
        {
        }

        public EnumerableField(string name, Func<T, ValidationResult> elementValidator)
            : this(name, false, elementValidator)
        {
        }

        public EnumerableField(string name, bool isRequired, Func<T, ValidationResult> elementValidator)
            : base(name, isRequired)
        {
            this.elementValidator = elementValidator;
        }

        internal override ValidationError Validate(Tag contextTag)
        {
            var error = base.Validate(contextTag);

            // Elements are checked only when the base check passed; an empty sequence is non-null,
            // so it counts as set and passes even when required.
            if (error == null && this.elementValidator != null && this.Value != null)
            {
                var list = new LinkedList<ValidationError>();

                var i = 0;
                foreach (var item in this.Value)
                {
                    var result = this.elementValidator(item);
                    if (result != ValidationResult.Ok)
                        list.AddLast(new ValidationError(contextTag, new Field<T>(i.ToString()) { Value = item }, result));

                    ++i;
                }

                if (list.Count > 0)
                    error = new ValidationError(contextTag, this, list);
            }

            return error;
        }
    }

    public sealed class FieldCollection
        : ICollection<Field>
    {
        /// <summary>
        /// Keyed by Field.Name, so names are unique within one collection.
        /// </summary>
        private readonly Dictionary<string, Field> fields;

        public FieldCollection()
        {
            this.fields = new Dictionary<string, Field>();
        }

        public FieldCollection(int capacity)
        {
            this.fields = new Dictionary<string, Field>(capacity);
        }

        public Field this[string fieldName]
        {
            get
            {
                Field f;
                // A missing name gives null instead of throwing; a null name still throws
                // ArgumentNullException from the dictionary.
                if (!this.fields.TryGetValue(fieldName, out f))
                    return null;

                return f;
            }
        }

        public void Add(Field f)
        {
            if (f == null)
                throw new ArgumentNullException("f");

            // Dictionary.Add throws ArgumentException when a field with the same name is already
            // present.
            this.fields.Add(f.Name, f);
        }

        public void Clear()
        {
            this.fields.Clear();
        }

        public int Count
        {
            get { return this.fields.Count; }
        }

        public Field Remove(string fieldName)
        {
            Field value;
            if (this.fields.TryGetValue(fieldName, out value))
            {
                this.fields.Remove(fieldName);
                return value;
            }

            return null;
        }

        public bool Remove(Field f)
        {
            Field value;
            // Removes only the exact instance registered under that name; another Field with the
            // same name leaves the collection unchanged and returns false.
            return this.fields.TryGetValue(f.Name, out value) && Object.ReferenceEquals(f, value) && this.fields.Remove(f.Name);
        }

        #region ICollection<Field> Members

        bool ICollection<Field>.Contains(Field item)
        {
            Field value;
            // Membership is by reference, matching Remove(Field).
            return this.fields.TryGetValue(item.Name, out value) && Object.ReferenceEquals(item, value);
        }

        void ICollection<Field>.CopyTo(Field[] array, int arrayIndex)
        {
            this.fields.Values.CopyTo(array, arrayIndex);
        }

        bool ICollection<Field>.IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable<Field> Members


        IEnumerator<Field> IEnumerable<Field>.GetEnumerator()
        {
            return this.fields.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.fields.Values.GetEnumerator();
        }
        #endregion
    }
}
