/*
 * On contact with a Player-tagged object, spawns destroyObstacle at this pose and destroys this
 * object.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{

    public GameObject destroyObstacle;


    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            Instantiate(destroyObstacle, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
