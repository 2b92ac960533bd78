using System.Drawing;
using Northwoods.Go;

namespace Elledor.UIControls.Diagram.WinGo
{
  /// <summary>GoGroup base class for an assignment picker item</summary>
  public abstract class GoBaseNodeItem : GoGroup
  {
    /// <summary>
    ///	Handle size
    ///	</summary>
    public static readonly SizeF HANDLE_SIZE = new SizeF(16f, 16f);
    /// <summary>
    /// Horizontal gap in pixels between an item's image and its text, applied in LayoutChildren.
    /// </summary>
    public const float SPACING = 7f;
    private readonly GoImage image;
    private readonly GoText textObject;

    /// <summary>Sets the width of the item.</summary>
    /// <param name="width">The width.</param>
    public abstract void SetItemWidth(float width);

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Elledor.UIControls.Diagram.WinGo.GoBaseNodeItem" /> class.
    /// </summary>
    public GoBaseNodeItem()
    {
      // The image is fixed at 30 by 24 and does not rescale, so item widths and the text offset
      // stay constant.
      GoImage goImage = new GoImage();
      goImage.Selectable = false;
      goImage.AutoRescales = false;
      goImage.Size = new SizeF(30f, 24f);
      this.image = goImage;
      // The image is added before the text, so a count of at least two means both children are
      // present.
      this.Add(this.image);
      GoText goText = new GoText();
      goText.Font = new Font("Tahoma", 10f);
      goText.Selectable = false;
      this.textObject = goText;
      this.Add(this.textObject);
    }

    /// <summary>
    /// Gets the GoImage.
    /// </summary>
    protected GoImage Image
    {
      get
      {
        return this.image;
      }
    }

    /// <summary>
    /// Gets or sets the image path.
    /// </summary>
    public string ImagePath
    {
      get
      {
        return this.image.Name;
      }
      set
      {
        this.image.Name = value;
      }
    }

    /// <summary>
    /// Gets the text object.
    /// </summary>
    protected GoText TextObject
    {
      get
      {
        return this.textObject;
      }
    }
  }
}
