/*
 * Spawns a copy of the miniBomb prefab at a marker transform, with a blast sound, each time
 * SumonMiniBomb is called. FinishSkillMultiBomb slows global time, waits, plays Final and restores
 * normal speed. It must be run with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class PicolloMultiBomb : MonoBehaviour {
	
	
	
	public float skillCenterTime; //thoi gian nha mini bomb
	public GameObject miniBomb;
	
	public Transform miniBombTransform;
	
	public float delayBeforeCanGetHit;
    public float timescale;
	
	//Su kien Animation nha minibomb
	public void SumonMiniBomb()
	{
		Instantiate(miniBomb, miniBombTransform.position, miniBombTransform.rotation);

        SoundManager.Instance.SmallBlastSound();
	}
	
	
	public IEnumerator FinishSkillMultiBomb()
	{
        Time.timeScale = timescale;
        // WaitForSeconds counts scaled time: with timescale 0.5 and skillCenterTime 2 it waits 1
        // scaled second, which is 2 real seconds.
        yield return new WaitForSeconds(skillCenterTime  * timescale);
		GetComponent<Animator>().Play("Final");
        Time.timeScale = 1;
	}
}
