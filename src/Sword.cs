using UnityEngine;

public class Sword : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Damages only colliders tagged "Emeny" that also carry an Enemy component, using the current
    /// attack value from Game_Manger.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The tag string must match the tag set in the editor exactly, spelling included, or no
        // hit registers.
        if (collision.tag.Equals("Emeny"))
        {
            if (collision.gameObject.GetComponent<Enemy>() != null) {
                collision.gameObject.GetComponent<Enemy>().Injurd(Game_Manger.game_Manger.Att, false);
            }
        }
    }
}
