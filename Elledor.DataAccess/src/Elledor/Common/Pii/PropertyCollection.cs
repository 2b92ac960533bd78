/*
 * Keeps named property values in a dictionary and writes the set ones to XML, leaving subclasses
 * to name the element and add their own content. Typed setters treat null, empty strings and
 * boundary dates as absent by removing the key, so Count and IsSet reflect only stored values.
 * WriteXml emits the start element, then the subclass's OnBeginWriteXml output, then each
 * non-excluded entry through PiiHelper.WriteFormatted, then OnEndWriteXml output and the end tag.
 */
namespace Elledor.Common.Pii
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Represents a set of properties that can be written to an XML stream.
    /// </summary>
    public abstract class PropertyCollection : IEnumerable<KeyValuePair<string, object>>, ICloneable
    {
        #region Constructors

        protected PropertyCollection(int initialCapacity)
        {
            _props = new Dictionary<string, object>(initialCapacity);
        }

        /// <summary>
        /// ICloneable values are cloned, but other values are shared between the two instances. The
        /// exclusion set is copied so each instance can change it independently.
        /// </summary>
        protected PropertyCollection(PropertyCollection collection)
        {
            _props = new Dictionary<string, object>(collection.Count);
            foreach (KeyValuePair<string, object> kvp in collection._props)
                if (kvp.Value is ICloneable)
                    _props[kvp.Key] = ((ICloneable)kvp.Value).Clone();
                else
                    _props[kvp.Key] = kvp.Value;
            if (null != collection._excludeFromXml)
                _excludeFromXml = new Dictionary<string, string>(collection._excludeFromXml);
        }

        #endregion

        #region Public Methods

        public abstract object Clone();

        #endregion

        #region Accessors and Mutators

        public int Count
        {
            get
            {
                return _props.Count;
            }
        }

        protected object this[string propertyName]
        {
            get
            {
                // A missing name reads as null, and assigning null removes the entry instead of
                // storing it.
                return _props.ContainsKey(propertyName) ? _props[propertyName] : null;
            }

            set
            {
                if (null == value) _props.Remove(propertyName); else _props[propertyName] = value;
            }
        }

        protected void ExcludeFromXml(string propertyName, bool isExcluded)
        {
            if (isExcluded)
            {
                if (null == _excludeFromXml) _excludeFromXml = new Dictionary<string, string>();
                // Used as a set, with each value duplicating its key; the dictionary is created
                // only on the first exclusion.
                _excludeFromXml[propertyName] = propertyName;
            }
            else
            {
                if (null != _excludeFromXml) _excludeFromXml.Remove(propertyName);
            }
        }

        protected string GetString(string propertyName)
        {
            string s = this[propertyName] as string;
            // Returns string.Empty both for a missing entry and for a stored value that is not a
            // string.
            return null == s ? string.Empty : s;
        }

        protected bool IsExcludedFromXml(string propertyName)
        {
            return null != _excludeFromXml && _excludeFromXml.ContainsKey(propertyName);
        }

        public virtual bool IsSet
        {
            get
            {
                return Count > 0;
            }
        }

        protected void SetString(string propertyName, string propertyValue)
        {
            this[propertyName] = string.IsNullOrEmpty(propertyValue) ? null : propertyValue;
        }

        protected DateTime GetDateTime(string propertyName)
        {
            object dt = this[propertyName];
            // A missing entry gives default(DateTime); a stored value of another type makes the
            // unboxing cast throw.
            return null == dt ? default(DateTime) : (DateTime)dt;
        }

        protected void SetDateTime(string propertyName, DateTime propertyValue)
        {
            // The bounds are exclusive, so DateTime.MinValue and DateTime.MaxValue are treated as
            // no value and remove the entry.
            if (DateTime.MinValue < propertyValue && propertyValue < DateTime.MaxValue)
                this[propertyName] = propertyValue;
            else
                this[propertyName] = null;
        }

        #endregion

        public void WriteXml(XmlWriter xWriter, string elementName)
        {
            // An unset collection writes nothing at all, not even an empty element.
            if (!IsSet) return;

            // A non-empty elementName overrides the subclass's ElementName.
            if (!string.IsNullOrEmpty(elementName))
                xWriter.WriteStartElement(elementName);
            else
                xWriter.WriteStartElement(ElementName);

            OnBeginWriteXml(xWriter);

            // Entries are written in the dictionary's enumeration order.
            foreach (KeyValuePair<string, object> kvp in _props)
                if (!IsExcludedFromXml(kvp.Key)) PiiHelper.WriteFormatted(xWriter, kvp.Key, kvp.Value);

            OnEndWriteXml(xWriter);

            xWriter.WriteEndElement();
            xWriter.Flush();
        }

        protected abstract string ElementName
        {
            get;
        }
        protected virtual void OnBeginWriteXml(XmlWriter xWriter)
        { }

        protected virtual void OnEndWriteXml(XmlWriter xWriter)
        { }

        #region private fields used by accessors and mutators

        private Dictionary<string, object> _props;
        private Dictionary<string, string> _excludeFromXml = null;

        #endregion

        IEnumerator<KeyValuePair<string, object>> IEnumerable<KeyValuePair<string, object>>.GetEnumerator()
        {
            foreach (KeyValuePair<string, object> kvp in _props)
                yield return kvp;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Delegates to the generic enumerator through foreach over this.
            foreach (KeyValuePair<string, object> kvp in this)
                yield return kvp;
        }

    }
}
