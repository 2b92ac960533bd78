using System;
using System.Xml;

namespace Elledor.Common.Pii
{
	/// <summary>
	/// PiiObject
	/// </summary>
	public abstract class PiiObject : ICloneable
	{
		/// <summary>
		/// Base for identity records; the type fixes the root element name used in both writing and
		/// reading.
		/// </summary>
		private PiiType _type;
		protected string XmlName { get; private set; }
		
		protected abstract void OnWriteXml(XmlWriter xWriter);
		protected abstract bool OnHandleElement(XmlReader xReader);

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="type"></param>
		protected PiiObject(PiiType type)
		{
			_type = type;

			// Organisation records use "OrgPii" and person records "PII"; any other type gets an
			// empty name, which WriteXml would then use as its element name.
			switch (_type)
			{
				case PiiType.Organization:
					XmlName = "OrgPii";
					break;
				case PiiType.Person:
					XmlName = "PII";
					break;
				default:
					XmlName = string.Empty;
					break;
			}
		}

		/// <summary>
		/// Copy ctor
		/// </summary>
		/// <param name="piiObj"></param>
		protected PiiObject(PiiObject piiObj)
		{
			_type = piiObj._type;
			XmlName = piiObj.XmlName;
		}

        /// <summary>
        /// ICloneable.Clone
        /// </summary>
        /// <returns></returns>
        public abstract object Clone();

		/// <summary>
		/// ReadXml
		/// </summary>
		/// <param name="xReader"></param>
		/// <returns></returns>
		internal bool ReadXml(XmlReader xReader)
		{
			// Returns false without reading when the reader is on an element whose name differs
			// from XmlName, ignoring case; otherwise the element's children are read.
			if (xReader.IsStartElement() && !XmlName.Equals(xReader.Name, StringComparison.OrdinalIgnoreCase))
				return false;

			using (XmlReader xr = xReader.ReadSubtree())
			{
				xr.Read();
				// Steps past the root start tag so that OnHandleElement sees each child in turn.
				xr.ReadStartElement(); // </PersonPii> //
                do
                {
                    // A subclass returns false for an element it does not know, and that element
                    // is then skipped whole.
                    if (!OnHandleElement(xr)) xr.Skip();
                } while (xr.IsStartElement() || xr.Read());
			}
			return true;
		}

		/// <summary>
		/// WriteXml
		/// </summary>
		/// <param name="xWriter"></param>
		internal void WriteXml(XmlWriter xWriter)
		{
			xWriter.WriteStartElement(XmlName);
			OnWriteXml(xWriter);
			xWriter.WriteEndElement();
			xWriter.Flush();
		}

		/// <summary>
		/// PiiObjectType
		/// </summary>
		public PiiType PiiObjectType { get { return _type; } }
	}

	/// <summary>
	/// AddressablePiiObject
	/// </summary>
	public abstract class AddressablePiiObject : PiiObject
	{
		private Address _address;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="type"></param>
		protected AddressablePiiObject(PiiType type)
			: base(type)
		{
			// A new record always has an address object, so writing and reading it never meets a
			// null.
			_address = new Address();
		}

		/// <summary>
		/// Copy ctor
		/// </summary>
		/// <param name="piiObj"></param>
		protected AddressablePiiObject(AddressablePiiObject piiObj)
			: base(piiObj.PiiObjectType)
		{
			// Because the base call reads piiObj.PiiObjectType first, a null argument fails with
			// NullReferenceException before this check runs.
			if (null == piiObj)
				throw new ArgumentNullException("piiObj");

			_address = new Address(piiObj._address);
		}

		/// <summary>
		/// Address
		/// </summary>
		public IAddress Address { get { return _address; } }

		/// <summary>
		/// OnWriteXml
		/// </summary>
		/// <param name="xWriter"></param>
		protected override void OnWriteXml(XmlWriter xWriter)
		{
			_address.WriteXml(xWriter, null);
		}

		/// <summary>
		/// OnHandleElement
		/// </summary>
		/// <param name="xReader"></param>
		/// <returns></returns>
		protected override bool OnHandleElement(XmlReader xReader)
		{
			// Claims the Address element for every derived type; derived handlers call this first,
			// and return at once when it returns true.
			if (xReader.IsStartElement("Address"))
			{
				if (xReader.IsEmptyElement)
					xReader.Skip();
				else
				{
					using (XmlReader xr = xReader.ReadSubtree())
					{
						xr.Read();
						xr.ReadStartElement("Address"); // </Address> //
						_address.ReadXml(xr);
					}
				}
				return true;
			}
			return false;
		}
	}
}
