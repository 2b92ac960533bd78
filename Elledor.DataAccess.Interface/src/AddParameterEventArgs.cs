/*
 * Carries the details of one command parameter to ITableEventHandler.AddParameter: the target
 * command, a type name, the parameter name, a source column and a value. Each property is a plain
 * virtual get/set over its own field with no checks, so any of them may be null.
 */
using System;
using System.Data.Common;

namespace Elledor.DataAccess.Interface
{
    public class AddParameterEventArgs : EventArgs
    {
        DbCommand _command;
        string _dbType, _parameterName, _sourceColumn;
        object _value;
        public virtual DbCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }
        /// <summary>
        /// DbType is a free string, not a System.Data.DbType value, and nothing here converts or
        /// checks it.
        /// </summary>
        public virtual string DbType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }
        public virtual string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }
        public virtual string SourceColumn
        {
            get { return _sourceColumn; }
            set { _sourceColumn = value; }
        }
        public virtual object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
