/*
 * Marks the build area and keeps itself alive across scene loads. When the left mouse button is
 * released while a collider is inside, a dropable Player clone or DragObject is parented to the
 * grill and its drag script is disabled, so it travels with the grill into the level. Dropping a
 * Player also reveals the start button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Grill : MonoBehaviour
{

    public GameObject child;
    public bool isInside;
    public Button btnStart;
    public int cont;

    void Start()
    {
        DontDestroyOnLoad(this);
    }

    void Update()
    {

    }

    void OnTriggerStay2D(Collider2D other)
    {


        if (Input.GetMouseButtonUp(0))
        {
            print("me soltaste adentro");
            child = other.gameObject;

            if (child.name == "Player(Clone)")
            {
                if (child.GetComponent<Player>().dropable)
                {
                    child.transform.parent = transform;
                    child.GetComponent<Player>().enabled = false;
                    btnStart.gameObject.SetActive(true);
                }

            }
            else
            {
                if (child.GetComponent<DragObject>().dropable)
                {
                    child.transform.parent = transform;
                    child.GetComponent<DragObject>().enabled = false;
                }
            }

        }

    }

    void OnTriggerExit2D(Collider2D other)
    {

        isInside = false;
    }
}
