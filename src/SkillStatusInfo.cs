/*
 * Loads skill cooldowns from an XML Resources asset rooted at SkillInfo, with each value held in a
 * skillCooldown element inside skillCooldowns.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
[XmlRootAttribute("SkillInfo")]
public class SkillStatusInfo {
	
	[XmlArray("skillCooldowns"),XmlArrayItem("skillCooldown")]
	public float[] skillCooldown;
	
	public SkillStatusInfo(){
	}

	public static SkillStatusInfo Load(string path)
    {
        var _xml = Resources.Load(path) as TextAsset;
        var serializer = new XmlSerializer(typeof(SkillStatusInfo));
        using (var stream = new StringReader(_xml.text))
        {
            return serializer.Deserialize(stream) as SkillStatusInfo;
        }
    }
}
