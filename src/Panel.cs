/*
 * An empty script that gives its GameObject no fields or behaviour.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{

}
