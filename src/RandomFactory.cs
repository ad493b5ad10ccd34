/*
 * Returns the object at an index, or null when the index is out of range. GetRandom stays in range
 * through the exclusive integer max and yields null when Objects is empty.
 */
using UnityEngine;

public class RandomFactory {
    public GameObject[] Objects;

    public RandomFactory() {
    }

    public GameObject Get( int i ) {
        if (i >= 0 && i < Objects.Length)
            return Objects[i];
        return null;
    }

    public GameObject GetRandom() {
        return Get( UnityEngine.Random.Range( 0, Objects.Length ) );
    }
}
