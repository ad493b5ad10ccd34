/*
 * Keeps a health bar facing the main camera and shrinks it in proportion to GameManager's
 * TargetHealth. Its local x is shifted so the bar shrinks from one side. ChangeBar is reached
 * through SendMessage after each bullet hit.
 */
using UnityEngine;

public class HPBar:MonoBehaviour {
    public static HPBar Instance;
    public GameObject hpBar;
    public Transform MainCamera;

    private float StartPosX;
    private float StartScaleX;
    private float NewPosX;
    private float NewScaleX;
    private float MaxHP;
    private float CurHP;
    private float OldScaleX;

    private bool isFirstCheck = true;
    private bool isFirstShot = true;

    void Start() {
        Instance = this;
        StartPosX = hpBar.transform.localPosition.x;
        NewPosX = StartPosX;
        StartScaleX = hpBar.transform.localScale.x;
    }

    void Update() {
        transform.LookAt(MainCamera.position);
        if(isFirstCheck) {
            // The maximum is sampled on the first Update, so no damage may land before then, or
            // the full bar would map to already-reduced health.
            MaxHP = GameManager.Instance.TargetHealth;
            isFirstCheck = false;
        }
    }

    void ChangeBar() {
        CurHP = GameManager.Instance.TargetHealth;
        NewScaleX = StartScaleX * CurHP / MaxHP;
        if(!isFirstShot)
            NewPosX += (OldScaleX - NewScaleX) * 5.0f;
        else {
            NewPosX += (StartScaleX - NewScaleX) * 5.0f;
            isFirstShot = false;
        }
        OldScaleX = NewScaleX;
        hpBar.transform.localPosition = new Vector3(NewPosX, hpBar.transform.localPosition.y, hpBar.transform.localPosition.z);
        hpBar.transform.localScale = new Vector3(NewScaleX, hpBar.transform.localScale.y, hpBar.transform.localScale.z);
    }
}
