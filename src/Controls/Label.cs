using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;

namespace CALRILOR.Widgets.Controls
{
	/// <summary>
	/// Implements a Text Lable widget control.
	/// </summary>
	public class Label : 
		BaseWidgetControl,
		ITextControl
	{
		#region protected Member Variables

		// label specific properties
		/// <summary>
		/// Flag to indicate whether a drop shadow will be used.
		/// </summary>
		protected bool useShadowing = true;
		/// <summary>
		/// Shadow color
		/// </summary>
		protected Color shadowColor = Color.Black;

		// text properties
		/// <summary>
		/// Caption
		/// </summary>
		protected string caption = "";
		/// <summary>
		/// Caption layout object
		/// </summary>
		protected System.Drawing.StringFormat stringFormat = null;
		/// <summary>
		/// Font color
		/// </summary>
		protected Color fontColor = Color.Blue;

		/// <summary>
		/// Shared default font; the Font property swaps the object rather than copying it.
		/// </summary>
		protected Font font = new System.Drawing.Font("Tahoma", 14f, System.Drawing.FontStyle.Bold);
		#endregion
		

		#region Consructor/Destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public Label()
		{
			stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.LineAlignment = StringAlignment.Center;
			// By default text is left-aligned, vertically centred, and trimmed at a word with an
			// ellipsis.
			stringFormat.Trimming = StringTrimming.EllipsisWord;
		}
		
		#endregion

		#region IWidgetControl Members
		/// <summary>
		/// Get/Set drop shadow flag
		/// </summary>
		public bool UseShadowing
		{
			get{ return useShadowing; }
			set{ useShadowing = value; }
		}

		/// <summary>
		/// Get/Set shadow color
		/// </summary>
		public Color ShadowColor
		{
			get{ return shadowColor; }
			set{ shadowColor = value; }
		}

		/// <summary>
		/// Caption for the label
		/// </summary>
		public string Caption
		{
			get{ return caption; }
			set{ caption = value; }
		}

		/// <summary>
		/// Get/Set StringFormat object
		/// </summary>
		public StringFormat StringFormat
		{
			get{ return this.stringFormat; }
			set{ stringFormat = value; }
		}

		#endregion

		#region ITextControl Members
		/// <summary>
		/// Caption alignment
		/// </summary>
		public StringAlignment CaptionAlignment
		{
			// These properties forward to the shared StringFormat; swapping it through the
			// StringFormat setter changes all of them at once, and a null one makes them throw.
			get{ return this.stringFormat.Alignment; }
			set{ this.stringFormat.Alignment = value; }
		}

		/// <summary>
		/// Line 2 Caption alignment
		/// </summary>
		public StringAlignment CaptionLineAlignment
		{
			get{ return this.stringFormat.LineAlignment; }
			set{ this.stringFormat.LineAlignment = value; }
		}

		/// <summary>
		/// Flags used to determine how the caption is drawn.  (DirectionRightToLeft, 
		/// DirectionVertical, FitBlackBox, LineLimit, MeasureTrailingSpaces, NoClip,
		/// NoFontFallback, NoWrap.)
		/// </summary>
		public StringFormatFlags CaptionFormatFlags
		{
			get{ return this.stringFormat.FormatFlags; }
			set{ this.stringFormat.FormatFlags = value; }
		}

		/// <summary>
		/// Text trimming
		/// </summary>
		public StringTrimming CaptionTrimming
		{
			get{ return this.stringFormat.Trimming; }
			set{ this.stringFormat.Trimming = value; }
		}
		#endregion

		#region BaseWidgetControl Overrides
		/// <summary>
		/// Renders TextLabel to the graphicies object.
		/// </summary>
		/// <param name="g"></param>
		public override void Render(Graphics g)
		{
			if(!isVisible) return;
			using (Brush fill = new SolidBrush(backgroundColor)) g.FillRectangle(fill, screenArea);
			Brush brush = null;

			RectangleF rect = screenArea;
			if(useShadowing)
			{
				// The shadow is drawn one pixel right and down; shrinking the width and height
				// keeps its right and bottom edges inside the area.
				rect.X += 1;
				rect.Y += 1;
				rect.Width -= 1;
				rect.Height -= 1;
				brush = new SolidBrush(shadowColor);
				g.DrawString (caption, font, brush, rect, stringFormat);
				brush.Dispose();
				// Only X and Y are restored, so the main text uses an area one pixel narrower and
				// shorter. This keeps line breaks and trimming the same as the shadow's.
				rect.X -= 1;
				rect.Y -= 1;
			}
			// A new brush is made on every render.
			brush = new SolidBrush(fontColor);
			g.DrawString(caption, font, brush, rect, stringFormat);
			brush.Dispose();
		}

		/// <summary>
		/// XML serialization
		/// </summary>
		/// <returns></returns>
		public override string getXML()
		{
			string xml = base.getXML();
			StringBuilder sb = new StringBuilder();
			sb.Append( "<!-- Label Props -->\n" );
			sb.Append( SerializationHelper.GetPropertyXML( "Caption", Caption ) );
			sb.Append( SerializationHelper.GetPropertyXML( "CaptionAlignment", CaptionAlignment ) );
			sb.Append( SerializationHelper.GetPropertyXML( "CaptionLineAlignment", CaptionLineAlignment ) );
			sb.Append( SerializationHelper.GetPropertyXML( "CaptionFormatFlags", CaptionFormatFlags ) );
			sb.Append( SerializationHelper.GetPropertyXML( "CaptionTrimming", CaptionTrimming ) );
			sb.Append( SerializationHelper.GetPropertyXML( "Font", Font ) );
			sb.Append( SerializationHelper.GetPropertyXML( "FontColor", FontColor ) );
			sb.Append( SerializationHelper.GetPropertyXML( "UseShadowing", UseShadowing ) );
			sb.Append( SerializationHelper.GetPropertyXML( "ShadowColor", ShadowColor ) );
			
			sb.Append( "<!-- Additional Props -->\n" );
			return xml.Replace( "<!-- Additional Props -->", sb.ToString() );
		}
		#endregion

		#region ITextControl Members

		/// <summary>
		/// Caption font color
		/// </summary>
		public Color FontColor
		{
			get{ return fontColor; }
			set{ fontColor = value; }
		}

		public Font Font
		{
			get{ return font; }
			set{ font = value; }
		}
		#endregion
	}
}
