/*
 * Fades all child sprites of a broken block, with alpha falling 0.01 per frame (zero after 100
 * frames), and destroys the object 1.5 seconds after its first frame.
 */
using UnityEngine;
using System.Collections;

public class BrokeBlock : MonoBehaviour {

    [Range(0.0f, 1.0f)] private float decr = 1.0f;  

    void Start() {
       

    }
    
	void Update () {
        StartCoroutine(Desapear());

        decr -= 0.01f;
        foreach (Transform piece in transform)
        {
            piece.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, decr);
            
        }

	}

    IEnumerator Desapear()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
	
}
