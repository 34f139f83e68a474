/*
 * Escapes by freezing the body as Static, then lifting it by deltaY; it stays frozen afterwards.
 */
using UnityEngine;

public class HakuEscape : MonoBehaviour
{
    Rigidbody2D rig2D;
    public float deltaY;
    void Start()
    {
        rig2D = GetComponent<Rigidbody2D>();
    }
    public void TeleportEscape()
    {
        rig2D.bodyType = RigidbodyType2D.Static;
        transform.position = new Vector2(transform.position.x, transform.position.y + deltaY);
    }
}
