/*
 * Deserializes EquipConfig.xml into a single shared instance on the first getInstance call. That
 * instance then answers equipment lookups by id or by career over its equip array.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Schemas;

public class EquipConfig 
{
	private static EquipConfig instance;
	private Schemas.EquipConfig config;
	private EquipConfig(){
		XmlDocument doc = Config.getLocalXmlDoc("/EquipConfig.xml");
		MemoryStream ms = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		XmlSerializer Serializer = new XmlSerializer(typeof(Schemas.EquipConfig));
		config = Serializer.Deserialize(ms) as Schemas.EquipConfig;
	}
	
	public static EquipConfig getInstance(){
		if(instance == null){
			instance = new EquipConfig();
		}
		return instance;
	}
	
	public Schemas.EquipConfigEquip[] getAll(){
		return config.equip;
	}
	
	public Schemas.EquipConfigEquip findById(int id){
		return Array.Find(config.equip,delegate(Schemas.EquipConfigEquip post){
			// The equip id is stored as text, so the integer is turned into its decimal string
			// before comparing; an id written as "007" would not match 7.
			return post.id == id.ToString();
		});
	}
	
	public Schemas.EquipConfigEquip[] findByCareer(int career){
		return Array.FindAll(config.equip, delegate(Schemas.EquipConfigEquip obj){
			// Entries with career 0 are returned for any requested career, alongside the exact
			// matches.
			return  obj.career == career || obj.career == 0;
		});
	}
}
