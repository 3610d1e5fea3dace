/*
 * Tracks in a static flag whether an object whose name contains "Player" is inside this 2D
 * trigger.
 */
using UnityEngine;

public class Baoxiang : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it and the latest enter or exit event from any of them sets
    /// it.
    /// </summary>
    public static bool startKey;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Contains("Player"))
        {
            startKey = true;
        }
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name.Contains("Player"))
        {
            startKey = false;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
