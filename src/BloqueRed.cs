/*
 * Breakable networked block. A collider tagged "bullet" uses up its hits. At zero, the block and
 * the bullet are destroyed and a debris object is spawned over Photon. Trigger overlaps with
 * "block" colliders set a flag, and any trigger exit clears it.
 */
using UnityEngine;

//	bloque
//
public class BloqueRed : Photon.PunBehaviour {

	public bool				dragging;
	
	private float			distance;
	public bool				dropable;
	private Vector3			startPosition;
	public Rigidbody2D		rigid;
	public Renderer			render;
	public Collider2D		myCollider;
	private int 			cont;
	private FortressBuildControl		numObjs;
	public int				type;
	private Grill			grill;
	public GameObject		pieces;
	public int				hits;
	public Panel			panel;
	private bool			colissionBlock;
	public AudioClip		soundfx;
	public AudioSource 		audioSource;
	public bool				gameplay;
	
	private Color mouseOverColor = Color.blue;
	
	private Color originalColor = Color.yellow;
	
	
	void Start(){
		startPosition = transform.position;
		cont = 0;
		// Since hits starts at 1, the first bullet collision brings it to 0 and destroys the
		// block.
		hits = 1;
		grill = GameObject.Find ("Grill").GetComponent<Grill>();
		gameplay = false;
	}
	
	void  Awake (){
	}
	
	
	void OnMouseEnter() {
	}
	
	
	void OnMouseExit() {
	}
	
	void onMouseMove() {
		
		
	}
	
	void OnMouseDown(){
	}
	
	void OnMouseUp() {
	}
	
	void Update(){
	}
	
	void FixedUpdate(){
	}
	
	void OnTriggerStay2D(Collider2D other) {
	}
	
	void OnCollisionEnter2D(Collision2D coll) {
		
		if(coll.gameObject.tag == "bullet")
		{
			hits -= 1;
			if (hits == 0){
				Destroy (this.gameObject);
				Destroy(coll.gameObject);
				// PhotonNetwork.Instantiate loads the prefab by name from a Resources folder, so
				// the prefab named by pieces.name must be stored there.
				GameObject piecesClone = PhotonNetwork.Instantiate (pieces.name, transform.position, transform.rotation, 0);
				
				// The debris takes the block's scale, so resized blocks break into pieces of
				// matching size.
				piecesClone.transform.localScale = transform.localScale;
			}
		}
		}
	
	void OnTriggerEnter2D(Collider2D other) {
		
		if(other.tag == "block"){
			colissionBlock = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D other) {
		// This runs on leaving any trigger, whatever its tag, so both flags are cleared.
		dropable = false;
		colissionBlock = false;
		
	}
}
