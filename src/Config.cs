using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads the XML configs from the streaming assets, keeps the settings and saves the progress
/// (GameData) in the persistent data folder.
/// </summary>
public class Config
{
	public const string version="1.0";
	
	/// <summary>
	/// A log shown on screen by Scene.
	/// </summary>
	public static string error_msg="";
	
	public static bool music=true;
	public static bool sound=true;
	
	public static XmlDocument getLocalXmlDoc(string path)
	{
		XmlDocument doc=new XmlDocument();
		doc.Load(Application.streamingAssetsPath+path);
		return doc;
	}
	
	public static byte[] StringToUTF8ByteArray(string s)
	{
		return Encoding.UTF8.GetBytes(s);
	}
	
	public static string ConvertXmlToString(XmlDocument doc)
	{
		return doc.OuterXml;
	}
	
	/// <summary>
	/// "key=value" pairs split by ';'. Three numbers split by ',' give a Vector3, one number a float,
	/// anything else stays a string; e.g. "offset=-2,0,0;speed=1.5".
	/// </summary>
	public static Dictionary<string,object> fromStromgToParams(string s)
	{
		Dictionary<string,object> result=new Dictionary<string,object>();
		if(string.IsNullOrEmpty(s)){
			return result;
		}
		foreach(string pair in s.Split(new char[]{';'},StringSplitOptions.RemoveEmptyEntries)){
			string[] kv=pair.Split(new char[]{'='},2);
			string[] parts=kv[1].Split(',');
			float[] numbers=new float[parts.Length];
			bool numeric=true;
			for(int i=0;i<parts.Length;i++){
				numeric&=float.TryParse(parts[i],NumberStyles.Float,CultureInfo.InvariantCulture,out numbers[i]);
			}
			if(numeric && parts.Length==3){
				result[kv[0].Trim()]=new Vector3(numbers[0],numbers[1],numbers[2]);
			}else if(numeric && parts.Length==1){
				result[kv[0].Trim()]=numbers[0];
			}else{
				result[kv[0].Trim()]=kv[1];
			}
		}
		return result;
	}
	
	static string savePath{
		get{ return Path.Combine(Application.persistentDataPath,"save.xml"); }
	}
	
	/// <summary>
	/// Writes the gold, careers, items, equipment, settings and last gift code.
	/// </summary>
	public static void saveFile()
	{
		GameData data=new GameData();
		data.gold=Bag.gold;
		data.open_careers=Bag.open_careers;
		data.music=music;
		data.sound=sound;
		data.code=ActivateCode.lastCode;
		foreach(Item item in Bag.getAll()){
			data.items.Add((int)item.type+":"+item.count);
		}
		foreach(Equip equip in Bag.equips){
			data.equips.Add(equip.id+":"+equip.buyed+":"+equip.equip+":"+equip.equip_vocation+":"+equip.qianghua);
		}
		Directory.CreateDirectory(Application.persistentDataPath);
		using(FileStream stream=new FileStream(savePath,FileMode.Create)){
			new XmlSerializer(typeof(GameData)).Serialize(stream,data);
		}
	}
	
	/// <summary>
	/// Reads the save, or starts afresh when there is none.
	/// </summary>
	public static void loadFile()
	{
		GameData data=new GameData();
		if(File.Exists(savePath)){
			using(FileStream stream=new FileStream(savePath,FileMode.Open)){
				data=new XmlSerializer(typeof(GameData)).Deserialize(stream) as GameData;
			}
		}
		Bag.gold=data.gold;
		Bag.open_careers=data.open_careers;
		music=data.music;
		sound=data.sound;
		ActivateCode.lastCode=data.code;
		foreach(Item item in Bag.getAll()){
			item.count=0;
		}
		foreach(string s in data.items){
			string[] p=s.Split(':');
			Bag.findByType((ItemType)int.Parse(p[0])).count=int.Parse(p[1]);
		}
		Bag.equips.Clear();
		foreach(string s in data.equips){
			string[] p=s.Split(':');
			Equip equip=new Equip();
			equip.id=p[0];
			equip.buyed=bool.Parse(p[1]);
			equip.equip=bool.Parse(p[2]);
			equip.equip_vocation=int.Parse(p[3]);
			equip.qianghua=int.Parse(p[4]);
			Bag.equips.Add(equip);
		}
	}
}
