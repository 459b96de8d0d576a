using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so attaching this component adds no behaviour.
/// </summary>
public class Armatura : MonoBehaviour
{
    // Use this for initialization

    // Update is called once per frame

    void Start()
    {
    }

    void Update()
    {
    }
}
