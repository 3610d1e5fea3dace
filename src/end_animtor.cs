using UnityEngine;

public class end_animtor : MonoBehaviour
{
    /// <summary>
    /// Meant as an animation event that hides the object when its clip ends.
    /// </summary>
    public void Set_false() {
        this.gameObject.SetActive(false);
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
