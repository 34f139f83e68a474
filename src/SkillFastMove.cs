/*
 * Moves the object along its local x at moveSpeed while isMoving. StartMove records the start
 * point and begins the run; FinishFastMoveAtk stops it, plays finishStateName and snaps back to
 * that point. Without StartMove first, the snap goes to (0, 0), since the stored fields start at
 * 0.
 */
using UnityEngine;

public class SkillFastMove : MonoBehaviour {

    public float moveSpeed;

    private float xPos;
    private float yPos;

    public bool isMoving;

    public float explosionX;
    public int typeExplosion;

    private bool hasAtk;

    public string finishStateName;

  

    // Update is called once per frame
    void Update () {
        if (isMoving)
        {
            transform.Translate(new Vector2(moveSpeed * Time.deltaTime,0));    
        }
        
    }

    public void StartMove()
    {
        xPos = transform.position.x;
        yPos = transform.position.y;
        isMoving = true;
    }

    public void FinishFastMoveAtk()
    {
        isMoving = false;
        GetComponent<Animator>().Play(finishStateName);
        hasAtk = false;
        transform.position = new Vector2(xPos, yPos);
    }


}
