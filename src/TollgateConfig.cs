/*
 * Loads TollgateConfig.xml into a static Schemas.TollgateConfig and looks up tollgates and stages
 * in it. loadFromLocal must run before any lookup, since every method reads that static config.
 * This global class shares its name with the schema class, so the schema type is always written in
 * full.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Schemas;

public class TollgateConfig
{
	/// <summary>
	/// Null until loadFromLocal runs.
	/// </summary>
	protected static Schemas.TollgateConfig config;
	
	public static void loadFromLocal()
	{
		XmlDocument doc=Config.getLocalXmlDoc("/TollgateConfig.xml");
		MemoryStream ms=new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
		XmlSerializer Serializer=new XmlSerializer(typeof(Schemas.TollgateConfig));
		config=Serializer.Deserialize(ms) as Schemas.TollgateConfig;
	}
	
	public static TollgateConfigTollgate[] getAll()
	{
		return config.tollgate;
	}
	
	/// <summary>
	/// A tollgate's id is its copy's id.
	/// </summary>
	public static TollgateConfigTollgate findById(string id)
	{
		// Matches the string id exactly; Array.Find gives null when no tollgate matches.
		return Array.Find(config.tollgate,delegate(TollgateConfigTollgate obj){
			return obj.id==id;
		});
	}
	
	public static TollgateConfigTollgateStage findStageById(string tollgateId,int stageId)
	{
		return Array.Find(findById(tollgateId).stage,delegate(TollgateConfigTollgateStage obj){
			return obj.id==stageId;
		});
	}
}
