using System;

using Northwoods.Go;

namespace Elledor.UIControls.Diagram.WinGo
{
    /// <summary>
    /// extends GoListGroup to sort it assignment nodes using IGoCommandResource
    /// </summary>
    public class GoSortedListGroup : GoListGroup
    {
        public GoSortedListGroup()
        {
            Selectable = false;
        }

        /// <summary>
        /// Override the standard add method to sort the incident assignment nodes
        /// </summary>
        /// <param name="obj"></param>
        public override void Add(GoObject obj)
        {
            // only add if an IGoCommandResource node
            if (!(obj is IGoCommandResource) || obj == null)
                throw new Exception("Only AssignmentNodeItems can be added to the GoSortedListGroup");

            // Set when the new item has been inserted before an existing member, so it is not
            // appended a second time.
            bool added = false;

            // sort the sitations / incidents in a particular order for data structures that are typeof (IGoCommandResource)
            IGoCommandResource resource = obj as IGoCommandResource;
            // Members are assumed to be sorted already, so the first member that ranks after the
            // new item gives its position; ties keep insertion order.
            foreach (GoObject member in this)
            {
                // get the commandresource
                IGoCommandResource blockingResource = member as IGoCommandResource;

                // A member that is not a resource ends the search, and the new item is appended
                // after everything.
                if (blockingResource == null) // child organization
                    break;

                // if new item is the same type then compare additional items / else sort by type itslef
                if (resource.ResourceType < blockingResource.ResourceType)
                {
                    InsertBefore(blockingResource as GoObject, resource as GoObject);
                    added = true;
                    break;
                }
                else if (resource.ResourceType == blockingResource.ResourceType)
                {
                    // check the various triage levels
                    if (resource.Triage < blockingResource.Triage) // if lower encounted then insert the new incident assignmnet before the one in the loop
                    {
                        InsertBefore(blockingResource as GoObject, resource as GoObject);
                        added = true;
                        break;
                    }
                    //else if the same triage check names
                    else if(resource.Triage == blockingResource.Triage)
                    {
                        // if self team check this as well
                        if (resource.Role < blockingResource.Role) // if lower encounted then insert the new incident assignmnet before the one in the loop
                        {
                            InsertBefore(blockingResource as GoObject, resource as GoObject);
                            added = true;
                            break;
                        }
                        // if roles are the same then check names
                        else if (resource.Role == blockingResource.Role) // if lower encounted then insert the new incident assignmnet before the one in the loop
                            if (resource.Text.CompareTo(blockingResource.Text) < 0)
                            {
                                InsertBefore(blockingResource as GoObject, resource as GoObject);
                                added = true;
                                break;
                            }

                    }

                }
            }

            // Items that rank after every member go at the end.
            if (!added)
                base.Add(obj);
        }
    }
}
