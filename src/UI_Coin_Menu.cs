/*
 * Menu coin label that rewrites DataScript's coin count every frame in Update. UpdateCoin only
 * makes the change visible before the next frame; Awake publishes the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Coin_Menu : MonoBehaviour
{
    public Text txt_numCoin;
    public static UI_Coin_Menu instance;



    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        txt_numCoin.text = DataScript.Instance.GetCoin() + "";
    }

    public void UpdateCoin()
    {
        txt_numCoin.text = DataScript.Instance.GetCoin() + "";
    }
}
