using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BooEnemy : Enemy
{
    Rigidbody rb;
    Animator Banim;
    Renderer render;
    bool seen = false;
    public Material sneak;
    public Material hide;
    bool attacking = false;
    Transform randomTransform;

    // Speed at which to move (change in Unity editor)
    public float speed = 1f;

    // float for player distance
    private float playerDistance;

    // Reference to target (change in Unity editor)
    public Transform target;
    public NavMeshAgent agent;
    public float distThreshold;

    // Every enemy will have their own State that can be used in the Unity editor
    // For this enemy's state:
        public BearState currentState;

        // How to create an enum:
        public enum BearState
        {
            Wandering, Chasing, Stunned
        }

    public override void Start()
    {
        base.Start();

        rb = GetComponent<Rigidbody>();
        render = GetComponent<Renderer>();
        Banim = GetComponent<Animator>();
        
        // Initialize the NavMeshAgent
        agent = GetComponent<NavMeshAgent>();
        
        // A zero or negative threshold falls back to 2 units.
        if (distThreshold <= 0)
        {
            distThreshold = 2.0f;
        }

        if(currentState == BearState.Wandering)
        {
            target = GetRandomTransformAround();
            if (target)
            {
                // Set the agent's destination to the target's position
                agent.SetDestination(target.position);
            }
        }
        

    }

    void Update()
    {
        playerDistance = (Singleton<GameManager>.Instance.playerInstance.transform.position - this.transform.position).magnitude;
        // At 0.5 health or less, all movement and state changes stop, but playerDistance is still
        // refreshed.
        if(health <= 0.5f)
        {
            return;
        }
        // This compares the enemy-to-player direction with the player's facing. Below -0.85 means
        // the player looks at the enemy within about 32 degrees.
        float dot = Vector3.Dot((Singleton<GameManager>.Instance.playerInstance.transform.position - transform.position).normalized, Singleton<GameManager>.Instance.playerInstance.transform.forward);
        
         if(!seen){
            render.material = sneak;
            Banim.SetBool("Stunned Loop", false);
            
            // Check the distance between the player and the bear, if less than 15, it turns around to catch up and ALWAYS go towards the player
            if(playerDistance < 15.0f){
                target = Singleton<GameManager>.Instance.playerInstance.transform;
                // Turn around to face the player
                transform.LookAt(target.position);
                
                Banim.SetBool("WalkForward", true);
                currentState = BearState.Chasing;
            } else {
                Banim.SetBool("WalkForward", true);
                
                currentState = BearState.Wandering;
            }
            // make bear move around to a location and if its the player, keep hunting
            if(currentState == BearState.Wandering){

                // A new random point is picked only once the agent is within distThreshold of the
                // current one.
                if(agent.remainingDistance < distThreshold){
                    target = GetRandomTransformAround();
                }
            }
            
            if(currentState == BearState.Chasing){
                // The attacking flag stops lives dropping every frame in range. Only one hit lands
                // per one-second cooldown.
                if(playerDistance < 0.5f && !attacking){
                    attack();
                }
            }
           
            agent.SetDestination(target.position);
            

        }
        // This runs every frame, even while seen. Looking away re-enables the agent and clears
        // seen, so the freeze lasts only while the player keeps facing it.
        if(dot < -0.85f && playerDistance < 20.0f){
            seen = true;
            
            agent.enabled = false;
            Banim.SetBool("WalkForward", false);
            Banim.SetBool("Stunned Loop", true);
            render.material = hide;
            currentState = BearState.Stunned;
        } else {
            agent.enabled = true;
            seen = false;
        }
        if (agent.enabled) agent.SetDestination(target.position);

        // These will be helpful for debugging
        Debug.Log("Rabbit is " + currentState);
        Debug.Log("player distance is " + playerDistance);


    }
    void attack(){
        attacking = true;
        Banim.SetBool("WalkForward", false);
        Banim.SetTrigger("Attack1");
        Singleton<GameManager>.Instance.lives--;
        StartCoroutine(attackCD());
    }

    /// <summary>
    /// Clears attacking one second after attack() starts it.
    /// </summary>
    IEnumerator attackCD(){
        yield return new WaitForSeconds(1f);
        attacking = false;
    }
    public Transform GetRandomTransformAround()
    {
        // Generate a random direction
        Vector3 randomDirection = Random.onUnitSphere;
        // Zeroing y shortens the vector. (0, 0.6, 0.8) becomes (0, 0, 0.8), so the radius of 5
        // reaches at most 4 units.
        randomDirection.y = 0; // Ensure the direction is on the horizontal plane

        // Calculate the random position
        Vector3 randomPosition = transform.position + randomDirection * Random.Range(0.0f, 5.0f);

        // Reuse one GameObject to hold the random position
        if (!randomTransform) randomTransform = new GameObject("RandomTransform").transform;
        randomTransform.position = randomPosition;
        

        return randomTransform;
    }

}
