/*
 * Draws a vertical scroll bar as a filled background, a thumb whose position and length are
 * proportional to the scroll index and the number of visible items, and a border on top. It holds
 * no list of its own: the owner sets ItemCount, ItemsDisplayed and ScrollIndex before each Render,
 * as Listbox does. getXML adds the border width and colours after the base settings.
 */
using System;
using System.Text;
using System.Drawing;

namespace CALRILOR.Widgets.Controls
{	
	public class VScrollBar : BaseWidgetControl
	{		
		#region Members
		/// <summary>
		/// Defaults of 10 items with 5 shown give a thumb covering half the bar.
		/// </summary>
		protected int itemCount = 10;
		protected int scrollIndex = 0;
		protected int itemsDisplayed = 5;
		protected Color borderColor = Color.Black;
		protected Color fontColor = System.Drawing.Color.Blue;
		protected int borderWidth = 2;
		#endregion
		#region ctor
		public VScrollBar()
		{
			
		}
		#endregion
		#region Properties
		public int ItemCount
		{
			get
			{
				return itemCount;
			}
			set
			{
				this.itemCount = value;
			}
		}
		public int ScrollIndex
		{
			get
			{
				return scrollIndex;
			}
			set
			{
				this.scrollIndex = value;
			}
		}
		public int ItemsDisplayed
		{
			get
			{
				return itemsDisplayed;
			}
			set
			{
				this.itemsDisplayed = value;
			}
		}
		
		
		#endregion
		#region Public Member Implemmentations

		public override void Render(Graphics g)
		{
			if(!isVisible) return;

			using (Brush fill = new SolidBrush(this.backgroundColor)) g.FillRectangle(fill,this.screenArea);

			
			// Each item gets an equal share of the height: Height 100 and 20 items give 5 per
			// item, so ScrollIndex 3 puts the thumb top at Top+15 and 4 displayed items make it 20
			// tall.
			float itemHeight = Height/this.itemCount;
			float blobTop = this.Top + this.scrollIndex * itemHeight;
			using (Brush blob = new SolidBrush( this.fontColor )) g.FillRectangle(blob, this.Left, blobTop, this.Width, itemHeight * this.itemsDisplayed);

			// Drawn last so the border sits over the thumb's edges.
			using (Pen pen = new Pen( borderColor, borderWidth )) g.DrawRectangle(pen, this.Left, this.Top, this.Width, this.Height);
		}
		#endregion

		#region IBorderedControl Members
		public Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				this.borderColor = value;
			}
		}
		public Color FontColor
		{
			get
			{
				return this.fontColor;
			}
			set
			{
				this.fontColor = value;
			}
		}
		public int BorderWidth 
		{
			get
			{
				return this.borderWidth;
			}
			set
			{
				this.borderWidth = value;
			}
		}
		#endregion
		#region IStorable Members
		/// <summary>
		/// returns a string representation of all public settings of the instance
		/// it can be stored as it is in the *.gbpskin-file
		/// if additional settings are needed, use 
		///   retVal = base.getXML();
		///   retVal.Replace("Additional Props","your xml output");
		/// </summary>
		/// <returns></returns>
		public override string getXML()
		{
			// ItemCount, ScrollIndex and ItemsDisplayed are not written out; the owner supplies
			// them at render time.
			string retval = base.getXML();
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<!-- VScrollBar Props -->\n");
			sb.Append(SerializationHelper.GetPropertyXML("BorderWidth",this.BorderWidth));
			sb.Append(SerializationHelper.GetPropertyXML("BorderColor",this.BorderColor));
			sb.Append(SerializationHelper.GetPropertyXML("FontColor",this.FontColor));
			
			sb.Append("<!-- Additional Props -->\n");
			retval = retval.Replace("<!-- Additional Props -->",sb.ToString());

			return retval;
		}
		#endregion
	}
	
}
