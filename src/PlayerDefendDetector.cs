/*
 * Each frame, a rightward ray looks for enemy skills, and each one found can trigger at most one
 * roll for a defend animation before further hits are ignored for delayBetweenCastTime. ChangeTag
 * marks the object as Teleporting, and ReturnIdleAfterTeleport restores Idle and the Player tag
 * after teleportDefendDelayTime.
 */
using UnityEngine;
using System.Collections;

public class PlayerDefendDetector : MonoBehaviour {
    public string defendSkillName;
    public float teleportDefendDelayTime;
    public float rayLength;
    RaycastHit2D[] hits;
    public Transform rayOrigion;
    bool hasTouch;

    public float percentUseSpecial;

    public float delayBetweenCastTime = 3f;


    void Update()
    {
        Debug.DrawRay(rayOrigion.position, Vector2.right * rayLength, Color.red);
        hits = Physics2D.RaycastAll(rayOrigion.position, Vector2.right, rayLength);

        foreach (RaycastHit2D hit in hits)
        {

            if (hit.collider.gameObject.tag == "Skill" && (hit.collider.gameObject.GetComponent<SkillObject>().isSkillOfEnemy) || hit.collider.gameObject.tag == "SkillEnemy")
            {
                if (!hasTouch)
                {
                    if (Random.value < percentUseSpecial)
                    {
                        GetComponent<Animator>().Play(defendSkillName);
                    }
                    // Set whether or not the roll succeeds, so one roll covers the whole delay (3
                    // seconds by default); the coroutine then clears the flag.
                    hasTouch = true;
                    StartCoroutine(EnableHasTouch());
                }

            }
        }
    }

    IEnumerator EnableHasTouch()
    {
        yield return new WaitForSeconds(delayBetweenCastTime);
        hasTouch = false;
    }

    public void ChangeTag()
    {
        gameObject.tag = "Teleporting";
    }

    public IEnumerator ReturnIdleAfterTeleport()
    {
        yield return new WaitForSeconds(teleportDefendDelayTime);
        GetComponent<Animator>().Play("Idle");
        gameObject.tag = "Player";
    }
}
