using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CALRILOR.Widgets
{
	/// <summary>
	/// border style types
	/// </summary>
	public enum FrameStyle
	{
		/// <summary>
		/// Box
		/// </summary>
		Square,
		/// <summary>
		/// Rounded Box
		/// </summary>
		Rounded,
		/// <summary>
		/// No border
		/// </summary>
		Borderless, 
		/// <summary>
		/// Left and right only
		/// </summary>
		LeftRight, 
		/// <summary>
		/// Top and bottom only
		/// </summary>
		TopBottom
	}
}

namespace CALRILOR.Widgets.Controls
{
	/// <summary>
	/// Widget Frame control
	/// </summary>
	public class Frame : 
		BaseWidgetControl,
		IBorderedControl 
	{
		#region Private/Protected Member Variables
		/// <summary>
		/// Border color of widget
		/// </summary>
		protected Color borderColor = Color.Black;

		/// <summary>
		/// Border width of rect
		/// </summary>
		protected int borderWidth = 2;

		/// <summary>
		/// Determine how rect is drawn
		/// </summary>
		protected FrameStyle frameStyle = FrameStyle.Rounded;

		/// <summary>
		/// border radius
		/// </summary>
		protected float radius = 10;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public Frame()
		{
		}
		#endregion

		#region BaseWidgetControl Overrides
		/// <summary>
		/// Renders BaseWidgetControl to the graphicies object.
		/// </summary>
		/// <param name="g"></param>
		public override void Render(Graphics g)
		{
			if(!isVisible) return;
			
			// A new pen and brush are made on every render and disposed at its end.
			Pen pen = new Pen(borderColor, borderWidth);
			Brush brush = new SolidBrush(backgroundColor);

			switch(frameStyle)
			{
			case FrameStyle.Square:
				// Square fills first, then strokes the outline, so the border stays on top of the
				// background.
				DrawBorderlessRect(g, pen, brush);
				DrawSquareRect(g, pen, brush);
				break;
			case FrameStyle.Rounded:
				DrawRoundRect(g, pen, brush);
				break;
			case FrameStyle.Borderless:
				DrawBorderlessRect(g, pen, brush);
				break;
			case FrameStyle.LeftRight:
				DrawBorderlessRect(g, pen, brush);
				DrawSideBorders(g, pen, brush);
				break;
			case FrameStyle.TopBottom:
				DrawBorderlessRect(g, pen, brush);
				DrawTopBottomBorders(g, pen, brush);
				break;
			}
			pen.Dispose();
			brush.Dispose();
		}

		/// <summary>
		/// Draws a rounded rect
		/// </summary>
		/// <param name="g">Graphics object</param>
		/// <param name="p">Pen</param>
		/// <param name="brush">Brush</param>
		protected void DrawRoundRect(Graphics g, Pen p, Brush brush)
		{
			float 
				x = this.Left, 
				y = this.Top, 
				width = this.Width, 
				height = this.Height;

			GraphicsPath path = new GraphicsPath();

			// The outline runs clockwise from the top-left corner and uses radius*2 boxes for each
			// arc. The radius should be at most half the width and height or the edges cross. A
			// radius of 0 leaves out the arcs, which GDI+ rejects at that size, so the lines make
			// a plain box.
			path.AddLine(x+radius, y, x + width - (radius * 2), y);
			if (radius > 0) path.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
			path.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
			if (radius > 0) path.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
			path.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
			if (radius > 0) path.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
			path.AddLine(x, y + height - (radius * 2), x, y + radius);
			if (radius > 0) path.AddArc(x, y, radius * 2, radius * 2, 180, 90);
			path.CloseFigure();
			
			// The fill comes before the stroke so the border is not covered.
			if(brush != null) g.FillPath(brush, path);
			g.DrawPath(p, path);

			path.Dispose();
		}
		
		/// <summary>
		/// XML Serialization
		/// </summary>
		/// <returns>XML</returns>
		public override string getXML()
		{
			string xml = base.getXML();
			StringBuilder sb = new StringBuilder();
			sb.Append( "<!-- Frame Props -->\n" );
			sb.Append( SerializationHelper.GetPropertyXML( "BorderStyle", BorderStyle ) );
			sb.Append( SerializationHelper.GetPropertyXML( "BorderColor", BorderColor ) );
			sb.Append( SerializationHelper.GetPropertyXML( "BorderWidth", BorderWidth ) );
			sb.Append( SerializationHelper.GetPropertyXML( "RoundedBorderRadius", RoundedBorderRadius ) );

			sb.Append( "<!-- Additional Props -->\n" );
			return xml.Replace( "<!-- Additional Props -->", sb.ToString() );
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Draws a square rect
		/// </summary>
		/// <param name="g">Graphics object</param>
		/// <param name="p">Pen</param>
		/// <param name="brush">Brush</param>
		protected void DrawSquareRect(Graphics g, Pen p, Brush brush)
		{
			g.DrawRectangle(p, Left, Top, Width, Height);
		}

		
		/// <summary>
		/// Fill area without drawing a border
		/// </summary>
		/// <param name="g">Graphics object</param>
		/// <param name="p">Pen</param>
		/// <param name="brush">Brush</param>
		protected void DrawBorderlessRect(Graphics g, Pen p, Brush brush)
		{
			// Fills the whole screen area, and every style except Rounded calls it first as a
			// background.
			if(brush != null) g.FillRectangle(brush, screenArea);
		}

		/// <summary>
		/// Draw side borders
		/// </summary>
		/// <param name="g">Graphics object</param>
		/// <param name="p">Pen</param>
		/// <param name="brush">Brush</param>
		protected void DrawSideBorders(Graphics g, Pen p, Brush brush)
		{
			// The lines are centred on the edges, so half the pen width falls outside the screen
			// area.
			g.DrawLine(p, Left, Top, Left, Bottom);
			g.DrawLine(p, Right, Top, Right, Bottom);
		}

		/// <summary>
		/// Draw top and bottom borders
		/// </summary>
		/// <param name="g">Graphics object</param>
		/// <param name="p">Pen</param>
		/// <param name="brush">Brush</param>
		protected void DrawTopBottomBorders(Graphics g, Pen p, Brush brush)
		{
			g.DrawLine(p, Left, Top, Right, Top);
			g.DrawLine(p, Left, Bottom, Right, Bottom);
		}
		
		#endregion
		
		#region IBorderedControl Members

		/// <summary>
		/// Gets/Sets border color
		/// </summary>
		public Color BorderColor
		{
			get{ return borderColor; }
			set{ borderColor = value; }
		}

		/// <summary>
		/// Gets/Sets border width
		/// </summary>
		public int BorderWidth
		{
			get{ return borderWidth; }
			set{ borderWidth = value; }
		}

		/// <summary>
		/// Border style
		/// </summary>
		public FrameStyle BorderStyle
		{
			get{ return frameStyle; }
			set{ frameStyle = value; }
		}

		/// <summary>
		/// Radius of the rounded border.  This option can only be used with
		/// FrameStyle.Rounded
		/// </summary>
		public float RoundedBorderRadius
		{
			get{ return radius; }
			set{ radius = value; }
		}
		#endregion
	}
}
