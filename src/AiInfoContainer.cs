/*
 * Wraps one AIInfo under an XML root named MonsterCollection. Save writes it to a file path, Load
 * reads a Unity Resources text asset, and LoadFromText parses a string already in memory.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;


[XmlRootAttribute("MonsterCollection")]
public class AiInfoContainer
{
    public AIInfo aiInfo;

    /// <summary>
    /// XmlSerializer requires a public parameterless constructor.
    /// </summary>
    public AiInfoContainer()
    {
    }

    public void Save(string path)
    {
        var serializer = new XmlSerializer(typeof(AiInfoContainer));
        using (var stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }

    public static AiInfoContainer Load(string path)
    {
        // The Resources path has no file extension; if no TextAsset is found, _xml is null and
        // reading its text throws.
        var _xml = Resources.Load(path) as TextAsset;
        var serializer = new XmlSerializer(typeof(AiInfoContainer));
        using (var stream = new StringReader(_xml.text))
        {
            return serializer.Deserialize(stream) as AiInfoContainer;
        }
    }

    public static AiInfoContainer LoadFromText(string text)
    {
        var serializer = new XmlSerializer(typeof(AiInfoContainer));
        return serializer.Deserialize(new StringReader(text)) as AiInfoContainer;
    }
    
}
