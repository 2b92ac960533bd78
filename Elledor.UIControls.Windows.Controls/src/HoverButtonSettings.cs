using System.Drawing;

namespace Elledor.UIControls.Windows.Controls
{
	/// <summary>
	/// Settings that represent the appearance of a HoverButton
	/// </summary>
	public class HoverButtonSettings
	{
		#region Fields

		/// <summary>
		/// Either image may be null; the Standard defaults in StyledButtonBar pass null for both.
		/// </summary>
		Image _mouseIn;
		Image _mouseOut;
		/// <summary>
		/// Empty only through the default constructor. The three-argument constructor and the
		/// setter store whatever they are given, null included.
		/// </summary>
		string _text = string.Empty;

		#endregion

		/// <summary>
		/// Default constructor
		/// </summary>
		public HoverButtonSettings()
		{
		}


		///<summary>
		/// Constructor
		///</summary>
		///<param name="text"></param>
		///<param name="mouseIn"></param>
		///<param name="mouseOut"></param>
		public HoverButtonSettings(string text, Image mouseIn, Image mouseOut)
		{
			_text = text;
			_mouseIn = mouseIn;
			_mouseOut = mouseOut;
		}

		#region Properties

		/// <summary>
		/// The text (if used) to display the button
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// The image to display when the mouse is over the button
		/// </summary>
		public Image MouseInImage
		{
			get { return _mouseIn; }
			set { _mouseIn = value; }
		}

		/// <summary>
		/// The image to display when the mouse is not over the button
		/// </summary>
		public Image MouseOutImage
		{
			get { return _mouseOut; }
			set { _mouseOut = value; }
		}

		#endregion

	}
}
