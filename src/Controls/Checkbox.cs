using System;
using System.Text;
using System.Drawing;

namespace CALRILOR.Widgets.Controls
{
	/// <summary>
	/// Implements checkbox
	/// </summary>
	public class Checkbox : BaseWidgetControl, ITextControl
	{
		#region Private/Protected Member Variables
		/// <summary>
		/// Flag to indicate that the checkbox is
		/// checked.
		/// </summary>
		protected bool isChecked = false;

		/// <summary>
		/// Caption for checkbox
		/// </summary>
		protected string caption = "";

		/// <summary>
		/// Caption font color
		/// </summary>
		protected Color fontColor = Color.Blue;

		/// <summary>
		/// Font for caption
		/// </summary>
		protected Font font = new Font("Tahoma", 14, FontStyle.Bold);
		#endregion
		

		#region Checkbox Specific Properties
		public event EventHandler Changed;

		/// <summary>
		/// Gets/Sets the checked state of the box
		/// </summary>
		public bool Checked
		{
			get{ return isChecked; }
			set{ isChecked = value; }
		}

		/// <summary>
		/// Gets/Sets the caption of the checkbox
		/// </summary>
		public string Caption
		{
			get{ return caption; }
			set{ caption = value; }
		}

		/// <summary>
		/// Performs a click event.
		/// </summary>
		public void OnClick()
		{
			isChecked = !isChecked;
			if(Changed != null)
				Changed(this, null);
		}

		#endregion


		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public Checkbox()
		{
		}
		#endregion
		
		#region BaseWidgetControl Overrides
		/// <summary>
		/// Renders checkbox to graphics object
		/// </summary>
		/// <param name="g">Graphics object</param>
		public override void Render(Graphics g)
		{
			if(!isVisible || Width < 1 || Height < 1) return;
			
			// Drawn into a bitmap of the control size so render can use local coordinates; the
			// size is truncated to int and must be at least 1 by 1 or the Bitmap constructor
			// throws, so a smaller control returns above and draws nothing.
			Bitmap bmp = new Bitmap((int)Width, (int)Height);
			Graphics bmpG = Graphics.FromImage(bmp);
			render(bmpG);
			bmpG.Dispose();
			using (Brush fill = new SolidBrush(backgroundColor)) g.FillRectangle(fill, screenArea);
			g.DrawImage(bmp, screenArea);
			bmp.Dispose();
		}

		private void render(Graphics g)
		{
			// Box side is font line height minus 6. Example: a line height of about 23 px gives a
			// 17 px box.
			float dimension = font.GetHeight( g ) - 6;

			// Pass j=1 draws the black shadow one pixel right and down; pass j=0 then draws the
			// font color on top of it.
			for(int j=1;j>=0;j--)
			{
				//draw shadow first
				Brush brush = Brushes.Black;
				if(j == 0) brush = new SolidBrush(fontColor);
				RectangleF layoutBorder = new RectangleF(PointF.Empty, screenArea.Size);
				// Caption starts 2 px past the box, plus the shadow offset.
				layoutBorder.X += dimension + 2 + j;
				layoutBorder.Y += j;

				Pen pen = new Pen(brush, 2);
				g.DrawRectangle(pen, j, 3+j, dimension, dimension);
				if(isChecked)
				{
					g.DrawLine(pen, j, 3+j, dimension+j, dimension+3+j);
					g.DrawLine(pen, dimension+j, 3+j, j, dimension+3+j);
				}
				g.DrawString(caption, font, brush, layoutBorder);
				pen.Dispose();
				if(j == 0) brush.Dispose();
			}
		}

		/// <summary>
		/// XML serialization
		/// </summary>
		/// <returns>XML Representation of widget</returns>
		public override string getXML()
		{
			string xml = base.getXML();
			StringBuilder sb = new StringBuilder();
			sb.Append( "<!-- Checkbox Props -->\n" );
			sb.Append( SerializationHelper.GetPropertyXML( "Caption", Caption ) );
			sb.Append( SerializationHelper.GetPropertyXML( "Checked", Checked ) );
			sb.Append( SerializationHelper.GetPropertyXML( "Font", Font ) );
			sb.Append( SerializationHelper.GetPropertyXML( "FontColor", FontColor ) );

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

		/// <summary>
		/// Caption font
		/// </summary>
		public Font Font
		{
			get{ return font; }
			set{ font = value; }
		}
		#endregion
	}
}
