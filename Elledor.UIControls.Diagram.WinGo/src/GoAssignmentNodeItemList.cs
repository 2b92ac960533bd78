namespace Elledor.UIControls.Diagram.WinGo
{
    using System.Collections.Generic;
    using System.Drawing;
    using Northwoods.Go;

    /// <summary>
    /// Group item that hold assignment items, either expanded or collapsed
    /// </summary>
    [System.Serializable]
    public sealed class GoAssignmentNodeItemList : GoGroup
    {
        /// <summary>
        /// List holding the resource and team items.
        /// </summary>
        private readonly GoSortedListGroup sortedList = new GoSortedListGroup();
        /// <summary>
        /// Collection of nested triage items based off of the triage string
        /// </summary>
        private readonly Dictionary<CommandPatientTriage, GoNestedTriageItem> patientItems = 
            new Dictionary<CommandPatientTriage, GoNestedTriageItem>(5);
        /// <summary>
        /// Initializes a new instance of the <see cref="GoAssignmentNodeItemList"/> class.
        /// </summary>
        public GoAssignmentNodeItemList()
        {
            // We don't implement UI resizing for resources
            this.Resizable = false;

            // Add the sorted list
            this.Add(this.sortedList);

            // Will be hidden on creation
            this.Visible = false;

            // refresh the bounds to account for the added sorted list
            this.RefreshBounds();
        }
  
        /// <summary>
        /// Once the configuration is changed, we need to reset 
        /// the group list of nested triage items
        /// </summary>
        /// <param name="triageStrings">All the triage strings</param>
        internal void LoadPatientItems(Elledor.App.Command.Conduit.TriagePriorityCollection triageStrings)
        {
            // load all the nested triage groups
            foreach (Elledor.App.Command.Conduit.TriagePriorityCollection.PriorityItem i in triageStrings)
            {
                // find the triage value for the patient
                CommandPatientTriage priority = GoCommandViewManager.GetTriageValue(i.Code);
                // Just add if it's not unknown
                if (priority != CommandPatientTriage.Unknown)
                {
                    // Dictionary.Add throws on a duplicate key, so this must run only once per
                    // list, and no two codes may map to the same priority.
                    this.patientItems.Add(priority,
                        new GoNestedTriageItem(i.Name, priority));
                }
            }
        }

        /// <summary>
        /// Adds the resource item to the list
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddItem(GoAssignmentNodeItem item)
        {
            // check if the item is a patient
            // if so, add the entity to the appropriate sublist
            // and insert it into the sorted list items if not yet there
            if (item.ResourceType == CommandResourceType.Patient)
            {
                // get the sublist based off of the new entity
                GoNestedTriageItem triage = this.patientItems[item.Triage];

                // add the item to the sublist
                triage.List.Add(item);

                // update the text object in the nested triage item
                triage.UpdateLabel();

                // Add the nested triage sublist to the sorted list
                // if it's not yet there
                if (!this.List.Contains(triage))
                {
                    this.List.Add(triage);
                }
            }
            else
            {
                // add this item by default
                this.List.Add(item);
            }

            // Finally, refresh the bounds since
            // there have been changes to the list
            this.RefreshBounds();
        }

        /// <summary>
        /// Removes the resource item from the list
        /// </summary>
        /// <param name="item">The item.</param>
        public void RemoveItem(GoAssignmentNodeItem item)
        {
            // check if the item is a patient
            // if so, remove the entity from the appropriate sublist
            if (item.ResourceType == CommandResourceType.Patient)
            {
                // get the sublist based off of the entity
                GoNestedTriageItem triage = this.patientItems[item.Triage];

                // remove the item from the sublist
                triage.List.Remove(item);

                // update the text object in the nested triage item
                triage.UpdateLabel();
            }
            else
            {
                // remove this item by default
                this.List.Remove(item);
            }

            // Finally, refresh the bounds since
            // there have been changes to the list
            this.RefreshBounds();
        }

        /// <summary>
        /// Adds a team to the list
        /// </summary>
        /// <param name="team">The new team.</param>
        public void AddTeam(GoNestedTeamItem team)
        {
            this.List.Add(team);

            // Finally, refresh the bounds since
            // there have been changes to the list
            this.RefreshBounds();
        }

        /// <summary>
        /// Removes the team from the list
        /// </summary>
        /// <param name="team">The team.</param>
        public void RemoveTeam(GoNestedTeamItem team)
        {
            this.List.Remove(team);

            // Finally, refresh the bounds since
            // there have been changes to the list
            this.RefreshBounds();
        }

        /// <summary>
        /// Updates the nested labels. This should be called
        /// whenever we do a mass change operation which removes or adds items
        /// through the sublists. (eg, Edit->Cut then Paste.)
        /// </summary>
        public void UpdateNestedLabels()
        {
            // go through the list and update all the labels
            foreach (var item in this.patientItems.Values)
            {
                item.UpdateLabel();
            }
            
            // We are no longer in sync with the bounds
            // refresh the bounds and force the update to take effect
            // in the view
            base.InvalidBounds = true;
            this.RefreshBounds();
        }
        /// <summary>
        /// Return the current amount of items in the list
        /// </summary>
        /// <returns></returns>
        public int GetItemCount()
        {
            int count = 0;
            // The item count counts patients, not triage groups: each group in the list adds its
            // patients and cancels its own entry in List.Count, and hidden teams are subtracted.
            foreach (var item in patientItems.Values)
            {
                count += item.List.Count;
                if (this.List.Contains(item))
                {
                    count--;
                }
            }
            foreach (GoObject item in this.List)
            {
                if (item is GoNestedTeamItem && !((GoNestedTeamItem)item).Visible)
                {
                    count--;
                }
            }
            count += this.List.Count;
          
            return count;   
        }
        /// <summary>
        /// Gets the sorted list.
        /// </summary>
        public GoListGroup List
        {
            get
            {
                return this.sortedList;
            }
        }

        /// <summary>
        /// Reserve space for the bounds of the group
        /// </summary>
        /// <returns></returns>
        protected override System.Drawing.RectangleF ComputeBounds()
        {
            // get the current bounds
            RectangleF currentBounds = base.ComputeBounds();

            // if the list is not visible
            // while it still holds items,
            // set height and width to zero
            if (!this.List.Visible)
            {
                // A collapsed list with items takes no space. An empty list keeps the base bounds.
                if (GetItemCount() > 0)
                {
                    currentBounds.Width = 0f;
                    currentBounds.Height = 0f;
                }
            }

            // now that the width and height have been set
            // return the bounds to reflect the change
            return currentBounds;
        }
        /// <summary>
        /// refreshes the bounds.
        /// </summary>
        public void RefreshBounds()
        {
            this.Bounds = this.ComputeBounds();
        }

        /// <summary>
        /// Called for childchanged events to allow adjustments to the layout of the children of this GoObject.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            // not when initializing
            if (this.Initializing)
                return;

            // set the bounds of the sorted list using base
            base.LayoutChildren(childchanged);
        }

        /// <summary>
        /// Sets the width of all the items in the list:
        /// sorted list, nested triage lists, and item list.
        /// </summary>
        public void SetItemWidth(float w)
        {
            // apply the margin change to overall width
            SizeF topLeft = this.List.TopLeftMargin;
            SizeF bottomRight = this.List.BottomRightMargin;
            // The margin adjustment subtracts the right margin from the left one rather than
            // adding the two.
            w = w - (topLeft.Width - bottomRight.Width);

            // set the widths of all the items in the sorted list to w
            foreach (GoObject item in this.List)
            {
                if (item is GoAssignmentNodeItem)
                {
                    ((GoAssignmentNodeItem)item).SetItemWidth(w);
                }
                else if (item is GoText)
                {
                    GoText text = (GoText)item;
                    text.Width = w;
                    text.StringTrimming = StringTrimming.EllipsisCharacter;
                }
            }
        }

        /// <summary>
        /// Collaspe the items in the list, hiding any unnecessary child objects
        /// </summary>
        public void HideElements()
        {
            this.Visible = false;
            
            // get the parent node for the layout and set
            // its size to just the required size
            var node = (GoAssignmentNode)base.ParentNode;
            // The node shrinks to its body before the list is hidden, and the 106 pixel spacer
            // keeps all collapsed nodes the same height.
            node.Size = node.MyBody.Size;
            // hide the resize handles
            node.Handle.Visible = false;
            // set the spacing so collapsed nodes are not
            // different heights
            node.Spacer.Height = 106f;

            // refresh the bounds to reflect the new size.
            this.List.Visible = false;
            this.List.Printable = false;

            // We are no longer in sync with the bounds
            // refresh the bounds and force the update to take effect
            // in the view
            base.InvalidBounds = true;
            // Bounds are invalidated and recomputed after hiding, so ComputeBounds sees the hidden
            // list and returns zero size.
            this.Bounds = this.ComputeBounds();
            this.LayoutChildren(null);
        }

        /// <summary>
        /// Expand the items in the list, showing the child objects
        /// </summary>
        public void ShowElements(bool IsParentExpanded)
        {
            this.Visible = true;

            // get the parent node for the layout and reset
            // the default size of the node
            var node = (GoAssignmentNode)base.ParentNode;
            node.Size = node.MyBody.Size;
            // make the resize handles visible again
            node.Handle.Visible = true;
            // set the spacing for expanded nodes
            node.Spacer.Height = 90f;
            // refresh the bounds to reflect the new size.
            this.List.Visible = true;
            this.List.Printable = true;

            // We are no longer in sync with the bounds
            // refresh the bounds and force the update to take effect
            // in the view
            base.InvalidBounds = true;
            this.Bounds = this.ComputeBounds();

            // check if we want to expand the parent
            if (IsParentExpanded)
            {
                // Expand or Collapse runs after the list is visible and the bounds are recomputed,
                // and the children are laid out last.
                node.Expand();
            }
            else
            {
                node.Collapse();
            }

            this.LayoutChildren(null);
        }
    }
}
