/*
 * Runs one side of a turn-based catapult duel. Button callbacks set held flags, and Update polls
 * them each frame to turn the aim arrow and charge the force bar. Disparo starts the player's shot
 * and then a timed CPU reply through coroutines, and the tiros field decides when the player may
 * fire again. Start has to find the scene objects by name before Update or the coroutines use
 * them. Update also shows the result panel once either side is dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class HUD : MonoBehaviour {
    public Button botonArriba;
    public Button botonAbajo;
    public Button fireButton;
    public GameObject flecha;
    /// <summary>
    /// Cached in Start. Update turns it one degree per frame while an angle button is held.
    /// </summary>
    Transform flechaTransform;
    public int angulo;
    public bool downPressed;
    public bool upPressed;
    public bool firePressed;
    public GameObject proyectil;
    /// <summary>
    /// Gate for firing. Disparo needs it at 1, CreaProyectil sets it to 0, and only TurnoCpu sets
    /// it back to 1.
    /// </summary>
    int tiros;
    public float force;
    public int velRotacion = 1;
    public int turno;
    public Scrollbar forceBar;

    public GameObject gameResults;
    public GameObject nextButton;
    Player player;
    public Player enemiy;
    public Text txtGanador;

    GameObject bala;

    public int level;
    
    public GameObject catapulta;
    public GameObject catapulta2;
    Animator animCatpult1;
    Animator animCatpult2;

    public Text init;

    public bool tuto;

    void Start() {
        init = GameObject.Find("Fight").GetComponent<Text>();
        // arriba control
        botonArriba = GameObject.Find("SubirAngulo").GetComponent<Button>();
        // abajo control
        botonAbajo = GameObject.Find("BajarAngulo").GetComponent<Button>();

        catapulta = GameObject.Find("catapulta");
        catapulta2 = GameObject.Find("catapulta (1)");

        angulo = 1;
        turno = 1;
        flechaTransform = GameObject.Find("flecha").GetComponent<Transform>();
        tiros = 1;
        player = GameObject.Find("Player(Clone)").GetComponent<Player>();
        bala = GameObject.Find("proyectil(Clone)");
        animCatpult1 = catapulta.GetComponent<Animator>();
        animCatpult2 = catapulta2.GetComponent<Animator>();

        // Only level 1 sets tuto. That blanks the countdown text and skips Fight, so the controls
        // are never hidden.
        switch(PlayerPrefs.GetInt("currentLevel")){
            case 1: init.text = string.Empty; tuto = true;
        break;
        }
        if(!tuto){
            StartCoroutine(Fight());
        }

        
    }

    void Update() {

        if (upPressed) {
            // The test runs before the step, so angulo can reach 91 (at 90 it passes and adds
            // one). The down branch likewise stops at 0.
            if (angulo <= 90) {
                angulo = angulo + 1;
                flechaTransform.Rotate(new Vector3(0f, 0f, 1f));
            }
        }

        if (downPressed) {
            if (angulo >= 1) {
                angulo = angulo - 1;
                flechaTransform.Rotate(new Vector3(0f, 0f, -1f));
            }
        }

        if (firePressed) {
            // The bar size is force/18. Below 14 the handle is red with green at force/9, so force
            // 9 gives yellow. From 14 up, green is force/18 and red is -force/18.
            force += 0.3f;
            forceBar.size = force / 18;
            if (force >= 14) {
                forceBar.handleRect.GetComponent<Image>().color = new Color(-force / 18, force / 18, 0f);

            } else {
                forceBar.handleRect.GetComponent<Image>().color = new Color(1f, (force / 18) * 2, 0f);

            }
            // The cap is applied after the bar update, so the bar can be drawn once with a value
            // above 22.
            if (force >= 22) {
                force = 22;
            }

        }

        // This runs every frame after a death, so a win saves the level again each frame. If both
        // sides are dead, the enemy check wins.
        if (!enemiy.isLive || !player.isLive)
                    {
                        if(!enemiy.isLive){
                            txtGanador.text = "YOU WIN";
                            PlayerPrefs.SetInt("level",level);
                            PlayerPrefs.Save();
                            print("Guardado: " + level); 
                        }else if(!player.isLive){
                            txtGanador.text = "YOU LOSE";
                            nextButton.SetActive(false);
                        }
                        gameResults.SetActive(true);
                    }
    }
    /// <summary>
    /// Clears all three held flags together.
    /// </summary>
    public void Soltar() {
        upPressed = false;
        downPressed = false;
        firePressed = false;

    }

    public void subirAngulo() {
        upPressed = true;
    }
    public void bajarAngulo() {
        downPressed = true;
    }
    public void Lanzar() {
        firePressed = true;
    }
    /// <summary>
    /// Starts the shot and the CPU turn at the same moment. TurnoCpu's first 8-second wait spans
    /// the player's shot.
    /// </summary>
    public void Disparo() {

        if (tiros == 1 && player.isLive) {
            StartCoroutine(CreaProyectil(catapulta,catapulta2));
            StartCoroutine(TurnoCpu());

        }

    }

    /// <summary>
    /// The spawn height always uses catapulta's y plus 5, whichever side fires. After spawning, the
    /// object cached as bala is moved to the opposite catapult's x.
    /// </summary>
    public IEnumerator CreaProyectil(GameObject catp1, GameObject catp2) {

        catp1.GetComponent<Animator>().SetBool("shoot", true);

        yield return new WaitForSeconds(0.3f);

        Instantiate(proyectil, new Vector2(catp1.transform.position.x, catapulta.transform.position.y + 5), Quaternion.identity);

        tiros = 0;
        bala.transform.localPosition = new Vector2(catp2.transform.position.x, bala.transform.position.y);
        catp1.GetComponent<Animator>().SetBool("shoot", false);
    }

    /// <summary>
    /// The fire button stays hidden until both 8-second waits pass with both sides alive. Each full
    /// round adds 2 to turno.
    /// </summary>
    public IEnumerator TurnoCpu() {
        fireButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(8f);
        turno++;
        if (enemiy.isLive) {
            StartCoroutine(CreaProyectil(catapulta2,catapulta));
            yield return new WaitForSeconds(8f);
            if (player.isLive) {
                turno++;
                tiros = 1;
                fireButton.gameObject.SetActive(true);

            }
        }
    }

    public IEnumerator Fight(){
        botonAbajo.gameObject.SetActive(false);
        botonArriba.gameObject.SetActive(false);
        fireButton.gameObject.SetActive(false);

        init.text = "3";
        yield return new WaitForSeconds(1f);
        init.text = "2";
        yield return new WaitForSeconds(1f);
        init.text = "1";
        yield return new WaitForSeconds(1f);
        // For any other Idioma value, "1" stays on screen for the last 0.7 seconds.
        if(PlayerPrefs.GetString("Idioma") == "en_US" ){
            init.text = "Fight";
        }else if(PlayerPrefs.GetString("Idioma") == "es_MX" ){
            init.text = "Batalla";
        }
        yield return new WaitForSeconds(0.7f);
        init.gameObject.SetActive(false);

        botonAbajo.gameObject.SetActive(true);
        botonArriba.gameObject.SetActive(true);
        fireButton.gameObject.SetActive(true);

    }

}
