/*
 * Holds the state every widget shares: a screen rectangle, a name, a per-instance Guid, a
 * background colour, visibility and z-order. Derived widgets must implement Render and may
 * override OnKeyDown, getXML and Dispose. The edge and size properties all read and write the one
 * screenArea rectangle, so they always agree with ScreenArea. getXML writes the shared settings
 * and ends with a marker comment that subclasses replace with their own block.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;


namespace CALRILOR.Widgets
{
	public enum ControlState { Normal, Focus, Disabled}
	
	public abstract class BaseWidgetControl : Controls.IWidgetControl
	{
		#region Members
		
		protected bool visible = true;
		protected int zOrder = 0;
		/// <summary>
		/// Each instance draws a fresh Guid when it is constructed; UniqueID only reads it, and
		/// getXML writes it out.
		/// </summary>
		protected Guid guid = Guid.NewGuid();
		protected string name = "";
		/// <summary>
		/// Default area is 100x25 at the origin.
		/// </summary>
		protected RectangleF screenArea = new RectangleF(0,0,100,25);
		protected Color backgroundColor = Color.White;
		#endregion
		#region ctor
		public BaseWidgetControl()
		{
		}
		#endregion
		#region Properties
		public Guid UniqueID
		{
			get { return this.guid; }
		}
		public string Name 
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		public RectangleF ScreenArea
		{
			get { return this.screenArea;}
			set { this.screenArea = value;}
		}
		public float Left 
		{
			get 
			{
				return this.screenArea.Left;
			}
			set
			{
				this.screenArea.X = value;
			}
		}
		public float Right 
		{
			get 
			{
				return this.screenArea.Right;
			}
			set
			{
				// Moves the box so its right edge lands on value while Width stays the same: with
				// Width 100, setting Right to 300 puts X at 200.
				this.screenArea.X = value-Width;
			}
		}
		public float Top 
		{
			get 
			{
				return this.screenArea.Top;
			}
			set
			{
				this.screenArea.Y = value;
			}
		}
		public float Bottom 
		{
			get 
			{
				return this.screenArea.Bottom;
			}
			set
			{
				// Like Right, this keeps Height and shifts Y: Height 25 and Bottom 100 give Y 75.
				this.screenArea.Y = value-this.Height;
			}
		}
		public float Width 
		{
			get 
			{
				return this.screenArea.Width;
			}
			// Changing Width keeps Left fixed, so Right moves by the same amount.
			set
			{
				this.screenArea.Width = value;
			}
		}
		public float Height 
		{
			get 
			{
				return this.screenArea.Height;
			}
			set
			{
				this.screenArea.Height = value;
			}
		}
		public Color BackgroundColor 
		{
			get
			{
				return backgroundColor;
			}
			set
			{
				backgroundColor = value;
			}
		
			
		}
		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{ 
				visible = value;
			}
		}
		public int ZOrder 
		{
			get
			{
				return zOrder;
			}
			set
			{
				zOrder = value;
			}
		}
		#endregion
		#region Public Member implementations
		public virtual bool OnKeyDown(KeyEventArgs e)
		{
			// The base handles no keys; false tells the caller the key was not used.
			return false;
		}
		public abstract void Render(Graphics g);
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
		public virtual string getXML()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("<!-- base Props -->\n");
			// GetPropertyXML throws on a null value, so a null Name makes this method throw.
			sb.Append(SerializationHelper.GetPropertyXML("Name",this.Name));
			sb.Append(SerializationHelper.GetPropertyXML("UniqueID",this.UniqueID));
			sb.Append(SerializationHelper.GetPropertyXML("ControlType",this.GetType().Name));
			sb.Append(SerializationHelper.GetPropertyXML("CALRILORAssembly",System.Reflection.Assembly.GetAssembly(this.GetType()).GetName().Name));
			sb.Append(SerializationHelper.GetPropertyXML("Position",this.ScreenArea));
			sb.Append(SerializationHelper.GetPropertyXML("ZOrder",this.ZOrder));
			sb.Append(SerializationHelper.GetPropertyXML("BackgroundColor",this.BackgroundColor));
			sb.Append(SerializationHelper.GetPropertyXML("Visible",this.Visible));
			// This trailing marker must stay last and unchanged: each override calls base.getXML
			// and replaces the marker with its own block, which ends with the same marker so a
			// further subclass can do the same.
			sb.Append("<!-- Additional Props -->\n");
	
			return sb.ToString();
		}

		#endregion
		#region IDisposable Members

		public virtual void Dispose()
		{
		}

		#endregion
	}
}
