/*
 * Sets static flags while the player overlaps a trigger tagged "MainCtiy" and clears them on exit.
 * Which flag is set is chosen by a substring of the other object's name. The flags are static, so
 * they are shared by every instance and readable without a reference.
 */
using UnityEngine;

public class Player_main_Ctiy : MonoBehaviour {
  public static bool Now_Take;
public static bool CBqs; //城堡骑士 
public static bool mushi ;//牧师
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("MainCtiy"))
        {
            if(collision.gameObject.name.Contains("国王"))
            {
                   Now_Take=true;
                    // Figure.Takeing is set here on entry but is not cleared on exit.
                    Figure.Takeing=true;
            }
            if(collision.gameObject.name.Contains("城堡骑士"))
            {
                   CBqs=true;
            }
            if(collision.gameObject.name.Contains("牧师神父"))
            {
                mushi=true;
            }
        }
    }
        private void OnTriggerExit2D(Collider2D collision)
        {
              if(collision.tag.Equals("MainCtiy"))
              {
                    if(collision.gameObject.name.Contains("国王"))
                    {
                         Now_Take=false;
                    }
                      if(collision.gameObject.name.Contains("城堡骑士"))
                    {
                         CBqs=false;
                    }
                      if(collision.gameObject.name.Contains("牧师神父"))
                    {
                         mushi=false;
                    }
                }
        }
	void Start () {
		
	}
	
	void Update () {
		
	}
}
