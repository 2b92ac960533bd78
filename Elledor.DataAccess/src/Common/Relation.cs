/*
 * Holds a named link between a parent table column and a child table column, together with a
 * related Table object and cardinality and sync-method strings. All values are set once through
 * the constructor and exposed only through read-only properties.
 */
namespace Elledor.DataAccess.Common {
    public class Relation {
        /// <summary>
        /// The constructor overwrites these string.Empty defaults in every case, so a null argument
        /// is stored and returned as null.
        /// </summary>
        private string _name = string.Empty;
        private Table _relatedTable = null;
        private string _parentTable = string.Empty;
        private string _parentColumn = string.Empty;
        private string _childTable = string.Empty;
        private string _childColumn = string.Empty;
        private string _cardinality = string.Empty;
        private string _syncMethod = string.Empty;

        public Relation(string name,
            Table relatedTable,
            string parentTable,
            string parentColumn,
            string childTable,
            string childColumn,
            string cardinality,
            string syncMethod) {
                _name = name;
                _relatedTable = relatedTable;
                _parentTable = parentTable;
                _parentColumn = parentColumn;
                _childTable = childTable;
                _childColumn = childColumn;
                _cardinality = cardinality;
                _syncMethod = syncMethod;
        }

        #region Properties
        public string Name { get { return _name; } }
        public Table RelatedTable { get { return _relatedTable; } }
        public string ParentTable { get { return _parentTable; } }
        public string ParentColumn { get { return _parentColumn; } }
        public string ChildTable { get { return _childTable; } }
        public string ChildColumn { get { return _childColumn; } }
        /// <summary>
        /// Cardinality and SyncMethod are kept as free text; nothing here checks their values.
        /// </summary>
        public string Cardinality { get { return _cardinality; } }
        public string SyncMethod { get { return _syncMethod; } }
        #endregion
    }
}
