using System;
using System.Collections;
using System.Collections.Generic;

namespace Elledor.DataAccess.Interface
{
	public interface ILocked
	{
		/// <summary>
		/// AssetLocked View needs to Implement a new LockItemList within its LockedItems method.
		/// PO and PR Views require this structure because the lock status is based on other relationships than its own table.
		/// </summary>
		IList<Int32> LockedItems();
	}
}
