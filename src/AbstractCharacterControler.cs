/*
 * Base character behaviour that caches the Animator and Rigidbody2D in Start for subclasses;
 * damage and death are empty virtual hooks that subclasses can override.
 */
using UnityEngine;

public class AbstractCharacterControler : MyGameObject
{

    #region variables

    public float health;

    [HideInInspector]
    public Animator animator;

    [HideInInspector]
    public Rigidbody2D rig2d;

    #endregion

    protected void Start()
    {
        // get component
        animator = GetComponent<Animator>();
        rig2d = GetComponent<Rigidbody2D>();
    }

    #region methods

    protected virtual void GetDamage(float damage){  
    }

    protected virtual void Die(){    
    }

    #endregion

}
