/*
 * Sets up the fortress-building scene and launches the chosen level. Start removes the menu music,
 * keeps the Grill object alive across scene loads so the blocks parented to it reach the level
 * scene, applies the saved music volume, shows the saved king and, on level 1, opens the tutorial.
 * AcceptButton then destroys this scene's music source and loads the scene named for the saved
 * "currentLevel".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FortressBuildControl : MonoBehaviour
{

    public int numElements;
    public Button btnStart;
    public GameObject grill;

    public AudioSource musica;
    public float musicVol;

    public Sprite king_1;
    public Sprite king_2;
    public Sprite king_3;
    public Sprite king_4;
    public Sprite king_5;
    public Sprite king_6;

    public Image player;

    public GameObject Tuto;
    public GameObject helper;

    void Start()
    {
        Destroy(GameObject.Find("AudioBgMainMenu"));
        numElements = 0;
        grill = GameObject.Find("Grill");
        // GameplayControl in the level scene finds this same Grill by name and moves it next to
        // the catapult.
        DontDestroyOnLoad(grill);

        // GetFloat returns 0 for a missing key, so the music is silent until a volume has been
        // saved.
        loadVol();
        musica.volume = musicVol;
        DontDestroyOnLoad(musica);

        // A missing key (read as 0) or any value outside 1–6 leaves the Image's current sprite in
        // place.
        switch (PlayerPrefs.GetInt("userCharacter"))
        {
            case 1:
                player.sprite = king_1;
                break;

            case 2:
                player.sprite = king_2;
                break;

            case 3:
                player.sprite = king_3;
                break;

            case 4:
                player.sprite = king_4;
                break;

            case 5:
                player.sprite = king_5;
                break;

            case 6:
                player.sprite = king_6;
                break;
        }

        if (PlayerPrefs.GetInt("currentLevel") == 1)
        {
            StartCoroutine(Tutorial());
        }


    }

    void FixedUpdate()
    {

    }

    public void AcceptButton()
    {
        // Destroying the AudioSource component stops this music before the next scene, even though
        // it was marked to survive loads.
        Destroy(musica);
        // Values 1–20 load the scene LevelN with the same number and 21 loads Multiplayer; any
        // other value loads nothing, so the scene stays.
        switch (PlayerPrefs.GetInt("currentLevel"))
        {
            case 1:
                Application.LoadLevel("Level1");
                break;
            case 2:
                Application.LoadLevel("Level2");
                break;
            case 3:
                Application.LoadLevel("Level3");
                break;
            case 4:
                Application.LoadLevel("Level4");
                break;
            case 5:
                Application.LoadLevel("Level5");
                break;
            case 6:
                Application.LoadLevel("Level6");
                break;
            case 7:
                Application.LoadLevel("Level7");
                break;
            case 8:
                Application.LoadLevel("Level8");
                break;
            case 9:
                Application.LoadLevel("Level9");
                break;
            case 10:
                Application.LoadLevel("Level10");
                break;
            case 11:
                Application.LoadLevel("Level11");
                break;
            case 12:
                Application.LoadLevel("Level12");
                break;
            case 13:
                Application.LoadLevel("Level13");
                break;
            case 14:
                Application.LoadLevel("Level14");
                break;
            case 15:
                Application.LoadLevel("Level15");
                break;
            case 16:
                Application.LoadLevel("Level16");
                break;
            case 17:
                Application.LoadLevel("Level17");
                break;
            case 18:
                Application.LoadLevel("Level18");
                break;
            case 19:
                Application.LoadLevel("Level19");
                break;
            case 20:
                Application.LoadLevel("Level20");
                break;
            case 21:
                Application.LoadLevel("Multiplayer");
                break;
        }
    }

    private void loadVol()
    {
        musicVol = PlayerPrefs.GetFloat("musicVol");
        
    }

    public IEnumerator Tutorial()
    {
        Tuto.gameObject.SetActive(true);

        // Moves the helper once, by 5 units per second times one frame's deltaTime (about 0.083 at
        // 60 frames per second), before the one-second wait ends the coroutine.
        helper.GetComponent<RectTransform>().Translate(Vector2.left * 5.0f * Time.deltaTime);

        yield return new WaitForSeconds(1.0f);
    }
}
