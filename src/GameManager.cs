/*
 * Singleton state: the player's GameObject and lives, starting at 3.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public GameObject playerInstance;
    public int lives = 3;
}
