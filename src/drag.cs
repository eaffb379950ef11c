/*
 * Moves this object to follow the first touch while it slides, mapping the screen to a -1 to 1
 * range around its center with the horizontal axis mirrored.
 */
using UnityEngine;
using UnityEngine.UI;

public class drag : MonoBehaviour {

    private Vector3 position;
    private float width;
    private float height;
    private Touch touch;
    SpriteRenderer sprite;

    void Awake ()
    {
        width = Screen.width / 2f;
        height = Screen.height / 2f;
        position = new Vector3(0.0f, 0.0f, 0.0f);
    }

    void Start()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update ()
    {
        if(Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Moved)
            {
                Vector2 touchPosition = touch.position;
                // On a 1080-pixel-wide screen width is 540, so a touch at x 810 gives 0.5 and the
                // object goes to x -0.5.
                touchPosition.x = (touchPosition.x - width) / width;
                touchPosition.y = (touchPosition.y - height) / height;
                position = new Vector3(-touchPosition.x, touchPosition.y, 0.0f);
                transform.position = position;
            }
        }
    }
}
