// Stand-in for Photon PUN in offline mode, not Photon: no server, nothing leaves this machine.
using System.Linq;
using UnityEngine;

namespace Photon
{
    public class PunBehaviour : MonoBehaviour
    {
    }
}

public static class PhotonNetwork
{
    /// <summary>Copies the GameObject of that name, active or not, as a prefab is copied.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        var prefab = GameObject.all.FirstOrDefault(gameObject => gameObject.name == prefabName);
        return (GameObject)Object.Instantiate(prefab, position, rotation);
    }
}
