using System;
using System.Drawing;
using System.Windows.Forms;


namespace CALRILOR.Widgets
{
	/// <summary>
	/// The explicit 0 fixes the numeric values Left=0, Up=1, Right=2, Down=3.
	/// </summary>
	public enum FocusMoveDirection
	{
		Left = 0, Up, Right, Down
	}
}

namespace CALRILOR.Widgets.Controls
{
	#region Interfaces
	/// <summary>
	/// IWidgetControl is the basic interface 
	/// for any object that can be drawn on a render device
	/// and that its location can be monitored and controlled
	/// </summary>
	public interface IWidgetControl
	{
		// command control - will return true if control is processed
		bool OnKeyDown(KeyEventArgs e);
		// control management
		Guid UniqueID
		{
			get;
		}
		string Name
		{
			get;
			set;
		}
		RectangleF ScreenArea
		{
			get;
			set;
		}
		float Left 
		{
			get;
			set;
		}
		float Right 
		{
			get;
			set;
		}
		float Top 
		{
			get;
			set;
		}
		float Bottom 
		{
			get;
			set;
		}
		float Width 
		{
			get;
			set;
		}
		float Height 
		{
			get;
			set;
		}

		bool Visible
		{
			get;
			set;
		}
		
		Color BackgroundColor 
		{
			get;
			set;
		}
		
		/// <summary>
		/// indicates the z order of the instance
		/// 0 is drawn first, higher values are drawn last,
		/// hence are painted on top into the buffer
		/// </summary>
		int ZOrder
		{
			get;
			set;
		}
		/// <summary>
		/// Renders the instance onto the device context
		/// </summary>
		/// <param name="g">the basic device context</param>
		void Render(Graphics g);
		
		/// <summary>
		/// Returns XML prop elements for a skin file. Implementations keep the "Additional Props"
		/// comment as the last line so that subclasses can splice in their own properties.
		/// </summary>
		string getXML();

	}
	public interface IBorderedControl
	{
		Color BorderColor {get;set;}
		int BorderWidth  {get;set;}
		FrameStyle BorderStyle {get;set;}
		float RoundedBorderRadius {get;set;}
	}
	public interface ITextControl
	{
		Color FontColor 
		{
			set;
			get;
		}
		Font Font
		{
			set;
			get;
		}
	}
	public interface IUserInputControl
	{
		IWidgetControl TextTarget
		{
			get;
			set;
		}
	};

	#endregion
}
