/*
 * Keeps items in a parent/child tree keyed by TraxID and turns it into a depth-first ordered list.
 * Add links an item under its parent, or under a root node when ParentTraxID is below 1. Items
 * whose parent has not arrived yet are held in _waiting, keyed by the missing parent's TraxID,
 * until that parent is added. AddWaitingAsUnparented can place them under the root instead.
 * Flatten then reads the linked nodes in order.
 */
namespace Elledor.App.Command.Conduit
{
  using System.Collections.Generic;
  using Elledor.App.Command.Remoting;
  using Elledor.Common.Interfaces.Data;
  using Elledor.DataAccess.Common;
  using Elledor.DataAccess.Model.Incident;

  internal sealed class CommandTree
  {
    public CommandTree()
    {
    }

    /// <summary>
    /// Unlinks every node and drops its item reference, then empties the waiting lists, so no node
    /// from the old tree stays reachable.
    /// </summary>
    public void Clear()
    {
      _root.UnlinkChildren();
      foreach (var node in _nodes.Values)
      {
        node.UnlinkChildren();
        node.Item = null;
      }
      _nodes.Clear();

      foreach (var child in _waiting.Values)
      {
        child.Clear();
      }
      _waiting.Clear();
    }

    /// <summary>
    /// Returns false and changes nothing if the TraxID is already present. For example, TraxID 7
    /// with parent 3 added before 3 goes into _waiting[3]. Adding 3 later moves 7 under it.
    /// </summary>
    public bool Add(IItemInfo item)
    {
      if (_nodes.ContainsKey(item.TraxID))
        return false;

      var node = new CommandNode(item);
      _nodes[item.TraxID] = node;

      // Move any waiting children to the new parent.
      if (_waiting.ContainsKey(item.TraxID))
      {
        node.AddChildren(_waiting[item.TraxID]);
        _waiting.Remove(item.TraxID);
      }

      // Any ParentTraxID below 1, including int.MinValue, counts as having no parent.
      if (item.ParentTraxID < 1)
      {
        _root.AddChild(node);   // No parent.  Add to root.
        return true;
      }
      
      if (_nodes.ContainsKey(item.ParentTraxID))
      {
        _nodes[item.ParentTraxID].AddChild(node);
      }
      else // Parents may not have been updated at the time the item is handled.
      {
        // Defer until the parent is added.
        if (!_waiting.ContainsKey(item.ParentTraxID))
          _waiting[item.ParentTraxID] = new List<CommandNode>();

        _waiting[item.ParentTraxID].Add(node);
      }

      return true;
    }

    /// <summary>
    /// Returns false for an unknown TraxID. The node's children are moved up to its parent, and the
    /// node is then unlinked from its siblings.
    /// </summary>
    public bool Remove(IItemInfo item)
    {
      if (!_nodes.ContainsKey(item.TraxID))
        return false;
      
      var node = _nodes[item.TraxID];
      _nodes.Remove(item.TraxID);

      // Takes the node out of the waiting list for its parent, if it was deferred there.
      if (_waiting.ContainsKey(item.ParentTraxID))
      {
        var list = _waiting[item.ParentTraxID];
        list.Remove(node);
      }

      var children = node.GetChildren();
      node.UnlinkChildren();
      if (node.Parent != null)
      {
        // Children are moved to the parent before the node is removed, so they stay in the tree
        // one level higher.
        node.Parent.AddChildren(children);
        node.Parent.RemoveChild(node);
      }

      var leftSibling = node.LeftSibling;
      if (leftSibling != null)
      {
        leftSibling.RightSibling = node.RightSibling;
        node.LeftSibling = null;
      }

      if (node.RightSibling != null)
      {
        node.RightSibling.LeftSibling = leftSibling;
        node.RightSibling = null;
      }
      return true;
    }

    /// <summary>
    /// Attaches every deferred node directly under the root. The lists themselves stay in _waiting.
    /// </summary>
    public void AddWaitingAsUnparented()
    {
      foreach (var list in _waiting.Values)
      {
        _root.AddChildren(list);
      }
    }

    /// <summary>
    /// Descends to the first child, then moves through right siblings, and climbs to the parent
    /// when a level is done. ascending=false after a climb stops it from descending again into the
    /// same children. The walk ends on returning to the root, and only items of type T are added.
    /// </summary>
    public void Flatten<T>(ICollection<T> list) where T : IItemInfo
    {
      // Walk the tree in depth-first order and populate the collection. 
      var ascending = true;
      var node = _root;
      do
      {
        if (ascending && node.ChildrenCount > 0)
        {
          node = node.GetChild(0);
          if (node.Item is T)
            list.Add((T)node.Item);
        }
        else if (node.RightSibling != null)
        {
          ascending = true;
          node = node.RightSibling;
          if (node.Item is T)
            list.Add((T)node.Item);
        }
        else if (node.Parent != null)
        {
          ascending = false;
          node = node.Parent;
        }
      } while (node != _root);
    }

    private CommandNode _root = new CommandNode();
    private Dictionary<int, CommandNode> _nodes = new Dictionary<int, CommandNode>();
    /// <summary>
    /// Keyed by the parent TraxID that has not been added yet.
    /// </summary>
    private Dictionary<int, List<CommandNode>> _waiting = new Dictionary<int, List<CommandNode>>();
  }
}
