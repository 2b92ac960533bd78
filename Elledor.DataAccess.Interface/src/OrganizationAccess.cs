/*
 * Holds five lists of organization primary keys, one each for create, read, update, delete and
 * print access. The constructor stores the references it is given through the setters without
 * copying them. The object and its caller therefore share the same lists, and a change made by
 * either one is seen by both. Null lists are accepted without any check.
 */
using System.Collections.Generic;

namespace Elledor.DataAccess.Interface
{
    public class OrganizationAccess
    {
        private IList<int> _CreateOrgPKs;
        private IList<int> _ReadOrgPKs;
        private IList<int> _UpdateOrgPKs;
        private IList<int> _DeleteOrgPKs;
        private IList<int> _PrintOrgPKs;

        public OrganizationAccess(IList<int> createOrgPKs, IList<int> readOrgPKs, IList<int> updateOrgPKs, IList<int> deleteOrgPKs
            , IList<int> printOrgPKs)
        {
            CreateOrgPKs = createOrgPKs;
            ReadOrgPKs = readOrgPKs;
            UpdateOrgPKs = updateOrgPKs;
            DeleteOrgPKs = deleteOrgPKs;
            PrintOrgPKs = printOrgPKs;
        }
        public IList<int> CreateOrgPKs
        {
            get { return _CreateOrgPKs; }
            set { _CreateOrgPKs = value; }
        }
        public IList<int> ReadOrgPKs
        {
            get { return _ReadOrgPKs; }
            set { _ReadOrgPKs = value; }
        }
        public IList<int> UpdateOrgPKs
        {
            get { return _UpdateOrgPKs; }
            set { _UpdateOrgPKs = value; }
        }
        public IList<int> DeleteOrgPKs
        {
            get { return _DeleteOrgPKs; }
            set { _DeleteOrgPKs = value; }
        }
        public IList<int> PrintOrgPKs
        {
            get { return _PrintOrgPKs; }
            set { _PrintOrgPKs = value; }
        }

    }
}
