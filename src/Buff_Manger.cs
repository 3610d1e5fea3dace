using UnityEngine;

/// <summary>
/// Has no behaviour and holds no state.
/// </summary>
public class Buff_Manger : MonoBehaviour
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
