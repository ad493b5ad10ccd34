using System;
using UnityEngine;

/// <summary>
/// Lives across scene loads and raises NewSceneEvent on each one; Instance is made on first use,
/// so any Awake can subscribe.
/// </summary>
public class CustomResourcesManager:MonoBehaviour {
    private static CustomResourcesManager instance;
    public event Action NewSceneEvent;

    public static CustomResourcesManager Instance {
        get {
            if(instance == null) {
                GameObject manager = new GameObject("CustomResourcesManager");
                DontDestroyOnLoad(manager);
                instance = manager.AddComponent<CustomResourcesManager>();
            }
            return instance;
        }
    }

    void OnLevelWasLoaded(int level) {
        if(NewSceneEvent != null)
            NewSceneEvent();
    }
}
