/*
 * One monster placement inside a SceneMap, read from same-named attributes. x, y and z are
 * separate floats. appear_mono, appear_params, appear_play_MusicControl and appear_play_movie stay
 * strings and are null when absent; every absent number reads as 0.
 */
using System.Xml.Serialization;

namespace Schemas
{
	public class SceneMapMonster
	{
		[XmlAttribute] public string id;
		[XmlAttribute] public int idx;
		[XmlAttribute] public int prevIdx;
		[XmlAttribute] public int count;
		[XmlAttribute] public float delay;
		[XmlAttribute] public float x;
		[XmlAttribute] public float y;
		[XmlAttribute] public float z;
		[XmlAttribute] public string appear_mono;
		[XmlAttribute] public string appear_params;
		[XmlAttribute] public int appear_mode;
		[XmlAttribute] public float appear_mode_in_range_x;
		[XmlAttribute] public float appear_mode_in_range_z;
		[XmlAttribute] public int appear_mode_one_by_one_reset;
		[XmlAttribute] public string appear_play_MusicControl;
		[XmlAttribute] public string appear_play_movie;
	}
}
