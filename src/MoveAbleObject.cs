/*
 * Moves the object each frame by moveSpeedX and moveSpeedY units per second, with the X step
 * multiplied by GetIntDirection.
 */
using UnityEngine;

public class MoveAbleObject : MyGameObject
{

    public float moveSpeedX;
    public float moveSpeedY;

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = transform.position;

        pos.x += moveSpeedX * Time.deltaTime * GetIntDirection();
        pos.y += moveSpeedY * Time.deltaTime;

        transform.position = pos;
    }
}
