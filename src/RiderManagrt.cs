/*
 * Holds the rider prefabs that MapManager picks from at random.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class RiderManagrt : MonoBehaviour
{
    public GameObject[] riders;

}
