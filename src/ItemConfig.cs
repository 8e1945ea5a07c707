/*
 * Deserializes ItemConfig.xml once, on the first getInstance call, and keeps the result in a
 * shared instance for every later lookup.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Schemas;

public class ItemConfig {
	
	private static ItemConfig instance;
	private Schemas.ItemConfig config;
	private ItemConfig(){
		XmlDocument doc = Config.getLocalXmlDoc("/ItemConfig.xml");
		MemoryStream ms = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		XmlSerializer Serializer = new XmlSerializer(typeof(Schemas.ItemConfig));
		config = Serializer.Deserialize(ms) as Schemas.ItemConfig;
	}
	
	public static ItemConfig getInstance(){
		if(instance == null){
			instance = new ItemConfig();
		}
		return instance;
	}
	
	public Schemas.ItemConfigItem[] getAll(){
		return config.item;
	}
	
	
	public Schemas.ItemConfigItem findByType(int type){
		// Only the first item of the given type is returned, or null if there is none; any other
		// item sharing that type cannot be reached through this method.
		return Array.Find(config.item,delegate(Schemas.ItemConfigItem post){
			return post.type == type;
		});
	}
}
