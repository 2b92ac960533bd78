// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go), which can't be had here.
// Plain shapes painted with System.Drawing: GoRectangle, GoPolygon, GoText, GoImage, GoCollapsibleHandle,
// only with the members 029 uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;

namespace Northwoods.Go
{
    internal static class GoShapes
    {
        private static readonly Bitmap measureBitmap = new Bitmap(1, 1);
        private static readonly Dictionary<string, Image> imageCache = new Dictionary<string, Image>(StringComparer.Ordinal);

        public static GraphicsPath RoundRect(RectangleF b, SizeF corner)
        {
            GraphicsPath path = new GraphicsPath();
            float rx = Math.Min(corner.Width, b.Width / 2f), ry = Math.Min(corner.Height, b.Height / 2f);
            if (rx <= 0f || ry <= 0f)
            {
                path.AddRectangle(b);
                return path;
            }
            path.AddArc(b.Left, b.Top, rx * 2f, ry * 2f, 180f, 90f);
            path.AddArc(b.Right - rx * 2f, b.Top, rx * 2f, ry * 2f, 270f, 90f);
            path.AddArc(b.Right - rx * 2f, b.Bottom - ry * 2f, rx * 2f, ry * 2f, 0f, 90f);
            path.AddArc(b.Left, b.Bottom - ry * 2f, rx * 2f, ry * 2f, 90f, 90f);
            path.CloseFigure();
            return path;
        }

        public static SizeF Measure(string text, Font font, float wrapWidth, bool wrap)
        {
            lock (measureBitmap)
            {
                using (Graphics g = Graphics.FromImage(measureBitmap))
                {
                using (StringFormat format = TextFormat(StringTrimming.None, wrap))
                {
                    if (string.IsNullOrEmpty(text))
                        return new SizeF(0f, g.MeasureString("X", font, PointF.Empty, format).Height);
                    SizeF s = g.MeasureString(text, font, new SizeF(wrap && wrapWidth > 0f ? wrapWidth : 100000f, 100000f), format);
                    // A little room so the text still fits when the view scales it.
                    return new SizeF(s.Width + 2f, s.Height);
                }
                }
            }
        }

        /// <summary>The one format text is measured and drawn with, so both agree at every scale.</summary>
        public static StringFormat TextFormat(StringTrimming trimming, bool wrap)
        {
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.Trimming = trimming;
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            if (!wrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }

        /// <summary>Loads an image file once; Windows-style separators in the name are read as this system's.</summary>
        public static Image LoadFile(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            string path = name;
            if (Path.DirectorySeparatorChar != '\\')
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            lock (imageCache)
            {
                Image img;
                if (imageCache.TryGetValue(path, out img))
                    return img;
                img = null;
                if (File.Exists(path))
                {
                    try
                    {
                        img = Image.FromFile(path);
                    }
                    catch (Exception)
                    {
                        img = null;
                    }
                }
                imageCache[path] = img;
                return img;
            }
        }

        public static void FillShadow(Graphics g, GraphicsPath path)
        {
            using (Matrix m = new Matrix())
            using (GraphicsPath shadow = (GraphicsPath)path.Clone())
            using (Brush b = new SolidBrush(Color.FromArgb(80, Color.Gray)))
            {
                m.Translate(5f, 5f);
                shadow.Transform(m);
                g.FillPath(b, shadow);
            }
        }
    }

    [Serializable]
    public class GoRectangle : GoObject
    {
        public GoRectangle()
        {
            Pen = Pens.Black;
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = Bounds;
            if (Brush != null)
                g.FillRectangle(Brush, b);
            if (Pen != null)
                g.DrawRectangle(Pen, b.X, b.Y, b.Width, b.Height);
        }
    }

    /// <summary>A closed polygon; moving or sizing it maps its points into the new bounds.</summary>
    [Serializable]
    public class GoPolygon : GoObject
    {
        private PointF[] myPoints = new PointF[0];
        private bool mySettingPoints;

        public GoPolygon()
        {
            Pen = Pens.Black;
        }

        internal PointF[] Points
        {
            get { return (PointF[])myPoints.Clone(); }
        }

        internal void SetPoints(PointF[] points)
        {
            myPoints = (PointF[])points.Clone();
            RectangleF b = RectangleF.Empty;
            for (int i = 0; i < myPoints.Length; i++)
                b = i == 0 ? new RectangleF(myPoints[0], SizeF.Empty) : RectangleF.Union(b, new RectangleF(myPoints[i], SizeF.Empty));
            mySettingPoints = true;
            try
            {
                Bounds = b;
            }
            finally
            {
                mySettingPoints = false;
            }
            InvalidateViews();
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            if (mySettingPoints)
                return;
            RectangleF b = Bounds;
            float sx = old.Width > 0f ? b.Width / old.Width : 1f;
            float sy = old.Height > 0f ? b.Height / old.Height : 1f;
            for (int i = 0; i < myPoints.Length; i++)
                myPoints[i] = new PointF(b.X + (myPoints[i].X - old.X) * sx, b.Y + (myPoints[i].Y - old.Y) * sy);
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (myPoints.Length < 3)
                return;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(myPoints);
                if (Shadowed)
                    GoShapes.FillShadow(g, path);
                if (Brush != null)
                    g.FillPath(Brush, path);
                if (Pen != null)
                    g.DrawPath(Pen, path);
            }
        }

