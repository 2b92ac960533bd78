/*
 * FieldDefinition describes one field, either as a typed column (name, CLR type, length,
 * description) or as a print field (content validation, MaxLength, width, height, fieldtype).
 * CMappedFields turns a list of these into two views that a subclass builds by calling LoadFields:
 * a Map that sends each name to itself, and a DataTable with one column per field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Elledor.App.Common.Validate;

namespace Elledor.Common.Mapping
{
    /// <summary>
    /// One class for both shapes the badge printing uses: the mapping column (name, type, length) and the print
    /// field of Elledor.App.Common.Validate (content type, MaxLength, size, ID Works field type).
    /// A MaxLength of zero or less means no limit. Sorts by Name.
    /// </summary>
    public class FieldDefinition : IComparable<FieldDefinition>
    {
        private string _Name = string.Empty;
        /// <summary>
        /// Any constructor that takes no type or length leaves a field at these defaults: a string
        /// column 255 long.
        /// </summary>
        private Type _Type = typeof(string);
        private int _Length = 255;
        private string _Description = "";

        public FieldDefinition() { }

        public FieldDefinition(string sName)
        {
            _Name = sName;
        }

        /// <summary>
        /// Print-field constructor; Type and Length stay at their defaults, and Width, Height and
        /// fieldtype stay zero until set.
        /// </summary>
        public FieldDefinition(string sName, ContentValidationType content, int iMaxLength)
        {
            _Name = sName;
            Content = content;
            MaxLength = iMaxLength;
        }

        public FieldDefinition(string sName, int iLength)
        {
            _Name = sName;
            _Length = iLength;
        }

        public FieldDefinition(string sName, Type dbType, int iLength, string sDescription)
        {
            _Name = sName;
            _Type = dbType;
            _Length = iLength;
            _Description = sDescription;
        }

        ~FieldDefinition()
        {

        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public ContentValidationType Content { get; set; }
        /// <summary>
        /// Only the print-field constructor or a caller changes this, so every other field starts
        /// with int.MinValue, meaning no limit.
        /// </summary>
        public int MaxLength { get; set; } = int.MinValue;
        public int Width { get; set; }
        public int Height { get; set; }
        public short fieldtype { get; set; }

        /// <summary>
        /// Ordinal ignore-case, so "Alpha" and "ALPHA" compare equal; a null other returns 1, so
        /// null entries sort before all others.
        /// </summary>
        public int CompareTo(FieldDefinition other)
        {
            return other == null ? 1 : string.Compare(_Name, other._Name, StringComparison.OrdinalIgnoreCase);
        }

        public Type Type
        {
            get { return _Type; }
        }

        public int Length
        {
            get { return _Length; }
        }

        public string Description
        {
            get { return _Description; }
        }
    }



    public interface IMappedFields
    {
        Map Mapping { get; }

        DataTable Table { get; }
    }

	public abstract class CMappedFields : IMappedFields
	{
		protected Map _Mapping = new Map();

		public Map Mapping
		{
			get { return _Mapping; }
		}

		DataTable m_lDataTable = new DataTable();

		/// <summary>
		/// Each field adds both a map entry and a column, so the same names in the same order
		/// appear in both. A repeated name updates the existing map entry, but Columns.Add then
		/// throws DuplicateNameException, leaving the map already changed.
		/// </summary>
		protected void LoadFields(List<FieldDefinition> fdFields, string sTableName)
		{
			foreach (FieldDefinition fd in fdFields)
			{
				// From and to names are the same, so the map starts as an identity mapping and
				// callers change ToFieldName later.
				_Mapping.AddUpdate(new Elledor.Common.Mapping.MappedField(fd.Name, fd.Name));
				m_lDataTable.Columns.Add(new DataColumn(fd.Name, fd.Type));
			}
		
			m_lDataTable.TableName = sTableName;			
		}

		public DataTable Table
		{
			get { return m_lDataTable; }
		}
	}
}
