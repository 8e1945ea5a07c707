/*
 * Builds one shared instance on the first getInstance call by deserializing InitConfig.xml into an
 * InitConfig object. After that it serves the career array, either whole or looked up by id.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Schemas;

public class CareerFoundConfigData{
	private static CareerFoundConfigData instance;
	private InitConfig config;
	private CareerFoundConfigData(){
		XmlDocument doc = Config.getLocalXmlDoc("/InitConfig.xml");
		MemoryStream ms = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		XmlSerializer Serializer = new XmlSerializer(typeof(InitConfig));
		config = Serializer.Deserialize(ms) as InitConfig;
	}
	
	public static CareerFoundConfigData getInstance(){
		if(instance == null){
			instance = new CareerFoundConfigData();
		}
		return instance;
	}
	
	public InitConfigCareer[] getCareerConfig(){
		return config.career;
	}
	
	public InitConfigCareer getCareerConfigByID(int careerId){
		// Array.Find scans in order and returns the first career whose id matches, or null when
		// none does.
		return Array.Find(config.career,delegate(InitConfigCareer post){
			return post.id == careerId;
		});
	}
}
