/*
 * Turns swipes into shots. The begin and end of each touch are raycast onto the collider named
 * "Pseudo2DPlane" and stored per finger id. On release, a bullet spawns at the start point when
 * the swipe spans more than IgnoreShootTapLenght screen pixels. It aims at a random target, with
 * speed taken from the swipe's world length. Kill, reached through SendMessage, plays the death
 * sound and lets child bodies fall while the feet stay without gravity.
 */
using UnityEngine;

public class Shoot:MonoBehaviour {
    public static Shoot Instance;
    public GameObject BulletPrefab;
    public Transform[] Targets;
    public Transform[] Foots;
    public Transform Body;
    public AudioClip DeathSound;

    public float BulletSpeedAccel = 5.0f;
    /// <summary>
    /// This is measured in screen pixels between the projected start and end points, so short taps
    /// do not fire.
    /// </summary>
    public float IgnoreShootTapLenght = 50.0f;

    private Vector3 TargetPosition;
    private Vector3 WorldPos;
    private Vector3 NewBallPosition;
    private Vector3[] StartPoint;
    private Vector3[] EndPoint;

    void Start() {
        Instance = this;
        TargetPosition = transform.position;
        // Ten slots, one per finger id; a finger id of 10 or more would go out of range.
        StartPoint = new Vector3[10];
        EndPoint = new Vector3[10];
    }

    void Update() {
        // While time is paused, touches are ignored entirely, so a swipe begun before a pause has
        // no stored start for it.
        if(Time.timeScale != 0.0f)
            SwipeShot();
    }

    /// <summary>
    /// This is the mouse form of the swipe, using slot 0 for the left button.
    /// </summary>
    void MouseShoot() {

        if(Input.GetMouseButtonDown(0))
            PressDownHandler(Input.mousePosition, 0);
        if(Input.GetMouseButtonUp(0))
            PressUpHandler(Input.mousePosition, 0);
    }

    void SwipeShot() {
        if(Input.touches.Length > 0) {
            for(int i = 0; i < Input.touchCount; i++) {
                // Start and end are stored per finger id so several fingers can swipe at once.
                if(Input.touches[i].phase == TouchPhase.Began) {
                    PressDownHandler(Input.touches[i].position, Input.touches[i].fingerId);
                }

                if(Input.touches[i].phase == TouchPhase.Ended) {
                    PressUpHandler(Input.touches[i].position, Input.touches[i].fingerId);
                }
            }
        }
    }

    private void PressDownHandler(Vector3 ScreenPosition, int index) {


        Ray mouseRay = Camera.main.ScreenPointToRay(ScreenPosition);
        RaycastHit hitInfo;

        // If a press misses the plane, that finger's slot keeps its previous start point, which is
        // Vector3.zero before any hit.
        if(Physics.Raycast(mouseRay.origin, mouseRay.direction, out hitInfo))
            if(hitInfo.collider.name == "Pseudo2DPlane") {
                StartPoint[index] = hitInfo.point;
            }
    }
    private void PressUpHandler(Vector3 ScreenPosition, int index) {

        Ray mouseRay = Camera.main.ScreenPointToRay(ScreenPosition);
        RaycastHit hitInfo;
        if(Physics.Raycast(mouseRay.origin, mouseRay.direction, out hitInfo))
            if(hitInfo.collider.name == "Pseudo2DPlane") {
                EndPoint[index] = hitInfo.point;
                NewBallPosition = StartPoint[index];

                // The tap threshold uses screen distance, but speed uses world distance: a 2-unit
                // swipe with BulletSpeedAccel 5 gives speed 10.
                float distance = Vector3.Distance(Camera.main.WorldToScreenPoint(StartPoint[index]), Camera.main.WorldToScreenPoint(EndPoint[index]));

                if(distance > IgnoreShootTapLenght) {
                    GameObject newBall = (GameObject)Instantiate(BulletPrefab, NewBallPosition, Quaternion.identity);
                    // The prefab's name is what bullet switches on ("Ball", "Arrow"). Name and
                    // Speed are set here before the bullet's Start reads them.
                    newBall.GetComponent<bullet>().Name = BulletPrefab.name;
                    // Targets must be non-empty, or indexing fails.
                    newBall.GetComponent<bullet>().Target = Targets[Random.Range(0, Targets.Length)];
                    newBall.GetComponent<bullet>().Speed = Vector3.Distance(StartPoint[index], EndPoint[index]) * BulletSpeedAccel;
                }
            }
    }

    private Vector3 GetScreenPoint(Vector3 WorldPoint) {
        return Camera.main.WorldToScreenPoint(WorldPoint);
    }

    private int GetCoordSign(float CoordX) {
        // The sign is -1 on the right half of the drawable screen and 1 otherwise: with width 800,
        // x 500 gives -1 and x 400 gives 1.
        if(CoordX > (Interface.FullScreen.width / 2.0f))
            return -1;
        return 1;
    }

    void Kill() {
        // AudioListener.volume is global, so every later sound also plays at 0.3.
        AudioListener.volume = 0.3f;
        SoundPlayer.PlaySound(DeathSound.name);

        foreach(Rigidbody r in transform.GetComponentsInChildren<Rigidbody>()) {
            r.useGravity = true;
        }
        // Each foot needs a rigidbody. The feet are excluded from gravity while the rest of the
        // child bodies fall.
        foreach(Transform t in Foots)
            t.rigidbody.useGravity = false;

    }
}
