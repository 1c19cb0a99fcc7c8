using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;


namespace CALRILOR.Widgets.Controls
{
	/// <summary>
	/// Draws an image inside the screen area and owns that image: replacing the image or disposing
	/// the control disposes the old one.
	/// </summary>
	public class Picture : BaseWidgetControl
	{
		#region Members
		protected Image image = null;
		protected bool keepAspectRatio = true;
		protected float zoomFactor = 1.0f;
		protected Point zoomOrigin = Point.Empty;
		#endregion
		#region ctor
		public Picture()
		{
		}
		#endregion
		#region Properties
		public Image Image
		{
			get { return this.image; }
			// The previous image is disposed before the new one is stored, unless the same image
			// is set again. Callers must not keep using an image they have handed over once it is
			// replaced.
			set { if (this.image != null && this.image != value) this.image.Dispose(); this.image = value; }
		}
		public bool KeepAspectRatio
		{
			get { return this.keepAspectRatio; }
			set { this.keepAspectRatio = value; }
		}
		#endregion
	
		#region Public Member Implemmentations

		public override void Render(Graphics g)
		{
			if(!isVisible) return;
			using (Brush fill = new SolidBrush(this.backgroundColor)) g.FillRectangle(fill, this.screenArea);
			if (this.image == null)
				return;
			
			float ox = Left;
			float oy = Top;
			float width = Width;
			float height = Height;
			float sx, sy;
			sx = image.Width;
			sy = image.Height;
			float srcAspect = sx/sy;
			// These three steps fit the image's source size (sx, sy) to the box while keeping the
			// image's aspect ratio. For example, a 200x100 image in a 100x100 box becomes 100x50
			// and is centred with oy offset by 25. DrawImage below then draws at that fitted size.
			if (keepAspectRatio)
			{
				if (sy<Height)
				{
					sy = Height;
					sx = sy*srcAspect;
				}
				if (sx>Width)
				{
					sx = Width;
					sy = sx/srcAspect;
				}
				if (sy>Height)
				{
					sy = Height;
					sx = sy*srcAspect;
				}
				sy*=zoomFactor;
				sx*=zoomFactor;
				if (sx<width)
					ox+=((width-sx)/2.0f);
				if (sy<height)
					oy+=((height-sy)/2.0f);
				width = sx;
				height = sy;
			}
			g.DrawImage(image,ox,oy,width,height);

		}
		#endregion
		
		#region IStorable Members
		public override string getXML()
		{
			string retval = base.getXML();
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<!-- Picture Props -->\n");
			
			sb.Append(SerializationHelper.GetPropertyXML("KeepAspectRatio",this.KeepAspectRatio));
			
			sb.Append("<!-- Additional Props -->\n");
			retval = retval.Replace("<!-- Additional Props -->",sb.ToString());

			return retval;
		}
		#endregion
		#region IDisposable Members

		public override void Dispose()
		{
			if (this.image != null)
				this.image.Dispose();
			base.Dispose ();
		}

		#endregion
	}
}
