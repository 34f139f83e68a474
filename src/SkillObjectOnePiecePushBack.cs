/*
 * Each PushBack call applies the fixed force (xForce, yForce) once to the spawned enemy's
 * rigidbody.
 */
using UnityEngine;

public class SkillObjectOnePiecePushBack : SkillObjectOnePiece {

    public float xForce;

    public float yForce;

    public void PushBack()
    {
        PlayerSpawner.instance.enemyController.rig2d.AddForce(new Vector2(xForce, yForce));
    }
}
