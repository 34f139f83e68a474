/*
 * Integer codes for result texts, such as those passed to ResultTextControler.ShowInfoText.
 */
using UnityEngine;

public class TypeText {
	public static int TYPE_MISS = 0, TYPE_ATTACK = 1, TYPE_DEFEND = 2, TYPE_SUCCESS = 3, TYPE_FAIL = 4;
}
