/*
 * MappedField holds one source-to-target field name pair, along with a description, a delete flag,
 * a skip flag and an integer work value.
 */
namespace Elledor.Common.Mapping
{
	public class MappedField
	{
        bool m_bDeleteFlag;
        /// <summary>
        /// No constructor sets this; it changes only through the SkipField property or a Map merge.
        /// </summary>
        bool m_bSkipField;
        /// <summary>
        /// There is no setter, since Map uses this name as the dictionary key and changing it would
        /// leave the entry under its old key.
        /// </summary>
        string m_sFromFieldName = string.Empty;
        string m_sToFieldName = string.Empty;
        string m_sDescription = string.Empty;
        /// <summary>
        /// -1 stays the value whenever the five-argument constructor is not used.
        /// </summary>
        int m_iWorkValue = -1;

		public MappedField(string sFromFieldName, string sToFieldName)
		{
			m_sFromFieldName = sFromFieldName;
			m_sToFieldName = sToFieldName;
		}

		public MappedField(string sFromFieldName, string sToFieldName, string sDescription)
		{
			m_sFromFieldName = sFromFieldName;
			m_sToFieldName = sToFieldName;
			m_sDescription = sDescription;
		}

		public MappedField(string sFromFieldName, string sToFieldName, string sDescription, bool bDeleteFlag)
		{
			m_sFromFieldName = sFromFieldName;
			m_sToFieldName = sToFieldName;
			m_sDescription = sDescription;
			m_bDeleteFlag = bDeleteFlag;
		}

		public MappedField(string sFromFieldName, string sToFieldName, string sDescription, bool bDeleteFlag, int iWorkValue)
		{
			m_sFromFieldName = sFromFieldName;
			m_sToFieldName = sToFieldName;
			m_sDescription = sDescription;
			m_bDeleteFlag = bDeleteFlag;
			m_iWorkValue = iWorkValue;
		}

		~MappedField()
		{
		}

		public string FromFieldName
		{
			get { return m_sFromFieldName; }
		}

		/// <summary>
		/// These setters let Map update an existing entry in place instead of replacing the object.
		/// </summary>
		public string ToFieldName
		{
			get { return m_sToFieldName; }
			set { m_sToFieldName = value; }
		}

		public string Description
		{
			get { return m_sDescription; }
			set { m_sDescription = value; }
		}

		public bool DeleteFlag
		{
			get { return m_bDeleteFlag; }
			set { m_bDeleteFlag = value; }
		}

		public bool SkipField
		{
			get { return m_bSkipField; }
			set { m_bSkipField = value; }
		}	

		public int WorkValue
		{
			get { return m_iWorkValue; }
			set { m_iWorkValue = value; }
		}
	};
}
