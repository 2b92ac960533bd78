namespace Elledor.App.Command.Conduit
{
  using System;

  /// <summary>
  /// Declares the basic information used for the <see cref="ConduitManager.ReplaceItemReceived"/> event.
  /// </summary>
  public abstract class ItemMovedUIEventArgs : EventArgs
  {
    /// <summary>
    /// Gets the TRAX ID of the parent assignment/incident item.
    /// </summary>
    public int ParentTraxID
    {
      get { return _parentTraxID; }
      protected set
      {
        // Any value below 1 is stored as int.MinValue, so 0 and -5 both read back as int.MinValue
        // and callers test for "unset" with a check against 1.
        _parentTraxID = ItemInfo.GetIntValue(value);
      }
    }

    /// <summary>
    /// Gets the Incident ID of the order containing the assignment.
    /// </summary>
    public int IncidentID
    {
      get { return _incidentID; }
      protected set
      {
        _incidentID = ItemInfo.GetIntValue(value);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the item was machine read.
    /// </summary>
    public bool IsMachineRead
    {
      get { return _isMachineRead; }
      set { _isMachineRead = value; }
    }

    private bool _isMachineRead;
    private int _parentTraxID = int.MinValue;
    private int _incidentID = int.MinValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemMovedUIEventArgs"/> class.
    /// </summary>
    /// <param name="newParentTraxID">The TRAX ID of the new parent.</param>
    /// <param name="incidentID">The Incident ID of the order with the item.</param>
    protected ItemMovedUIEventArgs(int newParentTraxID, int incidentID)
    {
      // The setters run through ItemInfo.GetIntValue, so a derived class sees normalised values
      // from the start of its own constructor.
      ParentTraxID = newParentTraxID;
      IncidentID = incidentID;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemMovedUIEventArgs"/> class.
    /// </summary>
    /// <param name="newParentTraxID">The TRAX ID of the new parent.</param>
    /// <param name="incidentID">The Incident ID of the order with the item.</param>
    /// <param name="isMachineRead">true if the object was machine read; false, otherwise.</param>
    protected ItemMovedUIEventArgs(int newParentTraxID, int incidentID, bool isMachineRead)
      : this(newParentTraxID, incidentID)
    {
      // Set after the chained constructor, so the ID normalisation has already happened and the
      // flag defaults to false when the other overload is used.
      _isMachineRead = isMachineRead;
    } 
  }

  /// <summary>
  /// Declares information regarding a received <see cref="ConduitManager.AssignmentMoved"/>
  /// or an <see cref="ConduitManager.AssignmentMovedInTree"/> event.
  /// </summary>
  public sealed class AssignmentMovedUIEventArgs : ItemMovedUIEventArgs
  {
    /// <summary>
    /// Gets the TRAX ID of the assignment in the <see cref="ConduitManager.AssignmentMoved"/>
    /// event.  If the event has been delivered to a subscriber through the form's Invoke()
    /// method, the value may be -1, indicating the TRAX ID that was assigned to the assignment
    /// by the incident database is no longer valid.
    /// </summary>
    public int TraxID
    {
      get { return _traxID; }
    }

    private int _traxID = int.MinValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="AssignmentMovedUIEventArgs"/> class.
    /// </summary>
    /// <param name="traxID">The ID assigned by the AssignmentsTable table for the assignment.</param>
    /// <param name="newParentTraxID">The TRAX ID of the new parent.</param>
    /// <param name="incidentID">The Incident ID of the order with the item.</param>
    public AssignmentMovedUIEventArgs(int traxID, int newParentTraxID, int incidentID )
      : base(newParentTraxID, incidentID)
    {
      // Normalised the same way as the base IDs: a TraxID of 0 or -1 passed in is stored as
      // int.MinValue.
      _traxID = ItemInfo.GetIntValue(traxID);
    }

    public AssignmentMovedUIEventArgs(int traxID, int newParentTraxID, int incidentID, bool isMachineRead )
      : base(newParentTraxID, incidentID, isMachineRead)
    {
      _traxID = ItemInfo.GetIntValue(traxID);
    }
  }

  /// <summary>
  /// Defines the event arguments for <see cref="ConduitManager.NewItemReceived"/>.
  /// </summary>
  public class AddedUIEventArgs : EventArgs
  {
    /// <summary>
    /// Gets or sets the added item.
    /// </summary>
    public IItemInfo Item { get; set; }

    /// <summary>
    /// Get or set the device UID of the device where the event was initiated.
    /// </summary>
    public string DeviceUID
    {
      get { return _deviceUID; }
      // Null becomes an empty string and whitespace is trimmed, so readers never need a null
      // check.
      set { _deviceUID = (value == null) ? string.Empty : value.Trim(); }
    }

    /// <summary>
    /// Gets or sets the incident id of the affected incident.
    /// </summary>
    public int IncidentID
    {
      get { return _incidentID; }
      // Values below 1 mark the incident as unknown by storing int.MinValue.
      set { _incidentID = (value < 1) ? int.MinValue : value; }
    }

    private string _deviceUID = string.Empty;
    private int _incidentID = int.MinValue;
  }

}
