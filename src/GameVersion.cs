using System;
using System.Xml.Serialization;

/// <summary>
/// Root GameVersion holds repeated Version elements; every field is an attribute of its Version
/// element.
/// </summary>
[XmlRootAttribute("GameVersion")]
public class GameVersion
{
	[XmlElementAttribute("Version")]
	public GameVersion.Version[] versions;
	public class Version {
		[XmlAttributeAttribute("number")]
		public int number;
		[XmlAttributeAttribute("platform")]
		public string platform;
		[XmlAttributeAttribute("important")]
		public bool important;
		[XmlAttributeAttribute("popuptitle")]
		public string popuptitle;
		[XmlAttributeAttribute("notimportantdesc")]
		public string notimportantdesc;
		[XmlAttributeAttribute("importantdesc")]
		public string importantdesc;
	}
}
