using System;
using System.Data;

using System.Text;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Strongly-typed row class for the QualificationTreeLabel Table.
	/// </summary>
	public class QualificationTreeLabel : Row, IRowSetter
	{
		#region Static Row Constants

		/// <seealso cref="QualificationTreeLabelTable.QualificationTreeLabelIDCol"/>
		public static readonly string C_QUALIFICATIONTREELABELID = "QualificationTreeLabelID";

		/// <seealso cref="QualificationTreeLabelTable.TypeCodeCol"/>
		public static readonly string C_TYPECODE = "TypeCode";

		/// <seealso cref="QualificationTreeLabelTable.DescriptionCol"/>
		public static readonly string C_DESCRIPTION = "Description";

		/// <seealso cref="QualificationTreeLabelTable.RowIDCol"/>
		public static readonly string C_ROWID = "RowID";

		/// <seealso cref="QualificationTreeLabelTable.RowCreatedCol"/>
		public static readonly string C_ROWCREATED = "RowCreated";

		/// <seealso cref="QualificationTreeLabelTable.RowVersionCol"/>
		public static readonly string C_ROWVERSION = "RowVersion";

		/// <seealso cref="QualificationTreeLabelTable.RowStatusCol"/>
		public static readonly string C_ROWSTATUS = "RowStatus";

		/// <seealso cref="QualificationTreeLabelTable.LockedCol"/>
		public static readonly string C_LOCKED = "Locked";

		/// <seealso cref="QualificationTreeLabelTable.AccountIDCol"/>
		public static readonly string C_ACCOUNTID = "AccountID";

		#endregion

		#region Constructor(s)
		/// <summary>
		/// Initializes a new instance of the <see cref="QualificationTreeLabel"/> class.
		/// </summary>
		public QualificationTreeLabel()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QualificationTreeLabel"/> class. 
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="row">The row.</param>
		public QualificationTreeLabel(Table table, DataRow row)
			: base(table, row)
		{
			// Set default field values (if not populated)
			if (Convert.IsDBNull(row["Locked"])) row["Locked"] = false;
		}

		/// <summary>
		/// Sets the row.
		/// </summary>
		/// <value>The row.</value>
		public DataRow _DataRow
		{
			// Lets code that made the row with the empty constructor attach a DataRow later; the
			// getters need it before use.
			set
			{
				this._row = value;
			}
		}

		/// <summary>
		/// Sets the table.
		/// </summary>
		/// <value>The table.</value>
		public Table _Table
		{
			// Sets the owning table for a row that was created without one.
			set
			{
				this._table = value;
			}
		}
		#endregion

		#region Indexed Columns
		/// <summary>
		/// Qualification Tree Label Id (PK).
		/// </summary>
		public int QualificationTreeLabelID
		{
			// DB (int): IDENTITY Nonnullable
			// C#: int, C_DEFAULT: Int32.MinValue
			get { return GetField<int>(C_QUALIFICATIONTREELABELID, Int32.MinValue); }
			// Int32.MinValue is passed as the value that stands for an unset field.
			set { SetField<int>(C_QUALIFICATIONTREELABELID, value, Int32.MinValue); }
		}

		public int TypeCode
		{
			// DB (int): Nonnullable
			// C#: int, C_DEFAULT: Int32.MinValue
			get { return GetField<int>(C_TYPECODE, Int32.MinValue); }
			set { SetField<int>(C_TYPECODE, value, Int32.MinValue); }
		}

		/// <summary>
		/// The column width of 50 comes from DescriptionCol, so changing that column changes the
		/// limit here too.
		/// </summary>
		public string Description
		{
			// DB (nvarchar(50)): Nonnullable
			// C#: string, C_DEFAULT: string.Empty, MAX LENGTH: 50
			get { return GetField<string>(C_DESCRIPTION, string.Empty); }
			set { SetField(C_DESCRIPTION, value, QualificationTreeLabelTable.DescriptionCol.MaximumLength); }
		}

		/// <summary>
		/// RowID has no default on set, so Guid.Empty is stored as written.
		/// </summary>
		public override Guid RowID
		{
			// DB (uniqueidentifier): Nonnullable System_Data_RowGuid
			// C#: Guid, C_DEFAULT: Guid.Empty
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			set { this.SetField<Guid>(C_ROWID, value); }
		}

		public override DateTime RowCreated
		{
			// DB (datetime): Nonnullable
			// C#: DateTime, C_DEFAULT: DateTime.MinValue
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { this.SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
		}

		public override DateTime RowVersion
		{
			// DB (datetime): Nonnullable
			// C#: DateTime, C_DEFAULT: DateTime.MinValue
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
			set { this.SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
		}

		/// <summary>
		/// RowStatus is one character wide, taken from RowStatusCol.
		/// </summary>
		public override string RowStatus
		{
			// DB (char(1)): Nonnullable
			// C#: string, C_DEFAULT: string.Empty, MAX LENGTH: 1
			get { return GetField<string>(C_ROWSTATUS, string.Empty); }
			set { SetField(C_ROWSTATUS, value, QualificationTreeLabelTable.RowStatusCol.MaximumLength); }
		}

		public bool Locked
		{
			// DB (bit): Nonnullable
			// C#: bool, C_DEFAULT: false
			get { return GetField<bool>(C_LOCKED, false); }
			// Locked is stored as written, and a new row already holds false from the constructor.
			set { this.SetField<bool>(C_LOCKED, value); }
		}

		public int AccountID
		{
			// DB (int): Nonnullable
			// C#: int, C_DEFAULT: Int32.MinValue
			get { return GetField<int>(C_ACCOUNTID, Int32.MinValue); }
			set { SetField<int>(C_ACCOUNTID, value, Int32.MinValue); }
		}

		#endregion

		#region ToString()

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Fields are written in the same order as the ColumnIndex enumeration, each as " |
			// Name=value".
			StringBuilder s = new StringBuilder();
			s.Append("QualificationTreeLabel Row");
			s.Append(" | " + C_QUALIFICATIONTREELABELID + "=");
			s.Append(this.QualificationTreeLabelID);
			s.Append(" | " + C_TYPECODE + "=");
			s.Append(this.TypeCode);
			s.Append(" | " + C_DESCRIPTION + "=");
			s.Append(this.Description);
			s.Append(" | " + C_ROWID + "=");
			s.Append(this.RowID);
			s.Append(" | " + C_ROWCREATED + "=");
			s.Append(this.RowCreated);
			s.Append(" | " + C_ROWVERSION + "=");
			s.Append(this.RowVersion);
			s.Append(" | " + C_ROWSTATUS + "=");
			s.Append(this.RowStatus);
			s.Append(" | " + C_LOCKED + "=");
			s.Append(this.Locked);
			s.Append(" | " + C_ACCOUNTID + "=");
			s.Append(this.AccountID);
			return s.ToString();
		}
		#endregion
	}
}
