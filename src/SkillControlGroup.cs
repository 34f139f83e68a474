/*
 * Single shared UI group whose overlay Images show each skill's state through fillAmount; UseSkill
 * fills the overlay at that index completely.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillControlGroup : MonoBehaviour
{
    public GameObject[] skillBtns;
    public Image[] overlayBtn;
    public static SkillControlGroup instance;
    void Awake()
    {
        instance = this;
    }
    public void UpdateSkillBtnStatus(int indexOfBtn, float value)
    {
        // indexOfBtn must be a valid overlayBtn index.
        overlayBtn[indexOfBtn].fillAmount = value;
    }

    public void UseSkill(int index)
    {
        UpdateSkillBtnStatus( index ,1f);
    }
}
