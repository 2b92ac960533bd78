/*
 * CommandNode keeps a tree in which each child list is mirrored by doubly linked
 * LeftSibling/RightSibling pointers and a Parent back-pointer. DBRowMaker writes the item from one
 * AddedUIEventArgs into the incident database. Make opens a transaction and finds the device row,
 * then hands resources to MakeResource, which recurses for team members, or creates the assignment
 * rows itself. It then commits or rolls back. Because Make closes the transaction and disposes the
 * table cache at its end, each DBRowMaker instance serves one Make call.
 */
using Elledor.App.Command.Remoting;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elledor.App.Command.Conduit
{
	/// <summary>
	/// Adding and removing children keeps three views of the same links consistent: the _children
	/// order, the sibling chain and each child's Parent.
	/// </summary>
	internal sealed class CommandNode
	{
		private CommandNode _parent;
		private CommandNode _left;
		private CommandNode _right;
		private IItemInfo _item;
		private List<CommandNode> _children = new List<CommandNode>();


		public CommandNode() { }

		public CommandNode(IItemInfo item) { _item = item; }


		public IItemInfo Item
		{
			get { return _item; }
			set { _item = value; }
		}

		public CommandNode Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}

		public CommandNode LeftSibling
		{
			get { return _left; }
			set { _left = value; }
		}

		public CommandNode RightSibling
		{
			get { return _right; }
			set { _right = value; }
		}

		public int ChildrenCount { get { return _children.Count; } }


		public CommandNode[] GetChildren() { return _children.ToArray(); }

		/// <summary>
		/// Only the direct children are detached; their own subtrees and links remain as they were.
		/// </summary>
		public void UnlinkChildren()
		{
			foreach(var child in _children)
			{
				child.Parent = null;
				child.LeftSibling = null;
				child.RightSibling = null;
			}
			_children.Clear();
		}

		/// <summary>
		/// Returns null only when there are no children; with children present, an out-of-range
		/// index throws from the List indexer.
		/// </summary>
		public CommandNode GetChild(int index)
		{
			if(_children.Count <= 0)
				return null;

			return _children[index];
		}

		/// <summary>
		/// Appends after the current last child and skips any node already parented here. For
		/// example, with children [A], adding [B, C] gives A.Right=B, B.Left=A, B.Right=C,
		/// C.Left=B.
		/// </summary>
		public void AddChildren(IEnumerable<CommandNode> children)
		{
			CommandNode leftSibling = _children.Count > 0 ? _children[_children.Count - 1] : null;

			foreach(var child in children)
			{
				if(child.Parent != this) {
					// This will not work if the child has been previously assigned a LeftSibling or RightSibling.
					child.Parent = this;
					child.LeftSibling = leftSibling;
					child.RightSibling = null;
					if(leftSibling != null) 
						leftSibling.RightSibling = child;
					_children.Add(child);
					leftSibling = child;
				}
			}
		}

		/// <summary>
		/// Unlike AddChildren, this makes no parent check and does not reset the new node's
		/// RightSibling.
		/// </summary>
		public void AddChild(CommandNode childNode)
		{
			var leftSibling = _children.Count > 0 ? _children[_children.Count - 1] : null;
			if(leftSibling != null) leftSibling.RightSibling = childNode;

			childNode.LeftSibling = leftSibling;
			childNode.Parent = this;
			_children.Add(childNode);
		}

		/// <summary>
		/// Returns false for a node that is not a child of this node. Otherwise it splices the
		/// neighbours together: removing B from A-B-C leaves A.Right=C and C.Left=A, with B fully
		/// unlinked.
		/// </summary>
		public bool RemoveChild(CommandNode childNode)
		{
			if(childNode.Parent != this)
				return false;

			_children.Remove(childNode);
			childNode.Parent = null;

			var left = childNode.LeftSibling;
			var right = childNode.RightSibling;
			childNode.LeftSibling = null;
			childNode.RightSibling = null;
			if(left != null) left.RightSibling = right;
			if(right != null) right.LeftSibling = left;

			return true;
		}
	}


	internal sealed class DBRowMaker
	{
		/// <summary>
		/// Supplies the incident ID, device UID and the item being added.
		/// </summary>
		private AddedUIEventArgs _args;
		/// <summary>
		/// Owns the single transaction that every row written by Make belongs to.
		/// </summary>
		private readonly TransactionManager tm;
		/// <summary>
		/// Built over tm so that table access goes through the same transaction; disposed in Make's
		/// finally block.
		/// </summary>
		private readonly TableCache tc;
		/// <summary>
		/// Per-type sets of qualification codes gathered while items are written; only these three
		/// types collect codes, so Victim and Card qualifications are never gathered.
		/// </summary>
		private readonly Dictionary<TraxType, ICollection<string>> incidentQuals = new Dictionary<TraxType, ICollection<string>>(3)
		{
			{ TraxType.Responder,new QualCollection() },
			{ TraxType.Equipment,new QualCollection() },
			{ TraxType.Team,     new QualCollection() },
		};


		public DBRowMaker(AddedUIEventArgs e)
		{
			_args = e;

			tm = new TransactionManager();
			tc = new TableCache(tm);
		}

		/// <summary>
		/// Requires the item's parent to be an existing incident assignment of this incident. It
		/// gets or creates the item's row, adds it to the incident, records any triage and returns
		/// the rows produced by AddToIncident.
		/// </summary>
		Tuple<IncidentTrax, IncidentAssignment, IncidentTraxHistory> MakeResource(IResourceInfo item, IncidentDevice device)
		{
			// Int32.MinValue is the "not set" marker used by the ItemInfo-style setters, so an
			// unparented resource is rejected here.
			if(item.ParentTraxID == int.MinValue)
				throw new ArgumentException("Invalid ParentTraxID.", "item");

			var incAssignment = tc.GetTable<IncidentAssignmentTable>(false).GetByUniqueID(_args.IncidentID, item.ParentTraxID);
			if(incAssignment == null)
				throw new ArgumentException("ParentTraxID does not belong to the incident.", "item");

			// Taken once so the triage fallback time matches the time given to AddToIncident.
			var now = DateTime.UtcNow;
			var trax = item.GetDBEntity(incidentQuals, tc);

			string role = null;
			string seat = null;
			bool isLeader = false;
			// Items that are not persons are added with no role or seat and as non-leaders.
			if(item is IPersonInfo)
			{
				var person = (IPersonInfo) item;
				role = person.AssignmentRole;
				seat = person.SeatPosition;
				isLeader = person.IsLeader;
			}

			var result = trax.AddToIncident(_args.IncidentID, device.IncidentDeviceID, incAssignment.IncidentAssignmentID, tc, role, seat, isLeader, item.IsItemMachineRead, now);

			var t = result.Item1;

			if(item is IPersonInfo)
			{
				var p = (IPersonInfo) item;
				var triage = p.Triage;
				if(triage != null)
				{
					var hist = tc.GetTable<IncidentTraxMedicalHistoryTable>(false).AddNewRow();
					// An unset triage time (DateTime.MinValue) falls back to the time this item
					// was added.
					hist.ActivityDate = (triage.TriageTime > DateTime.MinValue) ? triage.TriageTime : now;
					hist.IncidentTraxID = t.IncidentTraxID;
					hist.IncidentDeviceID = device.IncidentDeviceID;
					hist.TypeCode = "TRIAGE";
					hist.TransportEquipmentTraxID = triage.TransportTraxID;
					hist.TransportETAMinutes = triage.TransportETA;
					hist.TriageAge = triage.Age;
					hist.TriageAgeUnit = triage.AgeUnit;
					hist.TriageComplaintCode = triage.Complaint;
					hist.TriageLevelCode = triage.Level;
					hist.TriagePriorityCode = triage.PriorityCode;
					hist.TriagePriority = triage.PriorityName;
					hist.TriageSpecialNeedsRefID = triage.SpecialNeedsRefID;
					hist.Table.Update();
				}
			}

			// Team members are written only when the team is newly placed (no previous assignment)
			// and its movement was updated; moves of an existing team write no member rows.
			if(item is ITeamInfo && t.IsMovementUpdated)
			{
				// Only concerned with items being added
				if(!t.OldIncidentAssignmentID.HasValue)
				{
					int rootTraxHistoryId = result.Item3.IncidentTraxHistoryID;

					var team = (ITeamInfo) item;
					foreach(var res in team.Resources)
					{
						// team.TraxID was written back by GetDBEntity earlier in this call, so
						// this step must follow it.
						res.ParentTraxID = team.TraxID;
						var res_trax = MakeResource(res, device);
						// Links each member's history to the team's history row, so the team
						// appears as the parent of its members.
						res_trax.Item1.AddHistoryLink(rootTraxHistoryId, tc); // Create the hierarchy link
					}
				}
			}

			return result;
		}

		public void Make()
		{
			try
			{
				// The connection name selects the incident database; every later step depends on
				// this open transaction.
				tm.Open("Incident");

				var device = IncidentDeviceTable.GetIncidentDeviceRow(_args.IncidentID, _args.DeviceUID, tc);

				// Items that are neither resources nor assignments write nothing, but the
				// transaction is still committed.
				if(_args.Item is IResourceInfo)
					MakeResource((IResourceInfo) _args.Item, device);
				else if(_args.Item is IAssignmentInfo)
				{
					var assignment = (IAssignmentInfo) _args.Item;

					var ta = TraxAssignmentTable.GetOrCreateAssignment(assignment.IdentityCode, assignment.Level, assignment.IsItemMachineRead, null, tc);
					// The new or existing TraxID is written back onto the caller's item.
					assignment.TraxID = ta.TraxID;

					// A ParentTraxID of Int32.MinValue is stored as a null parent, making a
					// top-level assignment.
					IncidentAssignmentTable.GetOrCreateIncidentAssignment(_args.IncidentID, ta.TraxID, (assignment.ParentTraxID != Int32.MinValue) ? (int?) assignment.ParentTraxID : null, tc);
				}

				tm.Commit();
			}
			catch
			{
				// Undoes every row written so far, then rethrows the original exception unchanged.
				tm.Rollback();
				throw;
			}
			finally
			{
				// Runs on success and on failure, so the connection is closed and the cache
				// released either way.
				tm.Close();
				tc.Dispose();
			}
		}
	}
}
