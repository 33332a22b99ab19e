/*
 * Moves an enemy projectile toward a target point at 100 units per second, destroys it on arrival
 * and damages any Player-tagged collider it touches; rockets also message themselves "Active".
 */
using UnityEngine;

public class enemy_bullet_mover : MonoBehaviour
{
    [HideInInspector] public Vector3 target;

    public bool is_rocket;
    public float damage = 2;

    void Start()
    {
        if (!is_rocket)
        {
            define_damage();
        }
    }

    void Update()
    {
        // A target at exactly the origin counts as unset, so the bullet stays still.
        if (target != Vector3.zero)
        {
            if (transform.position == target)
            {
                if (is_rocket)
                    gameObject.SendMessage("Active");

                Destroy(gameObject);

                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, target, 100 * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.SendMessage("make_damage", damage);
            if (is_rocket)
            {
                gameObject.SendMessage("Active");
                print("Active:");
            }
        }
    }

    public void define_damage()
    {
        int lvl = GameManager.level_no;

        // Integer division: level 5 gives 2, level 7 gives 3, level 9 or higher gives 4.
        damage = Mathf.Clamp(lvl / 2, 2, 4);
    }
}
