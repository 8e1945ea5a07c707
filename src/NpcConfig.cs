/*
 * Holds the NPC definitions deserialized from NpcConfig.xml in a static field. It also remembers
 * the root element's schema location so that serialize can write it back as the xsd namespace.
 * loadFromLocal or fromXml must run before findById, getAll, serialize or createNpc. createNpc
 * builds a scene object for one NPC under a shared "_Npc" parent, and the NPC's model is attached
 * later inside a resource callback.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


using UnityEngine;

using Schemas;

public class NpcConfig
{
	public static Schemas.NpcConfig config;
	
	public static string xsd="";
	
	public static void loadFromLocal()
	{
		XmlDocument doc=Config.getLocalXmlDoc("/NpcConfig.xml");
		NpcConfig.fromXml(doc);
	}
	
	public static void loadFromRemote()
	{
		
	}
	public static void fromXml(XmlDocument doc)
	{
		byte[] buffer=Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc));
		MemoryStream ms=new MemoryStream(buffer);
		XmlSerializer Serializer=new XmlSerializer(typeof(Schemas.NpcConfig));	
		
		// The root's xsi:noNamespaceSchemaLocation attribute takes precedence, and xmlns:xsd is
		// read only when it is absent. When neither attribute exists, xsd keeps whatever value an
		// earlier load left in it.
		if(doc.SelectSingleNode("NpcConfig").Attributes.GetNamedItem("xsi:noNamespaceSchemaLocation")!=null){
			xsd=doc.SelectSingleNode("NpcConfig").Attributes.GetNamedItem("xsi:noNamespaceSchemaLocation").Value;
		}else if(doc.SelectSingleNode("NpcConfig").Attributes.GetNamedItem("xmlns:xsd")!=null){
			xsd=doc.SelectSingleNode("NpcConfig").Attributes.GetNamedItem("xmlns:xsd").Value;
		}
		
		NpcConfig.config=Serializer.Deserialize(ms) as Schemas.NpcConfig;
	}
	
	public static Schemas.NpcConfigNpc findById(string id)
	{
		return Array.Find(NpcConfig.config.npc,delegate(Schemas.NpcConfigNpc obj){
			return obj.id.ToString()==id;
		});
	}
	public static Schemas.NpcConfigNpc[] getAll(){
		return NpcConfig.config.npc;
	}
	
	public static void serialize(string filename)
	{
		Stream stream=new FileStream(filename,FileMode.Create,FileAccess.Write,FileShare.Read);
		// Passing false to UTF8Encoding means no byte-order mark is written at the start of the
		// file.
		System.Text.Encoding encoding=new System.Text.UTF8Encoding(false);
		
		XmlWriterSettings settings=new XmlWriterSettings();
		settings.Indent=true;

		settings.Encoding=encoding;
		
		XmlWriter writer=XmlWriter.Create(stream,settings);
		// The saved xsd text becomes the namespace URI bound to the xsd prefix, and xsi is bound
		// to the standard XML Schema instance namespace.
		XmlSerializerNamespaces namespaces=new XmlSerializerNamespaces(new XmlQualifiedName[]{
									new XmlQualifiedName("xsd",NpcConfig.xsd),
									new XmlQualifiedName("xsi","http://www.w3.org/2001/XMLSchema-instance")
							});
		
		XmlSerializer serializer=new XmlSerializer(typeof(Schemas.NpcConfig));
		serializer.Serialize(writer,config,namespaces);
		
		writer.Close();
		stream.Close();
	}

	public static GameObject createNpc(string id,onLoaded cb)
	{
		Schemas.NpcConfigNpc npc=findById(id);
		if(npc==null){
			// An unknown id fails immediately with an exception instead of returning null.
			throw new Exception("不存在该NPC:"+id);
		}
		
		// Every NPC is parented under one "_Npc" object, which is created here on first use and
		// found by name on later calls.
		if(GameObject.Find("_Npc")==null){
			new GameObject("_Npc");
		}
		
		GameObject npc_cover=UnityEngine.Object.Instantiate(
		                                              Resources.Load("Npc/npc")
		                                      ) as GameObject;
		npc_cover.transform.name=npc.name;
		
		npc_cover.transform.parent=GameObject.Find("_Npc").transform;
		
		npc_cover.transform.localPosition=Vector3.zero;
		npc_cover.transform.localEulerAngles=Vector3.zero;
		npc_cover.transform.localScale=Vector3.one;
		
		// The body child is added only inside this callback, and cb is called after that. cb is
		// therefore the point at which the model is known to be attached to the returned cover.
		ResourceHelper.Instantiate("npc/"+npc.model_name,"npc/"+npc.model_name,delegate(string name,UnityEngine.Object res){
			GameObject body=UnityEngine.Object.Instantiate(
		                                     res
                                     	) as GameObject;
			body.transform.name="body";
			body.transform.parent=npc_cover.transform;
			body.transform.localScale=Vector3.one;
			body.transform.localPosition=Vector3.zero;
			body.transform.localEulerAngles=new Vector3(0,0,0);
			cb(name,npc_cover);
		},true);
		
		return npc_cover;
	}
}
