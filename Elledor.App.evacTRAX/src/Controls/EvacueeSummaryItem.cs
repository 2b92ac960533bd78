using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elledor.App.evacTRAX.Data;

namespace Elledor.App.evacTRAX.Controls {
    /// <summary>
    /// List item which represents an evacuee summary.
    /// </summary>
    public sealed class EvacueeSummaryItem : ListViewItem {
        /// <summary>
        /// Property associated with the evacuee's last name.
        /// </summary>
        public string LastName {
            get {
                return Text;
            }

            set {
                Text = value;
            }
        }

        /// <summary>
        /// Property associated with the evacuee's first name.
        /// </summary>
        public string FirstName {
            get {
                return SubItems["FirstName"].Text;
            }

            set {
                SubItems["FirstName"].Text = value;

                //This is to support resorting
                LastName = LastName;
            }
        }

        /// <summary>
        /// Property associated with the evacuee's location.
        /// </summary>
        public string Location {
            get {
                return SubItems["Location"].Text;
            }

            set {
                SubItems["Location"].Text = value;

                //This is to support resorting
                LastName = LastName;
            }
        }

        /// <summary>
        /// Property associated with the evacuee's ELLEDORControlNumber (identity code).
        /// </summary>
        public string IdentityCode {
            get {
                return SubItems["IdentityCode"].Text;
            }

            set {
                SubItems["IdentityCode"].Text = value;

                //This is to support resorting
                LastName = LastName;
            }
        }

        /// <summary>
        /// Property associated with the evacuee's TRAX ID.
        /// </summary>
        public int TraxID {
            get {
                // Unboxes Tag directly, so this throws if Tag was cleared or set to a non-int; the
                // constructor seeds it with -1 for that reason.
                return (Int32) Tag;
            }

            set {
                Tag = value;
            }
        }

        /// <summary>
        /// Property associated with the evacuee's organization class.
        /// </summary>
        public string Class {
            get {
                return SubItems["Class"].Text;
            }

            set {
                SubItems["Class"].Text = value;

                //This is to support resorting
                LastName = LastName;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EvacueeSummaryItem()
            : this(string.Empty, null) {
        }

        /// <summary>
        /// Secondary constructor.
        /// </summary>
        /// <param name="itemName">name of the item to create.</param>
        /// <param name="group">parent group.</param>
        public EvacueeSummaryItem(string itemName, ListViewGroup group) {
            // Text is set before the sub-items are added, so SubItems[0] is always the last-name
            // column and the named sub-items follow it in display order.
            Group = group;
            Name = itemName;
            TraxID = -1;
            Text = string.Empty;

            ListViewItem.ListViewSubItem clFirstName = new ListViewItem.ListViewSubItem();
            clFirstName.Name = "FirstName";
            clFirstName.Text = string.Empty;

            ListViewItem.ListViewSubItem clLocation = new ListViewItem.ListViewSubItem();
            clLocation.Name = "Location";
            clLocation.Text = string.Empty;
            // The location sub-item carries its own Tag of -1, separate from the item's TraxID
            // tag.
            clLocation.Tag = -1;

            ListViewItem.ListViewSubItem clIdentityCode = new ListViewItem.ListViewSubItem();
            clIdentityCode.Name = "IdentityCode";
            clIdentityCode.Text = string.Empty;

            ListViewItem.ListViewSubItem clClass = new ListViewItem.ListViewSubItem();
            clClass.Name = "Class";
            clClass.Text = string.Empty;

            // The names given here are the keys the property getters look up; renaming one breaks
            // its getter and setter with a null reference.
            this.SubItems.AddRange(new ListViewItem.ListViewSubItem[] { clFirstName, clLocation, clIdentityCode, clClass });
        }

        /// <summary>
        /// Constructs a new list item from the specified evacuee information.
        /// </summary>
        /// <param name="source">the evacuee information used to populate the new summary item.</param>
        public EvacueeSummaryItem(EvacueeInfo source)
            : this(string.Empty, null, source) {
        }

        /// <summary>
        /// Constructs a new named list item from the specified evacuee information.
        /// </summary>
        /// <param name="itemName">the name of the item.</param>
        /// <param name="group">the associated list group.</param>
        /// <param name="source">the evacuee information used to populate the new summary item.</param>
        public EvacueeSummaryItem(string itemName, ListViewGroup group, EvacueeInfo source)
            : this(itemName, group) {
            Set(source);
        }

        /// <summary>
        /// Sets the source evacuee info of this list item.
        /// </summary>
        /// <param name="source">the new evacuee information.</param>
        public void Set(EvacueeInfo source) {
            // LastName is set last so the final Text assignment follows all other column changes.
            FirstName = source.Name.First;
            Location = source.Location.Name;
            IdentityCode = source.IdentityCode;
            // Throws a null reference if source, its Name, Location or Class is null.
            TraxID = source.TraxID;
            Class = source.Class.Name;
            LastName = source.Name.Last;
        }
    }
}
