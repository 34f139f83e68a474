/*
 * Scene-wide spawner for hit particles and pickups. Awake keeps the first instance in the static
 * Instance. The Gen effect methods pick a particle prefab from effects or skillEffect and place it
 * at the struck object's BoxCollider2D centre, while the pickup methods drop coin, health, mana or
 * weapon prefabs at height 0.4. Every particle goes through the private instantiate, which sets z
 * to 0, puts it on the Effect sorting layer and schedules its destruction.
 */
using UnityEngine;

/// <summary>
/// Special effects helper. 
/// </summary>
public class SpecialEffectsHelper : MonoBehaviour
{
    public static SpecialEffectsHelper Instance;

    /// <summary>
    /// The last entry is used for dust and the second-to-last for the sword effect. With 10
    /// entries, the random pick covers 0 to 5, the sword effect uses 8 and dust uses 9.
    /// </summary>
    public ParticleSystem[] effects;
    public ParticleSystem[] skillEffect;
    public GameObject coin;
    public GameObject health;
    public GameObject mana;
    public GameObject weapon;

    void Awake()
    {
        // A later instance leaves Instance unchanged and is not destroyed.
        if (Instance != null)
        {
        }
        else
        {
            Instance = this;
        }
    }


    
    public void HitEffect(int type, Vector3 position, Quaternion rotation)
    {
        instantiate(effects[type], position, rotation);
    }

 
    public void DustEffect(Vector3 position, Quaternion rotation)
    {
        instantiate(effects[effects.Length - 1], position, rotation);
    }

    //Sinh ra Effect dua vao Enemy bi chem
    public void GenRandomEffect(GameObject enemy)
    {
        //Nguyen tac cua sinh qua sword = sinh ngau nhien tu 0 ---> sophantu - 4 (lo bi hut mau main vs mana)
        int index = Random.Range(0, effects.Length - 4);
        // The int range excludes its maximum, so the last four entries are never picked at random.
        HitEffect(index, enemy.GetComponent<BoxCollider2D>().bounds.center, enemy.transform.rotation);
    }
	
	public void GenRandomSkillEffect(GameObject enemy)
	{
		// Any entry of skillEffect can be picked, since the upper bound is the array length and is
		// excluded.
		int index = Random.Range(0, skillEffect.Length);
		instantiate(skillEffect[index],enemy.GetComponent<BoxCollider2D>().bounds.center, enemy.transform.rotation);
	}
	
	public void GenSwordSkillEffect(GameObject enemy)
	{
		HitEffect(effects.Length-2, enemy.GetComponent<BoxCollider2D>().bounds.center, enemy.transform.rotation);
	}

    public void GenCoin(Vector3 position)
    {
        // Only the height is forced to 0.4; x and z are kept from the given position.
        Vector3 pos = new Vector3(position.x, 0.4f, position.z);
        Instantiate(coin, pos, Quaternion.identity);

    }

    public void GenWeapon(Vector3 position)
    {
        Vector3 pos = new Vector3(position.x, 0.4f, position.z);
        Instantiate(weapon, pos, Quaternion.identity);
    }

    public void GenHealth(Vector3 position)
    {
        Vector3 pos = new Vector3(position.x, 0.4f, position.z);
        Instantiate(health, pos, Quaternion.identity);
    }

    public void GenMana(Vector3 position)
    {
        Vector3 pos = new Vector3(position.x, 0.4f, position.z);
        Instantiate(mana, pos, Quaternion.identity);
    }


    private ParticleSystem instantiate(ParticleSystem prefab, Vector3 position, 
        Quaternion rotation)
    {
        // z is forced to 0 whatever the given position, keeping particles on the 2D plane.
        ParticleSystem newParticleSystem = Object.Instantiate(prefab,
                                                            new Vector3(position.x, position.y, 0), rotation);

        newParticleSystem.GetComponent<Renderer>().sortingLayerName = "Effect";
        // The copy is destroyed after its particles' start lifetime, so each effect cleans itself
        // up.
        Destroy(newParticleSystem.gameObject, newParticleSystem.startLifetime);
        return newParticleSystem;
    }


}
