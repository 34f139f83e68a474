/*
 * On a successful roll, this enemy plays its Teleport animation, retags itself as Teleporting,
 * shows the defend text and may switch the game to MODE_DEF. SetNormalTag restores the Enemy tag
 * and clears the teleport flag.
 */
using UnityEngine;

public class TeleportEnemy : EnemyControler {
    public float percentTeleport;
    public bool isTeleporting;
    public float percentCounter;

    public void Teleport()
    {
        // isTeleporting blocks a second teleport until SetNormalTag clears it.
        if (Random.value < percentTeleport && !isTeleporting)
        {
            isTeleporting = true;
            animator.Play("Teleport");
            gameObject.tag = "Teleporting";
            ResultTextControler.instance.ShowInfoText(TypeText.TYPE_DEFEND);
            if (Random.value < percentCounter)
            {
                GameController.Instance.mode = GameController.MODE_DEF;
            }
            SoundManager.Instance.TeleportSound();
            StopAllCoroutines();

        }
        else
        {
            Debug.Log("ko teleprot dc ");
        }
    }

    public void SetNormalTag()
    {
        gameObject.tag = "Enemy";
        isTeleporting = false;
    }
}
