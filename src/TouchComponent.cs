/*
 * Handles taps: a tap on a Tool-tagged object selects it, and a tap on a Prop-tagged object then
 * removes the prop when its type matches the selected tool, or ends the level when it doesn't.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchComponent : MonoBehaviour
{

    public Prop prop = null;

    public Tool activeTool = null;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // A zero direction makes the ray test only the collider under the tapped world
                // point.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);
                if (hit)
                {
                    if(hit.collider.CompareTag("Tool"))
                    {
                        activeTool = hit.transform.gameObject.GetComponent<Tool>();
                        Debug.Log("Tool trovato");
                    }
                    if (hit.collider.CompareTag("Prop"))
                    {
                        Debug.Log("Prop trovato");
                        prop = hit.transform.gameObject.GetComponent<Prop>();
                        // The two enums are separate types, so they are compared by member name,
                        // Food matching Food; with no tool selected yet, neither branch runs and
                        // the tap does nothing.
                        if (activeTool != null && prop.Tipo.ToString() == activeTool.Tipo.ToString())
                        {
                            hit.transform.gameObject.SetActive(false);
                            // GameManager.Update calls Victory once this count reaches 0.
                            GameManager.activeProps -= 1;
                        }
                        if (activeTool != null && prop.Tipo.ToString() != activeTool.Tipo.ToString())
                        {
                            Debug.Log("Game Over");
                            // GameManager.Update sees this flag on its next frame and shows the
                            // failure menu.
                            GameManager.EndLevel = true;
                        }
                    }

                    Debug.Log(hit.transform.gameObject.name);
                    if (prop != null)
                    {
                        Debug.Log(prop.Tipo);
                    }
                }
            }
        }
    }
}
