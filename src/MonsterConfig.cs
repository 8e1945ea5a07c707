/*
 * Holds the monster table in a static field loaded from local XML and answers lookups by id.
 * fromXml passes the document through a UTF-8 stream into XmlSerializer and keeps the schema
 * attribute it finds, so serialize can write it back. createMonster builds an empty wrapper under
 * a shared _Monster root and requests the model. Once the model loads, it becomes the wrapper's
 * body with normal-mapping shaders, and the wrapper is handed to the callback.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;
using UnityEngine;
public class MonsterConfig{
    public static Schemas.MonsterConfig config;
    public static string xsd = string.Empty;
    public static void loadFromLocal()
    {
        XmlDocument doc = Config.getLocalXmlDoc("/MonsterConfig.xml");
        fromXml(doc);
    }
    public static void loadFromRemote() { }

    public static void fromXml(XmlDocument doc)
    {
        Stream stream=new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
        XmlSerializer ser = new XmlSerializer(typeof(Schemas.MonsterConfig));
        // The schema location takes priority over the xmlns:xsd value; if neither attribute is
        // present, xsd keeps its earlier value.
        if (doc.SelectSingleNode("MonsterConfig").Attributes.GetNamedItem("xsi:noNamespaceSchemaLocation") != null)
        {
            xsd = doc.SelectSingleNode("MonsterConfig").Attributes.GetNamedItem("xsi:noNamespaceSchemaLocation").Value;
        }
        else if (doc.SelectSingleNode("MonsterConfig").Attributes.GetNamedItem("xmlns:xsd") != null)
        {
            xsd = doc.SelectSingleNode("MonsterConfig").Attributes.GetNamedItem("xmlns:xsd").Value;
        }
        config=ser.Deserialize(stream) as Schemas.MonsterConfig;
    }
    public static Schemas.MonsterConfigMonster findById(string id)
    {
       // Ids are matched by their string form, so a numeric id 1001 matches "1001"; when nothing
       // matches the result is null.
       return Array.Find(config.monster, delegate(Schemas.MonsterConfigMonster obj) { return obj.id.ToString() == id; });
    }

    public static Schemas.MonsterConfigMonster[] getAll()
    {
        return config.monster;
    }
    public static void serialize(string filename)
    {
        Stream stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read);
        // Passing false leaves the UTF-8 byte order mark out of the written file.
        System.Text.Encoding encoding=new System.Text.UTF8Encoding(false);
        XmlWriterSettings settings=new XmlWriterSettings();
        settings.Indent = true;
        settings.Encoding = encoding;
        XmlWriter writer = XmlWriter.Create(stream, settings);
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        // The stored schema value is written as the xsd namespace, next to the standard xsi
        // namespace.
        ns.Add("xsd", xsd);
        ns.Add("xsi","http://www.w3.org/2001/XMLSchema-instance");
        XmlSerializer ser = new XmlSerializer(typeof(Schemas.MonsterConfig));
        ser.Serialize(writer,MonsterConfig.config,ns);
        writer.Close();stream.Close();
    }

    public static GameObject createMonster( string id,onLoaded cb)
    {
        Schemas.MonsterConfigMonster data=findById(id);
        // The _Monster root is created on first use and found by name, so every monster shares one
        // parent.
        if (GameObject.Find("_Monster") == null)
        {
            new GameObject("_Monster");
        }
        GameObject monster_cover = GameObject.Instantiate(Resources.Load("Monster/monster")) as GameObject;
        // A wrapper for id 1001 named Wolf becomes "[1001]Wolf".
        monster_cover.transform.name = "["+id+"]"+data.name;
        monster_cover.transform.parent = GameObject.Find("_Monster").transform;
        monster_cover.transform.localPosition = Vector3.zero;
        monster_cover.transform.localEulerAngles = Vector3.zero;
        monster_cover.transform.localScale = Vector3.one;

        ResourceHelper.Instantiate("monster/" + data.model_name + "_monster", "monster/" + data.model_name + "_monster", 
            delegate(string name,UnityEngine.Object res)
            {
                GameObject obj = GameObject.Instantiate(res) as GameObject;
                obj.transform.name = "body";
                obj.transform.parent = monster_cover.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localEulerAngles = new Vector3(0, 0, 0);
                foreach (var mr in obj.transform.GetComponentsInChildren<MeshRenderer>())
                {
                    mr.material.shader = Shader.Find("Custom/Normal Mapping");                   
                    // _LandY receives the body's world height, which equals the wrapper's because
                    // the body sits at local zero.
                    mr.material.SetFloat("_LandY", obj.transform.position.y);
                }
                foreach (var mr in obj.transform.GetComponentsInChildren<SkinnedMeshRenderer>())
                {
                    mr.material.shader = Shader.Find("Custom/Normal Mapping");                    
                    mr.material.SetFloat("_LandY",obj.transform.position.y);
                }
                // cb receives the wrapper, not the loaded body, and only after the body is
                // attached and shaded.
                cb(name,monster_cover);
            },true
            );
        return monster_cover;
    }

}
