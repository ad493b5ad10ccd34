using UnityEngine;

/// <summary>
/// Base of the screens: Init runs at Start, so a subclass sets its rects before it draws.
/// </summary>
public abstract class ParentInterface:MonoBehaviour {

    void Start() {
        Init();
    }

    public virtual void Init() {
    }
}
