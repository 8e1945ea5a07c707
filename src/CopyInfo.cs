/*
 * Keeps the copy definitions deserialized from CopyConfig.xml in one static field, alongside an
 * in-memory list of scores for each copy. loadFromLocal must run before findById,
 * getCopyConfigList or getAll, because all three read that field. The score list is independent of
 * the config: updateCopyHistoryInfo inserts or overwrites entries, and the other history methods
 * only read them.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using Schemas;
public class CopyHistoryInfo
{
	public string id;			// 副本id
	public int score;			// 当前得分
}


public class CopyConfig 
{
	private static Schemas.CopyConfig _config;
	
	protected static List<CopyHistoryInfo> copyHistoryInfoList = new List<CopyHistoryInfo>();
	
	private static void fromXml(XmlDocument doc)
	{
		byte[] buffer=Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc));
		MemoryStream ms=new MemoryStream(buffer);
		XmlSerializer Serializer=new XmlSerializer(typeof(Schemas.CopyConfig));	
		_config=Serializer.Deserialize(ms) as Schemas.CopyConfig;	
	}
	
	public static void loadFromLocal()
	{
		XmlDocument doc=Config.getLocalXmlDoc("/CopyConfig.xml");
		fromXml(doc);
	}
	
	public static void loadFromRemote()
	{
		
	}
	
	public static CopyConfigCopy findById(string id)
	{
		return System.Array.Find(_config.copy,delegate(CopyConfigCopy copy){
			// Ids are compared as text, so the config id is converted with ToString before it is
			// matched against the caller's string.
			return copy.id.ToString()==id;
		});
	}
	
	public static List<CopyConfigCopy> getCopyConfigList(int groupId)
	{
		List<CopyConfigCopy> lstCopyConfig = new List<CopyConfigCopy>(System.Array.FindAll(_config.copy, delegate(CopyConfigCopy obj) 
		{
        return (obj.group_id == groupId); 
    	}));
    	
		// List.Sort is not stable, so copies that share a list_num may come out in any order among
		// themselves.
		lstCopyConfig.Sort(delegate(CopyConfigCopy x, CopyConfigCopy y) 
		{
        return x.list_num.CompareTo(y.list_num);
    	}); 
    	
		return lstCopyConfig;
	}
	
	public static CopyConfigCopy[] getAll()
	{
		return _config.copy;
	}
	
	#region copy history info
	public static CopyHistoryInfo[] getAllCopyHistoryInfos()
	{
		return copyHistoryInfoList.ToArray();
	}
	
	public static CopyHistoryInfo findCopyHistoryInfo(string id)
	{
		return copyHistoryInfoList.Find(delegate(CopyHistoryInfo obj)
			{
				return obj.id == id;
			}); 
	}
	
	public static void updateCopyHistoryInfo(string id, int score)
	{
		// This is an upsert keyed on id. An existing record has its score replaced, not compared,
		// so a lower score overwrites a higher one.
		CopyHistoryInfo copyHistoryInfo = findCopyHistoryInfo(id);
		if (copyHistoryInfo != null)
		{
			copyHistoryInfo.score = score;
		}
		else
		{
			CopyHistoryInfo obj = new CopyHistoryInfo();
			obj.id = id;
			obj.score = score;
			copyHistoryInfoList.Add(obj);
		}
	}
	#endregion
 } 
