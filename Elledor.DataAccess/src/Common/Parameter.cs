/*
 * Describes one filter condition on a column by pairing a Column with a value, a parameter name, a
 * comparison operator and an optional table alias, and renders it as clause text. Each constructor
 * chains to a simpler one and then overwrites only the fields it receives, so Op stays EQ unless
 * one is given. Clause and SelectClause pass the instance to StringBuilder extension methods each
 * time they are read.
 */
using System;
using System.Text;
using Elledor.DataAccess.Common;

using Elledor.DataAccess.Model;

namespace Elledor.DataAccess.Common {
    #region Parameter class
    public class Parameter : Column {
        #region enums
        public enum DataType { 
            DateTime, 
            String,
            Int32,
            Guid,
            Boolean,
            Int16,
            Decimal
        }

        /// <summary>
        /// Order matters: EQ is the first member, so a Parameter built without an operator has Op
        /// equal to EQ, and OpText gives " = ".
        /// </summary>
        public enum Operator {
            //<summary>Operator Equal.  Parameter value must be equal to the Column's value.</summary>
            EQ,
            //<summary>Operator Not-Equal.  Parameter value must not be equal to the Column's value.</summary>
            NEQ,
            //<summary>Operator Greater-Than.</summary>
            GT,
            //<summary>Operator Greater-Than-Or-Equal.</summary>
            GTE,
            //<summary>Operator Less-Than.</summary>
            LT,
            //<summary>Operator Less-Than-Or-Equal.</summary>
            LTE,
            //<summary>Operator Like.</summary>
            LIKE
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Every Column-based overload chains here, directly or through another overload. It seeds
        /// ParameterName from DefaultParameterName and routes value through the Value setter, so
        /// Int32.MinValue becomes null on every path.
        /// </summary>
        public Parameter(Column column, object value)
            : base(column) {
                this.ParameterName = DefaultParameterName;
                this.Value = value;
        }
        public Parameter(Column column, object value, string parameterName)
            : this(column, value) {
            this.ParameterName = parameterName;
        }
        public Parameter(Column column, object value, Operator op)
            : this(column, value){
            this.Op = op;
        }
        public Parameter(Column column, object value, string parameterName, Operator op)
            : this(column, value) {
            this.ParameterName = parameterName;
            this.Op = op;
        }
        /// <summary>
        /// The string here is a table alias, not a parameter name. A call such as new
        /// Parameter(col, 5, Operator.EQ, "d") lands here and keeps the default parameter name.
        /// </summary>
        public Parameter(Column column, object value, Operator op, string tableAlias)
            : this(column, value, op) {
            this.TableAlias = tableAlias;
        }
        public Parameter(Column column, object value, Operator op, string parameterName, string tableAlias)
            : this(column, value, parameterName, op) {
            this.TableAlias = tableAlias;
        }
        #endregion

        /// <summary>
        /// Builds the column from a name and a DataType instead of an existing Column; TypeText
        /// supplies the type string.
        /// </summary>
        public Parameter(string columnName, DataType type, object value, string parameterName)
            : base(columnName, TypeText(type)) {
                this.ParameterName = parameterName;
                this.Value = value;
        }
        public Parameter(string columnName, DataType type, object value, string parameterName, Operator op)
            : this(columnName, type, value, parameterName ) {
            this.Op = op;
        }
        public Parameter(string columnName, DataType type, object value, string parameterName, Operator op, string tableAlias)
            : this(columnName, type, value, parameterName, op) {
            this.TableAlias = tableAlias;
        }

        #region private statics
        /// <summary>
        /// Maps each DataType to its own member name, for example DataType.Int16 to "Int16". A
        /// value cast from an integer outside the enum falls to the default and yields an empty
        /// string.
        /// </summary>
        internal static string TypeText(DataType t) {
            switch (t) {
                case DataType.DateTime:     return "DateTime";
                case DataType.String:       return "String";
                case DataType.Int32:        return "Int32";
                case DataType.Guid:         return "Guid";
                case DataType.Boolean:      return "Boolean";
                case DataType.Int16:        return "Int16";
                case DataType.Decimal:      return "Decimal";
                default:                    return String.Empty;
            }
        }
        #endregion

        #region Public Properties
        public string ParameterName {
            get { return _parameterName; }
            set { _parameterName = value; }
        }
        public Operator Op {
            get { return _op;}
            set { _op = value; }
        }
        public object Value {
            get { return _value;}
            // An int equal to Int32.MinValue is stored as null, so setting Value = Int32.MinValue
            // reads back as null, while Value = 0 stays 0. Values of other types pass through
            // unchanged.
            set { _value = value is int && (int)value == Int32.MinValue ? null : value; }
        }
        /// <summary>
        /// Each read builds fresh text by calling the AppendClause extension on a null
        /// StringBuilder, so later changes to Op, Value or ParameterName show up on the next read.
        /// </summary>
        public string Clause {
            get {
                return ((StringBuilder)null).AppendClause(this).ToString();
            }
        }
        public string SelectClause {
            get {
                return ((StringBuilder)null).AppendSelectClause(this).ToString();
            }
        }
        /// <summary>
        /// Each operator text has a space on both sides so it can sit between two operands. EQ and
        /// any unlisted value fall to the default " = ".
        /// </summary>
        public string OpText {
            get {
                switch (Op) {
                    case Operator.GT:               return " > ";
                    case Operator.GTE:              return " >= ";
                    case Operator.LIKE:             return " like ";
                    case Operator.LT:               return " < ";
                    case Operator.LTE:              return " <= ";
                    case Operator.NEQ:              return " <> ";
                    default:                        return " = ";
                }
            }
        }
        #endregion

        #region Private Variables
        private object _value;
        private string _parameterName;
        private Operator _op;
        #endregion
    }
    #endregion
}
