/*
 * Coin counter label. It shows 0 at Start and shows DataScript's coin count only when UpdateCoin
 * is called through the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Coin : MonoBehaviour {
    public static UI_Coin instance;
	
	public Text txt_numCoin;


	// Use this for initialization
    void Awake()
    {
        instance = this;
    }
	void Start () {
		txt_numCoin.text = "0";
	}
	
	public void UpdateCoin()
	{
		txt_numCoin.text = DataScript.Instance.GetCoin() + "";
	}
}
