/*
 * Drives a customization screen with three carousels: catapult (1–5), block texture pack (1–5) and
 * king character (1–6). Next and Back buttons move a static browse index with wraparound and call
 * the matching Change method, which shows the sprite and tints it black while the saved "level"
 * keeps it locked. Only an unlocked entry is copied into the instance selection field and written
 * to PlayerPrefs, so the saved choice stays the last unlocked entry browsed. LoadElements, run
 * from Start, seeds each browse index from the saved keys.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Customize : MonoBehaviour
{

    //Catpaults sprites
    public Sprite cat1;
    public Sprite cat2;
    public Sprite cat3;
    public Sprite cat4;
    public Sprite cat5;
    
    //Block texture sprites
    public Sprite texture1_A;
    public Sprite texture1_B;
    public Sprite texture2_A;
    public Sprite texture2_B;
    public Sprite texture3_A;
    public Sprite texture3_B;
    public Sprite texture4_A;
    public Sprite texture4_B;
    public Sprite texture5_A;
    public Sprite texture5_B;

    //Character Sprites
    public Sprite king_1;
    public Sprite king_2;
    public Sprite king_3;
    public Sprite king_4;
    public Sprite king_5;
    public Sprite king_6;
    
    //ImageToChange
    public Image ImageCat;
    public Image TextureBlockSquare;
    public Image TextureBlockRect;
    public Image King;
    
    //Variable to save catapult user-selection
    public static int numCatapult;
    /// <summary>
    /// These are browse indices, like numCatapult above; being static, they are shared by every
    /// Customize instance.
    /// </summary>
    public static int numTexture;
    public static int numCharacter;
    /// <summary>
    /// Holds the last unlocked selection of each kind; only these values are written back to the
    /// saved keys.
    /// </summary>
    public int catapult;
    public int texturePack;
    public int character;

	void Start ()
    {        
        LoadElements();
        
	}
	
	void Update ()
    {
	    
	}
    
    public void LoadElements()
    {
        // A missing key reads as 0, and index 0 matches no case, so the image stays black until
        // Next or Back moves it into range (a catapult index of 0 goes to 1 with Next and to 5
        // with Back).
        catapult = PlayerPrefs.GetInt("cat");
        texturePack = PlayerPrefs.GetInt("texture");
        character = PlayerPrefs.GetInt("userCharacter");

        // Each index is set before its Change call, because that call reads the static index
        // rather than the saved value.
        numCatapult = catapult;
        // For an unlocked entry this writes the same number back to PlayerPrefs.
        CatapultImgChange();

        numTexture = texturePack;
        TextureBlockChange();

        numCharacter = character;
        CharacterChange();
    }
       
    public void BackMainMenu()
    {
        Destroy(GameObject.Find("AudioBgMainMenu"));
         
        // Loads the MainMenu scene by name; nothing is saved here, since each Change call has
        // already stored its unlocked choice.
        Application.LoadLevel("MainMenu");
    }


    //Buttons to change catapult
    public void NextCat()
    {
        // Wraps forward: from 5 the index becomes 6, then resets to 1.
        numCatapult++;

        if (numCatapult > 5)
        {
            numCatapult = 1;
        }
        
        CatapultImgChange();
    }


    public void BackCat()
    {

        // Wraps backward: from 1 the index becomes 0, then resets to 5.
        numCatapult--;

        if (numCatapult < 1)
        {
            numCatapult = 5;
        }
        
        CatapultImgChange();
    }


    //Switch between catapult image-display and user catapult-selecction
    public void CatapultImgChange()
    {
        // Darken the image until the catapult is known to be unlocked

        ImageCat.color = new Color32(0, 0, 0, 255);

        // Catapult 1 is always available. The others unlock only once the saved "level" reaches
        // 8, 12, 16 or 20. Below that level the sprite shows darkened and the saved "cat" keeps
        // its previous value.
        switch (numCatapult)
        {
            // Catapult 1 has no level check, so a missing "level" (read as 0) still allows it; an
            // index outside 1–5 matches no case and leaves the image black with nothing saved.
            case 1:
                ImageCat.sprite = cat1;
                ImageCat.color = new Color32(255, 255, 255, 255);
                catapult = 1;
                PlayerPrefs.SetInt("cat", catapult);
                PlayerPrefs.Save();
                break;
                

            case 2:
                ImageCat.sprite = cat2;

                // Example: at level 7, catapult 2 stays black and catapult keeps its last unlocked
                // value, say 1; at level 8 it lights up and "cat" becomes 2.
                if (PlayerPrefs.GetInt("level") >= 8)
                {
                    ImageCat.color = new Color32(255, 255, 255, 255);
                    catapult = 2;
                    PlayerPrefs.SetInt("cat", catapult);
                    PlayerPrefs.Save();
                }
                break;

            case 3:
                ImageCat.sprite = cat3;

                if (PlayerPrefs.GetInt("level") >= 12)
                {
                    ImageCat.color = new Color32(255, 255, 255, 255);
                    catapult = 3;
                    PlayerPrefs.SetInt("cat", catapult);
                    PlayerPrefs.Save();
                }
                break;

            case 4:
                ImageCat.sprite = cat4;

                
                if (PlayerPrefs.GetInt("level") >= 16)
                {
                    ImageCat.color = new Color32(255, 255, 255, 255);
                    catapult = 4;

                    PlayerPrefs.SetInt("cat", catapult);
                    PlayerPrefs.Save();
                }

                break;

            case 5:
                ImageCat.sprite = cat5;

                if (PlayerPrefs.GetInt("level") >= 20)
                {
                    ImageCat.color = new Color32(255, 255, 255, 255);
                    catapult = 5;
                    PlayerPrefs.SetInt("cat", catapult);
                    PlayerPrefs.Save();
                }
                break;
        }       
    }


    //Buttons to change block-texture
    public void NextTexture()
    {
        // Uses the same 1–5 wraparound as NextCat; the texture index moves independently of the
        // catapult index.
        numTexture++;

        if (numTexture > 5)
        {
            numTexture = 1;            
        }

        TextureBlockChange();
    }


    public void BackTexture()
    {
        // From 1 the index goes to 0 and wraps to 5.
        numTexture--;

        if (numTexture < 1)
        {
            numTexture = 5;
        }

        TextureBlockChange();
    }


    //Switch between block-texture image-display and user texture-selection
    public void TextureBlockChange()
    {
        //First darken both images

        TextureBlockSquare.color = new Color32(0, 0, 0, 255);
        TextureBlockRect.color = new Color32(0, 0, 0, 255);

        // Same rule as for catapults: texture 1 is always available, and packs 2–5 only from level
        // 8, 12, 16 or 20. Both block shapes share the pack and the tint.
        switch (numTexture)
        {
            case 1:
                // Each pack supplies an _A sprite for the square preview and a _B sprite for the
                // rectangular one.
                TextureBlockSquare.sprite = texture1_A;
                TextureBlockRect.sprite = texture1_B;

                TextureBlockSquare.color = new Color32(255, 255, 255, 255);
                TextureBlockRect.color = new Color32(255, 255, 255, 255);

                texturePack = 1;
                // The key is only staged here; the single Save after the switch commits whichever
                // value was set.
                PlayerPrefs.SetInt("texture", texturePack);

                break;
                

            case 2:
                TextureBlockSquare.sprite = texture2_A;
                TextureBlockRect.sprite = texture2_B;

                // From level 8 to 11, packs 1 and 2 can be selected; browsing to pack 3 then shows
                // it darkened and leaves "texture" at the last unlocked pack.
                if (PlayerPrefs.GetInt("level") >= 8)
                {
                    TextureBlockSquare.color = new Color32(255, 255, 255, 255);
                    TextureBlockRect.color = new Color32(255, 255, 255, 255);
                    texturePack = 2;
                    PlayerPrefs.SetInt("texture", texturePack);
                }

                break;

            case 3:
                TextureBlockSquare.sprite = texture3_A;
                TextureBlockRect.sprite = texture3_B;

                if (PlayerPrefs.GetInt("level") >= 12)
                {
                    TextureBlockSquare.color = new Color32(255, 255, 255, 255);
                    TextureBlockRect.color = new Color32(255, 255, 255, 255);

                    texturePack = 3;
                    PlayerPrefs.SetInt("texture", texturePack);
                }


                break;

            case 4:
                TextureBlockSquare.sprite = texture4_A;
                TextureBlockRect.sprite = texture4_B;

                if (PlayerPrefs.GetInt("level") >= 16)
                {
                    TextureBlockSquare.color = new Color32(255, 255, 255, 255);
                    TextureBlockRect.color = new Color32(255, 255, 255, 255);

                    texturePack = 4;
                    PlayerPrefs.SetInt("texture", texturePack);
                }


                break;

            case 5:
                TextureBlockSquare.sprite = texture5_A;
                TextureBlockRect.sprite = texture5_B;

                if (PlayerPrefs.GetInt("level") >= 20)
                {
                    TextureBlockSquare.color = new Color32(255, 255, 255, 255);
                    TextureBlockRect.color = new Color32(255, 255, 255, 255);
                    texturePack = 5;
                    PlayerPrefs.SetInt("texture", texturePack);
                }

                break;
        }

        // Runs after every case, including locked ones where no key changed.
        PlayerPrefs.Save();
    }
    public void NextCharacter()
    {
        numCharacter++;

        // There are six characters, so this carousel wraps at 6 rather than 5.
        if (numCharacter > 6)
        {
            numCharacter = 1;
        }

        CharacterChange();
    }

    public void BackCharacter()
    {

        // From 1 the index goes to 0 and wraps to 6.
        numCharacter--;

        if (numCharacter < 1)
        {
            numCharacter = 6;
        }

        CharacterChange();
    }

    public void CharacterChange()
    {
        // Darken the image until the character is known to be unlocked
        King.color = new Color32(0, 0, 0, 255);
        // Kings 1 and 2 are always available. Kings 3–6 need "level" to reach 2, 4, 10 and 15
        // respectively.
        switch (numCharacter)
        {
            case 1:
                King.sprite = king_1;
                King.color = new Color32(255, 255, 255, 255);
                character = 1;
                // Character choices are only set in PlayerPrefs here; this method makes no Save
                // call of its own.
                PlayerPrefs.SetInt("userCharacter", character);
                break;


            case 2:
                King.sprite = king_2;
                King.color = new Color32(255, 255, 255, 255);
                character = 2;
                PlayerPrefs.SetInt("userCharacter", character);
                break; 

            case 3:
                King.sprite = king_3;
                // Character thresholds differ from the catapult and texture ones: at level 2,
                // kings 1–3 are open, and king 4 follows at level 4.
                if (PlayerPrefs.GetInt("level") >= 2)
                {
                    King.color = new Color32(255, 255, 255, 255);
                    character = 3;
                    PlayerPrefs.SetInt("userCharacter", character);
                }
                break; 

            case 4:
                King.sprite = king_4;
                if (PlayerPrefs.GetInt("level") >= 4)
                {
                    King.color = new Color32(255, 255, 255, 255);
                    character = 4;
                    PlayerPrefs.SetInt("userCharacter", character);
                }
                break; 

            case 5:
                King.sprite = king_5;
                // Example: at level 12, kings 1–5 are open; browsing to king 6 shows it black
                // until level 15.
                if (PlayerPrefs.GetInt("level") >= 10)
                {
                    King.color = new Color32(255, 255, 255, 255);
                    character = 5;
                    PlayerPrefs.SetInt("userCharacter", character);
                }
                break; 

            case 6:
                King.sprite = king_6;
                if (PlayerPrefs.GetInt("level") >= 15)
                {
                    King.color = new Color32(255, 255, 255, 255);
                    character = 6;
                    PlayerPrefs.SetInt("userCharacter", character);
                }
                break;
        }
    }
}
