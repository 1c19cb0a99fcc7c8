/*
 * Tests that use the widget library with no window. Most tests render one widget through
 * IWidgetControl.Render onto a white 120x120 bitmap and check single pixels exactly or areas
 * approximately. Other tests check how ScreenArea responds to Left, Top, Right, Bottom and Width.
 * They also check the XML from getXML and SerializationHelper, the clamping of listbox items and
 * cursor, and the events raised by OnClick.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using CALRILOR.Widgets;
using CALRILOR.Widgets.Controls;
using Xunit;
using Button = CALRILOR.Widgets.Controls.Button;
using Label = CALRILOR.Widgets.Controls.Label;

namespace WidgetTests
{
	/// <summary>
	/// The library as a caller uses it: widgets drawn onto a Bitmap's Graphics, their geometry,
	/// skin XML, listbox items and clicks.
	/// </summary>
	public class WidgetTests
	{
		/// <summary>
		/// The white clear makes any pixel a widget leaves untouched read as White; the caller
		/// disposes the bitmap.
		/// </summary>
		static Bitmap Draw(IWidgetControl widget)
		{
			Bitmap bmp = new Bitmap(120, 120);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				widget.Render(g);
			}
			return bmp;
		}

		/// <summary>True when some pixel in the area is close to the colour (text is antialiased).</summary>
		static bool Has(Bitmap bmp, Rectangle area, Color color)
		{
			// Scans the half-open area and compares the sum of absolute RGB differences against
			// 60, ignoring alpha. For example, (240,10,10) against Red gives 15+10+10=35, which
			// counts as a match.
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
				{
					Color c = bmp.GetPixel(x, y);
					if (Math.Abs(c.R - color.R) + Math.Abs(c.G - color.G) + Math.Abs(c.B - color.B) < 60)
						return true;
				}
			return false;
		}

		/// <summary>
		/// The frame covers 10..110, and each row names the expected colours at the left edge
		/// (10,60), the top edge (60,10) and the corner (10,10). A rounded border with radius 10
		/// leaves the corner white. With radius 0 the corner is drawn black like a square border.
		/// </summary>
		[Theory]
		[InlineData(FrameStyle.Square, "Black", "Black", "Black")]
		[InlineData(FrameStyle.Rounded, "Black", "Black", "White")]
		[InlineData(FrameStyle.Borderless, "Red", "Red", "Red")]
		[InlineData(FrameStyle.LeftRight, "Black", "Red", "Black")]
		[InlineData(FrameStyle.TopBottom, "Red", "Black", "Black")]
		[InlineData(FrameStyle.Rounded, "Black", "Black", "Black", 0f)]
		public void FrameDrawsItsStyle(FrameStyle style, string leftEdge, string topEdge, string corner, float radius = 10)
		{
			Frame frame = new Frame();
			frame.RoundedBorderRadius = radius;
			frame.ScreenArea = new RectangleF(10, 10, 100, 100);
			frame.BackgroundColor = Color.Red;
			frame.BorderStyle = style;
			using (Bitmap bmp = Draw(frame))
			{
				// Colours are compared by ToArgb because GetPixel returns unnamed colours, which
				// Color equality would not match with Color.FromName values.
				Assert.Equal(Color.FromName(leftEdge).ToArgb(), bmp.GetPixel(10, 60).ToArgb());
				Assert.Equal(Color.FromName(topEdge).ToArgb(), bmp.GetPixel(60, 10).ToArgb());
				Assert.Equal(Color.FromName(corner).ToArgb(), bmp.GetPixel(10, 10).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(60, 60).ToArgb());
			}
		}

		[Fact]
		public void LabelDrawsItsShadowAndAlignment()
		{
			Label label = new Label();
			label.ScreenArea = new RectangleF(0, 0, 120, 30);
			label.Caption = "Hi";
			label.ShadowColor = Color.Red;
			using (Bitmap bmp = Draw(label))
			{
				// With no colour set, the caption is expected in blue in the left 40 pixels and
				// absent from the right half, which is the default near alignment. The red shadow
				// appears next to it.
				Assert.True(Has(bmp, new Rectangle(0, 0, 40, 30), Color.Blue));
				Assert.True(Has(bmp, new Rectangle(0, 0, 40, 30), Color.Red));
				Assert.False(Has(bmp, new Rectangle(60, 0, 60, 30), Color.Blue));
			}
			label.UseShadowing = false;
			label.CaptionAlignment = StringAlignment.Far;
			using (Bitmap bmp = Draw(label))
			{
				// With Far alignment the text moves into the rightmost 40 pixels, and turning
				// shadowing off removes every red pixel.
				Assert.True(Has(bmp, new Rectangle(80, 0, 40, 30), Color.Blue));
				Assert.False(Has(bmp, new Rectangle(0, 0, 120, 30), Color.Red));
			}
		}

		[Fact]
		public void ButtonDrawsFrameAndCaption()
		{
			Button button = new Button();
			button.ScreenArea = new RectangleF(10, 10, 100, 40);
			button.BackgroundColor = Color.Black;
			button.BorderColor = Color.Lime;
			button.BorderStyle = FrameStyle.Square;
			button.FontColor = Color.White;
			button.Caption = "OK";
			button.CaptionAlignment = StringAlignment.Center;
			using (Bitmap bmp = Draw(button))
			{
				// The border is lime on the frame's left edge, and one column inside, at x=20, the
				// fill is black. The white caption is centred within 45..75.
				Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(10, 30).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(20, 30).ToArgb());
				Assert.True(Has(bmp, new Rectangle(45, 15, 30, 30), Color.White));
			}
		}

		[Fact]
		public void CheckboxDrawsItsCrossOnlyWhenChecked()
		{
			Checkbox checkbox = new Checkbox();
			checkbox.ScreenArea = new RectangleF(0, 0, 120, 30);
			checkbox.Caption = "Box";
			// A 5x5 area at the centre of the check box, which stays free of blue until Checked
			// draws its cross there.
			Rectangle boxCentre = new Rectangle(6, 9, 5, 5);
			using (Bitmap bmp = Draw(checkbox))
				Assert.False(Has(bmp, boxCentre, Color.Blue));
			checkbox.Checked = true;
			using (Bitmap bmp = Draw(checkbox))
			{
				Assert.True(Has(bmp, boxCentre, Color.Blue));
				Assert.True(Has(bmp, new Rectangle(25, 0, 60, 30), Color.Blue));
			}
			// collapsed to no width, as Right left of Left makes it
			checkbox.Right = -1;
			// Drawing the zero-width checkbox must not throw.
			Draw(checkbox).Dispose();
		}

		[Fact]
		public void ListboxDrawsCursorSelectionAndScrollBar()
		{
			Listbox listbox = new Listbox();
			listbox.ScreenArea = new RectangleF(0, 0, 120, 110);
			listbox.BorderStyle = FrameStyle.Square;
			listbox.AddRange(new[] { "Item 1", "Item 2", "Item 3" });
			// Down, Select and Up leave the cursor on row 0 and the selection on row 1, so the two
			// highlights can be told apart.
			listbox.CursorDown();
			listbox.Select();
			listbox.CursorUp();
			using (Bitmap bmp = Draw(listbox))
			{
				// the cursor row is on a translucent blue, the selected row's text is yellow
				Color cursorRow = bmp.GetPixel(100, 6);
				Assert.True(cursorRow.B > 200 && cursorRow.R < 160);
				Assert.True(Has(bmp, new Rectangle(4, 24, 60, 18), Color.Yellow));
				Assert.False(Has(bmp, new Rectangle(4, 4, 60, 18), Color.Yellow));
				// the scroll bar's block in FontColor at the right edge
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(115, 50).ToArgb());
			}
			listbox.ShowScrollbar = false;
			using (Bitmap bmp = Draw(listbox))
				Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(115, 50).ToArgb());
		}

		/// <summary>
		/// Returns a solid-colour bitmap, used as Picture content.
		/// </summary>
		static Bitmap Plain(int width, int height, Color color)
		{
			Bitmap bmp = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bmp))
				g.Clear(color);
			return bmp;
		}

		[Fact]
		public void EveryWidgetFillsItsBackgroundAndDrawsNothingWhenHidden()
		{
			Picture picture = new Picture();
			picture.Image = Plain(40, 30, Color.Red);
			// Picture gets a 40x30 image so it has something to draw. Fitted the way
			// PictureKeepsItsAspectRatio expects, the image spans y 15..105 in the 120x120 box,
			// which leaves (60,110) on the background.
			IWidgetControl[] widgets = { new Frame(), new Label(), new Button(), new Checkbox(), new Listbox(), picture, new VScrollBar() };
			foreach (IWidgetControl widget in widgets)
			{
				widget.ScreenArea = new RectangleF(0, 0, 120, 120);
				widget.BackgroundColor = Color.Lime;
				using (Bitmap bmp = Draw(widget))
					Assert.True(bmp.GetPixel(60, 110).ToArgb() == Color.Lime.ToArgb(), widget.GetType().Name + " fills");
				// Once Visible is false, no near-lime pixel may remain anywhere.
				widget.Visible = false;
				using (Bitmap bmp = Draw(widget))
					Assert.False(Has(bmp, new Rectangle(0, 0, 120, 120), Color.Lime), widget.GetType().Name + " hides");
			}
		}

		[Fact]
		public void PictureKeepsItsAspectRatioCentredInTheBox()
		{
			Picture picture = new Picture();
			picture.ScreenArea = new RectangleF(10, 10, 100, 100);
			// A 400x300 image in a 100x100 box scales to 100x75, centred 12.5 pixels down, so it
			// covers y 22.5..97.5. That puts y=20 and y=100 on white, and y=25 and y=94 on blue.
			picture.Image = Plain(400, 300, Color.Blue);
			using (Bitmap bmp = Draw(picture))
			{
				Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(60, 20).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(60, 25).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(60, 94).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(60, 100).ToArgb());
			}
			// Without aspect ratio the image fills the whole box, so y=12 near its top is blue.
			picture.KeepAspectRatio = false;
			using (Bitmap bmp = Draw(picture))
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(60, 12).ToArgb());
		}

		[Fact]
		public void VScrollBarPlacesItsBlock()
		{
			VScrollBar bar = new VScrollBar();
			bar.ScreenArea = new RectangleF(0, 0, 10, 100);
			// Index 5 in a 100-pixel bar is expected to put the blue block at y 60 and 95 and
			// leave y 40 white.
			bar.ScrollIndex = 5;
			using (Bitmap bmp = Draw(bar))
			{
				Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(5, 40).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(5, 60).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(5, 95).ToArgb());
			}
		}

		/// <summary>
		/// A minimal BaseWidgetControl defined outside the library. The tests use it to check the
		/// base class's geometry and its XML for a foreign type.
		/// </summary>
		class OwnWidget : CALRILOR.Widgets.BaseWidgetControl
		{
			public override void Render(Graphics g) { }
		}

		[Fact]
		public void ControlsBaseResizesWithRightAndBottom()
		{
			Frame frame = new Frame();
			frame.ScreenArea = new RectangleF(10, 20, 30, 40);
			// Left and Top move the area while keeping its 30x40 size.
			frame.Left = 15;
			frame.Top = 25;
			Assert.Equal(new RectangleF(15, 25, 30, 40), frame.ScreenArea);
			// Right resizes the area to width 100-15=85. A Bottom of 5, above Top 25, gives height
			// 0 rather than -20, and Width=-1 leaves the width at 85.
			frame.Right = 100;
			frame.Bottom = 5;
			frame.Width = -1;
			Assert.Equal(new RectangleF(15, 25, 85, 0), frame.ScreenArea);
		}

		[Fact]
		public void WidgetsBaseMovesWithRightAndBottom()
		{
			OwnWidget own = new OwnWidget();
			// On the base class, Right and Bottom move the area instead of resizing it. The
			// expected (50,25,100,25) implies a default size of 100x25, placed at 150-100 and
			// 50-25.
			own.Right = 150;
			own.Bottom = 50;
			Assert.Equal(new RectangleF(50, 25, 100, 25), own.ScreenArea);
		}

		[Fact]
		public void EveryWidgetSplicesItsPropsAtTheMarker()
		{
			IWidgetControl[] widgets = { new Frame(), new Label(), new Button(), new Checkbox(), new Listbox(), new Picture(), new VScrollBar() };
			foreach (IWidgetControl widget in widgets)
			{
				widget.Visible = false;
				string xml = widget.getXML();
				string type = widget.GetType().Name;
				Assert.Contains("<prop name=\"Visible\" value=\"False\" />", xml);
				Assert.StartsWith("<widget name=\"" + widget.Name + "\" type=\"" + widget.GetType().FullName + "\">", xml);
				Assert.Contains("<prop name=\"ScreenArea\" type=\"System.Drawing.RectangleF\">", xml);
				Assert.Single(Regex.Matches(xml, "<!-- Additional Props -->"));
				// The type's own props sit in one block right before the single marker, followed
				// by a blank line and the closing tag, all with "\n" line endings.
				Assert.Matches("<!-- " + type + " Props -->\n(   <prop .*\n)+<!-- Additional Props -->\n\n</widget>\n$", xml);
			}
			Button button = new Button();
			Label label = new Label();
			button.CaptionLineAlignment = label.CaptionLineAlignment = StringAlignment.Far;
			Assert.Contains("<prop name=\"CaptionLineAlignment\" value=\"Far\" />", button.getXML());
			Assert.Contains("<prop name=\"CaptionLineAlignment\" value=\"Far\" />", label.getXML());
			// OwnWidget's XML carries its short type name and its assembly name, and it ends at
			// the marker with no closing tag.
			string own = new OwnWidget().getXML();
			Assert.Contains("<prop name=\"ControlType\" value=\"OwnWidget\" />", own);
			Assert.Contains("<prop name=\"CALRILORAssembly\" value=\"WidgetTests\" />", own);
			Assert.EndsWith("<!-- Additional Props -->\n", own);
		}

		[Fact]
		public void SerializationHelperWritesEachValueType()
		{
			// Colour and Font values carry their type and converter, and a RectangleF is written
			// as nested set elements for X, Y, Width and Height. An enum gets only its name. Props
			// are indented by three spaces and sets by six.
			Assert.Equal("   <prop name=\"C\" type=\"System.Drawing.Color\" converter=\"System.Drawing.ColorConverter\" value=\"Red\" />\n",
				SerializationHelper.GetPropertyXML("C", Color.Red));
			Assert.Equal("   <prop name=\"R\" type=\"System.Drawing.RectangleF\">\n      <set name=\"X\" value=\"1\" />\n      <set name=\"Y\" value=\"2\" />\n"
				+ "      <set name=\"Width\" value=\"3\" />\n      <set name=\"Height\" value=\"4\" />\n   </prop>\n",
				SerializationHelper.GetPropertyXML("R", new RectangleF(1, 2, 3, 4)));
			Font font = new Font(FontFamily.GenericSansSerif, 12);
			Assert.Equal("   <prop name=\"F\" type=\"System.Drawing.Font\" converter=\"System.Drawing.FontConverter\" value=\""
				+ new FontConverter().ConvertToString(font) + "\" />\n", SerializationHelper.GetPropertyXML("F", font));
			Assert.Equal("   <prop name=\"S\" value=\"Rounded\" />\n", SerializationHelper.GetPropertyXML("S", FrameStyle.Rounded));
		}

		[Fact]
		public void ListboxItemsAndClamps()
		{
			Listbox listbox = new Listbox();
			// The list changes as follows: [c,a], [c,a,d], [b,c,a,d], [b,c,a], [b,a], and after
			// sorting [a,b].
			listbox.AddRange(new[] { "c", "a" });
			listbox.Add("d");
			listbox.Insert(0, "b");
			listbox.Remove("d");
			listbox.RemoveAt(1);
			listbox.Sort();
			Assert.Equal(2, listbox.Count);
			// An index past the end clamps to the last item, "b", and any negative index becomes
			// -1.
			listbox.SelectedIndex = 99;
			Assert.Equal("b", listbox.SelectedText);
			listbox.SelectedIndex = -5;
			Assert.Equal(-1, listbox.SelectedIndex);
			// CursorUp at 0 stays at 0, and the second CursorDown stops at the last index, 1.
			listbox.CursorUp();
			Assert.Equal(0, listbox.CursorIndex);
			listbox.CursorDown();
			listbox.CursorDown();
			Assert.Equal(1, listbox.CursorIndex);
			int raised = 0;
			listbox.SelectionChanged += (s, e) => raised++;
			// Select makes the cursor row, "b", the selection and raises SelectionChanged exactly
			// once.
			listbox.Select();
			Assert.Equal(1, raised);
			Assert.Equal("b", listbox.SelectedText);
			// repaints of the emptied list, one row tall, and of the list refilled after Clear
			listbox.ScreenArea = new RectangleF(0, 0, 120, 40);
			listbox.Clear();
			Assert.Equal(0, listbox.Count);
			Draw(listbox).Dispose();
			listbox.Add("e");
			Draw(listbox).Dispose();
		}

		[Fact]
		public void ClicksRaiseTheirEvents()
		{
			Button button = new Button();
			Checkbox checkbox = new Checkbox();
			int clicks = 0, changes = 0;
			button.Click += (s, e) => clicks++;
			checkbox.Changed += (s, e) => changes++;
			// OnClick raises Click on the button. On the checkbox it raises Changed and flips
			// Checked from false to true.
			button.OnClick();
			checkbox.OnClick();
			Assert.Equal(1, clicks);
			Assert.Equal(1, changes);
			Assert.True(checkbox.Checked);
		}
	}
}
