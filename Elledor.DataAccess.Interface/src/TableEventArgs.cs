/*
 * Bundles the DataTable, a DataAdapter and the select, insert, update and delete commands that are
 * passed to ITableEventHandler.Fill and Update. Every member is a virtual get/set with no
 * validation. The class sets none of them itself, so each stays null until the caller assigns it.
 */
using System;

namespace Elledor.DataAccess.Interface
{
    public class TableEventArgs : EventArgs
    {
        System.Data.DataTable _table;
        System.Data.Common.DbCommand _selectCommand, _insertCommand, _updateCommand, _deleteCommand;
        /// <summary>
        /// The type is DataAdapter rather than DbDataAdapter, so it exposes no command properties,
        /// and the commands travel separately in this object.
        /// </summary>
        System.Data.Common.DataAdapter _adapter;
        public virtual System.Data.Common.DataAdapter Adapter
        {
            get { return _adapter; }
            set { _adapter = value; }
        }
        public virtual System.Data.Common.DbCommand DeleteCommand
        {
            get { return _deleteCommand; }
            set { _deleteCommand = value; }
        }
        public virtual System.Data.Common.DbCommand InsertCommand
        {
            get { return _insertCommand; }
            set { _insertCommand = value; }
        }
        public virtual System.Data.Common.DbCommand SelectCommand
        {
            get { return _selectCommand; }
            set { _selectCommand = value; }
        }
        public virtual System.Data.DataTable Table
        {
            get { return _table; }
            set { _table = value; }
        }
        public virtual System.Data.Common.DbCommand UpdateCommand
        {
            get { return _updateCommand; }
            set { _updateCommand = value; }
        }
    }
}
