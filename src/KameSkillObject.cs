/*
 * Grows a beam from a fixed origin each frame until it reaches maxSize, then destroys its parent.
 * It stretches the scale, keeps the near edge at origionPosition and moves kameEnd to the far
 * edge.
 */
using UnityEngine;

public class KameSkillObject : SkillObject {

    public float currentSize;
    public float startWidth;
    public float speed;

    public Transform origionPosition;
    public float maxSize;

    public GameObject kameEnd;
	// Use this for initialization
	void Awake () {
        // Collider width in world units at Awake is the reference for scale 1 in the later size
        // ratios.
        startWidth = GetComponent<BoxCollider2D>().bounds.size.x;
        currentSize = startWidth;
	}
	
	// Update is called once per frame
	void Update () {
		
        if(currentSize < maxSize)
        {
            // Growth is per frame and scaled by timeScale, not deltaTime, so it stops at timeScale
            // 0 and runs faster at higher frame rates.
            currentSize += speed *  Time.timeScale;

            transform.localScale = new Vector3(currentSize / startWidth, transform.localScale.y, transform.localScale.z);

            // The centre sits half the extra length past the origin, which keeps the near edge
            // fixed. Example: startWidth 2, currentSize 6, direction 1 gives x scale 3 and centre
            // at origin.x + 2, so the near edge stays at origin.x - 1.
            transform.position = new Vector2(origionPosition.position.x + (currentSize - startWidth) 
                / (2 * GetIntDirection()), origionPosition.position.y);

            kameEnd.transform.position = new Vector2(origionPosition.transform.position.x + currentSize * GetIntDirection(), kameEnd.transform.position.y);
        }
        else
        {
            Destroy(transform.parent.gameObject);
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {

    }

    public override int GetIntDirection()
    {
        // Reads the y component of the parent's rotation quaternion; any nonzero value counts as
        // facing left.
        return transform.parent.rotation.y == 0 ? 1 : -1;
    }

    void OnBecameInvisible()
    {
        Destroy(transform.parent.gameObject);
    }
}
