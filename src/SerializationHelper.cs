using System;
using System.Text;
using System.Drawing;
using System.Globalization;
using System.Security;

namespace CALRILOR.Widgets
{
	/// <summary>
	/// Static helper that turns a property value into a skin-file prop element. It cannot be
	/// instantiated.
	/// </summary>
	public class SerializationHelper
	{
		private SerializationHelper()
		{
		}

		/// <summary>
		/// static access to the serialization of properties 
		/// of class instances to XML
		/// </summary>
		/// <param name="name">name of the property as given in the class</param>
		/// <param name="property">the instance of the property</param>
		/// <returns>a string containing the tags with prop set in build in xml format</returns>
		public static string GetPropertyXML(string name, object property)
		{
			string retval = "";
			// Dispatches on the runtime type. A null property throws here. Names are not
			// XML-escaped, so they must not hold quotes or angle brackets.
			switch (property.GetType().FullName)
			{
				case "System.Drawing.Color":
					retval = SerializeColor( name, (Color)property);
					break;
				case "System.Drawing.RectangleF":
					retval = SerializeRectangleF( name, (RectangleF)property);
					break;
				case "System.Drawing.Font":
					retval = SerializeFont( name, (Font)property);
					break;
				default:
					// Any other type is written as XML-escaped text, numbers in the invariant
					// culture's format.
					retval = "   <prop name=\"" + name + "\" value=\"" + SecurityElement.Escape(Convert.ToString(property, CultureInfo.InvariantCulture)) + "\" />\n";
					break;
			}
			return retval;
		}

		private static string SerializeColor( string name, Color property)
		{
			StringBuilder sb = new StringBuilder();
			
			// The converter's full type name is written alongside the value, so a reader can turn
			// the string back into a Color with that same converter.
			ColorConverter colorConverter = new ColorConverter();
			sb.Append("   <prop name=\"" + name + 
						"\" type=\"System.Drawing.Color\""+
						" converter=\""+colorConverter.GetType().FullName+"\""+
						" value=\"" + colorConverter.ConvertToString(property) + "\" />\n" );
			return sb.ToString();
		}
		private static string SerializeRectangleF( string name, RectangleF property)
		{
			StringBuilder sb = new StringBuilder();
			
			sb.Append("   <prop name=\"" + name + 
						"\" type=\"System.Drawing.RectangleF\">\n");
			// Each float is written in the invariant culture, so a skin reads the same on every
			// machine.
			sb.Append("      <set name=\"X\" value=\"" + property.X.ToString(CultureInfo.InvariantCulture) + "\" />\n");
			sb.Append("      <set name=\"Y\" value=\"" + property.Y.ToString(CultureInfo.InvariantCulture) + "\" />\n" );
			sb.Append("      <set name=\"Width\" value=\"" + property.Width.ToString(CultureInfo.InvariantCulture) + "\" />\n" );
			sb.Append("      <set name=\"Height\" value=\"" + property.Height.ToString(CultureInfo.InvariantCulture) + "\" />\n" );
			sb.Append("   </prop>\n" );
			return sb.ToString();
		}
		private static string SerializeFont( string name, Font property)
		{
			StringBuilder sb = new StringBuilder();
			FontConverter fontConverter = new FontConverter();
			sb.Append("   <prop name=\"" + name + 
				"\" type=\"System.Drawing.Font\""+
				" converter=\""+fontConverter.GetType().FullName+"\""+
				" value=\"" + fontConverter.ConvertToString(property) + "\" />\n" );
			return sb.ToString();
		}

	}
}
