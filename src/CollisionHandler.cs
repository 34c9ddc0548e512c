/*
 * Stores a scene name and a spawn point name, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CollisionHandler : MonoBehaviour {
    public string sceneToLoad;
    public string spawnPointName;
}
