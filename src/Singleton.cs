using UnityEngine;

/// <summary>
/// Base of the game's single managers.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
}
