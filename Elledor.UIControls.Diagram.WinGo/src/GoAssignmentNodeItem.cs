using System;
using System.Drawing;
using Northwoods.Go;

namespace Elledor.UIControls.Diagram.WinGo
{
  /// <summary>
  /// GoGroup item used to represent player resources in an assignment node layout
  /// </summary>
  [Serializable]
  public sealed class GoAssignmentNodeItem : GoBaseNodeItem, IGoCommandResource, IGoLabeledNode, IGoLabeledPart
  {
    private int _ParentTraxID;
    private int _TraxID;
    private CommandTeamRole _Role;
    private string _ID;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Elledor.UIControls.Diagram.WinGo.GoAssignmentNodeItem" /> class.
    /// </summary>
    public GoAssignmentNodeItem()
    {
      // int.MinValue marks IDs that have not been assigned yet.
      this._ParentTraxID = int.MinValue;
      this._TraxID = int.MinValue;
      this.Selectable = true;
      this.Deletable = false;
      // Setting the role runs the setter's styling. The Role setter returns early when the value
      // equals the field's default, so that default role gets no explicit styling here.
      this.Role = CommandTeamRole.Firefighter;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Elledor.UIControls.Diagram.WinGo.GoAssignmentNodeItem" /> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    public GoAssignmentNodeItem(string id)
      : this()
    {
      this.ID = id;
    }

    /// <summary>Trust level of the incident</summary>
    public Elledor.App.Command.Conduit.TrustLevel Trust { get; set; }

    /// <summary>Scenario Incident ID</summary>
    public int ParentTraxID
    {
      get
      {
        return this._ParentTraxID;
      }
      set
      {
        this._ParentTraxID = value;
      }
    }

    /// <summary>
    /// Unique incident ID to be maintained for game-state to across different assignments in the same scenario
    /// </summary>
    public int TraxID
    {
      get
      {
        return this._TraxID;
      }
      set
      {
        this._TraxID = value;
      }
    }

    public string ID
    {
      get
      {
        return this._ID;
      }
      set
      {
        this._ID = value;
      }
    }

    /// <summary>
    /// Reserve space for the white outline to be drawn around each item
    /// </summary>
    /// <returns>Bounds for the go object</returns>
    protected override RectangleF ComputeBounds()
    {
      RectangleF rectangleF = base.ComputeBounds();
      // The bounds grow 2 pixels above and below to leave room for the outline drawn around each
      // item.
      rectangleF.Inflate(0.0f, 2f);
      return rectangleF;
    }

    /// <summary>
    /// Make sure that the layout is consistent with how
    /// we want the text portion to be covering the entire
    /// item except for the image portion.
    /// </summary>
    /// <remarks>
    /// The layout is :
    /// Image | Text..............Text
    /// </remarks>
    /// <param name="childchanged">
    /// The child Object that triggers a change its parent
    /// to call this method.
    /// </param>
    public override void LayoutChildren(GoObject childchanged)
    {
      // Layout is skipped until both the image and the text exist.
      if (this.Initializing || this.Count < 2)
        return;
      RectangleF bounds = this.Bounds;
      GoObject image = this.Image;
      GoObject textObject = this.TextObject;
      // The taller child sets the row: when the image is taller the text is centred on it,
      // otherwise the image is centred on the text.
      if (image.Height >= textObject.Height)
      {
        image.Position = bounds.Location;
        textObject.SetSpotLocation(GoObject.MiddleLeft, image, GoObject.MiddleRight);
        textObject.Position = new PointF(textObject.Position.X + SPACING, textObject.Position.Y);
      }
      else
      {
        textObject.Position = new PointF(bounds.X + image.Width, bounds.Y);
        image.SetSpotLocation(GoObject.MiddleRight, textObject, GoObject.MiddleLeft);
      }
    }

    /// <summary>
    /// Get the selection handle of this GoGroup so that its parent list item knows
    /// what to outline.
    /// </summary>
    public override GoObject SelectionObject
    {
      get
      {
        // With fewer than two children the whole group is outlined; otherwise only the text is.
        if (this.Count <= 1)
          return this;
        return this.TextObject;
      }
    }

    /// <summary>Sets the width of the item.</summary>
    /// <param name="width">The width.</param>
    public override void SetItemWidth(float width)
    {
      if (this.Image == null)
        return;
      // The text gets whatever the image leaves, and long text ends with an ellipsis.
      width -= this.Image.Width;
      this.TextObject.Width = width;
      this.TextObject.StringTrimming = StringTrimming.EllipsisCharacter;
    }

    /// <summary>
    /// Gets the label for this instance.
    /// </summary>
    /// <value></value>
    GoText IGoLabeledNode.Label
    {
      get
      {
        return this.TextObject;
      }
    }

    /// <summary>Gets or sets the type of the resource.</summary>
    /// <value>
    ///   The type of the resource.
    /// </value>
    public CommandResourceType ResourceType { get; set; }

    /// <summary>Gets or sets the role.</summary>
    /// <value>
    ///   The role.
    /// </value>
    public CommandTeamRole Role
    {
      get
      {
        return this._Role;
      }
      set
      {
        // Repeated assignments of the same role skip the restyle and repaint.
        if (value == this._Role)
          return;
        this._Role = value;
        switch (this._Role)
        {
          case CommandTeamRole.Engineer:
            this.TextObject.Bold = false;
            this.TextObject.TextColor = Color.Blue;
            break;
          case CommandTeamRole.Firefighter:
            this.TextObject.Bold = false;
            this.TextObject.TextColor = Color.Black;
            break;
          case CommandTeamRole.Leader:
            this.TextObject.Bold = true;
            this.TextObject.TextColor = Color.Black;
            break;
        }
        this.InvalidateViews();
      }
    }

    /// <summary>Gets or sets the type of the source.</summary>
    /// <value>
    ///   The type of the source.
    /// </value>
    public Elledor.App.Command.Conduit.ItemType SourceType { get; set; }

    /// <summary>Gets or sets the text.</summary>
    /// <value>
    ///   The text.
    /// </value>
    public string Text
    {
      get
      {
        return this.TextObject.Text;
      }
      set
      {
        this.TextObject.Text = value;
      }
    }

    /// <summary>Gets or sets the triage.</summary>
    /// <value>
    ///   The triage.
    /// </value>
    public CommandPatientTriage Triage { get; set; }
  }
}
