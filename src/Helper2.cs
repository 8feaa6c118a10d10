/*
 * Runs a timed on-screen tutorial that walks the player through the control buttons, then starts
 * the match and hides itself. The only entry point is Start, which looks up the HUD and launches
 * the Tutorial coroutine. That coroutine moves this panel and a pointer image between fixed local
 * positions while swapping the dialogue text, with waits in between. When it ends, it hands
 * control to HUD.Fight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Helper2 : MonoBehaviour {

	public Text dialogo;
	public Image manita;
	public int pasos;
	public bool soltar;
	public GameObject tuto;

	public Sprite msk1;
	public Sprite msk2;
	public Sprite msk3;
	public Sprite msk4;
	public Sprite msk5;

	/// <summary>
	/// Any Inspector value is replaced in Start by the HUD found on the scene object named
	/// GameplayController.
	/// </summary>
	public HUD juego;

	// Use this for initialization
	void Start () {
		// If no object with this exact name exists, Find returns null and the GetComponent call
		// throws, so the tutorial never starts.
		juego = GameObject.Find ("GameplayController").GetComponent<HUD> ();
		StartCoroutine (Tutorial ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public IEnumerator Tutorial () {
		yield return new WaitForSeconds (2);
		dialogo.text = "Ahora Veamos los Botones";
		yield return new WaitForSeconds (2);
		transform.localPosition = new Vector2 (0, -150);
		manita.gameObject.SetActive (true);
		manita.transform.localPosition = new Vector2 (-200, -150);
		// Rotate is relative, so each run of Tutorial adds another 90 degrees to the pointer's
		// current rotation.
		manita.transform.Rotate (0, 0, 90);
		dialogo.text = "Con este SUBES el angulo";
		yield return new WaitForSeconds (3);
		transform.localPosition = new Vector2 (70, -150);
		manita.transform.localPosition = new Vector2 (-150, -200);
		dialogo.text = "Con este BAJAS el angulo";
		yield return new WaitForSeconds (3);
		transform.localPosition = new Vector2 (0, -70);
		manita.transform.localPosition = new Vector2 (0, -200);
		dialogo.text = "Y con este DISPARAS";
		yield return new WaitForSeconds (3);
		dialogo.text = "Debes dejarlo presionado";
		yield return new WaitForSeconds (3);
		dialogo.text = "Para Obtener la fuerza deseada";
		yield return new WaitForSeconds (3);
		transform.localPosition = new Vector2 (0, 0);
		manita.gameObject.SetActive (false);
		dialogo.text = "Eso es Todo";
		yield return new WaitForSeconds (3);
		dialogo.text = "Adioooos!!!";
		yield return new WaitForSeconds (2);
		// Fight begins after 2+2+3+3+3+3+3+3+2 = 24 seconds. It is started from this component, so
		// it runs under this object's coroutine scheduler.
		StartCoroutine (juego.Fight());
		// Setting alpha to zero makes both panels invisible at once while they stay active during
		// the final wait.
		tuto.GetComponent<Image> ().color = new Color32 (0,0,0,0);
		GetComponent<Image> ().color = new Color32 (0,0,0,0);
		dialogo.gameObject.SetActive (false);
		yield return new WaitForSeconds (4);
		// The tutorial root is deactivated 4 seconds after Fight starts.
		tuto.SetActive (false);

	}


}
