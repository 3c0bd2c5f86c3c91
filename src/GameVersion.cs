/*
 * Maps an XML document with a GameVersion root and repeated Version elements into an array; each
 * Version's fields come from same-named lowercase attributes.
 */
using System;
using System.Xml.Serialization;

[XmlRoot("GameVersion")]
public class GameVersion
{
	[XmlElement("Version")]
	public Version[] versions;
	public class Version {
		[XmlAttribute("number")]
		public int number;
		[XmlAttribute("platform")]
		public string platform;
		[XmlAttribute("important")]
		public bool important;
		[XmlAttribute("popuptitle")]
		public string popuptitle;
		[XmlAttribute("notimportantdesc")]
		public string notimportantdesc;
		[XmlAttribute("importantdesc")]
		public string importantdesc;
	}
}
