/*
 * Plain holder for one field's index, description and type string, with no validation on any
 * setter.
 */
namespace Elledor.Common.BadgePrinting.IDDesignReader
{
    public class clsField
    {
        /// <summary>
        /// int.MinValue marks an index never set, as left by the parameterless constructor.
        /// </summary>
        private int _FieldIndex = int.MinValue;
        private string _Description = null;
        private string _FieldType = null;

        public clsField() { }
        public clsField(int fieldIndex, string description, string fieldType): this()
        {
            FieldIndex = fieldIndex; Description = description; FieldType = fieldType;
        }

        public int FieldIndex { get { return _FieldIndex; } set { _FieldIndex = value; } }
        public string Description { get { return _Description; } set { _Description = value; } }
        public string FieldType { get { return _FieldType; } set { _FieldType = value; } }
    }
}
