/*
 * Prepares a level scene around the fortress carried over from the build scene. The Grill object
 * is found by name, its sprite is hidden, the walls are deactivated, and the Grill is moved beside
 * the catapult at double scale. The class also applies the saved music volume, and Nextlevel loads
 * the scene after the one numbered by the saved "level".
 */
using UnityEngine;

public class GameplayControl : MonoBehaviour
{

    FortressBuildControl fortressBuild;
    public GameObject fortress;
    public GameObject wall;
    public DragObject bloque;

    public AudioSource musica;
    public float musicVol;
    public GameObject catapulta;

    void Start()
    {
        Destroy(GameObject.Find("AudioBgMainMenu"));

        catapulta = GameObject.Find("catapulta");
        // This is the Grill kept alive by FortressBuildControl; the placed blocks are its
        // children, so they move and scale with it.
        fortress = GameObject.Find("Grill");

        fortress.GetComponent<SpriteRenderer>().enabled = false;

        wall = GameObject.Find("walls");
        wall.SetActive(false);

        // Example: with the catapult at (10, 0), the fortress goes to (4, 5.5); the Vector2
        // converts with z set to 0.
        fortress.transform.position = new Vector2(catapulta.transform.position.x - 6.0f, catapulta.transform.position.y + 5.5f);
        fortress.transform.localScale = new Vector2(2.0f, 2.0f);


        loadVol();
        musica.volume = musicVol;

    }


    void Update()
    {

    }

    public void Nextlevel()
    {
        // Level N for N from 1 to 19 loads LevelN+1, so 7 loads Level8; at 20 or any other value
        // nothing loads.
        switch (PlayerPrefs.GetInt("level"))
        {
            case 1:
                Application.LoadLevel("Level2");
                break;
            case 2:
                Application.LoadLevel("Level3");
                break;
            case 3:
                Application.LoadLevel("Level4");
                break;
            case 4:
                Application.LoadLevel("Level5");
                break;
            case 5:
                Application.LoadLevel("Level6");
                break;
            case 6:
                Application.LoadLevel("Level7");
                break;
            case 7:
                Application.LoadLevel("Level8");
                break;
            case 8:
                Application.LoadLevel("Level9");
                break;
            case 9:
                Application.LoadLevel("Level10");
                break;
            case 10:
                Application.LoadLevel("Level11");
                break;
            case 11:
                Application.LoadLevel("Level12");
                break;
            case 12:
                Application.LoadLevel("Level13");
                break;
            case 13:
                Application.LoadLevel("Level14");
                break;
            case 14:
                Application.LoadLevel("Level15");
                break;
            case 15:
                Application.LoadLevel("Level16");
                break;
            case 16:
                Application.LoadLevel("Level17");
                break;
            case 17:
                Application.LoadLevel("Level18");
                break;
            case 18:
                Application.LoadLevel("Level19");
                break;
            case 19:
                Application.LoadLevel("Level20");
                break;
        }
    }

    private void loadVol()
    {
        // A missing key reads as 0, which mutes the music.
        musicVol = PlayerPrefs.GetFloat("musicVol");        
        PlayerPrefs.GetFloat("sfxVol");
        
    }
}
