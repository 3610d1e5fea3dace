using UnityEngine;

public class test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sets the gold to 20000 whenever this object starts.
        Scane_Mess.Instate.Gold = 20000;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
