/*
 * Draws each assignment group as a rounded card: a drop shadow, a body, a colored header with the
 * node's name and an optional icon, and three rows of direct and total counts. ComputeBounds
 * measures the title and count texts on a shared scratch bitmap and widens the group to fit them.
 * It also stores the column widths that DrawCounts later uses for x positions. PaintDecoration
 * rebuilds the cached paths only when Bounds change, and the cached pens and brushes only when
 * selection or highlight changes, then fills and outlines them. Until ComputeBounds runs with data
 * present, the columns use the default widths of 25 and 100.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Northwoods.Go;

namespace Elledor.UIControls.Diagram.WinGo
{
  /// <summary>Provides the header and title drawing for an assignment group.</summary>
  [Serializable]
  public class GoAssignmentBaseGroup : GoListGroup
  {
    private Color _headerColor = Color.Transparent;
    private Color _backColor = Color.Beige;
    /// <summary>
    /// The default of 1 gives corner arcs 2 units across. Changing it does not rebuild the cached
    /// paths by itself, because RefreshPaths only acts when Bounds differ from _prevBounds.
    /// </summary>
    private float _cornerRadius = 1f;
    private Font _titleFont = new Font("Tahoma", 11f, FontStyle.Bold);
    private Font _descriptionFont = new Font("Tahoma", 11f);
    private Color _descriptionColor = Color.FromArgb(48, 49, 50);
    /// <summary>
    /// The constructor sets all three formats to center text vertically, so each count row's y
    /// value is its vertical midpoint.
    /// </summary>
    private StringFormat _centeredFormat = new StringFormat();
    private StringFormat _leftFormat = new StringFormat();
    private StringFormat _rightFormat = new StringFormat();
    private Pen _arrowPen = new Pen(Color.Black);
    private Color _assignmentBackColor = Color.FromArgb(218, 225, 235);
    private Color _selectedBackColor = Color.FromArgb(254, 254, 254);
    private Color _assignmentHeaderColor = Color.FromArgb(9, 54, 120);
    private Color _selectedHeaderColor = Color.FromArgb(1, 106, 58);
    /// <summary>
    /// These cached outlines are replaced in RefreshPaths whenever the group's bounds change, and
    /// PaintDecoration fills them.
    /// </summary>
    private GraphicsPath _backPath = new GraphicsPath();
    private GraphicsPath _shadowPath = new GraphicsPath();
    private GraphicsPath _headerPath = new GraphicsPath();
    private GraphicsPath _entityAreaPath = new GraphicsPath();
    /// <summary>
    /// The divider between the count area and the item list sits 105 units below Top. RefreshPaths
    /// and PaintDecoration write this value as a literal.
    /// </summary>
    private const float entityStartHeight = 105f;
    private GoAssignmentNode _parentNode;
    private Image _icon;
    private Brush _backBrush;
    private Brush _headerBrush;
    private Pen _borderPen;
    /// <summary>
    /// The shadow brush is built from _shadowPath, so RefreshPaths sets it back to null whenever
    /// the paths are rebuilt.
    /// </summary>
    private PathGradientBrush _shadowBrush;
    private Brush _descriptionBrush;
    /// <summary>
    /// The selection and highlight state from the last brush build, compared in RefreshBrushes to
    /// detect a change.
    /// </summary>
    private bool _prevSelected;
    private bool _prevHighlight;
    /// <summary>
    /// Starts as the empty rectangle, so the first RefreshPaths call builds the paths unless Bounds
    /// is also empty.
    /// </summary>
    private RectangleF _prevBounds = new RectangleF();
    private RectangleF _lastRect = new RectangleF();
    /// <summary>
    /// Widest direct-count text and widest row label, measured in ComputeBounds and used by
    /// DrawCounts to place the label and total columns.
    /// </summary>
    private float maxDirectCountWidth = 25f;
    private float maxDescriptionWidth = 100f;
    /// <summary>
    /// Shared by all instances only to obtain a Graphics for measuring text. It also serves as the
    /// lock object in ComputeBounds.
    /// </summary>
    private static Bitmap _emptyBitmap = new Bitmap(10, 10);

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Elledor.UIControls.Diagram.WinGo.GoAssignmentBaseGroup" /> class.
    /// </summary>
    /// <param name="parentNode"></param>
    public GoAssignmentBaseGroup(GoAssignmentNode parentNode)
    {
      // ComputeBounds, RefreshBrushes and PaintDecoration all dereference this node, so it must
      // not be null.
      this._parentNode = parentNode;
      this._leftFormat.Alignment = StringAlignment.Near;
      this._leftFormat.LineAlignment = StringAlignment.Center;
      this._centeredFormat.Alignment = StringAlignment.Center;
      this._centeredFormat.LineAlignment = StringAlignment.Center;
      this._rightFormat.Alignment = StringAlignment.Far;
      this._rightFormat.LineAlignment = StringAlignment.Center;
      // The arrow is drawn from above the group down to its top edge, so the arrowhead sits at the
      // end point touching the card.
      this._arrowPen.EndCap = LineCap.ArrowAnchor;
      this._arrowPen.StartCap = LineCap.SquareAnchor;
      this._arrowPen.Width = 4f;
    }

    /// <summary>Gets or sets the icon.</summary>
    public System.Drawing.Image Icon
    {
      get
      {
        return this._icon;
      }
      set
      {
        this._icon = value;
        // Repaints the views so the new icon appears in the header.
        this.InvalidateViews();
      }
    }

    /// <summary>Gets or sets the radius of the corner.</summary>
    public float CornerRadius
    {
      get
      {
        return this._cornerRadius;
      }
      set
      {
        this._cornerRadius = value;
        // Keeps the base group's Corner size in step with the radius used for the custom paths.
        this.Corner = new SizeF(this._cornerRadius, this._cornerRadius);
      }
    }

    private void RefreshPaths()
    {
      if (this.Bounds.Equals(this._prevBounds))
        return;
      this._prevBounds = this.Bounds;
      this._backPath.Dispose();
      this._shadowPath.Dispose();
      this._headerPath.Dispose();
      this._backPath = this.GetRoundRect(this.Left, this.Top, this.Width, this.Height, this._cornerRadius);
      // The shadow keeps the same origin but extends 8 units right and down, with a radius 5
      // larger (1 becomes 6). This leaves a shadow edge showing only at the bottom and right.
      this._shadowPath = this.GetRoundRect(this.Left, this.Top, this.Width + 8f, this.Height + 8f, this._cornerRadius + 5f);
      // A 25-unit header band with rounded top corners, matching the 25-unit title rectangle in
      // PaintDecoration.
      this._headerPath = this.GetTopRoundRect(this.Left, this.Top, this.Width, 25f, this._cornerRadius);
      this._entityAreaPath = this.GetBottomRoundRect(this.Left, this.Top + 105f, this.Width, this.Height - 105f, this._cornerRadius);
      // Dropping the shadow brush makes RefreshBrushes rebuild it against the new _shadowPath,
      // since its early return requires a non-null _shadowBrush.
      if (this._shadowBrush == null)
        return;
      this._shadowBrush.Dispose();
      this._shadowBrush = null;
    }

    /// <summary>
    /// Forces the base group to update bounds to account for newly-added team and/or resource nodes.
    /// Note: this should only be called after the new node(s) have been added to the layout
    /// </summary>
    public void ForceUpdateBound()
    {
      // Assigning Bounds from ComputeBounds applies the measured minimum width together with the
      // base group's layout of its current children.
      this.Bounds = this.ComputeBounds();
    }

    protected override RectangleF ComputeBounds()
    {
      // Without data there is nothing to measure, so the current bounds are kept.
      if (this._parentNode.Data == null)
        return this.Bounds;
      // The bitmap is static, so the lock keeps concurrent measurements from sharing it while a
      // Graphics is open on it.
      lock (GoAssignmentBaseGroup._emptyBitmap)
      {
        Graphics graphics = Graphics.FromImage(GoAssignmentBaseGroup._emptyBitmap);
        graphics.PageUnit = GraphicsUnit.Pixel;
        float titleWidth = this.GetStringWidth(graphics, this._titleFont, this._parentNode.Data.Name);
        this.maxDirectCountWidth = Math.Max(this.GetStringWidth(graphics, this._descriptionFont, this._parentNode.Data.DirectChildPersonnel.ToString()), Math.Max(this.GetStringWidth(graphics, this._descriptionFont, this._parentNode.Data.DirectChildEquipment.ToString()), this.GetStringWidth(graphics, this._descriptionFont, this._parentNode.Data.DirectChildPatients.ToString())));
        this.maxDescriptionWidth = Math.Max(this.GetStringWidth(graphics, this._descriptionFont, "- Responders"), Math.Max(this.GetStringWidth(graphics, this._descriptionFont, "- Equipment"), this.GetStringWidth(graphics, this._descriptionFont, "- Patients")));
        // Totals are measured with their parentheses so the width matches exactly what DrawCounts
        // prints.
        float maxTotalWidth = Math.Max(this.GetStringWidth(graphics, this._descriptionFont, "(" + this._parentNode.Data.TotalChildPersonnel + ")"), Math.Max(this.GetStringWidth(graphics, this._descriptionFont, "(" + this._parentNode.Data.TotalChildEquipment + ")"), this.GetStringWidth(graphics, this._descriptionFont, "(" + this._parentNode.Data.TotalChildPatients + ")")));
        // Width is the largest of 165, the title plus 50, and the three columns plus 25. For
        // example, a 120-wide title gives 170, while columns of 20, 90 and 30 give 165, so the
        // result is 170.
        float width = 165f;
        float widthForTitle = titleWidth + 50f;
        float widthForCounts = this.maxDirectCountWidth + maxTotalWidth + this.maxDescriptionWidth + 25f;
        if (width < widthForTitle)
          width = widthForTitle;
        if (width < widthForCounts)
          width = widthForCounts;
        RectangleF rectangleF = base.ComputeBounds();
        // Only the width is raised to the measured minimum. Position and height come from the base
        // layout, and a wider base result wins.
        this._lastRect = new RectangleF(rectangleF.X, rectangleF.Y, Math.Max(width, rectangleF.Width), rectangleF.Height);
        graphics.Dispose();
      }
      return this._lastRect;
    }

    private float GetStringWidth(Graphics g, Font font, string s)
    {
      return g.MeasureString(s, font).Width;
    }

    private void RefreshBrushes()
    {
      // Any exception while building is swallowed, so some fields may stay null. Drawing with them
      // then fails inside PaintDecoration's own catch.
      try
      {
        // When selection and highlight are unchanged and every cached object exists, the pens and
        // brushes are reused instead of rebuilt.
        if (this._parentNode.Selected == this._prevSelected && this._parentNode.ShowHighlight == this._prevHighlight && (this._borderPen != null && this._backBrush != null) && (this._headerBrush != null && this._shadowBrush != null && this._descriptionBrush != null))
          return;
        this._prevSelected = this._parentNode.Selected;
        this._prevHighlight = this._parentNode.ShowHighlight;
        if (this._borderPen != null)
        {
          this._borderPen.Dispose();
          this._borderPen = null;
        }
        if (this._backBrush != null)
        {
          this._backBrush.Dispose();
          this._backBrush = null;
        }
        if (this._headerBrush != null)
        {
          this._headerBrush.Dispose();
          this._headerBrush = null;
        }
        if (this._shadowBrush != null)
        {
          this._shadowBrush.Dispose();
          this._shadowBrush = null;
        }
        if (this._descriptionBrush != null)
        {
          this._descriptionBrush.Dispose();
          this._descriptionBrush = null;
        }
        if (this._parentNode.Selected)
        {
          this._borderPen = new Pen(this._selectedHeaderColor, 2f);
          this._backBrush = new SolidBrush(this._selectedBackColor);
          this._headerBrush = new SolidBrush(this._selectedHeaderColor);
        }
        else
        {
          this._borderPen = new Pen(this._assignmentHeaderColor, 2f);
          this._backBrush = new SolidBrush(this._assignmentBackColor);
          this._headerBrush = new SolidBrush(this._assignmentHeaderColor);
        }
        // Highlight takes precedence over selection for the border only. The body and header keep
        // their selection colors.
        if (this._parentNode.ShowHighlight)
          this._borderPen = new Pen(Color.Yellow, 2f);
        // This uses the current _shadowPath, which is why PaintDecoration calls RefreshPaths
        // before RefreshBrushes.
        this._shadowBrush = new PathGradientBrush(this._shadowPath);
        this._shadowBrush.WrapMode = WrapMode.Clamp;
        ColorBlend colorBlend = new ColorBlend(3);
        Color[] colors = new Color[3];
        colors[0] = Color.Transparent;
        colors[1] = Color.FromArgb(180, Color.DimGray);
        colors[2] = Color.FromArgb(180, Color.DimGray);
        colorBlend.Colors = colors;
        // For a path gradient, position 0 is the outline and 1 the center. The shadow is
        // transparent at the edge, reaches 180-alpha gray within the outer tenth, and stays solid
        // inward.
        float[] positions = new float[3];
        positions[1] = 0.1f;
        positions[2] = 1f;
        colorBlend.Positions = positions;
        this._shadowBrush.InterpolationColors = colorBlend;
        this._descriptionBrush = new SolidBrush(this._descriptionColor);
      }
      catch
      {
      }
    }

    /// <summary>Paints this instance.</summary>
    /// <param name="g">The Graphics instance used for drawing.</param>
    /// <param name="view">The GoView parent of this instance.</param>
    public override void Paint(Graphics g, GoView view)
    {
      ((GoObject) this).Brush = Brushes.White;
      // The group's brush is set to white before the base paint runs.
      base.Paint(g, view);
    }

    /// <summary>
    /// Paints the decoration, but not any child objects of this GoObject.
    /// </summary>
    /// <param name="g">The Graphics instance used for drawing.</param>
    /// <param name="view">The GoView parent of this instance.</param>
    public override void PaintDecoration(Graphics g, GoView view)
    {
      // The base decoration is drawn first, so the card drawn below paints over it.
      base.PaintDecoration(g, view);
      if (this._parentNode.Data == null)
        return;
      // The connector arrow appears only when this node's CommandView differs from its parent's.
      // It runs 15 units from above the card down to the top center.
      if (this._parentNode.Data.Parent != null && this._parentNode.Data.CommandView != this._parentNode.Data.Parent.Data.CommandView)
        g.DrawLine(this._arrowPen, this.Left + this.Width / 2f, this.Top - 15f, this.Left + this.Width / 2f, this.Top);
      // Paths must be current before brushes, because the shadow brush is built from the shadow
      // path.
      this.RefreshPaths();
      this.RefreshBrushes();
      try
      {
        // The fill order layers the shadow, then the body, then the header on top.
        g.FillPath(this._shadowBrush, this._shadowPath);
        g.FillPath(this._backBrush, this._backPath);
        g.FillPath(this._headerBrush, this._headerPath);
        // The white item area and the divider at 105 appear only when the list has countable items
        // and is shown.
        if (this._parentNode.Items.GetItemCount() > 0 && this._parentNode.Items.List.Visible)
        {
          g.FillPath(Brushes.White, this._entityAreaPath);
          g.DrawLine(this._borderPen, this.Left, this.Top + 105f, this.Left + this.Width, this.Top + 105f);
        }
        // The border is stroked after all fills so nothing covers it.
        g.DrawPath(this._borderPen, this._backPath);
        float iconWidth = 0.0f;
        if (this._icon != null)
        {
          // The icon occupies the 16×16 slot at the header's right edge, and the title rectangle
          // is narrowed by 20 to stay clear of it.
          g.DrawImage(this.Icon, this.Right - 20f, this.Top + 4f, 16f, 16f);
          iconWidth = 20f;
        }
        float titleLeft = 0.0f;
        g.DrawString(this._parentNode.Data.Name, this._titleFont, Brushes.White, new RectangleF(this.Left + titleLeft, this.Top, this.Width - iconWidth - titleLeft, 25f), this._centeredFormat);
        this.DrawCounts(g);
      }
      catch
      {
      }
    }

    private void DrawCounts(Graphics g)
    {
      // Row midpoints sit 25 units apart, placing all three rows between the 25-unit header and
      // the divider at 105.
      int personnelRowTop = 40;
      int equipmentRowTop = 65;
      int patientsRowTop = 90;
      g.DrawString(this._parentNode.Data.DirectChildPersonnel.ToString(), this._descriptionFont, this._descriptionBrush, this.Left + 10f, this.Top + personnelRowTop, this._leftFormat);
      g.DrawString(this._parentNode.Data.DirectChildEquipment.ToString(), this._descriptionFont, this._descriptionBrush, this.Left + 10f, this.Top + equipmentRowTop, this._leftFormat);
      g.DrawString(this._parentNode.Data.DirectChildPatients.ToString(), this._descriptionFont, this._descriptionBrush, this.Left + 10f, this.Top + patientsRowTop, this._leftFormat);
      // Labels start just past the widest direct count. With maxDirectCountWidth of 20, they start
      // at Left + 30.
      g.DrawString("- Responders", this._descriptionFont, this._descriptionBrush, this.Left + this.maxDirectCountWidth + 10f, this.Top + personnelRowTop, this._leftFormat);
      g.DrawString("- Equipment", this._descriptionFont, this._descriptionBrush, this.Left + this.maxDirectCountWidth + 10f, this.Top + equipmentRowTop, this._leftFormat);
      g.DrawString("- Patients", this._descriptionFont, this._descriptionBrush, this.Left + this.maxDirectCountWidth + 10f, this.Top + patientsRowTop, this._leftFormat);
      // Totals are skipped only when all three are zero.
      if (this._parentNode.Data.TotalChildPersonnel == 0 && this._parentNode.Data.TotalChildEquipment == 0 && this._parentNode.Data.TotalChildPatients == 0)
        return;
      // The totals column starts at Left + maxDirectCountWidth + maxDescriptionWidth + 20.
      // ComputeBounds reserves these widths plus the total width plus 25, which leaves 5 units to
      // the right edge.
      g.DrawString("(" + this._parentNode.Data.TotalChildPersonnel + ")", this._descriptionFont, this._descriptionBrush, this.Left + this.maxDirectCountWidth + this.maxDescriptionWidth + 20f, this.Top + personnelRowTop, this._leftFormat);
      g.DrawString("(" + this._parentNode.Data.TotalChildEquipment + ")", this._descriptionFont, this._descriptionBrush, this.Left + this.maxDirectCountWidth + this.maxDescriptionWidth + 20f, this.Top + equipmentRowTop, this._leftFormat);
      g.DrawString("(" + this._parentNode.Data.TotalChildPatients + ")", this._descriptionFont, this._descriptionBrush, this.Left + this.maxDirectCountWidth + this.maxDescriptionWidth + 20f, this.Top + patientsRowTop, this._leftFormat);
    }

    /// <summary>
    /// Traces the outline clockwise from the top edge, with quarter arcs of diameter 2×radius at
    /// the top-right (270°), bottom-right (0°), bottom-left (90°) and top-left (180°). CloseFigure
    /// joins the last arc to the start.
    /// </summary>
    private GraphicsPath GetRoundRect(float X, float Y, float width, float height, float radius)
    {
      GraphicsPath graphicsPath = new GraphicsPath();
      graphicsPath.AddLine(X + radius, Y, X + width - radius * 2f, Y);
      graphicsPath.AddArc(X + width - radius * 2f, Y, radius * 2f, radius * 2f, 270f, 90f);
      graphicsPath.AddLine(X + width, Y + radius, X + width, Y + height - radius * 2f);
      graphicsPath.AddArc(X + width - radius * 2f, Y + height - radius * 2f, radius * 2f, radius * 2f, 0.0f, 90f);
      graphicsPath.AddLine(X + width - radius * 2f, Y + height, X + radius, Y + height);
      graphicsPath.AddArc(X, Y + height - radius * 2f, radius * 2f, radius * 2f, 90f, 90f);
      graphicsPath.AddLine(X, Y + height - radius * 2f, X, Y + radius);
      graphicsPath.AddArc(X, Y, radius * 2f, radius * 2f, 180f, 90f);
      graphicsPath.CloseFigure();
      return graphicsPath;
    }

    /// <summary>
    /// Only the top corners are rounded. The bottom edge is a straight line at Y + height, so the
    /// header band meets the body squarely.
    /// </summary>
    private GraphicsPath GetTopRoundRect(float X, float Y, float width, float height, float radius)
    {
      GraphicsPath graphicsPath = new GraphicsPath();
      graphicsPath.AddLine(X + radius, Y, X + width - radius * 2f, Y);
      graphicsPath.AddArc(X + width - radius * 2f, Y, radius * 2f, radius * 2f, 270f, 90f);
      graphicsPath.AddLine(X + width, Y + radius, X + width, Y + height - radius);
      graphicsPath.AddLine(X + width, Y + height, X, Y + height);
      graphicsPath.AddLine(X, Y + height - radius, X, Y + radius);
      graphicsPath.AddArc(X, Y, radius * 2f, radius * 2f, 180f, 90f);
      graphicsPath.CloseFigure();
      return graphicsPath;
    }

    /// <summary>
    /// The top corners are square and only the bottom corners are arced, so the item area fits
    /// under the divider and follows the card's lower curve.
    /// </summary>
    private GraphicsPath GetBottomRoundRect(float X, float Y, float width, float height, float radius)
    {
      GraphicsPath graphicsPath = new GraphicsPath();
      graphicsPath.AddLine(X + radius, Y, X + width - radius * 2f, Y);
      graphicsPath.AddLine(X + width, Y + radius, X + width, Y + height - radius * 2f);
      graphicsPath.AddArc(X + width - radius * 2f, Y + height - radius * 2f, radius * 2f, radius * 2f, 0.0f, 90f);
      graphicsPath.AddLine(X + width - radius * 2f, Y + height, X + radius, Y + height);
      graphicsPath.AddArc(X, Y + height - radius * 2f, radius * 2f, radius * 2f, 90f, 90f);
      graphicsPath.AddLine(X, Y + height - radius * 2f, X, Y + radius);
      graphicsPath.CloseFigure();
      return graphicsPath;
    }
  }
}
