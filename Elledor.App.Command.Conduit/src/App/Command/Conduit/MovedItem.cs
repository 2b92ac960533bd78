/*
 * Records an item's move from one parent to another: the item and both parent TraxIDs, the device,
 * whether the assignment was machine-read and the item's type.
 */
using Elledor.App.Command.Remoting;
using System;

namespace Elledor.App.Command.Conduit
{
	public sealed class MovedItem : IMovedItem
	{
		/// <summary>
		/// Int32.MinValue marks each ID as unset until assigned.
		/// </summary>
		private int _id = Int32.MinValue;
		private int _fromParentTraxId = Int32.MinValue;
		private int _toParentTraxId = Int32.MinValue;
		private int _incidentDeviceId = Int32.MinValue;


		public MovedItem() { }

		/// <summary>
		/// ToParentTraxId comes from the item's current parent, so the item must already be
		/// re-parented. TypeOfItem keeps its default when the item matches none of the listed
		/// interfaces; persons keep their own PersonType.
		/// </summary>
		public MovedItem(IItemInfo item, int fromParentTraxId)
		{
			ID = item.TraxID;
			FromParentTraxId = fromParentTraxId;
			ToParentTraxId = item.ParentTraxID;
			IsMachineRead = item.IsAssignmentMachineRead;
			IncidentDeviceId = item.IncidentDeviceID;

			if(item is IPersonInfo)
				TypeOfItem = ((IPersonInfo) item).PersonType;
			else if(item is IEquipmentInfo)
				TypeOfItem = ItemType.Equipment;
			else if(item is ICardInfo)
				TypeOfItem = ItemType.Card;
			else if(item is ITeamInfo)
				TypeOfItem = ItemType.Team;
			else if(item is IAssignmentInfo)
				TypeOfItem = ItemType.Assignment;
		}


		public int ID
		{
			get { return _id; }
			set { _id = ItemInfo.GetIntValue(value); }
		}

		public int ToParentTraxId
		{
			get { return _toParentTraxId; }
			set { _toParentTraxId = ItemInfo.GetIntValue(value); }
		}

		public int FromParentTraxId
		{
			get { return _fromParentTraxId; }
			set { _fromParentTraxId = ItemInfo.GetIntValue(value); }
		}

		public int IncidentDeviceId
		{
			get { return _incidentDeviceId; }
			set { _incidentDeviceId = ItemInfo.GetIntValue(value); }
		}

		public bool IsMachineRead { get; set; }

		public ItemType TypeOfItem { get; set; }
	}
}
