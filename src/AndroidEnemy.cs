/*
 * Each frame while health is above zero, this enemy casts a leftward ray and rolls a chance to
 * defend against each new object tagged Skill that it meets. A successful defend turns canDefend
 * off until a coroutine turns it back on 16.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class AndroidEnemy : EnemyControler
{
    public float percentUseSpecial;
    RaycastHit2D[] hits;
    public Transform rayOrigion;
    public float rayLength;
    public bool canDefend;
    public float percentCounter;
    GameObject rolledSkill;

    void Update()
    {
        if (health > 0f)
        {
            Debug.DrawRay(rayOrigion.position, Vector2.left * rayLength, Color.red);
            // RaycastAll returns every collider along the ray, not only the nearest, so more than
            // one skill can be rolled for in a single frame.
            hits = Physics2D.RaycastAll(rayOrigion.position, Vector2.left, rayLength);
            if (hits.Length > 0 && canDefend)
            {
                foreach (RaycastHit2D hit in hits)
                {
                    // One roll for each skill object, however many frames it stays on the ray.
                    if (hit.collider.gameObject.tag == "Skill" && hit.collider.gameObject != rolledSkill)
                    {
                        rolledSkill = hit.collider.gameObject;
                        Defend();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the animator to Idle after 1.5 seconds, then allows defending again 15 seconds after
    /// that.
    /// </summary>
    IEnumerator SetCanDefend()
    {
        yield return new WaitForSeconds(1.5f);
        animator.Play("Idle");
        yield return new WaitForSeconds(15f);
        canDefend = true;
    }

    public void Defend()
    {
        if (health < 0)
        {
            return;
        }

        // Random.value lies in [0,1], so percentUseSpecial acts as a probability: 0.3 gives about
        // a 30% chance, and 0 never defends.
        if (Random.value < percentUseSpecial)
        {
            StartCoroutine(SetCanDefend());
            canDefend = false;
            SoundManager.Instance.MakeMassCharge();
            animator.Play("Defend");
            if (Random.value < percentCounter)
            {
                // A second roll, made only after a successful defend, can switch the game into
                // MODE_DEF.
                GameController.Instance.mode = GameController.MODE_DEF;
            }
            ResultTextControler.instance.ShowInfoText(TypeText.TYPE_DEFEND);

        }
    }

    protected override void GetDamage(float damage)
    {
        base.GetDamage(damage);
    }
}
