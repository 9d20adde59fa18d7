/*
 * The ragdoll removes itself three seconds after it starts and turns its collider off after half a
 * second. AddForceAtPoint pushes its rigidbodies along a shot ray, with random strength and
 * chance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ragdoll : MonoBehaviour {

	public Transform mainPart;
	public Transform head;

	public virtual  IEnumerator Start ()   {
		Destroy(transform.gameObject, 3);
		yield return  new WaitForSeconds(0.5f);
		collider.enabled=false;
	}
	
	public virtual void AddForceAtPoint(Ray ray, int hitPart, int enmType)
    {
        int rndom;
        
        // A nonzero enemy type is pushed along the ray, while type 0 has its main part pushed back
        // against it.
        if (enmType != 0 )
        {
            if (hitPart== 0)
            {
            	// Integer Random.Range(0,10) gives 0 to 9, so a hit on part 0 pushes the body 4
            	// times in 10.
            	rndom= Random.Range(0,10);
                if (rndom < 4)
                    mainPart.rigidbody.AddForce(ray.direction * (Random.Range(500, 2000)));
            }
            	
            // The head is pushed half the time, whatever part was hit.
            rndom= Random.Range(0,2);
            if(rndom== 0)
                head.rigidbody.AddForce(ray.direction * (Random.Range(300, 600)));
        }
        else
        {
          	mainPart.rigidbody.AddForce(-ray.direction * (Random.Range(500, 1000)));
        }

    }

	public virtual void Awake ()   {
	}

	public virtual void Update ()   {
	}
}
