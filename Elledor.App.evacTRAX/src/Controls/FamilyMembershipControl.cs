using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Forms;
using Elledor.Common.Configuration;

namespace Elledor.App.evacTRAX.Controls
{
    /// <summary>
    /// The Family tab: the head of the family and its members in a list, with buttons to add a
    /// new member, add existing evacuees (EvacueeSearchForm) and remove a member. Selecting an
    /// entry asks the owner to edit that member. The owner may cancel any change.
    /// </summary>
    public class FamilyMembershipControl : UserControl
    {
        private readonly ListView _lvFamily = new ListView();
        private readonly Button _btnNew = new Button();
        private readonly Button _btnExisting = new Button();
        private readonly Button _btnRemove = new Button();
        private EvacueeSummaryItem _selected;
        private bool _updating;

        public event FamilyEventHandler FamilyAdded;
        public event FamilyEventHandler FamilyEdit;
        public event FamilyEventHandler FamilyRemoved;

        public FamilyMembershipControl()
        {
            _lvFamily.View = View.Details;
            _lvFamily.FullRowSelect = true;
            _lvFamily.HideSelection = false;
            _lvFamily.MultiSelect = false;
            _lvFamily.Dock = DockStyle.Fill;
            _lvFamily.Columns.Add("Last", 120);
            _lvFamily.Columns.Add("First", 120);
            _lvFamily.Columns.Add("Location", 120);
            _lvFamily.Columns.Add("ID", 120);
            _lvFamily.Columns.Add("Class", 80);
            _lvFamily.SelectedIndexChanged += ListSelectionChanged;

            _btnNew.Text = "Add New";
            _btnExisting.Text = "Add Existing";
            _btnRemove.Text = "Remove";
            _btnNew.Click += delegate { AddFamilyMember(false); };
            _btnExisting.Click += AddExisting;
            _btnRemove.Click += Remove;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { _btnNew, _btnExisting, _btnRemove });
            Controls.Add(_lvFamily);
            Controls.Add(buttons);
        }

        [Browsable(true), Category("Appearance")]
        public Size ButtonSize
        {
            get { return _btnNew.Size; }
            set
            {
                // The designer gives (0, 0): keep the buttons' own size then.
                if (value.Width < 1 || value.Height < 1)
                    return;
                _btnNew.Size = _btnExisting.Size = _btnRemove.Size = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GenericSettings Settings { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IncidentID { get; set; }

        /// <summary>The list entry of the member being edited.</summary>
        [Browsable(false)]
        public EvacueeSummaryItem SelectedEvacuee
        {
            get { return _selected; }
        }

        /// <summary>Fills the list with the head of the family and its members.</summary>
        public void SetParent(EvacueeInfo parent)
        {
            _updating = true;
            _lvFamily.Items.Clear();
            _lvFamily.Items.Add(new EvacueeSummaryItem(parent));
            foreach (EvacueeInfo member in parent.FamilyMembers.Values)
                _lvFamily.Items.Add(new EvacueeSummaryItem(member));
            _updating = false;
            Select((EvacueeSummaryItem)_lvFamily.Items[0]);
        }

        /// <summary>
        /// Selects the entry with the given identity code; raises FamilyEdit when
        /// <paramref name="raiseEvent"/> is true.
        /// </summary>
        public void SelectFamilyMember(string identityCode, bool raiseEvent)
        {
            foreach (EvacueeSummaryItem item in _lvFamily.Items)
            {
                if (item.IdentityCode != identityCode)
                    continue;
                if (raiseEvent)
                    Edit(item);
                else
                    Select(item);
                return;
            }
        }

        /// <summary>
        /// Adds an entry for a new member and selects it. With <paramref name="entryOnly"/> the
        /// owner has already switched to the member (a scan on the Family tab) and only the entry
        /// is added; its fields follow through the owner's field changes. Otherwise the owner is
        /// asked (FamilyAdded, AddedNew) to switch to a new blank member, and may refuse.
        /// </summary>
        public void AddFamilyMember(bool entryOnly)
        {
            EvacueeSummaryItem previous = _selected;
            var item = new EvacueeSummaryItem();
            _updating = true;
            _lvFamily.Items.Add(item);
            _updating = false;
            Select(item);
            if (!entryOnly && !Raise(FamilyAdded, FamilyModType.AddedNew, item, null))
            {
                _lvFamily.Items.Remove(item);
                Select(previous);
            }
        }

        private void AddExisting(object sender, EventArgs e)
        {
            using (var search = new EvacueeSearchForm(IncidentID, Settings != null ? Settings.OrgID : int.MinValue))
            {
                foreach (EvacueeSummaryItem item in _lvFamily.Items)
                    search.AddCurrentMember(item.IdentityCode);
                if (search.ShowDialog(this) != DialogResult.OK || search.SelectedEvacuees.Length == 0)
                    return;

                EvacueeSummaryItem[] items = search.SelectedEvacuees;
                var evacuees = new List<EvacueeInfo>();
                foreach (EvacueeSummaryItem item in items)
                    evacuees.Add(DataHelper.CreateEvacueeInfo(IncidentID, item.TraxID, Settings));
                if (!Raise(FamilyAdded, FamilyModType.AddedExisting, items, evacuees.ToArray()))
                    return;
                _updating = true;
                foreach (EvacueeInfo evacuee in evacuees)
                    _lvFamily.Items.Add(new EvacueeSummaryItem(evacuee));
                _updating = false;
            }
        }

        private void Remove(object sender, EventArgs e)
        {
            // The head of the family (first entry) stays.
            EvacueeSummaryItem item = _selected;
            if (item == null || item.Index < 1)
                return;
            _updating = true;
            _lvFamily.Items.Remove(item);
            _updating = false;
            Select((EvacueeSummaryItem)_lvFamily.Items[0]);
            Raise(FamilyRemoved, FamilyModType.Removed, item, null);
        }

        private void ListSelectionChanged(object sender, EventArgs e)
        {
            if (_updating || _lvFamily.SelectedItems.Count == 0)
                return;
            var item = (EvacueeSummaryItem)_lvFamily.SelectedItems[0];
            if (item != _selected)
                Edit(item);
        }

        // The entry is selected first, so the owner's field changes while it switches land on it.
        private void Edit(EvacueeSummaryItem item)
        {
            EvacueeSummaryItem previous = _selected;
            Select(item);
            if (!Raise(FamilyEdit, FamilyModType.Edit, item, null))
                Select(previous);
        }

        private void Select(EvacueeSummaryItem item)
        {
            _selected = item;
            _updating = true;
            _lvFamily.SelectedItems.Clear();
            if (item != null)
                item.Selected = true;
            _updating = false;
            _btnRemove.Enabled = item != null && item.Index > 0;
        }

        private bool Raise(FamilyEventHandler handler, FamilyModType type, EvacueeSummaryItem item, EvacueeInfo[] evacuees)
        {
            return Raise(handler, type, new[] { item }, evacuees);
        }

        private bool Raise(FamilyEventHandler handler, FamilyModType type, EvacueeSummaryItem[] items, EvacueeInfo[] evacuees)
        {
            if (handler == null)
                return true;
            var args = new FamilyEventArgs(type, items, evacuees);
            handler(this, args);
            return !args.Cancel;
        }
    }
}
