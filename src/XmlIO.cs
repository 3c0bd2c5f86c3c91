using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Reads XML data into the classes that map it.
/// </summary>
public class XmlIO {

	/// <summary>
	/// Reads the TextAsset of that name from Resources.
	/// </summary>
	public static T LoadXml<T>(string resource) {
		TextAsset asset = Resources.Load(resource) as TextAsset;
		return LoadXmlFromText<T>(asset.text);
	}

	public static T LoadXmlFromText<T>(string text) {
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using (StringReader reader = new StringReader(text)) {
			return (T)serializer.Deserialize(reader);
		}
	}
}