        public override bool ContainsPoint(PointF p)
        {
            if (myPoints.Length < 3 || !Bounds.Contains(p))
                return false;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(myPoints);
                return path.IsVisible(p);
            }
        }

        public override GoObject CopyObject()
        {
            GoPolygon copy = (GoPolygon)base.CopyObject();
            copy.myPoints = (PointF[])myPoints.Clone();
            return copy;
        }
    }

    /// <summary>Text that sizes itself to its content (wrapped at WrappingWidth when Wrapping is on).</summary>
    [Serializable]
    public class GoText : GoObject
    {
        private string myText = string.Empty;
        private Font myFont = new Font(FontFamily.GenericSansSerif, 10f);
        private bool myBold;
        private bool myWrapping;
        private float myWrappingWidth = 150f;
        private bool myBordered;
        private Color myTextColor = Color.Black;

        public GoText()
        {
            Remeasure();
        }

        public string Text
        {
            get { return myText; }
            set { myText = value ?? string.Empty; Remeasure(); }
        }

        public Font Font
        {
            get { return myFont; }
            set { myFont = value ?? myFont; Remeasure(); }
        }

        public bool Bold
        {
            get { return myBold; }
            set { myBold = value; Remeasure(); }
        }

        public bool Wrapping
        {
            get { return myWrapping; }
            set { myWrapping = value; Remeasure(); }
        }

        public float WrappingWidth
        {
            get { return myWrappingWidth; }
            set { myWrappingWidth = value; Remeasure(); }
        }

        public bool Bordered
        {
            get { return myBordered; }
            set { myBordered = value; InvalidateViews(); }
        }

        public Color TextColor
        {
            get { return myTextColor; }
            set { myTextColor = value; InvalidateViews(); }
        }

        public StringTrimming StringTrimming { get; set; }

        private Font PaintFont()
        {
            return myBold && !myFont.Bold ? new Font(myFont, myFont.Style | FontStyle.Bold) : myFont;
        }

        private void Remeasure()
        {
            Font f = PaintFont();
            SizeF s = GoShapes.Measure(myText, f, myWrappingWidth, myWrapping);
            if (f != myFont)
                f.Dispose();
            Size = new SizeF((float)Math.Ceiling(s.Width), (float)Math.Ceiling(s.Height));
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = Bounds;
            Font f = PaintFont();
            try
            {
                using (StringFormat format = GoShapes.TextFormat(StringTrimming, myWrapping))
                using (Brush brush = new SolidBrush(myTextColor))
                {
                    g.DrawString(myText, f, brush, b, format);
                }
                if (myBordered)
                    using (Pen pen = new Pen(myTextColor))
                        g.DrawRectangle(pen, b.X, b.Y, b.Width, b.Height);
            }
            finally
            {
                if (f != myFont)
                    f.Dispose();
            }
        }
    }

    /// <summary>An image read from a file (Name) or from a ResourceManager (GoIconicNode), drawn into its bounds.</summary>
    [Serializable]
    public class GoImage : GoObject
    {
        private string myName;
        [NonSerialized]
        private Image myImage;

        public GoImage()
        {
            AutoRescales = true;
        }

        /// <summary>The image file's path.</summary>
        public string Name
        {
            get { return myName; }
            set
            {
                myName = value;
                SetImage(GoShapes.LoadFile(value));
            }
        }

        public bool AutoRescales { get; set; }

        internal void LoadResource(ResourceManager resources, string name)
        {
            myName = name;
            Image img = null;
            if (resources != null && !string.IsNullOrEmpty(name))
                img = resources.GetObject(name) as Image;
            SetImage(img);
        }

        private void SetImage(Image img)
        {
            myImage = img;
            // An image that has no size yet takes the picture's own size.
            if (img != null && (Width <= 0f || Height <= 0f))
                Size = new SizeF(img.Width, img.Height);
            InvalidateViews();
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (myImage == null)
                return;
            RectangleF b = Bounds;
            if (b.Width > 0f && b.Height > 0f)
                g.DrawImage(myImage, b);
        }
    }

    /// <summary>A small box with a minus (expanded) or plus (collapsed); clicking it toggles the collapsible group holding it.</summary>
    [Serializable]
    public class GoCollapsibleHandle : GoRectangle
    {
        public GoCollapsibleHandle()
        {
            Selectable = false;
            Size = new SizeF(10f, 10f);
        }

        internal IGoCollapsible FindCollapsible()
        {
            for (GoGroup g = Parent; g != null; g = g.Parent)
                if (g is IGoCollapsible)
                    return (IGoCollapsible)g;
            return null;
        }

        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);
            IGoCollapsible c = FindCollapsible();
            RectangleF b = Bounds;
            float cx = b.X + b.Width / 2f, cy = b.Y + b.Height / 2f, d = b.Width / 4f;
            g.DrawLine(Pens.Black, cx - d, cy, cx + d, cy);
            if (c != null && !c.IsExpanded)
                g.DrawLine(Pens.Black, cx, cy - d, cx, cy + d);
        }
    }
}
