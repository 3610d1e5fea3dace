using UnityEngine;

/// <summary>
/// Hides its own GameObject on request, with no other state.
/// </summary>
public class Amend_false : MonoBehaviour
{
    public void End_false()
    {
        // A deactivated object stops receiving Update until something reactivates it.
        gameObject.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
