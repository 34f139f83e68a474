/*
 * Moves a game object to a layer looked up by name; the normal and skill layer names are shared
 * static fields.
 */
using UnityEngine;

public class LayerCollisionController : MonoBehaviour {

	public static string normalLayerName = "Player";
	public static string invisibleLayerName = "PlayerUsingSkill";

	public static void ChangeLayer(GameObject gameObject, string layerName)
	{
		gameObject.layer = LayerMask.NameToLayer(layerName);
	}
}
