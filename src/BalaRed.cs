/*
 * Fires a projectile once: on Start it reads the aim angle and charged force from the HUDRed on
 * "GameplayController" and applies one impulse. The angle gives a unit direction, so the HUD force
 * sets its size, and the HUD charge is then reset.
 */
using UnityEngine;

//	bala
//
public class BalaRed : MonoBehaviour {
	public HUDRed	hud;
	public int		angulo;
	public float	impulse;
	public Rigidbody2D proyectil;
	public Vector2	Fuerza = new Vector2(3f, 1f);
	private bool	maxAlt;


	void Start () {
		proyectil = GetComponent<Rigidbody2D>();
		hud = GameObject.Find("GameplayController").GetComponent<HUDRed>();
		angulo = hud.angulo;
		FuerzaDeImpulso();
	}

	void Update(){
	}

	void FuerzaDeImpulso(){
		impulse = hud.force;
		if (hud.playerWhoIsIt == 0) {
			// With angulo 30, player 0 gets (-0.866, 0.5) and player 1 gets (0.866, 0.5). Any
			// other playerWhoIsIt value applies no force.
			Fuerza.y = Mathf.Sin (angulo * Mathf.Deg2Rad);
			Fuerza.x = Mathf.Cos (angulo * Mathf.Deg2Rad) * -1;
			proyectil.AddForce (Fuerza * impulse, ForceMode2D.Impulse);
		}
		else if (hud.playerWhoIsIt == 1) {
			Fuerza.y = Mathf.Sin (angulo * Mathf.Deg2Rad);
			Fuerza.x = Mathf.Cos (angulo * Mathf.Deg2Rad);
		 	proyectil.AddForce (Fuerza * impulse, ForceMode2D.Impulse);	
		}
		// This runs after impulse has been read, so the next shot starts its charge from zero.
		hud.force = 0;
		hud.forceBar.size = 0;
		
	}
	
	void FuerzaConstante(){
		
		if(proyectil.position.y <= 7.5 && !maxAlt)
		{
			FuerzaDeImpulso();
		}
		else{
			maxAlt = true;
		}

	}
	
		
	
}
