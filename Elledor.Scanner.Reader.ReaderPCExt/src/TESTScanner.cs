/*
 * WPF control that shows each scan from an IScanner: its byte count, its barcode type and the
 * first and last bytes as characters with their codes. Scanner events may arrive on any thread and
 * are moved onto the control's dispatcher before the dependency properties are set. Show wraps the
 * control in a borderless, transparent window owned by the active application window, then blocks
 * in ShowDialog. The template's close buttons and drag thumb act on that window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Elledor.Scanner.Reader.ReaderPCExt
{
	/// <summary>
	/// Every part is optional; OnApplyTemplate wires only the parts the template supplies.
	/// </summary>
	[System.Windows.TemplatePart(Name = "PART_Close", Type = typeof(System.Windows.Controls.Button))]
	[System.Windows.TemplatePart(Name = "PART_WindowClose", Type = typeof(System.Windows.Controls.Button))]
	[System.Windows.TemplatePart(Name = "PART_DragWidget", Type = typeof(System.Windows.Controls.Primitives.Thumb))]
	[System.Windows.TemplatePart(Name = "PART_Container", Type = typeof(System.Windows.Window))]
	public class TESTScanner : System.Windows.Controls.Control
	{
		/// <summary>
		/// Set only by the IScanner constructor, so an instance built with the parameterless
		/// constructor never receives scans.
		/// </summary>
		private IScanner _Scanner;

		protected System.Windows.Controls.Primitives.Thumb DragWidget { get; private set; }
		protected System.Windows.Window Container { get; private set; }
 
		protected System.Windows.Controls.Button Close { get; private set; }

		protected System.Windows.Controls.Button WindowClose { get; private set; }

		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(TESTScanner), new UIPropertyMetadata("Test Scanner"));

		public static readonly DependencyProperty BytesReadProperty = DependencyProperty.Register("BytesRead", typeof(string), typeof(TESTScanner), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty BarcodeTypeProperty = DependencyProperty.Register("BarcodeType", typeof(string), typeof(TESTScanner), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(TESTScanner), new UIPropertyMetadata(string.Empty));

		/// <summary>
		/// Keys the default style to this type, so the theme style supplies the template that holds
		/// the parts.
		/// </summary>
		static TESTScanner()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TESTScanner), new FrameworkPropertyMetadata(typeof(TESTScanner)));
		}

		public TESTScanner()
		{
		}

		public TESTScanner(IScanner scanner)
			: this()
		{
			_Scanner = scanner;
			_Scanner.BarcodeScannedEvent += new EventHandler<BarcodeReadArgs>(_Scanner_BarcodeScannedEvent);
		}

		private void _Scanner_BarcodeScannedEvent(object sender, BarcodeReadArgs e)
		{
			byte firstByte;
			byte lastByte;
			// Dependency properties must be set on the dispatcher thread, so a call from another
			// thread is re-run there synchronously and this call returns.
			if (!this.Dispatcher.Thread.Equals(System.Threading.Thread.CurrentThread))
			{
				this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action<object, BarcodeReadArgs>(_Scanner_BarcodeScannedEvent), sender, new object[] { e });
				return;
			}
			try
			{
				// Read Length
				BytesRead = e.Data.Length.ToString();

				// BarcodeType
				BarcodeType = e.BarcodeType;

				// Read Message
				if (e.Data.Length > 0)
				{
					firstByte = e.Data[0];//First byte
					lastByte = e.Data[e.Data.Length-1];//Last Byte

					// For data starting with byte 65 the text reads "First Character Ascii 65  A":
					// the numeric code comes first, then the character.
					Message =
						string.Format("First Character Ascii {1}  {0}     Last Character Ascii {3}  {2}",
							  (char)firstByte, firstByte,
							  (char)lastByte, lastByte);
				}
				else
				{
					// Clearing here stops the previous scan's message from showing beside an empty
					// scan's count.
					Message = string.Empty;
				}
			}
			catch (System.Exception MyError)
			{
				// Any failure, such as null Data, is shown in a message box and not rethrown.
				System.Windows.MessageBox.Show(MyError.Message, "Test Scan Error");
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.Close = this.GetTemplateChild("PART_Close") as System.Windows.Controls.Button;
			if (this.Close != null)
			{
				this.Close.Click += new System.Windows.RoutedEventHandler(this.Close_Click);
			}

			this.WindowClose = this.GetTemplateChild("PART_WindowClose") as System.Windows.Controls.Button;
			if (this.WindowClose != null)
			{
				// Both close parts share one handler, so either one closes the hosting window.
				this.WindowClose.Click += new System.Windows.RoutedEventHandler(this.Close_Click);
			}

			this.DragWidget = this.GetTemplateChild("PART_DragWidget") as System.Windows.Controls.Primitives.Thumb;
			if (this.DragWidget != null)
			{
				this.DragWidget.DragDelta += new System.Windows.Controls.Primitives.DragDeltaEventHandler(this.DragWidget_DragDelta);
			}
		}

		/// <summary>
		/// Does nothing until Show has created the container.
		/// </summary>
		private void Close_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.Container != null)
			{
				this.Container.Close();
			}
		}

		/// <summary>
		/// Moves the hosting window by the thumb's drag offsets, since the window has no title bar
		/// of its own.
		/// </summary>
		private void DragWidget_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
		{
			if (this.Container != null)
			{
				this.Container.Left = this.Container.Left + e.HorizontalChange;
				this.Container.Top = this.Container.Top + e.VerticalChange;
			}
		}

		public string Caption
		{
			get { return (string)GetValue(TESTScanner.CaptionProperty); }
			set { SetValue(TESTScanner.CaptionProperty, value); }
		}

		public string BytesRead
		{
			get { return (string)GetValue(TESTScanner.BytesReadProperty); }
			protected set { SetValue(TESTScanner.BytesReadProperty, value); }
		}

		public string BarcodeType
		{
			get { return (string)GetValue(TESTScanner.BarcodeTypeProperty); }
			protected set { SetValue(TESTScanner.BarcodeTypeProperty, value); }
		}

		public string Message
		{
			get { return (string)GetValue(TESTScanner.MessageProperty); }
			protected set { SetValue(TESTScanner.MessageProperty, value); }
		}

		/// <summary>
		/// Blocks until the window closes and returns false in every case.
		/// </summary>
		public bool Show()
		{
			InitializeTESTScanner();
			if (Container != null)
			{
				Container.ShowDialog();
			}

			return false;
		}

		/// <summary>
		/// When the new window has an owner, it is centred by hand on the owner's bounds. Otherwise
		/// it is left on CenterOwner. Example: owner Left 100 and Width 800 with window Width 200
		/// gives Left = 100 + 400 - 100 = 400.
		/// </summary>
		protected void InitializeTESTScanner(Window owner = null)
		{
			Container = this.CreateContainer();
			Rect rect = default(Rect);
			if ((this.Container != null) && (this.Container.Owner != null))
			{
				rect = new Rect(this.Container.Owner.Left, this.Container.Owner.Top, this.Container.Owner.Width, this.Container.Owner.Height);
			}
			else
			{
				Container.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				return;
			}

			this.Container.Top = rect.Y + rect.Height / 2.0 - this.Container.Height / 2.0;
			this.Container.Left = rect.X + rect.Width / 2.0 - this.Container.Width / 2.0;
			this.Container.ShowInTaskbar = false;
		}

		/// <summary>
		/// A transparent, borderless window sized to this control, so the template draws the whole
		/// visible frame.
		/// </summary>
		private System.Windows.Window CreateContainer()
		{
			Window Rslt = new System.Windows.Window()
			{
				AllowsTransparency = true,
				Background = System.Windows.Media.Brushes.Transparent,
				Content = this
			};

			FrameworkElement owner = ResolveOwner();
			if (owner != null)
			{
				Rslt.Owner = System.Windows.Window.GetWindow(owner);
			}
			Rslt.ShowInTaskbar = false;
			Rslt.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
			Rslt.ResizeMode = System.Windows.ResizeMode.NoResize;
			Rslt.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
			Rslt.WindowStyle = System.Windows.WindowStyle.None;

			return Rslt;
		}

		/// <summary>
		/// Returns the first active window, otherwise the application's first window, or null when
		/// there is no application or no window.
		/// </summary>
		private static FrameworkElement ResolveOwner()
		{
			FrameworkElement rslt = null;
			if (Application.Current != null)
			{
				foreach (Window window in Application.Current.Windows)
				{
					if (window.IsActive)
					{
						rslt = window;
						break;
					}
				}
			}
			if (rslt == null && Application.Current != null && Application.Current.Windows.Count > 0)
			{
				rslt = Application.Current.Windows[0];
			}
			return rslt;
		}
	}
}
