/*
 * Drives a melee enemy each frame: it caches the Player found by tag and turns to face it. When
 * patrolling, out of range and the player is not in the air, it walks toward the player. In range,
 * it plays random attack clips while the player is alive. ApplyDamage arrives by message from
 * sword hits. It plays hit reactions, or on death decrements GameManager.enemiesCount and removes
 * the object after the death clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class NinjaAI : MonoBehaviour {

    public bool isAlive = true;
    public float health = 100;
    public AnimationClip idle;
    public AnimationClip walk;
    public List<AnimationClip> attacks = new List<AnimationClip>();
    public List<AnimationClip> getHit = new List<AnimationClip>();
    public AnimationClip death;
    /// <summary>
    /// Compared against Vector3.Distance in world units, including height difference.
    /// </summary>
    public float attackRange = 3;
    public bool isAttack;
    public bool isPatrol;
    public float patrolSpeed = 2;
    Vector3 moveDirection = Vector3.zero;

    Player _player;

    CharacterController character;
    /// <summary>
    /// Guards the death branch so enemiesCount is decremented only once.
    /// </summary>
    bool deathOnce;

    void Start()
    {
        GetComponent<Animation>().clip = idle;
        GetComponent<Animation>().wrapMode = WrapMode.Loop;
        GetComponent<Animation>().Play();
    }

    void Update()
    {
        if (_player == null)
        {
            // Requires an object tagged "Player" carrying a Player component.
            _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        }

        if (isAlive)
        {
            if (health > 0)
            {
                //distance between the player and the enemy
                if (Vector3.Distance(_player.transform.position, transform.position) < attackRange)
                {
                    isAttack = true;
                }
                else
                {
                    isAttack = false;
                }

                // lern the target
                Vector3 targetPostition = new Vector3(_player.transform.position.x, this.transform.position.y, _player.transform.position.z);
                // Uses the enemy's own y so the rotation only turns around the vertical axis.
                Quaternion rotation = Quaternion.LookRotation(targetPostition - transform.position);
                // At 60 fps the factor is about 0.17, so each frame closes roughly a sixth of the
                // remaining angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10f);

                if (isPatrol)
                {
                    if (!isAttack)
                    {
                        if (!_player.inAir)
                        {
                            //move to the player
                            float step = patrolSpeed * Time.deltaTime;
                            // MoveTowards never overshoots; at speed 2 and 60 fps it moves about
                            // 0.033 units per frame.
                            transform.position = Vector3.MoveTowards(transform.position, _player.transform.position, step);

                            if (walk)
                            {
                                GetComponent<Animation>().clip = walk;
                                GetComponent<Animation>().wrapMode = WrapMode.Once;
                                GetComponent<Animation>().Play();
                            }
                        }
                    }
                }
            }

            if (isAttack && _player.IsAlive)
            {
                //attack 
                GetComponent<Animation>().wrapMode = WrapMode.Once;
                // The integer overload excludes the upper bound, picking 0 to Count-1, so attacks
                // needs at least one clip.
                int num = Random.Range(0, attacks.Count);

                // A new attack starts only after the current clip ends, so attacks are never cut
                // short.
                if (!GetComponent<Animation>().isPlaying)
                {
                    GetComponent<Animation>().clip = attacks[num];
                    GetComponent<Animation>().Play();
                }
            }
            else
            {
                if (health > 0 && !GetComponent<Animation>().isPlaying)
                {
                    GetComponent<Animation>().clip = idle;
                    GetComponent<Animation>().wrapMode = WrapMode.Once;
                    GetComponent<Animation>().Play();
                }
            }
        }
    }

    void ApplyDamage(float val)
    {
        health -= val;
        if (isAlive)
        {
            // Death triggers at 2 or less: with damage 49, health goes 100 → 51 → 2 and dies on
            // the second hit.
            if (health <= 2 && !deathOnce)
            {
                isAttack = false;

                GetComponent<Animation>().clip = death;
                GetComponent<Animation>().wrapMode = WrapMode.Once;
                GetComponent<Animation>().Play();

                deathOnce = true;
                GameObject.Find("GameManager").GetComponent<GameManager>().enemiesCount--;

                isAlive = false;
                // Keeps the body until the death clip finishes, plus two seconds.
                Destroy(gameObject, death.length + 2);
            }
            else
            {
                // As with attacks, getHit must hold at least one clip.
                int num = Random.Range(0, getHit.Count);
                GetComponent<Animation>().clip = getHit[num];
                GetComponent<Animation>().Play();
            }
        }
    }
}
