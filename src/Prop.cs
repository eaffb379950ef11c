/*
 * Moves a sprite sideways at speed, reversing direction and mirroring the sprite whenever a random
 * timer between minTimeFlip and maxTimeFlip runs out or it touches something.
 */
using UnityEngine;

public class Prop : MonoBehaviour
{
    public enum PropType { Food, Hammer, Tap, Tape }
    public float speed = 1f;
    public float minTimeFlip = 1.0f;
    public float maxTimeFlip = 2.0f;
    float movementTimer = 0.0f;
    public bool flip = false;
    public bool facingRight = true;
    SpriteRenderer sprite;
    Vector2 movement;
    public PropType Tipo;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        movement = Vector2.left;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer starts at 0, so the first frame already flips: facingRight goes from true to
        // false and movement stays left while the sprite is mirrored.
        movementTimer -= Time.deltaTime;
        if (movementTimer < 0.0f)
        {
            flip = true;
            movementTimer = Random.Range(minTimeFlip, maxTimeFlip);
        }

        if (!flip)
        {
            // A flip frame skips this translate, so the prop pauses for one frame at each turn.
            transform.Translate(movement * speed * Time.deltaTime);
        }
        else
        {
            sprite.flipX = !sprite.flipX;
            flip = false;

            if (facingRight)
            {
                movement = Vector2.left;
                facingRight = false;
            }
            else
            {
                facingRight = true;
                movement = Vector2.right;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Zeroing the timer makes the next Update flip, so hitting a wall or trigger turns the
        // prop around.
        movementTimer = 0.0f;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        movementTimer = 0.0f;
    }

}
