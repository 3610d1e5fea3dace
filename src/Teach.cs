using UnityEngine;

public class Teach : MonoBehaviour
{
    /// <summary>
    /// Type is not read anywhere in this class.
    /// </summary>
    public int Type;//0是走路，1死亡教程，2获得方块碰到教程
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Starts the death lesson through Teaching_Take's shared instance.
    /// </summary>
    public void Do_Die() {
        Teaching_Take.Instace.Dotake2();
    }
}
