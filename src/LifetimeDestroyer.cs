/*
 * Destroys its GameObject once the time accumulated from Update frames exceeds LifeTime, so it
 * lasts roughly LifeTime seconds.
 */
using UnityEngine;

public class LifetimeDestroyer:MonoBehaviour {
    public float LifeTime;
    private float timer;

    void Start() {

    }

    void Update() {
        if(timer > LifeTime) {
            Destroy(gameObject);
        }
        else {
            timer += Time.deltaTime;
        }
    }
}
