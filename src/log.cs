/*
 * DoThis fades every child Text of game to transparent over one second and activates Game when
 * each fade completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class log : MonoBehaviour
{
    public GameObject game;
    public GameObject Game;
    void Start()
    {
        
    }

    public void DoThis() {
        // Each child needs a Text component; Game.SetActive runs once per child.
        foreach (RectTransform child in game.GetComponent<RectTransform>()) {
            child.GetComponent<Text>().DOFade(0, 1).OnComplete(() => {
                Game.SetActive(true);
            });
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
