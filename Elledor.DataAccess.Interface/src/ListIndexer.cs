/*
 * Pairs an item key with an organization key and serves as the key type of GetDataInt results.
 */
namespace Elledor.DataAccess.Interface
{
    public struct ListIndexer
    {
        public int ItemKey;
        public int OrgKey;

        public ListIndexer(int itemKey, int orgKey)
        {
            ItemKey = itemKey;
            OrgKey = orgKey;
        }
    }

}
