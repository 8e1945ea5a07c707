/*
 * Keeps a static list of scene maps with one entry per id. Maps are loaded either from a file path
 * or from the map XML named after each tollgate stage. fromXml is the shared entry point: it
 * deserializes a SceneMap and replaces any stored map that has the same id. serialize writes one
 * stored map back out as indented UTF-8 XML.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


using System.Collections.Generic;
using UnityEngine;

using Schemas;

public class SceneMapConfig
{
	
	public static string xsd="";
	
	public static List<Schemas.SceneMap> scenes=new List<SceneMap>();
	
	public static SceneMap loadFromDisk(string filename)
	{
		XmlDocument doc=new XmlDocument();
		doc.Load(filename);
		return fromXml(doc);
	}
	
	public static void loadFromLocal()
	{
		foreach(Schemas.TollgateConfigTollgate tollgate in TollgateConfig.getAll()){
			foreach(Schemas.TollgateConfigTollgateStage stage in tollgate.stage){
				// Each stage is loaded on its own. A failure is only logged and the loop moves on,
				// so one missing or broken map file does not stop the others from loading.
				try{
					XmlDocument doc=Config.getLocalXmlDoc("/map/"+stage.id+".xml");
					SceneMapConfig.fromXml(doc);
				}catch(Exception e){
					UnityEngine.Debug.Log(e.ToString());
				}
			}
		}
	}
	
	public static void loadFromRemote()
	{
		
	}
	
	public static SceneMap fromXml(XmlDocument doc)
	{
		byte[] buffer=Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc));
		MemoryStream ms=new MemoryStream(buffer);
		XmlSerializer Serializer=new XmlSerializer(typeof(Schemas.SceneMap));	
		
		SceneMap scene=Serializer.Deserialize(ms) as Schemas.SceneMap;
		
		// Removing the saved map before adding the new one keeps ids unique in the list; the
		// reloaded map moves to the end of the list.
		SceneMap saved=findById(scene.id);
		if(saved!=null){
			scenes.Remove(saved);
		}
		
		scenes.Add(scene);
		
		return scene;
		
	}
	
	public static SceneMap findById(string id)
	{
		return scenes.Find(delegate(SceneMap obj){
			return obj.id==id;
		});
	}
	
	public static void serialize(string id,string filename)
	{
		SceneMap scene=findById(id);
		if(scene==null){
			// An unknown id writes nothing and creates no file.
			return;
		}
		
		Stream stream=new FileStream(filename,FileMode.Create,FileAccess.Write,FileShare.Read);
		System.Text.Encoding encoding=new System.Text.UTF8Encoding(false);
		
		XmlWriterSettings settings=new XmlWriterSettings();
		settings.Indent=true;

		settings.Encoding=encoding;
		
		XmlWriter writer=XmlWriter.Create(stream,settings);
		
		XmlSerializer serializer=new XmlSerializer(typeof(SceneMap));
		serializer.Serialize(writer,scene);
		
		writer.Close();
		stream.Close();
	}
}
