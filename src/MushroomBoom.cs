/*
 * Drives a mushroom enemy that walks toward the player until it touches them, then stops and plays
 * its explosion animation on its child bomb object.
 */
using System;
using UnityEngine;

public class MushroomBoom : MonoBehaviour
{
    public bool doThis;
    public GameObject Player;
    private Chronos.Timeline timeline;
    public Animator animator;

    void Start()
    {
        // Start overwrites the Player field with the scene's Player component and reads the
        // Animator from the named child, so both are only ready after Start.
        emenybens = gameObject.transform.Find("蘑菇炸弹").gameObject;
        Player = FindObjectOfType<Player>().gameObject;
        timeline = GetComponent<Chronos.Timeline>();
        animator = emenybens.GetComponent<Animator>();
    }

    public int Attack { get; set; }

    public void DDDDes() {
        Destroy(gameObject);
    }
    public GameObject emenybens;
    public float speed;

    public bool CanInjurd = true; 

    public bool iszbBoom;
    void Update()
    {
        if (iszbBoom)
        {
            return; 
        }
        // The enemy flips to face left only while CanInjurd is true; otherwise it faces right.
        if (Player.transform.position.x - transform.position.x < 0 && CanInjurd == true)
        {
            transform.localScale = new Vector3(-0.83f, 0.9f, 1);
        }
        else
        {
            transform.localScale = new Vector3(0.83f, 0.9f, 1);
        }

        // The step uses the Chronos timeline's deltaTime, so this object's own time scale changes
        // its speed.
        transform.position = Vector3.MoveTowards(transform.position, Player.transform.position, timeline.deltaTime *speed);
    }

    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.name.Contains("Player"))
        {
            // Setting iszbBoom makes Update return early from now on, which freezes movement and
            // facing.
            iszbBoom = true;
            print("触碰到player");
            animator.SetBool("zbBoom",true);
            speed = 0;
        }
    }
}
