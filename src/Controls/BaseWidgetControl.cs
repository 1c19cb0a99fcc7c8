using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CALRILOR.Widgets.Controls
{
	/// <summary>
	/// Base implementaion of IWidgetControl
	/// </summary>
	public abstract class BaseWidgetControl :
		IWidgetControl, IDisposable
	{
		#region Protected Member Variables

		/// <summary>
		/// Unique Identifier
		/// </summary>
		protected Guid uID = Guid.NewGuid();

		/// <summary>
		/// The area on the screen that the control
		/// will reside within.  This is an absolute
		/// screen area with respect to the upper-left
		/// of the buffer corner.
		/// </summary>
		protected RectangleF screenArea = RectangleF.Empty;

		/// <summary>
		/// Is the control visible
		/// </summary>
		protected bool isVisible = true;

		/// <summary>
		/// Background color of control
		/// </summary>
		protected Color backgroundColor = Color.Transparent;

		/// <summary>
		/// The current state of the control
		/// </summary>
		protected ControlState controlState = ControlState.Normal;

		/// <summary>
		/// Control name
		/// </summary>
		protected string name = null;

		/// <summary>
		/// Z-Order of the control in the window
		/// </summary>
		protected int zorder = 0;

		#endregion

		#region Constructor

		/// <summary>
		/// Default name is the GUID text, so every widget has a distinct non-null name until one is
		/// assigned.
		/// </summary>
		public BaseWidgetControl()
		{
			name = uID.ToString();
		}

		#endregion
		
		#region IWidgetControl Members

		/// <summary>
		/// Returns unique ID object.  The ID uniquely identifies the control from
		/// all other controls that may or maye not share the same type.
		/// </summary>
		public Guid UniqueID
		{
			get{ return uID; }
		}

		/// <summary>
		/// Name of control
		/// </summary>
		public string Name
		{
			get{ return name; }
			set{ name = value; }
		}

		/// <summary>
		/// The area on the screen that the control
		/// will reside within.  This is an absolute
		/// screen area with respect to the upper-left
		/// of the buffer corner.
		/// </summary>
		public RectangleF ScreenArea
		{
			get{ return screenArea; }
			set{ screenArea = value; }
		}

		/// <summary>
		/// Gets/Sets the left position of the control
		/// </summary>
		public float Left
		{
			get{ return screenArea.Left; }
			// Moves the left edge without changing width, so Right shifts by the same amount.
			set{ screenArea.X = value; }
		}

		/// <summary>
		/// Gets/Sets the right position of the control
		/// </summary>
		public float Right
		{
			get{ return screenArea.Right; }
			set
			{
				// Width is kept at zero or more; a right edge at or left of X collapses the
				// control. Example: X 10, Right 5 gives Width 0.
				if(value > screenArea.X)
					screenArea.Width = value - screenArea.X;
				else
					screenArea.Width = 0f;
			}
		}

		/// <summary>
		/// Gets/Sets the top position of the control
		/// </summary>
		public float Top
		{
			get{ return screenArea.Top; }
			set{ screenArea.Y = value; }
		}

		/// <summary>
		/// Gets/Sets the bottom position of the control
		/// </summary>
		public float Bottom
		{
			get{ return screenArea.Bottom; }
			set
			{
				// Same rule as Right: Bottom at or above Y gives Height 0, never a negative
				// height.
				if(value > screenArea.Y)
					screenArea.Height = value - screenArea.Y;
				else
					screenArea.Height = 0f;
			}
		}

		/// <summary>
		/// Gets/Sets the width of the control
		/// </summary>
		public float Width
		{
			get{ return screenArea.Width; }
			// Negative widths are ignored silently and the old width stays.
			set{ if(value >= 0f) screenArea.Width = value; }
		}

		/// <summary>
		/// Gets/Sets the height of the control
		/// </summary>
		public float Height
		{
			get{ return screenArea.Height; }
			set{ if(value >= 0f) screenArea.Height = value; }
		}

		/// <summary>
		/// Is the control visible?
		/// </summary>
		public bool Visible
		{
			get{ return isVisible; }
			set{ isVisible = value; }
		}

		/// <summary>
		/// Background color of widget
		/// </summary>
		public Color BackgroundColor
		{
			get{ return backgroundColor; }
			set{ backgroundColor = value; }
		}

		/// <summary>
		/// Renders the control to the graphics object, or for more
		/// flexability, some other bitmap, shape, etc.
		/// </summary>
		/// <param name="g"></param>
		public virtual void Render(Graphics g)
		{
		}

		/// <summary>
		/// Z-Order of the control
		/// </summary>
		public int ZOrder
		{
			get{ return zorder; }
			set{ zorder = value; }
		}

		/// <summary>
		/// XML represetnation of widget
		/// </summary>
		/// <returns>XML</returns>
		public virtual string getXML()
		{
			StringBuilder sb = new StringBuilder();
			// The name is XML-escaped in the attribute text. Subclasses rely on the "Additional
			// Props" marker below to splice in their own properties.
			sb.Append( "<widget name=\"" + System.Security.SecurityElement.Escape(name) + "\" type=\"" + this.GetType().FullName + "\">\n" );
			sb.Append( "<!-- Base Widget Control Props -->\n" );
			sb.Append( SerializationHelper.GetPropertyXML( "BackgroundColor", BackgroundColor ) );
			sb.Append( SerializationHelper.GetPropertyXML( "ScreenArea", ScreenArea ) );
			sb.Append( SerializationHelper.GetPropertyXML( "ZOrder", ZOrder ) );
			sb.Append( SerializationHelper.GetPropertyXML( "Visible", Visible ) );
			// Placeholder that derived getXML overrides replace with their props plus a fresh
			// marker, so every level of the hierarchy can extend the output.
			sb.Append( "<!-- Additional Props -->\n" );
			sb.Append( "</widget>\n" );
			return sb.ToString();
		}

		/// <summary>
		/// Handle keyboard input to the control
		/// </summary>
		/// <param name="e">Key Event param</param>
		public virtual bool OnKeyDown(KeyEventArgs e)
		{
			//do nothing
			return false;
		}

		/// <summary>
		/// Dispose implementation.
		/// </summary>
		public virtual void Dispose()
		{
		}

		#endregion
	}
}
