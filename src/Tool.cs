using UnityEngine;

/// <summary>
/// Tipo is matched to Prop.Tipo by enum name, so both enums must keep the same member names.
/// </summary>
public class Tool : MonoBehaviour
{
    public enum ToolType { Food, Hammer, Tap, Tape }
    public ToolType Tipo;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
