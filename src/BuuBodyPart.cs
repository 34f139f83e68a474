/*
 * Sends a projectile to a point offset vertically from the player. On arrival it snaps onto the
 * player, plays the target and damaged animations, and explodes after timeBeforeExplosion seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuuBodyPart : MyGameObject {

    bool hasTarget = false;
    public float damage;
    public float timeBeforeExplosion;
    public int typeExplosion;
    public float speed;
    public float deltaYPosition;

    Vector2 targetPoint;
    // Use this for initialization
    void Start () {
        // The destination is captured once at Start, so later player movement does not change
        // where the part flies.
        targetPoint = new Vector2(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y + deltaYPosition);
    }
	
	// Update is called once per frame
	void Update () {

        // MoveTowards never overshoots, so the distance reaches exactly 0. hasTarget then makes
        // the lock-on branch run only once, and later frames do nothing while the coroutine waits.
        if (Vector2.Distance(transform.position, targetPoint) > 0f && hasTarget==false)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetPoint, speed * Time.deltaTime);
        }
        else if(hasTarget==false)
        {
            transform.position = new Vector2(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y + deltaYPosition);
            hasTarget = true;

            GetComponent<Animator>().Play("Target");
            PlayerController.instance.animator.Play("Damaged");
            StartCoroutine(AutoExplosion());
        }
    }

    IEnumerator AutoExplosion()
    {
        yield return new WaitForSeconds(timeBeforeExplosion);
        EffectHelper.instance.GenExplosionEffect(typeExplosion, false);
        // Damage reaches the player through SendMessage("GetDamage") after the delay, and the part
        // then removes itself.
        PlayerController.instance.gameObject.SendMessage("GetDamage", damage);

        SoundManager.Instance.MakeMiniExplosionSound();
        Remove();
    }

    public void MakelightingChargeSound()
    {
        SoundManager.Instance.MakeLigntingCharge();
    }
}
