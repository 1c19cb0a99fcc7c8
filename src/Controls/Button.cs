using System;
using System.Text;
using System.Drawing;

namespace CALRILOR.Widgets.Controls
{
	/// <summary>
	/// Button widget made of a frame and a label.
	/// </summary>
	public class Button : 
		BaseWidgetControl,
		IBorderedControl,
		ITextControl
    {
		#region Click Event
		/// <summary>
		/// OnClick event for the button
		/// </summary>
        public event EventHandler Click;
		#endregion

		#region Internal Controls
		/// <summary>
		/// Button owns its own frame and label; all border and text properties forward to them, so
		/// they are the single store of those values.
		/// </summary>
		protected Frame frame = new Frame();
		protected Label label = new Label();
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public Button()
		{
		}
		#endregion

		#region ITextControl Members

		/// <summary>
		/// Get/Set how the border is drawn.
		/// </summary>
		public FrameStyle BorderStyle
		{
			get{ return frame.BorderStyle; }
			set{ frame.BorderStyle = value; }
		}

		/// <summary>
		/// Button caption
		/// </summary>
		public string Caption
		{
			get{ return label.Caption; }
			set{ label.Caption = value; }
		}

		/// <summary>
		/// Caption alignment
		/// </summary>
		public StringAlignment CaptionAlignment
		{
			get{ return label.CaptionAlignment; }
			set{ label.CaptionAlignment = value; }
		}

		/// <summary>
		/// Line 2 Caption alignment
		/// </summary>
		public StringAlignment CaptionLineAlignment
		{
			get{ return label.CaptionLineAlignment; }
			set{ label.CaptionLineAlignment = value; }
		}

		/// <summary>
		/// Flags used to determine how the caption is drawn.  (DirectionRightToLeft, 
		/// DirectionVertical, FitBlackBox, LineLimit, MeasureTrailingSpaces, NoClip,
		/// NoFontFallback, NoWrap.)
		/// </summary>
		public StringFormatFlags CaptionFormatFlags
		{
			get{ return label.CaptionFormatFlags; }
			set{ label.CaptionFormatFlags = value; }
		}

		/// <summary>
		/// Text trimming
		/// </summary>
		public StringTrimming CaptionTrimming
		{
			get{ return label.CaptionTrimming; }
			set{ label.CaptionTrimming = value; }
		}
		#endregion

		#region Widget Base Control Overrides

		/// <summary>
		/// Renders BaseWidgetControl to the graphicies object.
		/// </summary>
		/// <param name="g"></param>
		public override void Render(Graphics g)
		{
			if(!isVisible) return;
			
			// Position and background are copied into the parts on each render instead of on set,
			// since ScreenArea and BackgroundColor live in the base class.
			frame.BackgroundColor = backgroundColor;
			frame.ScreenArea = screenArea;
			frame.Render(g);
			// The label is forced transparent so the frame fill shows behind the caption.
			label.BackgroundColor = Color.Transparent;
			label.ScreenArea = screenArea;
			label.Render(g);
		}

		/// <summary>
		/// Performs a button click event
		/// </summary>
		public void OnClick()
		{
			// Passes null event args; handlers must not read them.
			if(Click != null)
				Click(this, null);
		}

		/// <summary>
		/// XML Serialization
		/// </summary>
		/// <returns>XML Description</returns>
		public override string getXML()
		{
			// The base XML is built first, then the marker it contains is replaced with the button
			// props and a new marker, so a subclass can add more.
			string xml = base.getXML();
			StringBuilder sb = new StringBuilder();
			sb.Append( "<!-- Button Props -->\n" );
			sb.Append( SerializationHelper.GetPropertyXML( "BorderStyle", BorderStyle ) );
			sb.Append( SerializationHelper.GetPropertyXML( "BorderColor", BorderColor ) );
			sb.Append( SerializationHelper.GetPropertyXML( "BorderWidth", BorderWidth ) );
			sb.Append( SerializationHelper.GetPropertyXML( "Caption", Caption ) );
			sb.Append( SerializationHelper.GetPropertyXML( "CaptionAlignment", CaptionAlignment ) );
			sb.Append( SerializationHelper.GetPropertyXML( "CaptionLineAlignment", CaptionLineAlignment ) );
			sb.Append( SerializationHelper.GetPropertyXML( "CaptionFormatFlags", CaptionFormatFlags ) );
			sb.Append( SerializationHelper.GetPropertyXML( "CaptionTrimming", CaptionTrimming ) );
			sb.Append( SerializationHelper.GetPropertyXML( "Font", Font ) );
			sb.Append( SerializationHelper.GetPropertyXML( "FontColor", FontColor ) );
			sb.Append( SerializationHelper.GetPropertyXML( "RoundedBorderRadius", RoundedBorderRadius ) );
			sb.Append( "<!-- Additional Props -->\n" );
			return xml.Replace( "<!-- Additional Props -->", sb.ToString() );
		}

		#endregion

		#region IBorderedControl Members

		/// <summary>
		/// Gets/Sets border color
		/// </summary>
		public Color BorderColor
		{
			get{ return frame.BorderColor; }
			set{ frame.BorderColor = value; }
		}

		/// <summary>
		/// Gets/Sets border width
		/// </summary>
		public int BorderWidth
		{
			get{ return frame.BorderWidth; }
			set{ frame.BorderWidth = value; }
		}

		/// <summary>
		/// Radius of the rounded border.  This option can only be used with
		/// FrameStyle.Rounded
		/// </summary>
		public float RoundedBorderRadius
		{
			get{ return frame.RoundedBorderRadius; }
			set{ frame.RoundedBorderRadius = value; }
		}

		#endregion

		#region ITextControl Members

		/// <summary>
		/// Gets/Sets the color of the font
		/// </summary>
		public Color FontColor
		{
			get{ return label.FontColor; }
			set{ label.FontColor = value; }
		}

		/// <summary>
		/// Gets/Sets font of text
		/// </summary>
		public Font Font			
		{
			get{ return label.Font; }
			set{ label.Font = value; }
		}
		#endregion
	}
}
