/*
 * Event arguments for editing a location, holding an OrgTraxID, a location ID and name, and a
 * Changed flag. Every property has a public setter, so a handler can write values back for the
 * raiser to read.
 */
using System;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    public class LocationEditEventArgs : EventArgs
    {
        private bool _Changed = false;
        private string _LocationName = string.Empty;
        private int _LocationID = int.MinValue;
        private int _OrgTraxID = int.MinValue;

        /// <summary>
        /// Leaves LocationID at int.MinValue and LocationName empty.
        /// </summary>
        public LocationEditEventArgs(int iOrgTraxID) 
        {
            _OrgTraxID = iOrgTraxID;
        }

        public LocationEditEventArgs(int iOrgTraxID, int iLocationID, string locationName) 
        {
            _OrgTraxID = iOrgTraxID;
            _LocationID = iLocationID;
            _LocationName = locationName;
        }

        public string LocationName
        {
            get { return _LocationName; }
            set { _LocationName = value; }
        }

        public int LocationID
        {
            get { return _LocationID; }
            set { _LocationID = value; }
        }

        public int OrgTraxID
        {
            get { return _OrgTraxID; }
            set { _OrgTraxID = value; }
        }

        /// <summary>
        /// Starts false, and nothing in this class sets it.
        /// </summary>
        public bool Changed
        {
            get { return _Changed; }
            set { _Changed = value; }
        }

    }
}
