/*
 * Flashes a sprite and then removes it: Boom starts a coroutine that switches the material's
 * _FlashAmount on and off three times, then destroys the object.
 */
using Chronos;
using DG.Tweening;
using System.Collections;
using UnityEngine;
public class bomb : MonoBehaviour
{
    public int heleth;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Boom() {
        StartCoroutine(Att_Flash());
    }
    IEnumerator Att_Flash() {
        // Each cycle lasts 0.2 s, so the object is destroyed about 0.6 s after Boom.
        for (int i = 0; i < 3; i++) {
            yield return new WaitForSeconds(0.07f);
            gameObject.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 1);
            yield return new WaitForSeconds(0.13f);
            gameObject.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0);
        }
        Destroy(this.gameObject);
    }
}
