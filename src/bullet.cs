/*
 * A projectile that faces its target at start, gets an impulse scaled by Speed, and scales its
 * damage by Speed. On hitting an object tagged "Target", it reports the damage to GameManager and
 * spawns a score display at the hit's screen position. It then tells the health bar to update. An
 * arrow sticks to what it hit.
 */
using UnityEngine;

public class bullet:MonoBehaviour {
    public Transform Target;
    public string Name;
    public GameObject ScoresPrefab;

    public float Speed = 20.0f;
    public int BulletDamage = 10;

    public AudioClip BulletSound;

    void Start() {
        transform.LookAt(Target);

        // Scaling the impulse by mass makes the velocity change equal Speed whatever the
        // rigidbody's mass.
        rigidbody.AddForce(transform.forward * rigidbody.mass * Speed, ForceMode.Impulse);

        // Damage scales with half the speed: base 10 at speed 20 becomes 100, and at speed 8 it
        // becomes 40.
        BulletDamage = (int)(BulletDamage * Speed / 2.0f);

        SoundPlayer.PlaySound(BulletSound.name);
    }

    void OnCollisionEnter(Collision col) {
        if(col.transform.tag == "Target") {
            GameManager.Instance.SendMessage("DealDamage", BulletDamage);
            // Disabling the collider keeps the same bullet from dealing damage again.
            collider.enabled = false;

            switch(Name) {
                case "Ball":
                break;
                case "Arrow":
                // The arrow becomes a kinematic child of the hit transform, so it moves with the
                // target.
                collider.isTrigger = false;
                transform.parent = col.transform;
                rigidbody.isKinematic = true;
                break;
                default:
                break;
            }


            GameObject Scores = Instantiate(ScoresPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject;

            Vector3 ScreenPos = Camera.main.WorldToScreenPoint(col.transform.position);
            // Pixels are converted to viewport units: pixel (400,300) on an 800×600 screen gives
            // (0.5,0.5).
            Scores.transform.position = new Vector3(ScreenPos.x / Screen.width, ScreenPos.y / Screen.height, 0);
            Scores.GetComponent<ScoresTextScript>().Scores = -BulletDamage;

            // SendMessage runs immediately, so GameManager has already lowered the health when the
            // bar reads it.
            HPBar.Instance.SendMessage("ChangeBar");
        }
    }
}
