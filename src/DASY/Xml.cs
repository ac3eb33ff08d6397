/*
 * Loads and saves XML documents stamped with a top-level "format" processing instruction, and
 * offers helpers that read strings, ints, doubles and bools from elements or attributes, either
 * with a fallback default or in Try form. On load, a missing or unparsable format instruction, or
 * the compatibility setting, makes the whole tree get rewritten to current naming before callers
 * see it. Load and save report failure as a message string, with null meaning success. Numbers are
 * parsed through Global helpers and bools through bool.TryParse.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace DASY
{
	public static class Xml
	{
		/// <summary>
		/// Written into every saved file; a loaded file with a lower parsed version is still used
		/// and only logged.
		/// </summary>
		public const double CurrentFormat = 2.2;		

		public static string LoadFromFile(string fileName, out XDocument document, out double formatVersion)
		{
			// Stays -1 when loading fails or no format instruction exists, since the parse below
			// is then skipped.
			formatVersion = -1;

			// Try to load file:
			document = null;
			try
			{
				// DTDs are parsed, but with no resolver, external DTDs and entities are not
				// fetched.
				XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
				using (XmlReader reader = XmlReader.Create(fileName, readerSettings))
					document = XDocument.Load(reader);
			}
			catch (Exception e)
			{
				// Exceptions are turned into a returned message; document stays null in that case.
				return string.Format("Can not load XML file: {0}\n{1}", fileName, e.Message);
			}

			// Get format version from the processing instruction:
			bool oldFormat = true;
			// Only nodes directly under the document are searched, so a format instruction inside
			// the root element is ignored; the first match wins.
			XProcessingInstruction instruction = (XProcessingInstruction)document.Nodes().FirstOrDefault(node => node.NodeType == System.Xml.XmlNodeType.ProcessingInstruction && ((XProcessingInstruction)node).Target == "format");
			// Example: <?format 2.1?> parses to 2.1, so the file is not treated as old, and it is
			// then logged because 2.1 is below 2.2.
			if (instruction != null && Global.TryParseDouble(instruction.Data, out formatVersion))
				oldFormat = false;

			// Set compatibility mode, if needed:
			if (oldFormat || Settings.XmlCompatibilityMode)
			{
				// Runs for every file lacking a valid version, and for all files when the setting
				// forces it.
				Global.Log(string.Format("Using XML compatibility mode for file: {0}", fileName));

				// Fix XML document:
				FixCompatibility(document);
			}

			// Log, if different format versions:
			if (!oldFormat && formatVersion < CurrentFormat)
				Global.Log(string.Format("File has old format {0}, current format is {1}: {2}", formatVersion, CurrentFormat, fileName));

			return null;
		}

		/// <summary>
		/// The format instruction is written with or without a comment, so no saved file is taken
		/// for an old one on load. Returns null on success, otherwise an error message.
		/// </summary>
		public static string SaveToFile(XElement rootNode, string comment, string fileName)
		{
			// Prepare document for saving:
			XDocument document = !string.IsNullOrEmpty(comment) ?
				new XDocument(
					new XDeclaration("1.0", "utf-8", "yes"),
					new XProcessingInstruction("format", CurrentFormat.ToString(CultureInfo.InvariantCulture)),
					new XComment(comment),
					rootNode) :
				new XDocument(
					new XDeclaration("1.0", "utf-8", "yes"),
					new XProcessingInstruction("format", CurrentFormat.ToString(CultureInfo.InvariantCulture)),
					rootNode);

			// Try to save XML document:
			try
			{
				document.Save(fileName);
			}
			catch (Exception e)
			{
				return string.Format("Can not save XML file: {0}\n{1}", fileName, e.Message);
			}

			return null;
		}

		/// <summary>
		/// A missing element yields the default, but a present empty element yields an empty
		/// string.
		/// </summary>
		public static string GetString(this XElement element, string @default)
		{
			return element != null ? element.Value : @default;
		}

		public static string GetString(this XAttribute attribute, string @default)
		{
			return attribute != null ? attribute.Value : @default;
		}

		/// <summary>
		/// An absent element reaches the parser as an empty string; any input the parser rejects
		/// returns the default.
		/// </summary>
		public static int GetInt(XElement element, int @default)
		{
			string str = GetString(element, string.Empty);
			int v;
			if (Global.TryParseInt(str, out v))
				return v;

			return @default;
		}

		public static int GetInt(XAttribute attribute, int @default)
		{
			string str = GetString(attribute, string.Empty);
			int v;
			if (Global.TryParseInt(str, out v))
				return v;

			return @default;
		}

		/// <summary>
		/// When the element is absent, this returns false with result left at 0.
		/// </summary>
		public static bool TryGetInt(this XElement element, out int result)
		{
			result = 0;

			string str;
			if (!TryGetString(element, out str))
				return false;

			if (!Global.TryParseInt(str, out result))
				return false;

			return true;
		}

		public static bool TryGetInt(this XAttribute attribute, out int result)
		{
			result = 0;

			string str;
			if (!TryGetString(attribute, out str))
				return false;

			if (!Global.TryParseInt(str, out result))
				return false;

			return true;
		}

		public static double GetDouble(XElement element, double @default)
		{
			string str = GetString(element, string.Empty);
			double v;
			if (Global.TryParseDouble(str, out v))
				return v;

			return @default;
		}

		public static bool TryGetDouble(XElement element, out double result)
		{
			result = 0;

			string str;
			if (!TryGetString(element, out str))
				return false;

			if (!Global.TryParseDouble(str, out result))
				return false;

			return true;
		}

		public static double GetDouble(XAttribute attribute, double @default)
		{
			string str = GetString(attribute, string.Empty);
			double v;
			if (Global.TryParseDouble(str, out v))
				return v;

			return @default;
		}

		public static bool TryGetDouble(XAttribute attribute, out double result)
		{
			result = 0;

			string str;
			if (!TryGetString(attribute, out str))
				return false;

			if (!Global.TryParseDouble(str, out result))
				return false;

			return true;
		}

		public static bool TryGetBool(this XAttribute attribute, out bool result)
		{
			result = false;

			string str;
			if (!TryGetString(attribute, out str))
				return false;

			// bool.TryParse ignores letter case and surrounding whitespace, so "True" and " false
			// " parse, while "1" or "yes" fail.
			if (!bool.TryParse(str, out result))
				return false;

			return true;
		}

		public static bool TryGetBool(this XElement element, out bool result)
		{
			result = false;

			string str;
			if (!TryGetString(element, out str))
				return false;

			if (!bool.TryParse(str, out result))
				return false;

			return true;
		}

		public static bool GetBool(this XElement element, bool @default)
		{
			string str = GetString(element, string.Empty);
			bool value;
			if (!bool.TryParse(str, out value))
				return @default;

			return value;
		}

		public static bool GetBool(this XAttribute attribute, bool @default)
		{
			string str = GetString(attribute, string.Empty);
			bool value;
			if (!bool.TryParse(str, out value))
				return @default;

			return value;
		}

		/// <summary>
		/// Returns true for any present element, even an empty one; only null gives false and a
		/// null value.
		/// </summary>
		public static bool TryGetString(this XElement element, out string value)
		{
			value = null;

			if (element == null)
				return false;

			value = element.Value;

			return true;
		}

		public static bool TryGetString(this XAttribute attribute, out string value)
		{
			value = null;

			if (attribute == null)
				return false;

			value = attribute.Value;

			return true;
		}

		/// <summary>
		/// Walks all elements depth first, renaming each element and rebuilding its attribute list
		/// from fixed copies.
		/// </summary>
		private static void FixCompatibility(XContainer container)
		{
			foreach (XElement element in container.Elements())
			{
				// Update element name, if needed:
				element.Name = FixName(element.Name.LocalName);

				// Update attributes, if needed:
				var attributes = element.Attributes().Select(FixAttribute).Cast<object>().ToArray();
				// Elements without attributes are left as they are.
				if (attributes.Length > 0)
					element.ReplaceAttributes(attributes);

				// Go deeper:
				FixCompatibility(element);
			}
		}

		private static XAttribute FixAttribute(XAttribute attribute)
		{
			string name = FixAttributeName(attribute.Name.LocalName);
			string value = attribute.Value;
			// Any attribute whose value is exactly "Component" gets "Relations", whatever its
			// name.
			if (value == "Component")
				value = "Relations";

			return new XAttribute(name, value);
		}

		private static string FixAttributeName(string name)
		{
			string fixedName = FixName(name);

			// Example: "Fixedx" becomes "fixedx" in FixName and then "fixedX" here.
			if (fixedName == "fixedx") return "fixedX";
			if (fixedName == "fixedy") return "fixedY";

			return fixedName;
		}

		private static string FixName(string name)
		{
			// Lowercases only the first character using the current culture, so "BlockType"
			// becomes "blockType"; an empty name would make Substring throw.
			return string.Format("{0}{1}", name.Substring(0, 1).ToLower(), name.Substring(1));
		}
	}
}
