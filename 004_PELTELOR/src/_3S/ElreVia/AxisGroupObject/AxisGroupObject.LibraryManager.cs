/*
 * Writes generated code through an XmlWriter as three kinds of self-contained elements: a "pou"
 * element and a "method" element, each with interface and body children, and a "global-interface"
 * element with only an interface child. The writer must already be open and positioned where these
 * elements belong, and each method closes the element it starts. A method element points to its
 * program unit through the pou-id attribute, which should match the id written by WritePOU.
 */
using System;
using System.Xml;

namespace _3S.ElreVia.AxisGroupObject
{
	/// <summary>
	/// Writing generated code as XML
	/// </summary>
	internal static class LMH
	{
		/// <summary>
		/// Write a POU element
		/// </summary>
		public static void WritePOU(XmlWriter xml, string stPOUName, string stInterface, string stBody
			, uint uiTaskSlot, Guid gdTask, Guid gdPOU)
		{
			xml.WriteStartElement("pou");
			xml.WriteAttributeString("id", XmlConvert.ToString(gdPOU));
			xml.WriteAttributeString("name", stPOUName);
			// Slot and task-id are written together or not at all; for example, slot 0 with a
			// valid task Guid omits both attributes.
			if (uiTaskSlot != 0 && gdTask != Guid.Empty) {
				xml.WriteAttributeString("slot", XmlConvert.ToString(uiTaskSlot));
				xml.WriteAttributeString("task-id", XmlConvert.ToString(gdTask));
			}
			xml.WriteElementString("interface", stInterface);
			xml.WriteElementString("body", stBody);
			xml.WriteEndElement();
		} // WritePOU

		
		public static void WriteMethod(XmlWriter xml, string stName, Guid gdPou, Guid gdMethod, string stDecl, string stImpl)
		{
			xml.WriteStartElement("method");
			xml.WriteAttributeString("id", XmlConvert.ToString(gdMethod));
			// Links the method to its owning program unit; this is the same Guid that WritePOU
			// writes as that unit's id.
			xml.WriteAttributeString("pou-id", XmlConvert.ToString(gdPou));
			xml.WriteAttributeString("name", stName);
			xml.WriteElementString("interface", stDecl);
			xml.WriteElementString("body", stImpl);
			xml.WriteEndElement();
		} // WriteMethod


		public static void WriteGVL(XmlWriter xml, string stGVLName, string stDecl, Guid gdId)
		{
			xml.WriteStartElement("global-interface");
			xml.WriteAttributeString("id", XmlConvert.ToString(gdId));
			xml.WriteAttributeString("name", stGVLName);
			xml.WriteElementString("interface", stDecl);
			xml.WriteEndElement();		
		} // WriteGVL
	} // LMH
} // PELTELOR.ElreVia.AxisGroupObject
