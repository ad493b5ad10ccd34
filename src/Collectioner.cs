/*
 * Counts tagged objects that hit this one and switches the interface to win mode once all of them
 * have been collected. Each hit can spawn an effect, and the hit object is then destroyed.
 */
using UnityEngine;

public class Collectioner:MonoBehaviour {
    public GameObject Explosion;
    public string ObjectTag;

    public bool ShowInfo;
    public int TotalCount;
    public int CurrentCount;

    void Start() {
        // The total is counted once at start, so tagged objects added later are not included. If
        // none exist, both counts are zero and Update switches to win on the first frame.
        TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
    }

    void Update() {
        if(ShowInfo)
            UserInterface.Instance.LeftUpText = CurrentCount + "/" + TotalCount;

        if(CurrentCount >= TotalCount)
            if(UserInterface.Instance.Mode != InterfaceMode.Win) {
                UserInterface.Instance.Mode = InterfaceMode.Win;
            }
    }

    void OnCollisionEnter(Collision other) {
        if(other.gameObject.tag == ObjectTag) {
            if(Explosion != null) {
                Instantiate(Explosion, other.transform.position, other.transform.rotation);
            }
            CurrentCount++;
            Destroy(other.gameObject);
        }
    }
}
