using DG.Tweening;
using UnityEngine;

public class huoyanfashe : MonoBehaviour
{
    public GameObject Huoyan;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Fires every 5 s; the Att animation is expected to call Doit.
        if (time >= 5) {
            time = 0;
            this.GetComponent<Animator>().SetTrigger("Att");
        }
    }

    public void Doit() {
        GameObject huoyan = Instantiate(Huoyan, gameObject.transform.position - new Vector3(0, 1, 0), Quaternion.identity);
        // The fade only counts out 2.5 s before the flame is destroyed.
        huoyan.GetComponent<SpriteRenderer>().DOFade(1, 2.5f).OnComplete(() => {
            Destroy(huoyan);
        });
    }
}
