/*
 * Holds the target's health and the bullet choice. Two GUI buttons set the prefab that Shoot
 * fires. DealDamage, reached through SendMessage from bullets, lowers health, and at zero it sends
 * Kill to the Shoot instance and starts a countdown. When the countdown runs out, Update calls the
 * interface's Win.
 */
using UnityEngine;

public class GameManager:MonoBehaviour {
    public static GameManager Instance;
    public GameObject[] BulletPrefabs;
    public Texture2D[] BulletButtonTextures;
    public AudioClip HitSound;
    public int TargetHealth = 100;
    public float EndGameCounter = 3.0f;
    private Rect BallButtonRect;
    private Rect ArrowButtonRect;
    private bool EndGame;

    void Start() {
        Instance = this;
        // Both buttons are 1.5 default button sizes square and sit 0.25 sizes from the top. The
        // first spans x 0.25 to 1.75 and the second starts at 2.0, leaving a 0.25-size gap.
        BallButtonRect = new Rect(Interface.defaultButtonSizeX * 0.25f, Interface.defaultButtonSizeY * 0.25f,
        Interface.defaultButtonSizeX * 1.5f, Interface.defaultButtonSizeY * 1.5f);
        ArrowButtonRect = new Rect(Interface.defaultButtonSizeX * 2.0f, Interface.defaultButtonSizeY * 0.25f,
        Interface.defaultButtonSizeX * 1.5f, Interface.defaultButtonSizeY * 1.5f);
    }

    void Update() {
        EndGameCountdown();
    }

    void DealDamage(int damage) {
        // Once EndGame is set, further hits are ignored, so health stays clamped at zero and Kill
        // is sent only once.
        if(!EndGame) {
            SoundPlayer.PlaySound(HitSound.name);
            TargetHealth -= damage;
            if(TargetHealth <= 0) {
                TargetHealth = 0;
                Shoot.Instance.SendMessage("Kill");
                EndGame = true;
            }
        }
    }

    void OnGUI() {
        // Index 0 pairs the ball button with its prefab and index 1 the arrow button, so both
        // arrays need at least two entries.
        if(GUI.Button(BallButtonRect, BulletButtonTextures[0], new GUIStyle())) {
            SoundPlayer.PlaySound("click");
            Shoot.Instance.BulletPrefab = BulletPrefabs[0];
        }

        if(GUI.Button(ArrowButtonRect, BulletButtonTextures[1], new GUIStyle())) {
            SoundPlayer.PlaySound("click");
            Shoot.Instance.BulletPrefab = BulletPrefabs[1];
        }
    }

    void EndGameCountdown() {
        if(EndGame) {
            EndGameCounter -= Time.deltaTime;
            if(EndGameCounter <= 0.0f) {
                UserInterface.Instance.Win();
            }
        }
    }
}
