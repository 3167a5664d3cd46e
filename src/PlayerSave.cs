using UnityEngine;
using UnityEngine.UI;

using TMPro;

/// <summary>
/// Holds no state and does nothing yet.
/// </summary>
public class PlayerSave : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
