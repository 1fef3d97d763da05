/*
 * Base enemy script holding health, with an overridable Start hook.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float health = 1f;

    public virtual void Start() { }
}
