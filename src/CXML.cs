/*
 * Stores the chosen screen resolution in a small XML file and reads it back, e.g.
 * <configure><resolution width="1920" height="1080" /></configure>.
 */
using UnityEngine;
using System.Xml;

/*
 * 用于屏幕分辨率的存储和读取
 */
public class CXML : MonoBehaviour
{

	public static void SaveResolutoin(int width,int height)
	{
		XmlDocument doc=new XmlDocument();

		// Empty version and encoding arguments.
		XmlNode declaration=doc.CreateNode(XmlNodeType.XmlDeclaration,"","");
		doc.AppendChild(declaration);//设置文档为申明

		XmlNode config=doc.CreateNode(XmlNodeType.Element,"configure","");
		doc.AppendChild(config);

		XmlElement resolution=doc.CreateElement("","resolution","");
		XmlAttribute aw=doc.CreateAttribute("width");
		aw.Value=width.ToString();
		resolution.Attributes.Append(aw);

		XmlAttribute ah=doc.CreateAttribute("height");
		ah.Value=height.ToString();
		resolution.Attributes.Append(ah);
		config.AppendChild(resolution);

		doc.Save(CResource.ID_STRING_CONFIG_FILE);


	}
	//读取文件，读取不到为false。
		public static bool ReadResolution(out int width,out int height)
	{
		XmlDocument doc=new XmlDocument();
		// No resolver is set, so Load will not fetch external resources that the file references.
		doc.XmlResolver=null;
		try
		{
			doc.Load(CResource.ID_STRING_CONFIG_FILE);//文档存储路径，因为onguiuy运行的当中，开始的时候读取
	
		}
		catch
		{
			// Only a failure while loading the file gives false with both sizes set to 0. The node
			// lookup and parsing below run outside the try.
			height=0;width=0;
			return false;
		}
		XmlNode resolution=doc.SelectSingleNode("configure/resolution");
		width=int.Parse(resolution.Attributes["width"].Value);
		height=int.Parse(resolution.Attributes["height"].Value);
		
		return true;
	}
}
