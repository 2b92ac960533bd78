/*
 * Holds one assignment's level, name and resource list, filled either directly or from a
 * TraxAssignment record. Negative levels collapse to int.MinValue, the same value an unset level
 * starts with.
 */
using System.Collections.Generic;
namespace Elledor.App.Command.Conduit
{
    public class AssignmentInfo : ItemInfo, IAssignmentInfo
    {
        string _name = string.Empty;
        int _level = int.MinValue;
        /// <summary>
        /// The collection is created once and never replaced; the Resources setter copies into it,
        /// so a reference taken from the getter stays valid after later assignments.
        /// </summary>
        readonly ICollection<IResourceInfo> resources = new LinkedList<IResourceInfo>();

        public AssignmentInfo()
        {
        }

        public AssignmentInfo(Elledor.DataAccess.Model.Incident.TraxAssignment assignment)
        {
            IdentityCode = assignment.IdentityCode;
            Level = assignment.Level;
            Name = assignment.Description;
            TraxID = assignment.TraxID;
        }

        public int Level
        {
            get { return _level; }
            set
            {
                // Example: -3 is stored as int.MinValue, while 0 and 7 are kept as given.
                _level = value < 0 ? int.MinValue : value;
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = GetStringValue(value); }
        }

        public ICollection<IResourceInfo> Resources
        {
            get { return resources; }
            set
            {
                // Clearing first means a null or empty value leaves the collection empty instead
                // of keeping old entries.
                resources.Clear();
                if (value != null && value.Count > 0)
                {
                    foreach (var r in value)
                    {
                        resources.Add(r);
                    }
                }
            }
        }
    }
}
