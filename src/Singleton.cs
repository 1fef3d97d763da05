/*
 * Lazily creates a shared T, and makes a new one after scene replacement.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    static T instance;

    public static T Instance => instance ? instance : instance = new GameObject(typeof(T).Name).AddComponent<T>();
}
