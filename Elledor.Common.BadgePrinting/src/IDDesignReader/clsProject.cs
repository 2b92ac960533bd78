/*
 * Groups a project's name and file info with its fields, keyed by int, and its designs, keyed by
 * design name. AddDesign is the only member shown that fills the design dictionary. When two
 * designs share a name, the one added first is kept.
 */
using System.Collections.Generic;

namespace Elledor.Common.BadgePrinting.IDDesignReader
{
    public class clsProject
    {
        private clsFileInfo _clsFileInfo = null;
        private string _Name = null;
        internal Dictionary<int, clsField> _Fields = new Dictionary<int, clsField>();
        internal Dictionary<string,clsDesign> _Designs = new Dictionary<string, clsDesign>();

        public clsProject()
        {
        }

        /// <summary>
        /// The fields dictionary passed in replaces the empty one created at construction, so a
        /// null argument leaves _Fields null.
        /// </summary>
        internal clsProject(clsFileInfo fileInfo, string name, Dictionary<int, clsField> fields): this()
        {
            _clsFileInfo = fileInfo; _Name = name; _Fields = fields;
        }

        public string Name { get { return _Name; } }
        public clsField[] Fields()
        {
            return null;
        }

        public clsField[] Fields(string design)
        {
            clsField[] array = null;
            if (_Designs != null && _Designs.ContainsKey(design))
            {

            }

            return array;
        }

        internal bool AddDesign(clsDesign _clsDesign)
        {
            bool addResult = false;

            // A design whose Name is already a key is silently skipped; a null Name makes the
            // dictionary call throw ArgumentNullException.
            if (!_Designs.ContainsKey(_clsDesign.Name))
                _Designs.Add(_clsDesign.Name, _clsDesign);

            return addResult;
        }

        public clsDesign[] Designs()
        {
            return null;
        }
    }
}
