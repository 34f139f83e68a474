using UnityEngine;

/// <summary>
/// Placeholder with empty Unity callbacks.
/// </summary>
public class KankuroSkillHelper : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
