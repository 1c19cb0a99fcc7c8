/*
 * Sets up a preview window with six widgets that are created as fields and configured in
 * Form1_Load. On each paint they are drawn onto a copy of the form's background image, and that
 * copy is put on screen in one call. A mouse click makes the widget under the pointer the focus
 * and shows it in the property grid. Edits in the grid are written back to that widget and trigger
 * a repaint. Key presses go to the focused widget's OnKeyDown, and Up and Down are first routed
 * through ProcessCmdKey.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace WidgetPreview
{
	/// <summary>
	/// Main preview window.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.propertyGrid1.HelpVisible = false;
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(717, 1);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(272, 477);
			this.propertyGrid1.TabIndex = 0;
			this.propertyGrid1.Text = "propertyGrid1";
			this.propertyGrid1.ToolbarVisible = false;
			this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(989, 478);
			this.Controls.Add(this.propertyGrid1);
			this.KeyPreview = true;
			this.Name = "Form1";
			this.Text = "Form1";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form1_KeyPress);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}
		/// <summary>
		/// The order of Render calls in OnPaint sets the stacking, so a widget drawn later covers
		/// any earlier one it overlaps.
		/// </summary>
		CALRILOR.Widgets.Controls.Listbox listbox = new CALRILOR.Widgets.Controls.Listbox();
		CALRILOR.Widgets.Controls.Button button = new CALRILOR.Widgets.Controls.Button();
		CALRILOR.Widgets.Controls.Checkbox checkbox = new CALRILOR.Widgets.Controls.Checkbox();
		CALRILOR.Widgets.Controls.Frame frame = new CALRILOR.Widgets.Controls.Frame();
		CALRILOR.Widgets.Controls.Label label = new CALRILOR.Widgets.Controls.Label();
		CALRILOR.Widgets.Controls.Picture picture = new CALRILOR.Widgets.Controls.Picture();
		/// <summary>
		/// The widget that receives keys and is shown in the grid. It stays null until Form1_Load
		/// sets it to the listbox.
		/// </summary>
		CALRILOR.Widgets.Controls.IWidgetControl focus;

		private void Form1_Load(object sender, System.EventArgs e)
		{
			//
			// init listbox
			//
			listbox.ScreenArea = new RectangleF(10,10,200,305);
			listbox.BackgroundColor = Color.FromArgb(128, Color.Black);
			listbox.BorderColor = Color.White;
			listbox.FontColor = Color.Silver;
			listbox.Name = "listbox";
			listbox.AddRange( new String[]{"Item 1", "Item 2", "Item 3", "Item 4", "Item 5", "Item 6", "Item 7", "Item 8", "Item 9",
			"Item 10", "Item 11", "Item 12", "Item 13", "Item 14", "Item 15", "Item 16", "Item 17", "Item 18", "Item 19", "Item 20", "Item 21"});
				
			//
			// init frame
			//
			frame.ScreenArea = new RectangleF(220,10,450,400);
			frame.BackgroundColor = Color.FromArgb(64, Color.Red);
			frame.BorderColor = Color.FromArgb(128, Color.Black);
			frame.BorderStyle = CALRILOR.Widgets.FrameStyle.Square;
			frame.BorderWidth = 3;
			frame.Name = "frame";
			
			//
			// init label
			//
			label.ScreenArea = new RectangleF(230,15,200,25);
			label.Caption = "This is a label";
			label.FontColor = Color.White;
			label.Name = "label";
			label.ShadowColor = Color.Black;
			label.UseShadowing = true;
			
			//
			// init button
			//
			button.ScreenArea = new RectangleF(230,50,100,25);
			button.BackgroundColor = Color.Black;
			button.BorderColor = Color.Gray;
			button.BorderStyle = CALRILOR.Widgets.FrameStyle.Rounded;
			button.BorderWidth = 2;
			button.Caption = "Button";
			button.CaptionAlignment = StringAlignment.Center;
			button.FontColor = Color.White;
			button.Name = "button";
			button.RoundedBorderRadius = 6;
			
			checkbox.ScreenArea = new RectangleF(230,90,250,25);
			checkbox.BackgroundColor = Color.Transparent;
			checkbox.Caption = "Checkbox";
			checkbox.Checked = true;
			checkbox.FontColor = Color.Yellow;
			checkbox.Name = "checkbox";

			picture.ScreenArea = new RectangleF(230, 110, 210, 200);
			picture.BackgroundColor = Color.FromArgb(64, Color.Black);
			picture.KeepAspectRatio = true;
			picture.Name = "picture";
			Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
			// The resource name is the assembly name followed by ".large-file.png", so the image
			// has to be embedded under exactly that name.
			picture.Image = Image.FromStream(thisExe.GetManifestResourceStream(thisExe.GetName().Name + ".large-file.png"));

			propertyGrid1.SelectedObject = listbox;
			focus = listbox;
		}

		/// <summary>
		/// Left empty so the form does not clear its background before OnPaint, which covers the
		/// client area with the composed bitmap.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Each paint starts from a fresh copy of the background, so widget drawing never
			// builds up on the stored image.
			Bitmap bmp = new Bitmap(this.BackgroundImage);
			Graphics g = Graphics.FromImage(bmp);
			listbox.Render(g);
			frame.Render(g);
			label.Render(g);
			button.Render(g);
			checkbox.Render(g);
			picture.Render(g);

			e.Graphics.DrawImage(bmp, 0, 0);
			g.Dispose();
			bmp.Dispose();
		}

		private void propertyGrid1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
            // Writes the edited value onto the selected widget again, then repaints so the change
            // shows at once.
            e.ChangedItem.PropertyDescriptor.SetValue(propertyGrid1.SelectedObject, e.ChangedItem.Value);
			Invalidate();
		}

		private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The widgets are tested in a fixed order and each match overwrites the one before, so
			// where areas overlap the last match wins. For example, (240,20) lies inside both the
			// frame (220–670, 10–410) and the label (230–430, 15–40), so the label gets the focus.
			// A point outside every area leaves the focus unchanged.
			PointF pt = new PointF(e.X, e.Y);
			if( listbox.ScreenArea.Contains( pt ) )
				focus = listbox;
			if( frame.ScreenArea.Contains( pt ) )
				focus = frame;
			if( label.ScreenArea.Contains( pt ) )
				focus = label;
			if( button.ScreenArea.Contains( pt ) )
				focus = button;
			if( checkbox.ScreenArea.Contains( pt ) )
				focus = checkbox;
			if (picture.ScreenArea.Contains(pt))
				focus = picture;
			
			propertyGrid1.SelectedObject = focus;
			Invalidate();
		}

		private void Form1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			
		}

		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Handled takes the widget's return value; the base OnKeyDown returns false.
			if( focus != null ) 
				e.Handled = focus.OnKeyDown(e);

			// Repaints after every key, whether or not the widget handled it.
			Invalidate();
		}

		/// <summary>
		/// Under Mono the property grid's inner control that holds the keyboard focus at start
		/// takes Up and Down as dialog keys for focus moves, so they never raise KeyDown. They are
		/// handed to Form1_KeyDown here first; one the focused widget leaves goes on as before.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Only Up and Down are routed here. If the focused widget leaves the key unhandled,
			// the base processing runs as normal.
			if (keyData == Keys.Up || keyData == Keys.Down)
			{
				KeyEventArgs e = new KeyEventArgs(keyData);
				Form1_KeyDown(this, e);
				if (e.Handled)
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void propertyGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}
	}
}
