/*
 * Zeroes the assigned explosive's hitpoints when an object tagged Player collides with this one.
 */
using UnityEngine;

public class Collisionbarell : MonoBehaviour
{
    /// <summary>
    /// If unset, a Player collision throws.
    /// </summary>
    public explosive explo;

    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            explo.hitpoints = 0;
        }
    }

}
