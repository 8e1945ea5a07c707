/*
 * Deserializes SceneConfig.xml into a static SceneConfig object. loadFromLocal or fromXml must
 * fill it before findById or getAll are used, and each later fromXml call replaces the whole set.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

using Schemas;




public class SceneConfig
{
	protected static Schemas.SceneConfig config;
	
	public static void loadFromLocal()
	{
		XmlDocument doc=Config.getLocalXmlDoc("/SceneConfig.xml");
		fromXml(doc);
	}
	
	public static void loadFromRemote()
	{
		
	}
	
	public static void fromXml(XmlDocument doc)
	{
		byte[] buffer=Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc));
		MemoryStream ms=new MemoryStream(buffer);
		XmlSerializer Serializer=new XmlSerializer(typeof(Schemas.SceneConfig));	
		config=Serializer.Deserialize(ms) as Schemas.SceneConfig;		
	}
	
	public static Schemas.SceneConfigScene findById(string id)
	{
		return Array.Find(config.scene,delegate(Schemas.SceneConfigScene obj){
			// This is plain string equality on id, returning the first match or null.
			return obj.id==id;
		});
	}
	
	public static Schemas.SceneConfigScene[] getAll()
	{
		return config.scene;
	}
}
