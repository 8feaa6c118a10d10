/*
 * Moves the camera with the projectile clone along x only, holding y at 2 and z at -10, and clamps
 * x between -11 and limitCam.
 */
using UnityEngine;

public class Camara : MonoBehaviour {

    public GameObject bala;

    public float posX;
    public float posY;

    public float limitCam;

	void Start ()
    {
	
	}
	
	void  Update ()
    {
        bala = GameObject.Find("proyectil(Clone)");
        // Until a projectile has been spawned, the camera keeps its last position.
        if (bala == null)
            return;
        posX = bala.transform.localPosition.x;
        posY = bala.transform.localPosition.y;

        gameObject.transform.localPosition = new Vector3(posX, 2.0f, -10.0f);

        if(transform.localPosition.x <= -11.0f)
        {
            gameObject.transform.localPosition = new Vector3(-11.0f, 2.0f, -10.0f);
        }

        if(transform.localPosition.x >= limitCam)
        {
            gameObject.transform.localPosition = new Vector3(limitCam, 2.0f, -10.0f);
        }
	}

    void FollowProyectil()
    {

    }
}
