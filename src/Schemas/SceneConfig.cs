/*
 * XmlSerializer root SceneConfig; each scene child element becomes one array entry.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SceneConfig
	{
		[XmlElement("scene")] public SceneConfigScene[] scene;
	}
}
